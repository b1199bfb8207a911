/*
 * Turns raw device input into named game actions. Start builds one InputInterpreter per action
 * code, each pairing key, joystick and axis sources with on-screen touch controls, callbacks and
 * control indicators, and Update asks every interpreter to Interpret once per frame. The key
 * callbacks here only log a fixed label. The four axis callbacks store their latest value in h, v,
 * mh and mv for other code to read. Awake publishes the instance through the static obj before
 * Start runs, and Start reads every touch control and indicator from Refs.obj, so that instance
 * must already be set; touch input is then chosen per device type and pushed to every interpreter
 * when it changes.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;

[Serializable]
public class InputController : MonoBehaviour
{
    /// <summary>
    /// Holds the most recently awakened instance. A second controller in a scene would overwrite
    /// the first here, so other code always reaches whichever one woke last.
    /// </summary>
    public static InputController obj;

    /// <summary>
    /// Starts true. An assignment of true before any change to false therefore does not reach the
    /// interpreters; see the setter.
    /// </summary>
    private bool _touchInputEnabled = true;

    /// <summary>
    /// Mirrors one flag onto every interpreter in Key2Action. Reading the property never touches
    /// the interpreters.
    /// </summary>
    public bool TouchInputEnabled {
        get { return _touchInputEnabled; }
        set
        {
            // Only real changes are pushed, so assigning the current value does nothing and
            // SetTouchInput is not called again. The loop walks Key2Action, which Start fills, so
            // a change here relies on Start having run.
            if (_touchInputEnabled != value)
            {
                _touchInputEnabled = value;

                // The backing field is updated first, so every interpreter receives the same new
                // flag in one pass.
                foreach (var pair in Key2Action.Values)
                {
                    pair.SetTouchInput(_touchInputEnabled);
                }
            }
        }
    }

    /// <summary>
    /// Static display table keyed by the same ButtonCodes constants as Key2Action. Each entry holds
    /// a flag, a readable name and a short label. The label is empty for the four axis codes, and
    /// the flag is true only for CATCH_ALL. It is initialized when the class is first used, so it
    /// exists before any instance wakes and is shared by all instances.
    /// </summary>
    public static Dictionary<string, ButtonData> MappingNames = new Dictionary<string, ButtonData>
    {
        { ButtonCodes.HORIZONTAL, new ButtonData(false, "Horizontal","") },
        { ButtonCodes.VERTICAL, new ButtonData(false, "Vertical","") },
        { ButtonCodes.MOUSE_HORIZONTAL, new ButtonData(false,  "Mouse Horizontal","")},
        { ButtonCodes.MOUSE_VERTICAL, new ButtonData(false, "Mouse Vertical","") },
        { ButtonCodes.PRIMARY_ACTION, new ButtonData(false, "Primary action","A")  },
        { ButtonCodes.SECONDARY_ACTION, new ButtonData(false, "Secondary action","B") },
        { ButtonCodes.TERTIARY_ACTION, new ButtonData(false, "Tertiary action","X") },
        { ButtonCodes.QUATERNARY_ACTION, new ButtonData(false, "Quaternary action","Y") },
        { ButtonCodes.SELECT_1, new ButtonData(false, "Select 1","1")  },
        { ButtonCodes.SELECT_2, new ButtonData(false, "Select 2","2") },
        { ButtonCodes.SELECT_3, new ButtonData(false, "Select 3","3") },
        { ButtonCodes.SELECT_4, new ButtonData(false, "Select 4","4") },
        { ButtonCodes.TRIGGER_LEFT, new ButtonData(false, "Trigger Left", "TL") },
        { ButtonCodes.TRIGGER_RIGHT, new ButtonData(false, "Trigger Right", "TR") },
        { ButtonCodes.SHOULDER_LEFT, new ButtonData(false, "Shoulder Left","SL") },
        { ButtonCodes.SHOULDER_RIGHT, new ButtonData(false, "Shoulder Right", "SR") },
        { ButtonCodes.CATCH_ALL, new ButtonData(true, "Catch all","CA") },
    };

    /// <summary>
    /// Maps each action code to its interpreter. Start builds it, and Update and the
    /// TouchInputEnabled setter walk it; it is null until Start runs.
    /// </summary>
    public Dictionary<string, InputInterpreter> Key2Action;

    /// <summary>
    /// Latest vertical, horizontal, mouse-vertical and mouse-horizontal values. Each is written
    /// here only by its axis callback, starts at 0, and keeps the last reported value until the
    /// next report.
    /// </summary>
    public float v, h, mv, mh;


    /// <summary>
    /// Unity runs Awake on scene objects before any of their Start methods, so obj is set by the
    /// time other objects look it up in Start.
    /// </summary>
    void Awake()
    {
        obj = this;
    }

	// Use this for initialization
	void Start ()
	{
	    // Gathers every KeyCode value. CATCH_ALL uses this list, so its interpreter is handed
	    // every key Unity defines.
	    var allKeys = new List<KeyCode>();
	    foreach (KeyCode key in Enum.GetValues(typeof(KeyCode)))
	    {
	        allKeys.Add(key);
	    }

	    // Builds fourteen axis names for CATCH_ALL. The loop runs i from 1 to 10 inclusive, giving
	    // Axis1 through Axis10, and four named axes follow.
	    var allAxes = new List<AxisData>();
	    for (int i = 1; i <= 10; i++)
	    {
	        // These numbered names must match the ones used by the AxisInterpreter thresholds and
	        // the look-axis AxisData below, which use Axis3 to Axis10. Renaming an axis means
	        // changing both places.
	        allAxes.Add(new AxisData("Axis" + i));
	    }
	    // The four named axes are the same codes the movement and look entries read, so CATCH_ALL
	    // also receives them.
	    allAxes.Add(new AxisData(ButtonCodes.HORIZONTAL));
	    allAxes.Add(new AxisData(ButtonCodes.VERTICAL));
	    allAxes.Add(new AxisData(ButtonCodes.MOUSE_HORIZONTAL));
	    // In the look entries below, the MOUSE_VERTICAL entry passes Axis4 and Axis5 with a second
	    // argument of -1.0f. The MOUSE_HORIZONTAL entry passes Axis3 and Axis4 without it, and
	    // every axis added here uses the one-argument form.
	    allAxes.Add(new AxisData(ButtonCodes.MOUSE_VERTICAL));

	    // Each entry passes its code, four key lists, four AxisInterpreter lists and four AxisData
	    // lists. Each group is a set of parallel slots that InputInterpreter reads. Then come the
	    // virtual joysticks with the axis to sample, virtual buttons, key callbacks, axis
	    // callbacks and indicators. Trigger thresholds of 0.95 require a nearly full pull. Select
	    // entries split one axis by direction at 0.5: for example, Axis7 is tested with
	    // greaterThan true at 0.5 for SELECT_1 and with greaterThan false at -0.5 for SELECT_2.
	    // Named arguments make the differing argument order harmless. Add throws on a duplicate
	    // code, so a repeated key fails Start.
	    Key2Action = new Dictionary<string, InputInterpreter>
	    {
	        {ButtonCodes.VERTICAL, new InputInterpreter(ButtonCodes.VERTICAL, new List<KeyCode>() {}, new List<KeyCode>(),
	            new List<KeyCode>(), new List<KeyCode>() {},

                new List<AxisInterpreter>() {}, new List<AxisInterpreter>() {},
                new List<AxisInterpreter>() {}, new List<AxisInterpreter>() {},

                new List<AxisData>() {new AxisData(ButtonCodes.VERTICAL)}, new List<AxisData>() {},
                new List<AxisData>(),  new List<AxisData>() {},

                new List<VirtualJoystick>() {Refs.obj.VirtualJoystickLeft}, VirtualJoystickAxis.Vertical,

                new List<VirtualButton>() { }, new List<Action<string>>() { },
                new List<Action<string, float>> { OnVertical },

                new List<ControlIndicator>()
                {
                    Refs.obj.GamepadJoystickLeftVertical,
                    Refs.obj.KeyboardVertical,
                    Refs.obj.PhoneVertical
                }
                ) },
	        {ButtonCodes.HORIZONTAL, new InputInterpreter(ButtonCodes.HORIZONTAL, new List<KeyCode>() {}, new List<KeyCode>(),
                new List<KeyCode>(), new List<KeyCode>() {},

                new List<AxisInterpreter>() {}, new List<AxisInterpreter>() {},
                new List<AxisInterpreter>() {}, new List<AxisInterpreter>() {},

                new List<AxisData>() {new AxisData(ButtonCodes.HORIZONTAL)}, new List<AxisData>() {},
                new List<AxisData>(),  new List<AxisData>() {},

                new List<VirtualJoystick>() {Refs.obj.VirtualJoystickLeft}, VirtualJoystickAxis.Horizontal,

                new List<VirtualButton>() { }, new List<Action<string>>() { },
                new List<Action<string, float>> { OnHorizontal },

                new List<ControlIndicator>()
                {
                    Refs.obj.GamepadJoystickLeftHorizontal,
                    Refs.obj.KeyboardHorizontal,
                    Refs.obj.PhoneHorizontal
                }
	        )},
	        {ButtonCodes.MOUSE_VERTICAL, new InputInterpreter(ButtonCodes.MOUSE_VERTICAL, new List<KeyCode>() {}, new List<KeyCode>(),
                new List<KeyCode>(), new List<KeyCode>() {},

                new List<AxisInterpreter>() {}, new List<AxisInterpreter>() {},
                new List<AxisInterpreter>() {}, new List<AxisInterpreter>() {},

                new List<AxisData>() {},
                new List<AxisData>() {new AxisData(ButtonCodes.MOUSE_VERTICAL), new AxisData("Axis5", -1.0f)},
                new List<AxisData>() {new AxisData(ButtonCodes.MOUSE_VERTICAL), new AxisData("Axis4", -1.0f)},
                new List<AxisData>() {new AxisData(ButtonCodes.MOUSE_VERTICAL), new AxisData("Axis5", -1.0f)},

                new List<VirtualJoystick>() {Refs.obj.VirtualJoystickRight}, VirtualJoystickAxis.Vertical,
                new List<VirtualButton>() { }, new List<Action<string>>() { },
                new List<Action<string, float>> { OnMouseVertical },

                new List<ControlIndicator>()
                {
                    Refs.obj.GamepadJoystickRightVertical,
                    Refs.obj.MouseVertical,
                    Refs.obj.PhoneMouseVertical
                }
            )},
	        {ButtonCodes.MOUSE_HORIZONTAL, new InputInterpreter(ButtonCodes.MOUSE_HORIZONTAL, new List<KeyCode>() {}, new List<KeyCode>(),
                new List<KeyCode>(), new List<KeyCode>() {},

                new List<AxisInterpreter>() {}, new List<AxisInterpreter>() {},
                new List<AxisInterpreter>() {}, new List<AxisInterpreter>() {},

                new List<AxisData>() {},
                new List<AxisData>() {new AxisData(ButtonCodes.MOUSE_HORIZONTAL), new AxisData("Axis4")},
                new List<AxisData>() {new AxisData(ButtonCodes.MOUSE_HORIZONTAL), new AxisData("Axis3")},
                new List<AxisData>() {new AxisData(ButtonCodes.MOUSE_HORIZONTAL), new AxisData("Axis4")},

                new List<VirtualJoystick>() {Refs.obj.VirtualJoystickRight}, VirtualJoystickAxis.Horizontal,
                new List<VirtualButton>() { }, new List<Action<string>>() { },
                new List<Action<string, float>> { OnMouseHorizontal },

                new List<ControlIndicator>()
                {
                    Refs.obj.GamepadJoystickRightHorizontal,
                    Refs.obj.MouseHorizontal,
                    Refs.obj.PhoneMouseHorizontal
                }
            )},
	        {ButtonCodes.PRIMARY_ACTION, new InputInterpreter(ButtonCodes.PRIMARY_ACTION, new List<KeyCode>() {KeyCode.LeftControl , KeyCode.RightControl}, new List<KeyCode>() { KeyCode.Mouse0, KeyCode.JoystickButton0 },
                new List<KeyCode>() { KeyCode.Mouse0, KeyCode.JoystickButton16 },
                new List<KeyCode>() { KeyCode.Mouse0, KeyCode.JoystickButton0 },

                new List<AxisInterpreter>() {}, new List<AxisInterpreter>() {},
                new List<AxisInterpreter>() {}, new List<AxisInterpreter>() {},

                new List<AxisData>() {}, new List<AxisData>() {},
                new List<AxisData>(),  new List<AxisData>() {},

                new List<VirtualJoystick>() {}, VirtualJoystickAxis.None,
                new List<VirtualButton>() { Refs.obj.VirtualButtonPrimary },
                new List<Action<string>> { OnActionPrimary },
                new List<Action<string, float>> {},

                new List<ControlIndicator>()
                {
                    Refs.obj.MouseLeft,
                    Refs.obj.GamepadA,
                    Refs.obj.KeyboardCtrl,
                    Refs.obj.PhonePrimary
                }
            )},
	        {ButtonCodes.SECONDARY_ACTION, new InputInterpreter(ButtonCodes.SECONDARY_ACTION, new List<KeyCode>(){KeyCode.Mouse1, KeyCode.LeftAlt, KeyCode.RightAlt},
	            new List<KeyCode>() {KeyCode.JoystickButton1}, new List<KeyCode>() {KeyCode.JoystickButton17}, new List<KeyCode>() {KeyCode.JoystickButton1},

                new List<AxisInterpreter>() {},new List<AxisInterpreter>() {},
                new List<AxisInterpreter>() {},new List<AxisInterpreter>() {},

                new List<AxisData>() {}, new List<AxisData>() {},
                new List<AxisData>(),  new List<AxisData>() {},

                new List<VirtualJoystick>() {}, VirtualJoystickAxis.None,

                new List<VirtualButton>() { Refs.obj.VirtualButtonSecondary },
                new List<Action<string>> { OnActionSecondary },
                new List<Action<string, float>> {},
                new List<ControlIndicator>()
                {
                    Refs.obj.MouseRight,
                    Refs.obj.GamepadB,
                    Refs.obj.KeyboardAlt,
                    Refs.obj.PhoneSecondary
                }

	        )},
            {ButtonCodes.TERTIARY_ACTION, new InputInterpreter(ButtonCodes.TERTIARY_ACTION, new List<KeyCode>(){KeyCode.Mouse2, KeyCode.LeftShift, KeyCode.RightShift},
	            new List<KeyCode>() {KeyCode.JoystickButton2 }, new List<KeyCode>() {KeyCode.JoystickButton18}, new List<KeyCode>() {KeyCode.JoystickButton2 },

                new List<AxisInterpreter>() {},new List<AxisInterpreter>() {},
                new List<AxisInterpreter>() {},new List<AxisInterpreter>() {},

                new List<AxisData>() {}, new List<AxisData>() {},
                new List<AxisData>(),  new List<AxisData>() {},

                new List<VirtualJoystick>() {}, VirtualJoystickAxis.None,

                new List<VirtualButton>() { Refs.obj.VirtualButtonTertiary },
                new List<Action<string>> { OnActionTertiary },
                new List<Action<string, float>> {},
                new List<ControlIndicator>()
                {
                    Refs.obj.MouseMiddle,
                    Refs.obj.GamepadX,
                    Refs.obj.KeyboardShift,
                    Refs.obj.PhoneTertiary
                }
	        )},
	        {ButtonCodes.QUATERNARY_ACTION, new InputInterpreter(ButtonCodes.QUATERNARY_ACTION, new List<KeyCode>(){KeyCode.Mouse3, KeyCode.Space },
	            new List<KeyCode>() {KeyCode.JoystickButton3 }, new List<KeyCode>() {KeyCode.JoystickButton19 }, new List<KeyCode>() {KeyCode.JoystickButton3 },

                new List<AxisInterpreter>() {},new List<AxisInterpreter>() {},
                new List<AxisInterpreter>() {},new List<AxisInterpreter>() {},

                new List<AxisData>() {}, new List<AxisData>() {},
                new List<AxisData>(),  new List<AxisData>() {},

                new List<VirtualJoystick>() {}, VirtualJoystickAxis.None,

                new List<VirtualButton>() { Refs.obj.VirtualButtonQuaternary },
                new List<Action<string>> { OnActionQuaternary },
                new List<Action<string, float>> {},
                new List<ControlIndicator>()
                {
                    Refs.obj.Mouse4,
                    Refs.obj.GamepadY,
                    Refs.obj.KeyboardSpace,
                    Refs.obj.PhoneQuarternary
                }
	        )},
            {ButtonCodes.SELECT_1, new InputInterpreter(ButtonCodes.SELECT_1,
		        new List<KeyCode>(){ KeyCode.Alpha1},
	            new List<KeyCode>(){ },
                new List<KeyCode>(){ KeyCode.JoystickButton5 },
                new List<KeyCode>(){ KeyCode.JoystickButton13 },

                new List<AxisInterpreter>(){},
                new List<AxisInterpreter>(){new AxisInterpreter("Axis7", greaterThan:true, threshold:0.5f)},
                new List<AxisInterpreter>(){},
                new List<AxisInterpreter>(){new AxisInterpreter("Axis8", greaterThan:true, threshold:-0.5f)},

                new List<AxisData>(){}, new List<AxisData>(){},
                new List<AxisData>(),  new List<AxisData>(){},

                new List<VirtualJoystick>() {}, VirtualJoystickAxis.None,
                new List<VirtualButton>() { Refs.obj.VirtualButtonAction1 },
                new List<Action<string>> { OnSelect1 },
                new List<Action<string, float>> { },
                new List<ControlIndicator>()
                {
                    Refs.obj.KeyboardNumber1,
                    Refs.obj.GamepadDPadUp,
                    Refs.obj.PhoneButton1
                }

	        )},
	        {ButtonCodes.SELECT_2, new InputInterpreter(ButtonCodes.SELECT_2,
	            new List<KeyCode>(){ KeyCode.Alpha2},
	            new List<KeyCode>(){ },
                new List<KeyCode>(){ KeyCode.JoystickButton6 },
                new List<KeyCode>(){ KeyCode.JoystickButton14 },

                new List<AxisInterpreter>(){},
                new List<AxisInterpreter>(){new AxisInterpreter("Axis7", threshold:-0.5f, greaterThan: false)},
                new List<AxisInterpreter>(){},
                new List<AxisInterpreter>(){new AxisInterpreter("Axis8", threshold:0.5f, greaterThan:false)},

                new List<AxisData>(){}, new List<AxisData>(){},
                new List<AxisData>(),  new List<AxisData>(){},

                new List<VirtualJoystick>() {}, VirtualJoystickAxis.None,
                new List<VirtualButton>() { Refs.obj.VirtualButtonAction2 },
                new List<Action<string>> { OnSelect2 },
                new List<Action<string, float>> { },
                new List<ControlIndicator>()
                {
                    Refs.obj.KeyboardNumber2,
                    Refs.obj.GamepadDPadDown,
                    Refs.obj.PhoneButton2
                }
	        )},
	        {ButtonCodes.SELECT_3, new InputInterpreter(ButtonCodes.SELECT_3,
	            new List<KeyCode>(){ KeyCode.Alpha3},
	            new List<KeyCode>(){ },
                new List<KeyCode>(){ KeyCode.JoystickButton8 },
                new List<KeyCode>(){ KeyCode.JoystickButton11 },

                new List<AxisInterpreter>(){},
                new List<AxisInterpreter>(){new AxisInterpreter("Axis6", threshold:-0.5f, greaterThan: false)},
                new List<AxisInterpreter>(){},
                new List<AxisInterpreter>(){new AxisInterpreter("Axis7", threshold:-0.5f, greaterThan:false)},

                new List<AxisData>(){}, new List<AxisData>(){},
                new List<AxisData>(),  new List<AxisData>(){},

                new List<VirtualJoystick>() {}, VirtualJoystickAxis.None,
                new List<VirtualButton>() { Refs.obj.VirtualButtonAction3 },
                new List<Action<string>> { OnSelect3 },
                new List<Action<string, float>> { },
                new List<ControlIndicator>()
                {
                    Refs.obj.KeyboardNumber3,
                    Refs.obj.GamepadDPadLeft,
                    Refs.obj.PhoneButton3
                }
	        )},
	        {ButtonCodes.SELECT_4, new InputInterpreter(ButtonCodes.SELECT_4,
	            new List<KeyCode>(){ KeyCode.Alpha4},
	            new List<KeyCode>(){ },
                new List<KeyCode>(){ KeyCode.JoystickButton7 },
                new List<KeyCode>(){ KeyCode.JoystickButton12 },

                new List<AxisInterpreter>(){},
                new List<AxisInterpreter>(){new AxisInterpreter("Axis6", greaterThan:true, threshold:0.5f)},
                new List<AxisInterpreter>(){},
                new List<AxisInterpreter>(){new AxisInterpreter("Axis7", greaterThan:true, threshold:0.5f)},

                new List<AxisData>(){}, new List<AxisData>(){},
                new List<AxisData>(),  new List<AxisData>(){},

                new List<VirtualJoystick>() {}, VirtualJoystickAxis.None,
                new List<VirtualButton>() { Refs.obj.VirtualButtonAction4 },
                new List<Action<string>> { OnSelect4 },
                new List<Action<string, float>> { },
                new List<ControlIndicator>()
                {
                    Refs.obj.KeyboardNumber4,
                    Refs.obj.GamepadDPadRight,
                    Refs.obj.PhoneButton4
                }
	        )},
            {ButtonCodes.TRIGGER_LEFT, new InputInterpreter(ButtonCodes.TRIGGER_LEFT,
	            new List<KeyCode>(){ KeyCode.Q},
	            new List<KeyCode>(){ },
                new List<KeyCode>(){},
                new List<KeyCode>(){ },

                new List<AxisInterpreter>(){},
                new List<AxisInterpreter>(){ new AxisInterpreter("Axis9", greaterThan:true, threshold:0.95f)},
                new List<AxisInterpreter>(){new AxisInterpreter("Axis5", greaterThan:true, threshold:0.95f)},
                new List<AxisInterpreter>(){new AxisInterpreter("Axis3", greaterThan:true, threshold:0.95f)},

                new List<AxisData>(){}, new List<AxisData>(){},
                new List<AxisData>(),  new List<AxisData>(){},

                new List<VirtualJoystick>() {}, VirtualJoystickAxis.None,
                new List<VirtualButton>() { Refs.obj.VirtualButtonTriggerLeft },
                new List<Action<string>> { OnTriggerLeft },
                new List<Action<string, float>> { },
                new List<ControlIndicator>()
                {
                    Refs.obj.GamepadTriggerLeft,
                    Refs.obj.KeyboardQ,
                    Refs.obj.PhoneTriggerLeft
                }
	        )},
	        {ButtonCodes.TRIGGER_RIGHT, new InputInterpreter(ButtonCodes.TRIGGER_RIGHT,
	            new List<KeyCode>(){ KeyCode.E},
	            new List<KeyCode>(){ },
                new List<KeyCode>(){},
                new List<KeyCode>(){ },

                new List<AxisInterpreter>(){},
                new List<AxisInterpreter>(){ new AxisInterpreter("Axis10", greaterThan:true, threshold:0.95f)},
                new List<AxisInterpreter>(){new AxisInterpreter("Axis6", greaterThan:true, threshold:0.95f)},
                new List<AxisInterpreter>(){new AxisInterpreter("Axis6", greaterThan:true, threshold:0.95f)},

                new List<AxisData>(){}, new List<AxisData>(){},
                new List<AxisData>(),  new List<AxisData>(){},

                new List<VirtualJoystick>() {}, VirtualJoystickAxis.None,
                new List<VirtualButton>() { Refs.obj.VirtualButtonTriggerRight },
                new List<Action<string>> { OnTriggerRight },
                new List<Action<string, float>> { },
                new List<ControlIndicator>()
                {
                    Refs.obj.GamepadTriggerRight,
                    Refs.obj.KeyboardE,
                    Refs.obj.PhoneTriggerRight
                }
	        )},
            {ButtonCodes.SHOULDER_LEFT, new InputInterpreter(ButtonCodes.SHOULDER_LEFT,
	            new List<KeyCode>(){ KeyCode.F},
	            new List<KeyCode>(){ KeyCode.JoystickButton4 },
                new List<KeyCode>(){KeyCode.JoystickButton13},
                new List<KeyCode>(){ KeyCode.JoystickButton4 },

                new List<AxisInterpreter>(){},
                new List<AxisInterpreter>(){},
                new List<AxisInterpreter>(){},
                new List<AxisInterpreter>(){},

                new List<AxisData>(){}, new List<AxisData>(){},
                new List<AxisData>(),  new List<AxisData>(){},

                new List<VirtualJoystick>() {}, VirtualJoystickAxis.None,
                new List<VirtualButton>() { Refs.obj.VirtualButtonShoulderLeft },
                new List<Action<string>> { OnShoulderLeft },
                new List<Action<string, float>> { },
                new List<ControlIndicator>()
                {
                    Refs.obj.GamepadShoulderLeft,
                    Refs.obj.KeyboardF,
                    Refs.obj.PhoneShoulderLeft
                }
	        )},
	        {ButtonCodes.SHOULDER_RIGHT, new InputInterpreter(ButtonCodes.SHOULDER_RIGHT,
                new List<KeyCode>(){ KeyCode.G},
	            new List<KeyCode>(){ KeyCode.JoystickButton5 },
                new List<KeyCode>(){KeyCode.JoystickButton14},
                new List<KeyCode>(){KeyCode.JoystickButton5},

                new List<AxisInterpreter>(){},
                new List<AxisInterpreter>(){},
                new List<AxisInterpreter>(){},
                new List<AxisInterpreter>(){},

                new List<AxisData>(){}, new List<AxisData>(){},
                new List<AxisData>(),  new List<AxisData>(){},

                new List<VirtualJoystick>() {}, VirtualJoystickAxis.None,
                new List<VirtualButton>() { Refs.obj.VirtualButtonShoulderRight },
                new List<Action<string>> { OnShoulderRight },
                new List<Action<string, float>> { },
                new List<ControlIndicator>()
                {
                    Refs.obj.GamepadShoulderRight,
                    Refs.obj.KeyboardG,
                    Refs.obj.PhoneShoulderRight
                }

	        )},
            {ButtonCodes.CATCH_ALL, new InputInterpreter(ButtonCodes.CATCH_ALL,

                allKeys,
	            new List<KeyCode>(){ KeyCode.JoystickButton5 },
                new List<KeyCode>(){KeyCode.JoystickButton14},
                new List<KeyCode>(){ KeyCode.JoystickButton5 },

                new List<AxisInterpreter>(){},
                new List<AxisInterpreter>(){},
                new List<AxisInterpreter>(){},
                new List<AxisInterpreter>(){},

                allAxes, new List<AxisData>(){}, new List<AxisData>(){}, new List<AxisData>(){},

                new List<VirtualJoystick>() {}, VirtualJoystickAxis.None,
                new List<VirtualButton>() { Refs.obj.VirtualButtonShoulderRight },
                new List<Action<string>> { PrintKey },
                new List<Action<string, float>> { PrintAxis },
                new List<ControlIndicator>()
                {
                }

	        )}
            };

	    // Desktop, console and unknown devices turn touch off, and handheld turns it on. Because
	    // the flag starts true, only the first branch can reach SetTouchInput. On a handheld the
	    // assignment matches the current value and does nothing, and any other device type keeps
	    // the default.
	    if (SystemInfo.deviceType == DeviceType.Console 
            || SystemInfo.deviceType == DeviceType.Unknown
            || SystemInfo.deviceType == DeviceType.Desktop)
	    {
	        // This is the path that actually switches the interpreters away from touch, through
	        // the setter's change check.
	        TouchInputEnabled = false;
	    }
	    else if (SystemInfo.deviceType == DeviceType.Handheld) { TouchInputEnabled = true; }

        // Sets the on-screen toggle after the device branch, so it shows the mode that was chosen.
        // This line also dereferences Refs.obj and its TouchInputToggle.
        Refs.obj.TouchInputToggle.isOn = TouchInputEnabled;
	}
	
	// Update is called once per frame
	void Update () {

        // Each interpreter polls its own sources once per frame. Dictionary enumeration order is
        // not guaranteed, so no action's handling should assume another action was interpreted
        // earlier in the same frame. Adding or removing entries in Key2Action during this loop
        // makes the enumerator throw.
        foreach (InputInterpreter action in Key2Action.Values)
        {
            action.Interpret();
        }	    
	}

    /// <summary>
    /// Key callback for PRIMARY_ACTION, whose sources include Control, Mouse0, JoystickButton0 and
    /// JoystickButton16. The key argument is ignored and a fixed label is logged; the handlers
    /// below follow the same pattern.
    /// </summary>
    public void OnActionPrimary(string key)
    {
        Debug.Log("LMB");
    }

    /// <summary>
    /// Registered for SECONDARY_ACTION, which lists Mouse1, both Alt keys, JoystickButton1 and
    /// JoystickButton17.
    /// </summary>
    public void OnActionSecondary(string key)
    {
        Debug.Log("RMB");
    }

    /// <summary>
    /// Registered for TERTIARY_ACTION, which lists Mouse2, both Shift keys, JoystickButton2 and
    /// JoystickButton18.
    /// </summary>
    public void OnActionTertiary(string key)
    {
        Debug.Log("MMB");
    }

    /// <summary>
    /// Registered for QUATERNARY_ACTION, which lists Mouse3, Space, JoystickButton3 and
    /// JoystickButton19.
    /// </summary>
    public void OnActionQuaternary(string key)
    {
        Debug.Log("MB4");
    }

    /// <summary>
    /// Registered for SELECT_1, which listens on Alpha1, JoystickButton5 and JoystickButton13, plus
    /// the Axis7 and Axis8 thresholds.
    /// </summary>
    public void OnSelect1(string key)
    {
        Debug.Log("ACTION 1");
    }

    /// <summary>
    /// Registered for SELECT_2, which uses Alpha2, JoystickButton6 and JoystickButton14, and the
    /// same two axes with greaterThan false.
    /// </summary>
    public void OnSelect2(string key)
    {
        Debug.Log("ACTION 2");
    }

    /// <summary>
    /// Registered for SELECT_3, which uses Alpha3, JoystickButton8 and JoystickButton11, and tests
    /// Axis6 and Axis7 with greaterThan false at -0.5.
    /// </summary>
    public void OnSelect3(string key)
    {
        Debug.Log("ACTION 3");
    }

    /// <summary>
    /// Registered for SELECT_4, the counterpart of SELECT_3: Alpha4, JoystickButton7 and
    /// JoystickButton12, with Axis6 and Axis7 tested with greaterThan true at 0.5.
    /// </summary>
    public void OnSelect4(string key)
    {
        Debug.Log("ACTION 4");
    }

    /// <summary>
    /// Registered for TRIGGER_LEFT, which has no joystick buttons and relies on the Q key and the
    /// 0.95 thresholds on Axis9, Axis5 and Axis3.
    /// </summary>
    public void OnTriggerLeft(string key)
    {
        Debug.Log("TRIGGER LEFT");
    }

    /// <summary>
    /// Registered for TRIGGER_RIGHT, which uses the E key and the 0.95 thresholds on Axis10 and
    /// Axis6, with Axis6 used in two slots.
    /// </summary>
    public void OnTriggerRight(string key)
    {
        Debug.Log("TRIGGER RIGHT");
    }

    /// <summary>
    /// Registered for SHOULDER_LEFT, which uses the F key, JoystickButton4 and JoystickButton13.
    /// </summary>
    public void OnShoulderLeft(string key)
    {
        Debug.Log("SHOULDER LEFT");
    }

    /// <summary>
    /// Registered for SHOULDER_RIGHT, which uses the G key, JoystickButton5 and JoystickButton14.
    /// CATCH_ALL uses the same joystick buttons and the same virtual button.
    /// </summary>
    public void OnShoulderRight(string key)
    {
        Debug.Log("SHOULDER RIGHT");
    }

    /// <summary>
    /// Stores the latest horizontal movement in h. The axis name is unused, so one handler serves
    /// both the HORIZONTAL axis and the left virtual joystick.
    /// </summary>
    public void OnHorizontal(string axis, float value)
    {
        h = value;
    }

    /// <summary>
    /// Stores the latest vertical movement in v, fed by the VERTICAL axis and the vertical axis of
    /// the left virtual joystick.
    /// </summary>
    public void OnVertical(string axis, float value)
    {
        
        v = value;
    }

    /// <summary>
    /// Fed by MOUSE_HORIZONTAL's sources, including the right virtual joystick. mh keeps whichever
    /// value was reported last.
    /// </summary>
    public void OnMouseHorizontal(string axis, float value)
    {
        mh = value;
    }

    /// <summary>
    /// Fed by MOUSE_VERTICAL's sources, including the right virtual joystick's vertical axis. mv
    /// keeps whichever value was reported last.
    /// </summary>
    public void OnMouseVertical(string axis, float value)
    {
        mv = value;
    }

    /// <summary>
    /// CATCH_ALL's key callback. It logs the key name after a KEY prefix, giving a trace of the
    /// keys that interpreter reports.
    /// </summary>
    public void PrintKey(string key)
    {
        Debug.Log("KEY " + key);
    }

    /// <summary>
    /// CATCH_ALL's axis callback. It logs the axis name and value, for example "AXIS Axis3 0.5",
    /// for any of the fourteen axes gathered in allAxes.
    /// </summary>
    public void PrintAxis(string axis, float value)
    {
        Debug.Log("AXIS " + axis + " " + value);
    }
}
