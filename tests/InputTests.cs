/*
 * Exercises InputController through simulated input: keys are pressed and axes set, frames are
 * stepped, and the action names it logs are counted. MappingInUse flags, Application.platform and
 * SystemInfo.deviceType are static and shared between tests, so any test that changes them
 * restores them in a finally block, and axes are set back to 0. Lines counts exact trimmed log
 * lines, so an action firing on more than one frame per press would be caught. TouchOn turns the
 * virtual controls on before the joystick and button tests.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

/// <summary>
/// Jobs 17 to 21: input mappings, axes as buttons, the virtual joystick and buttons, controls
/// </summary>
public class InputTests
{
    /// <summary>
    /// Counts the log lines that equal the text exactly after trimming.
    /// </summary>
    static int Lines(string log, string line)
    {
        return log.Split('\n').Count(l => l.Trim() == line);
    }

    static void TouchOn(GameController game)
    {
        // Sets the toggle, calls the handler that reads it, and steps a frame so the virtual
        // controls take effect.
        Refs.obj.TouchInputToggle.isOn = true;
        game.INPUT_ToggleTouchInput();
        Play.Frames(1);
    }

    [Fact]
    public void CatchAllPrintsEachKeyOncePerPressAndTheStrongestAxis()
    {
        Play.Game();
        Refs refs = Refs.obj;
        string log = Play.Log(() =>
        {
            // Space held for three frames must log only once.
            Input.Press(KeyCode.Space);
            Play.Frames(3);
        });
        Assert.Equal(1, Lines(log, "KEY Space"));

        // Of the two moved axes, only the stronger one, Axis4 at -0.75, is logged; its value is
        // formatted the same way as float.ToString.
        Input.SetAxis("Axis3", 0.25f);
        Input.SetAxis("Axis4", -0.75f);
        log = Play.Log(() => Play.Frames(1));
        Input.SetAxis("Axis3", 0);
        Input.SetAxis("Axis4", 0);
        Assert.Equal(1, Lines(log, "AXIS Axis4 " + (-0.75f)));
        Assert.DoesNotContain("Axis3", log);

        // KeyboardEnter and KeyboardEsc belong to no mapping
        ControlIndicator[] indicators = typeof(Refs).GetFields().Select(f => f.GetValue(refs)).OfType<ControlIndicator>()
            .Where(i => i != refs.KeyboardEnter && i != refs.KeyboardEsc).ToArray();
        // Fifty-two indicators are reached through Refs' public fields. All of them start hidden
        // because no mapping is in use.
        Assert.Equal(52, indicators.Length);
        Assert.All(indicators, i => Assert.False(i.gameObject.activeSelf));
        Assert.Equal("Primary action", refs.MouseLeft.Text.text);
        Assert.Equal("A", refs.VirtualButtonPrimary.T.text);
        Assert.Equal("CA", refs.VirtualButtonShoulderRight.T.text);
        Assert.False(refs.TouchInputToggle.isOn);
        Assert.False(refs.VirtualButtonShoulderRight.gameObject.activeSelf);

        // on a handheld device touch input starts on
        SystemInfo.deviceType = DeviceType.Handheld;
        try
        {
            Play.Game();
            Assert.True(Refs.obj.TouchInputToggle.isOn);
            Assert.True(Refs.obj.VirtualButtonShoulderRight.gameObject.activeSelf);
        }
        finally
        {
            SystemInfo.deviceType = DeviceType.Desktop;
        }
    }

    [Fact]
    public void MappingsInUseAreShownAndFireOncePerPressWithTheStrongestAxis()
    {
        string[] used = { "PRIMARY", "TRIGGER_LEFT", "Horizontal", "MouseHorizontal" };
        foreach (string mapping in used)
        {
            // The flags are set before the scene loads so its start-up shows the indicators of
            // these mappings.
            InputController.MappingNames[mapping].MappingInUse = true;
        }
        RuntimePlatform platform = Application.platform;
        // On Linux the Linux bindings apply, including the trigger on Axis3.
        Application.platform = RuntimePlatform.LinuxPlayer;
        try
        {
            GameController game = Play.Game();
            Refs refs = Refs.obj;
            // Indicators for the used mappings are shown, and MouseRight, which belongs to none of
            // them, stays hidden.
            Assert.True(refs.MouseLeft.gameObject.activeSelf && refs.KeyboardQ.gameObject.activeSelf && refs.KeyboardHorizontal.gameObject.activeSelf);
            Assert.False(refs.MouseRight.gameObject.activeSelf);

            string log = Play.Log(() =>
            {
                // Mouse0 and LeftControl give one LMB line each. Axis3 held at 1 for three frames
                // is one trigger press; dropping to 0.9 falls below the 0.95 threshold and
                // releases it, so 0.95 presses again, making two.
                Input.Press(KeyCode.Mouse0);
                Play.Frames(2);
                Input.Press(KeyCode.LeftControl);
                Play.Frames(1);
                Input.SetAxis("Axis3", 1);
                Play.Frames(3);
                Input.SetAxis("Axis3", 0.9f);
                Play.Frames(1);
                Input.SetAxis("Axis3", 0.95f);
                Play.Frames(1);
            });
            Assert.Equal(2, Lines(log, "LMB"));
            Assert.Equal(2, Lines(log, "TRIGGER LEFT"));

            // only this platform's keys, button axes and axes are read: Mac's key and Linux's trigger axis not on Windows
            Application.platform = RuntimePlatform.WindowsPlayer;
            Input.Press(KeyCode.JoystickButton16);
            Input.SetAxis("Axis3", 1);
            log = Play.Log(() => Play.Frames(1));
            Assert.Equal(0, Lines(log, "LMB") + Lines(log, "TRIGGER LEFT"));
            Input.Press(KeyCode.JoystickButton0);
            Input.SetAxis("Axis9", 1);
            log = Play.Log(() => Play.Frames(1));
            Assert.Equal(1, Lines(log, "LMB"));
            Assert.Equal(1, Lines(log, "TRIGGER LEFT"));
            // On macOS, Axis4 at 0.5 is expected to set mh to 1.
            Application.platform = RuntimePlatform.OSXPlayer;
            Input.SetAxis("Axis4", 0.5f);
            Play.Frames(1);
            Assert.Equal(1f, InputController.obj.mh);

            TouchOn(game);
            VirtualJoystick stick = refs.VirtualJoystickLeft;
            // The left stick is held at (50, 0) while the hardware Horizontal axis reads 0.3.
            // After 60 frames the stick is stronger and h takes its value; at -0.9 the hardware
            // axis is stronger and wins.
            stick.GetComponent<VirtualJoystickEventTrigger>().OnPointerDown(new PointerEventData { position = new Vector2(50, 0) });
            Input.SetAxis("Horizontal", 0.3f);
            Play.Frames(60);
            Assert.True(stick.Interpret().x > 0.3f);
            Assert.Equal(stick.Interpret().x, InputController.obj.h);
            Input.SetAxis("Horizontal", -0.9f);
            Play.Frames(1);
            Assert.Equal(-0.9f, InputController.obj.h);
        }
        finally
        {
            foreach (string mapping in used)
            {
                InputController.MappingNames[mapping].MappingInUse = false;
            }
            Application.platform = platform;
            Input.SetAxis("Axis3", 0);
            Input.SetAxis("Axis4", 0);
            Input.SetAxis("Axis9", 0);
            Input.SetAxis("Horizontal", 0);
        }
    }

    [Fact]
    public void AxesActAsButtonsAtOrBeyondTheirThreshold()
    {
        Play.Game();
        // Each of these mappings has exactly one Linux button axis.
        AxisInterpreter trigger = InputController.obj.Key2Action["TRIGGER_LEFT"].ButtonAxisLinux.Single();
        AxisInterpreter select = InputController.obj.Key2Action["SELECT_2"].ButtonAxisLinux.Single();
        // The trigger counts as down only at 0.95 or above. SELECT_2 is down at 0.5 and -1 but not
        // at 0.94 or 0.95, so its threshold works in the other direction.
        foreach ((float value, bool triggerDown, bool selectDown) in new[] { (0.95f, true, false), (0.94f, false, false), (0.5f, false, true), (-1f, false, true) })
        {
            Input.SetAxis("Axis3", value);
            Input.SetAxis("Axis8", value);
            Assert.Equal(triggerDown, trigger.IsDown());
            Assert.Equal(selectDown, select.IsDown());
        }
        Input.SetAxis("Axis3", 0);
        Input.SetAxis("Axis8", 0);
    }

    [Fact]
    public void VirtualJoystickFollowsTheTouchWithinItsRingAndReturnsOnRelease()
    {
        GameController game = Play.Game();
        TouchOn(game);
        VirtualJoystick stick = Refs.obj.VirtualJoystickRight;
        VirtualJoystickEventTrigger trigger = stick.GetComponent<VirtualJoystickEventTrigger>();

        // A touch at (30, -40) reads as (0.3, -0.4), which implies a ring radius of 100.
        trigger.OnPointerDown(new PointerEventData { position = new Vector2(30, -40) });
        Assert.Equal(0.3f, stick.ValueAtTouch.x, 4);
        Assert.Equal(-0.4f, stick.ValueAtTouch.y, 4);

        // Dragging to (-300, 0) goes past the ring, so the value is clamped to length 1 and reads
        // (-1, 0).
        trigger.OnDrag(new PointerEventData { position = new Vector2(-300, 0) });
        Assert.Equal(-1f, stick.ValueAtTouch.x, 4);
        Assert.Equal(0f, stick.ValueAtTouch.y, 4);
        Play.Frames(1);
        // The handle eases toward -100 at JOYSTICK_LERP_SPEED, so after one frame it sits at -100
        // * JOYSTICK_LERP_SPEED * FRAME.
        Assert.Equal(-100f * VirtualJoystick.JOYSTICK_LERP_SPEED * Play.FRAME, stick.HandleRT.localPosition.x, 3);
        Play.Frames(120);
        Assert.Equal(-100f, stick.HandleRT.localPosition.x, 2);
        Assert.Equal(-1f, stick.Interpret().x, 2);

        // Releasing resets the value to zero, and a drag after the release is ignored.
        trigger.OnPointerUp(new PointerEventData());
        Assert.Equal(Vector2.zero, stick.ValueAtTouch);
        trigger.OnDrag(new PointerEventData { position = new Vector2(0, 50) });
        trigger.OnEndDrag(new PointerEventData());
        Assert.Equal(Vector2.zero, stick.ValueAtTouch);
        // The handle eases back until Interpret reads 0.
        Play.Frames(120);
        Assert.Equal(0f, stick.Interpret().x, 3);
    }

    [Fact]
    public void VirtualButtonsCallTheirListenersWithTheirName()
    {
        GameController game = Play.Game();
        TouchOn(game);
        string log = Play.Log(() =>
        {
            // The shoulder button logs KEY with its own name, while the primary button fires the
            // LMB action.
            Refs.obj.VirtualButtonShoulderRight.INPUT_OnPress();
            Refs.obj.VirtualButtonPrimary.INPUT_OnPress();
        });
        Assert.Equal(1, Lines(log, "KEY VirtualButtonShoulderRight"));
        Assert.Equal(1, Lines(log, "LMB"));
    }

    [Fact]
    public void ControlsGiveTheirNameOrThePlatformsOne()
    {
        // A control with one name returns that name on any platform.
        Assert.Equal("Axis1", new Control("Axis1", null).GetAxis());
        Assert.Equal(KeyCode.Q, new Control(KeyCode.Q, null).GetKey());
        RuntimePlatform platform = Application.platform;
        try
        {
            // A control with three names picks the first on Windows, the second on macOS (the
            // editor included) and the third on Linux.
            foreach ((RuntimePlatform device, string axis, KeyCode key) in new[] { (RuntimePlatform.WindowsPlayer, "Axis1", KeyCode.Q),
                (RuntimePlatform.OSXEditor, "Axis2", KeyCode.E), (RuntimePlatform.LinuxPlayer, "Axis3", KeyCode.F) })
            {
                Application.platform = device;
                Assert.Equal(axis, new Control("Axis1", "Axis2", "Axis3", null).GetAxis());
                Assert.Equal(key, new Control(KeyCode.Q, KeyCode.E, KeyCode.F, null).GetKey());
            }
        }
        finally
        {
            Application.platform = platform;
        }
    }
}
