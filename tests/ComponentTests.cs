/*
 * Tests run the stub engine frame by frame, either through Program.Run or through the Play
 * helpers, and check what the scripts leave behind. They cover the whole run, the splash, audio
 * sources, camera easing, line layout and graphic meshes. They read component fields and the stub
 * Input and Engine state directly.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The whole run, then jobs 22 to 26: the splash and the other components
/// </summary>
public class ComponentTests
{
    [Fact]
    public void TheGameRunsFromTheSplashToTheYear2019AndHoldsThere()
    {
        // Run calls the callback with frame / FPS, starting at 1, so entry i holds second i + 1:
        // seconds[7] is second 8 and seconds[9] is second 10.
        List<(string scene, string year, float x, int fallen)> seconds = new List<(string, string, float, int)>();
        Program.Run(62, second =>
        {
            bool playing = Engine.Scene == Scenes.GAME;
            seconds.Add((Engine.Scene, playing ? GameController.obj.ActiveDateIndicator?.text.text : null,
                playing ? Camera.main.transform.position.x : 0, playing ? Program.Dominoes().Count(d => d.currentRotation < 0) : 0));
        });
        Assert.Equal(Scenes.SPLASH, seconds[7].scene);
        Assert.Equal(Scenes.GAME, seconds[9].scene);
        // Year is null outside the game scene or while ActiveDateIndicator is null, so only
        // seconds with a shown year are parsed.
        List<int> years = seconds.Where(s => s.year != null).Select(s => int.Parse(s.year)).ToList();
        Assert.Equal(2003, years.First());
        Assert.Equal(2019, years.Last());
        // Comparing with the sorted copy asserts the years never go down.
        Assert.Equal(years.OrderBy(y => y), years);
        float hold = GameController.obj.LastYearRT.position.x;
        // For the last 20 seconds the camera's x must match LastYearRT's x to one decimal, so the
        // camera stays on the last year.
        Assert.All(seconds.TakeLast(20), s => Assert.Equal(hold, s.x, 1));
        // seconds[^20] is the twentieth entry from the end; more than 50 extra fallen dominoes
        // since then shows toppling goes on while the camera holds.
        Assert.True(seconds.Last().fallen > seconds[^20].fallen + 50);
    }

    [Fact]
    public void SplashPlaysBothLogosThenLoadsTheGame()
    {
        Play.Load(Scenes.SPLASH);
        SplashController splash = Play.All<SplashController>().Single();
        Logo one = splash.Logo1, two = splash.Logo2;
        one.AudioDelay = 0.5f;
        float[] alphas = { 0, 0.5f, 1, 0.5f, 0 };
        // Frame counts add up to 15, 60, 120, 180 and 225 frames; with AudioDelay 0.5 s, the audio
        // is expected to be playing only at the second check.
        int[] frames = { 15, 45, 60, 60, 45 };
        for (int stage = 0; stage < alphas.Length; stage++)
        {
            Play.Frames(frames[stage]);
            Assert.Equal(alphas[stage], one.img.alpha, 3);
            Assert.Equal(stage == 1, one.audioSource.isPlaying);
            Assert.False(two.IsPlaying);
        }

        Play.Frames(21);
        Assert.False(one.IsPlaying);
        Assert.True(two.IsPlaying && two.audioSource.isPlaying);
        Play.Frames(240);
        Assert.Equal(Scenes.GAME, Engine.Scene);
    }

    [Fact]
    public void SplashSkipsToTheGameOnEitherMouseButton()
    {
        foreach (string button in new[] { "LMB", "RMB" })
        {
            Play.Load(Scenes.SPLASH);
            Play.Frames(10);
            // The press counts only during the next frame, because EndFrame clears it; the scene
            // asked for is loaded at the end of that same frame.
            Input.Press(button);
            Play.Frames(1);
            Assert.Equal(Scenes.GAME, Engine.Scene);
        }
    }

    [Fact]
    public void SoundsPlayOnAFreeSourceAtTheGameVolume()
    {
        GameController game = Play.Game();
        AudioController audio = AudioController.obj;
        game.Volume = 0.6f;
        // Volume is first set to 1, so reading 0.6 afterwards shows that PlaySound applied the
        // game volume.
        audio.AudioSources[0].volume = 1;
        audio.PlaySound(SoundCategory.BEEP);
        Assert.Equal("Beep", audio.AudioSources[0].clip.name);
        Assert.Equal(0.6f, audio.AudioSources[0].volume);
        Assert.True(audio.AudioSources[0].isPlaying);
        Assert.False(audio.AudioSources[1].isPlaying);
    }

    [Fact]
    public void NoSoundPlaysWithoutAFreeSourceOrTheCategory()
    {
        Play.Game();
        AudioController audio = AudioController.obj;
        // No frames run, so every source stays busy for its clip's whole length; BOOP then finds
        // no free source.
        for (int i = 0; i < audio.AudioSourcesNumber; i++)
        {
            audio.PlaySound(SoundCategory.BEEP);
        }
        audio.PlaySound(SoundCategory.BOOP);
        Assert.All(audio.AudioSources, s => Assert.Equal("Beep", s.clip.name));

        Play.Game();
        audio = AudioController.obj;
        audio.Sounds.Remove(SoundCategory.BOOP);
        audio.PlaySound(SoundCategory.BOOP);
        Assert.DoesNotContain(audio.AudioSources, s => s.isPlaying);
    }

    [Fact]
    public void CameraEasesTowardItsTargetAtZMinusTen()
    {
        Play.Load();
        CameraMove move = Scenes.Make<CameraMove>("Camera", null);
        move.CameraTarget = Scenes.Make<RectTransform>("Target", null);
        move.CameraTarget.position = new Vector3(10, 20, 5);
        Play.Frames(1);
        Vector3 position = move.transform.position;
        // After one frame the camera, starting at 0, has moved 10 × CAMERA_LERP_SPEED × Play.FRAME
        // toward x = 10, while z stays -10 whatever the target's z.
        Assert.Equal(10 * CameraMove.CAMERA_LERP_SPEED * Play.FRAME, position.x, 4);
        Assert.Equal(20 * CameraMove.CAMERA_LERP_SPEED * Play.FRAME, position.y, 4);
        Assert.Equal(-10, position.z);
    }

    [Fact]
    public void LineJoinsItsEndsScaledToTheCanvas()
    {
        Play.Load();
        Canvas canvas = Scenes.Make<Canvas>("Canvas", null);
        canvas.scaleFactor = 2;
        UILineRenderer line = Scenes.Make<UILineRenderer>("Line", canvas.transform);
        line.RT = (RectTransform)line.transform;
        line.start = Scenes.Make<RectTransform>("Start", canvas.transform);
        line.end = Scenes.Make<RectTransform>("End", canvas.transform);
        line.start.position = new Vector3(10, 10, 0);
        foreach (Vector2 end in new[] { new Vector2(40, 50), new Vector2(-20, 50) })
        {
            line.end.position = end;
            Play.Frames(1);
            Assert.Equal((10 + end.x) / 2, line.RT.position.x, 4);
            Assert.Equal(30, line.RT.position.y, 4);
            // Both ends lie 50 from the start (30 by 40, or -30 by 40); at scaleFactor 2 the width
            // is 25.
            Assert.Equal(new Vector2(25, line.LineWidth), line.RT.sizeDelta);
            float angle = 2 * MathF.Atan2(line.RT.rotation.z, line.RT.rotation.w);
            // The angle is read from the z-rotation quaternion; a zero cross product of (cos, sin)
            // with the start-to-end offset, divided by its length 50, means the rect's x axis lies
            // along the line.
            Assert.Equal(0, (MathF.Cos(angle) * (end.y - 10) - MathF.Sin(angle) * (end.x - 10)) / 50, 4);
        }
    }

    [Fact]
    public void NonDrawableGraphicHasAnEmptyMesh()
    {
        Play.Load();
        Assert.Equal(0, Scenes.Make<NonDrawableGraphic>("Blank", null).PopulateMesh().currentVertCount);
        // The same helper call gives Image the default four-vertex quad, so a zero count is
        // specific to NonDrawableGraphic.
        Assert.Equal(4, Scenes.Make<Image>("Image", null).PopulateMesh().currentVertCount);
    }
}
