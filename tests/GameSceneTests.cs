/*
 * Drives the game scene the way its UI would, by calling GameController's INPUT_ handlers and
 * public methods directly and then stepping frames through Play to see the result. Every test
 * starts from a freshly loaded scene. Play.Load deletes the saved preferences and loads the scene
 * before any frame runs, and Play.Game also runs two frames so that what Start spawned exists and
 * has updated once. Refs.obj and GameController.obj are read again after a restart because the
 * reloaded scene replaces them. Console output is captured with Play.Log to check the messages the
 * game prints.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Jobs 1 to 16: the game scene, driven through the handlers its UI calls
/// </summary>
public class GameSceneTests
{
    [Fact]
    public void StartUpFillsTheTextsPanelsYearsAndDominoes()
    {
        // Loaded but not yet stepped, so the music clip can be cleared before the first frame;
        // with no clip, that frame is expected to log a prompt containing "Select Music".
        Play.Load();
        Refs.obj.MusicAudio.clip = null;
        string log = Play.Log(() => Play.Frames(1));
        GameController game = GameController.obj;
        Refs refs = Refs.obj;

        Assert.Contains("Select Music", log);
        Assert.Equal("Dominoes", refs.TitleText.text);
        Assert.Equal("Click on the dominoes", refs.InstructionsText.text);
        Assert.StartsWith("This game was made by Sam Rivera", refs.CreditsText.text);
        Assert.Equal(GameController.CREDITS, refs.FullCreditsText.text);
        // The full-credits RectTransform is resized to the text's preferred height, so scrolling
        // covers the whole text.
        Assert.Equal(refs.FullCreditsText.preferredHeight, refs.FullCreditsRT.sizeDelta.y);
        Assert.Equal(1, refs.VolumeSlider.value);
        Assert.Equal(Color.blue, Camera.main.backgroundColor);
        Assert.True(refs.InstructionsScreen.activeSelf && refs.HelpInstructionsPanel.activeSelf && refs.GameStartFader.gameObject.activeSelf);
        Assert.False(refs.HelpCreditsPanel.activeSelf || refs.HelpSettingsPanel.activeSelf || refs.HelpControlsPanel.activeSelf);
        Assert.False(refs.GameButtons.activeSelf || refs.PauseScreen.activeSelf || refs.GameOverScreen.activeSelf);

        // Start spawns twenty year markers, 2003 to 2022, each at x = 6.38 + (year - 2002) * 30;
        // for example 2003 sits at 36.38 and 2019 at 516.38.
        DateIndicator[] years = Play.All<DateIndicator>();
        Assert.Equal(Enumerable.Range(2003, 20).Select(y => y.ToString()), years.Select(d => d.text.text));
        Assert.All(years, d => Assert.Equal(6.38f + (int.Parse(d.text.text) - 2002) * 30f, d.transform.position.x, 3));
        // The marker flagged IsLastYear is the 2019 one, not the final 2022 marker, and it is the
        // transform GameController keeps as LastYearRT.
        Assert.Same(game.LastYearRT, years.Single(d => d.IsLastYear).transform);
        Assert.Equal("2019", years.Single(d => d.IsLastYear).text.text);

        // Walks the chain from the first domino through Next. The seven spawned dominoes are
        // numbered 1 to 7 at x = -3.993 + n * 3.223, so n = 1 sits at -0.77 and n = 7 at 18.568.
        // The chain must end at LastDominoSpawned with a null Next.
        Domino domino = Program.FirstDomino();
        for (int n = 1; n <= 7; n++)
        {
            domino = domino.Next;
            Assert.Equal(n, domino.DominoNumber);
            Assert.Equal(-3.993f + n * 3.223f, domino.transform.position.x, 3);
        }
        Assert.Same(game.LastDominoSpawned, domino);
        Assert.Null(domino.Next);
    }

    [Fact]
    public void InstructionsCloseToPlayAndReopen()
    {
        GameController game = Play.Game();
        Refs refs = Refs.obj;

        // Closing the instructions is what switches the state to PLAYING and shows the in-game
        // buttons.
        game.INPUT_CloseInstructions();
        Assert.Equal(GameStates.PLAYING, game.GameState);
        Assert.True(refs.GameButtons.activeSelf);
        Assert.False(refs.InstructionsScreen.activeSelf);

        // Credits is opened first, so reopening the instructions has to switch back to the
        // instructions panel and hide credits.
        game.INPUT_OpenHelpPanel("CREDITS");
        game.INPUT_OpenInstructions();
        Assert.Equal(GameStates.INSTRUCTIONS, game.GameState);
        Assert.True(refs.InstructionsScreen.activeSelf && refs.HelpInstructionsPanel.activeSelf);
        Assert.False(refs.GameButtons.activeSelf || refs.HelpCreditsPanel.activeSelf);
    }

    [Fact]
    public void ToppledDominoFallsTriggersItsNextAndSpawnsOneMore()
    {
        GameController game = Play.Game();
        // Play.Topple closes the instructions before toppling, because nothing falls outside
        // PLAYING.
        Domino first = Play.Topple(game);
        Domino second = first.Next;
        // The game runs at a speed of 0.1 until the first fall speeds it up.
        Assert.Equal(0.1f, game.GameSpeed);

        Play.Frames(1);
        // A falling domino turns -90 degrees per second scaled by GameSpeed, so one frame at 0.1
        // gives -9 * FRAME degrees.
        Assert.Equal(-90f * Play.FRAME * game.GameSpeed, first.currentRotation, 4);
        // The 600-frame cap keeps the loop finite. Until its rotation passes -16.173 degrees the
        // first domino has not triggered the second, so the second must not be falling yet.
        for (int frame = 0; !first.NextTriggered && frame < 600; frame++)
        {
            Assert.True(first.currentRotation > -16.173f);
            Assert.False(second.falling);
            Play.Frames(1);
        }
        Assert.True(first.currentRotation <= -16.173f);
        Assert.True(second.falling);
        // Triggering the next domino moves the camera target onto it and spawns one more domino,
        // which raises the count from 7 to 8.
        Assert.Equal(second.transform.position.x, game.CameraTargetX);
        Assert.Equal(8, game.dominoCount);
        Assert.Equal(8, game.LastDominoSpawned.DominoNumber);

        // After 120 more frames the speed has reached 1, and the first domino rests at -80
        // degrees, no longer falling, with its RectTransform rotated to match.
        Play.Frames(120);
        Assert.Equal(1, game.GameSpeed);
        Assert.Equal(-80, first.currentRotation);
        Assert.False(first.falling);
        Assert.Equal(Quaternion.Euler(0, 0, -80), first.rt.localRotation);
    }

    [Fact]
    public void NothingFallsUntilPlaying()
    {
        GameController game = Play.Game();
        Domino first = Program.FirstDomino();
        // Toppled while the instructions are still open: 30 frames leave the rotation and
        // GameProgression both at 0.
        first.Topple();
        Play.Frames(30);
        Assert.Equal(0, first.currentRotation);
        Assert.Equal(0, game.GameProgression);

        // Once playing, a single frame starts the rotation and sets GameProgression to 1.
        game.INPUT_CloseInstructions();
        Play.Frames(1);
        Assert.True(first.currentRotation < 0);
        Assert.Equal(1, game.GameProgression);
    }

    [Fact]
    public void DominoesShowHintsUntilTheFirstFallThenEverythingFadesToGrey()
    {
        GameController game = Play.Game();
        // Finds the domino with the given number among all live dominoes and returns its image
        // colour.
        Color Hint(int n) => Program.Dominoes().Single(d => d.DominoNumber == n).img.color;
        // Dominoes 0 and 1 are black, and the later ones lighten toward grey as a hint: 2 is 60%
        // and 3 is 80% of the way, and 7 is fully grey.
        Assert.Equal(Color.black, Hint(0));
        Assert.Equal(Color.black, Hint(1));
        Assert.Equal(Color.Lerp(Color.black, Color.grey, 0.6f), Hint(2));
        Assert.Equal(Color.Lerp(Color.black, Color.grey, 0.8f), Hint(3));
        Assert.Equal(Color.grey, Hint(7));

        // Sixty frames after the first fall, the domino colours and the camera background are
        // partway through their fade, with red strictly between 0.01 and 0.49.
        Play.Topple(game);
        Play.Frames(60);
        Assert.InRange(Hint(7).r, 0.01f, 0.49f);
        Assert.InRange(Camera.main.backgroundColor.r, 0.01f, 0.49f);
        // Every UIColor is within 0.49 of its grey, and at least one still differs from it, so the
        // fade is underway but not finished.
        Assert.All(game.UIColors, c => Assert.InRange(Mathf.Abs(c.Color.r - c.GrayColor.r), 0, 0.49f));
        Assert.Contains(game.UIColors, c => c.Color.r != c.GrayColor.r);
    }

    [Fact]
    public void YearsAppearAfterTheFirstFallAndSwapAsTheCameraPasses()
    {
        GameController game = Play.Game();
        DateIndicator[] years = Play.All<DateIndicator>();
        // All year markers start fully transparent.
        Assert.All(years, d => Assert.Equal(0, d.canvasGroup.alpha));

        Play.Topple(game);
        // Thirty frames after the first fall, the first marker has faded in to about half.
        Play.Frames(30);
        Assert.InRange(years[0].canvasGroup.alpha, 0.4f, 0.6f);
        // Steps frames, up to 3000 as a guard, until the camera reaches the second marker and it
        // becomes the active one.
        for (int frame = 0; game.ActiveDateIndicator != years[1] && frame < 3000; frame++)
        {
            Play.Frames(1);
        }
        // Unity's bool conversion is false for a destroyed object, so the first marker has been
        // removed once the second took over.
        Assert.False(years[0]);
        Assert.True(years[1].WasActive);
        Assert.True(Camera.main.transform.position.x >= years[1].transform.position.x);
        // One frame later, the active marker's text has moved onto the camera's x position.
        Play.Frames(1);
        Assert.Equal(Camera.main.transform.position.x, years[1].text.transform.position.x);
    }

    [Fact]
    public void PauseStopsTimeUntilUnpaused()
    {
        GameController game = Play.Game();
        Domino first = Play.Topple(game);
        Play.Frames(10);
        // This CanvasGroup is the title fader, used below as a second time-driven value.
        CanvasGroup fader = Refs.obj.GameStartFader.GetComponent<CanvasGroup>();

        // Pausing sets Time.timeScale to 0, so 30 frames leave both the domino's rotation and the
        // fader's alpha unchanged.
        game.INPUT_PauseGame();
        float rotation = first.currentRotation, alpha = fader.alpha;
        Play.Frames(30);
        Assert.Equal(GameStates.PAUSED, game.GameState);
        Assert.Equal(0, Time.timeScale);
        Assert.True(Refs.obj.PauseScreen.activeSelf);
        Assert.Equal(rotation, first.currentRotation);
        Assert.Equal(alpha, fader.alpha);

        // After unpausing, a single frame moves both of them again.
        game.INPUT_UnpauseGame();
        Play.Frames(1);
        Assert.Equal(GameStates.PLAYING, game.GameState);
        Assert.False(Refs.obj.PauseScreen.activeSelf);
        Assert.True(first.currentRotation < rotation && fader.alpha < alpha);
    }

    [Fact]
    public void WinAndGameOverShowTheirHeaders()
    {
        GameController game = Play.Game();
        // Win and GameOver share one screen and differ only in the header text; GameOver also sets
        // the GAME_OVER state.
        game.Win();
        Assert.Equal("You win!", Refs.obj.GameOverHeader.text);
        Assert.True(Refs.obj.GameOverScreen.activeSelf);
        game.GameOver();
        Assert.Equal(GameStates.GAME_OVER, game.GameState);
        Assert.Equal("Game Over", Refs.obj.GameOverHeader.text);
        Assert.True(Refs.obj.GameOverScreen.activeSelf);
    }

    [Fact]
    public void HelpPanelsOpenOneAtATime()
    {
        GameController game = Play.Game();
        Refs refs = Refs.obj;
        // Maps each help identifier to its panel and its tab button.
        Dictionary<string, (GameObject panel, Button tab)> panels = new Dictionary<string, (GameObject, Button)>
        {
            { "INSTRUCTIONS", (refs.HelpInstructionsPanel, refs.HelpInstructionsButton) },
            { "CREDITS", (refs.HelpCreditsPanel, refs.HelpCreditsButton) },
            { "SETTINGS", (refs.HelpSettingsPanel, refs.HelpSettingsButton) },
            { "CONTROLS", (refs.HelpControlsPanel, refs.HelpControlsButton) }
        };
        // Each identifier shows only its own panel and makes its own tab non-interactable.
        foreach (string name in panels.Keys)
        {
            game.INPUT_OpenHelpPanel(name);
            Assert.All(panels, p => Assert.Equal(p.Key == name, p.Value.panel.activeSelf));
            Assert.False(panels[name].tab.interactable);
        }

        // An unknown identifier logs an error and leaves every panel closed.
        string log = Play.Log(() => game.INPUT_OpenHelpPanel("SHOP"));
        Assert.Contains("Unknown help panel identifier: SHOP", log);
        Assert.All(panels.Values, p => Assert.False(p.panel.activeSelf));
    }

    [Fact]
    public void VolumeGoesOntoEverySourceAndIsReadBackOnRestart()
    {
        GameController game = Play.Game();
        // The handler reads the slider, so the slider is set first and the handler called
        // afterwards.
        Refs.obj.VolumeSlider.value = 0.4f;
        game.INPUT_SetVolume();
        AudioSource[] sources = Play.All<AudioSource>();
        // All 17 audio sources in the scene take the new volume.
        Assert.Equal(17, sources.Length);
        Assert.All(sources, a => Assert.Equal(0.4f, a.volume));

        // Play.Load is not called again, so the saved volume survives the restart and the new
        // scene reads it back into both the slider and the music.
        game.INPUT_Restart();
        Play.Frames(2);
        Assert.NotSame(game, GameController.obj);
        Assert.Equal(0.4f, Refs.obj.VolumeSlider.value);
        Assert.Equal(0.4f, Refs.obj.MusicAudio.volume);
    }

    [Fact]
    public void TouchToggleShowsAndHidesTheVirtualControls()
    {
        GameController game = Play.Game();
        Refs refs = Refs.obj;
        Component[] touch = typeof(Refs).GetFields().Select(f => f.GetValue(refs)).OfType<Component>()
            .Where(c => c is VirtualButton || c is VirtualJoystick).ToArray();
        Assert.Equal(14, touch.Length);

        refs.TouchInputToggle.isOn = true;
        game.INPUT_ToggleTouchInput();
        Assert.All(touch, c => Assert.True(c.gameObject.activeSelf));
        refs.TouchInputToggle.isOn = false;
        game.INPUT_ToggleTouchInput();
        Assert.All(touch, c => Assert.False(c.gameObject.activeSelf));
    }

    [Fact]
    public void RestartLoadsAFreshSceneAndQuitEndsTheLoop()
    {
        GameController game = Play.Game();
        // The game is first moved along so that the restart has progress to reset.
        Play.Topple(game);
        Play.Frames(60);

        game.INPUT_Restart();
        Play.Frames(2);
        GameController again = GameController.obj;
        Assert.NotSame(game, again);
        Assert.Equal(Scenes.GAME, Engine.Scene);
        Assert.Equal(GameStates.INSTRUCTIONS, again.GameState);
        // The new scene again counts seven spawned dominoes and holds eight objects, the first
        // domino plus seven.
        Assert.Equal(7, again.dominoCount);
        Assert.Equal(8, Program.Dominoes().Length);

        // Quitting stops the engine loop.
        again.INPUT_QuitGame();
        Assert.False(Engine.Running);
    }

    [Fact]
    public void CreditsLinksGoToTheBrowser()
    {
        GameController game = Play.Game();
        // Each credits link handler is expected to log the URL it opens.
        string log = Play.Log(() =>
        {
            game.INPUT_OpenTwitter();
            game.INPUT_OpenRenvaVel();
            game.INPUT_OpenJam();
        });
        Assert.Contains("https://twitter.com/SamRiveraGames", log);
        Assert.Contains("https://samrivera.example/", log);
        Assert.Contains("https://onehourgamejam.com/", log);
    }

    [Fact]
    public void TitleFadesOutThenHides()
    {
        Play.Game();
        GameObject fader = Refs.obj.GameStartFader.gameObject;
        // Play.Game's two frames plus these 29 make 31. The expected alpha is 1.1 minus 30 frames'
        // worth of time, at one unit per second.
        Play.Frames(29);
        Assert.Equal(1.1f - 30 * Play.FRAME, fader.GetComponent<CanvasGroup>().alpha, 4);
        // Forty frames later the fader is fully faded and its object has been deactivated.
        Play.Frames(40);
        Assert.False(fader.activeSelf);
    }

    [Fact]
    public void ScoreShowsWhileUsedElseItsPanelHides()
    {
        // Only loaded, so the score display's texts can be set after the first frame and before it
        // ever shows a score.
        Play.Load();
        ScoreDisplay display = Play.All<ScoreDisplay>().Single();
        Play.Frames(1);
        GameController game = GameController.obj;
        // The field name TextBecoreScore is used as it stands.
        display.TextBecoreScore = "Score: ";
        display.TextAfterScore = " pts";
        game.UsesScore = true;
        // A score of 42.4 is shown as the whole number 42 between the two texts.
        game.Score = 42.4f;
        game.INPUT_CloseInstructions();
        Play.Frames(2);
        Assert.Equal("Score: 42 pts", display.GetComponent<TextMeshProUGUI>().text);

        // Turning UsesScore off hides the score panel on the next frame.
        game.UsesScore = false;
        Play.Frames(1);
        Assert.False(Refs.obj.ScoreDisplay.activeSelf);
    }

    [Fact]
    public void ColourersPaintTheirCategoryKeepingAlpha()
    {
        GameController game = Play.Game();
        TextMeshProUGUI title = Refs.obj.TitleText;
        // A UIColorer replaces the RGB with its category's colour, here white for TEXT, and keeps
        // the existing alpha of 0.5.
        title.color = new Color(0, 0, 0, 0.5f);
        Play.Frames(1);
        Assert.Equal(new Color(1, 1, 1, 0.5f), title.color);

        // With no entry left for TEXT, the colourer falls back to magenta, still keeping the
        // alpha, and logs the missing category.
        game.UIColors.RemoveAll(c => c.Category == ColorCategory.TEXT);
        string log = Play.Log(() => Play.Frames(1));
        Assert.Equal(new Color(1, 0, 1, 0.5f), title.color);
        Assert.Contains("Missing colour for colour category TEXT", log);

        // A UIColorer on an object with no Graphic logs the object's name instead of colouring it.
        Scenes.Make<UIColorer>("Bare", null);
        log = Play.Log(() => Play.Frames(1));
        Assert.Contains("Element Bare has UIColorer but no Graphic to colour.", log);
    }

    [Fact]
    public void ScreenshotsAreTakenAtEachListedResolution()
    {
        Play.Load();
        // The first screenshot is taken at the current resolution and then one at each listed
        // resolution. The files are deleted first so that their existence proves a new capture.
        string first = "screenshot_" + Screen.width + "x" + Screen.height + ".png";
        File.Delete(first);
        File.Delete("screenshot_800x600.png");
        GameController.obj.ScreenshotResolutions = new List<Vector2> { new Vector2(800, 600), new Vector2(640, 480) };
        Play.Frames(3);
        Assert.True(File.Exists(first));
        Assert.True(File.Exists("screenshot_800x600.png"));
        // After the list is done, the screen is left at the last listed resolution.
        Assert.Equal((640, 480), (Screen.width, Screen.height));
    }

    [Fact]
    public void GamepadsAreCountedAndNamed()
    {
        GameController game = Play.Game();
        // Two simulated pads are counted and each name is logged; the list is emptied afterwards
        // so later tests see no pads.
        Input.Pads = new[] { "Pad A", "Pad B" };
        int count = 0;
        string log = Play.Log(() => count = game.GetGamepadNumber());
        Input.Pads = new string[0];
        Assert.Equal(2, count);
        Assert.Contains("Pad A", log);
        Assert.Contains("Pad B", log);
    }
}
