/*
 * Turns one named control's inputs into events. Each Interpret call on an active control sends a
 * press from keys or thresholded axes to the button listeners, and the strongest analog value to
 * the axis listeners. Inputs come from a shared list plus Windows, Mac and Linux lists, picked
 * through Control.ForPlatform, and on-screen joysticks and buttons add touch input. The
 * constructor looks up the mapping for the ID in InputController.MappingNames to decide activity,
 * label the indicators and wire the virtual buttons.
 */
using System.Collections.Generic;
using UnityEngine;

public class InputInterpreter
{

    public string ID;

    /// <summary>
    /// A press is reported only while this is false. It clears once no key or axis reads as down.
    /// </summary>
    public bool WasButtonDownLastFrame;

    public bool IsControlActive;

    /// <summary>
    /// Buttons that are the same on Linux, Windows and Mac
    /// </summary>
    public List<KeyCode> Buttons;

    public List<KeyCode> ButtonsWin;

    public List<KeyCode> ButtonsMac;

    public List<KeyCode> ButtonsLinux;

    public List<AxisInterpreter> ButtonAxis;

    public List<AxisInterpreter> ButtonAxisWin;

    public List<AxisInterpreter> ButtonAxisMac;

    public List<AxisInterpreter> ButtonAxisLinux;

    /// <summary>
    /// Axes that are the same on Linux, Windows and Mac
    /// </summary>
    public List<AxisData> Axis;

    public List<AxisData> AxisWin;

    public List<AxisData> AxisMac;

    public List<AxisData> AxisLinux;

    public List<VirtualJoystick> VirtualJoysticks;

    public VirtualJoystickAxis VirtualJoystickAxis;

    public List<VirtualButton> VirtualButtons;

    public List<System.Action<string>> ButtonListeners;

    public List<System.Action<string, float>> AxisListeners;

    /// <summary>
    /// Every list argument must be non-null, though empty is fine, because the lists are iterated
    /// without null checks here and in Interpret.
    /// </summary>
    public InputInterpreter(string id, 

        List<KeyCode> buttons, 
        List<KeyCode> buttonsWin, 
        List<KeyCode> buttonsMac, 
        List<KeyCode> buttonsLinux,

        List<AxisInterpreter> buttonAxis, 
        List<AxisInterpreter> buttonAxisWin, 
        List<AxisInterpreter> buttonAxisMac, 
        List<AxisInterpreter> buttonAxisLinux,

        List<AxisData> axis,
        List<AxisData> axisWin,
        List<AxisData> axisMac, 
        List<AxisData> axisLinux,

        List<VirtualJoystick> virtualJoysticks,
        VirtualJoystickAxis virtualJoystickAxis,

        List<VirtualButton> virtualButtons,

        List<System.Action<string>> buttonListeners, 
        List<System.Action<string, float>> axisListeners,
        List<ControlIndicator> MappingDisplays)
    {
        ID = id;

        Buttons = buttons;
        ButtonsWin = buttonsWin;
        ButtonsMac = buttonsMac;
        ButtonsLinux = buttonsLinux;

        ButtonAxis = buttonAxis;
        ButtonAxisWin = buttonAxisWin;
        ButtonAxisMac = buttonAxisMac;
        ButtonAxisLinux = buttonAxisLinux;

        Axis = axis;
        AxisWin = axisWin;
        AxisMac = axisMac;
        AxisLinux = axisLinux;

        VirtualJoysticks = virtualJoysticks;
        VirtualJoystickAxis = virtualJoystickAxis;
        VirtualButtons = virtualButtons;

        ButtonListeners = buttonListeners;
        AxisListeners = axisListeners;

        // Activity is decided once, here. A control whose mapping is not in use hides its
        // indicators, and Interpret ignores it.
        IsControlActive = InputController.MappingNames[id].MappingInUse;
        foreach (ControlIndicator indicator in MappingDisplays)
        {
            indicator.SetActive(IsControlActive);
            indicator.Setup(InputController.MappingNames[id].MappingName);
            
        }

        foreach (VirtualButton vb in VirtualButtons)
        {
            vb.SetUp(ButtonListeners, InputController.MappingNames[id].ButtonName, InputController.MappingNames[id].MappingInUse);
        }

        // Shows or hides the virtual controls to match the current touch setting.
        SetTouchInput(InputController.obj.TouchInputEnabled);
    }

    public void Interpret()
    {
        if (!IsControlActive)
        {
            return;
        }

        InterpretButton();
        InterpretAxis();
    }

    public void InterpretButton()
    {
        // Keys take priority over axis-buttons. A key's GetKeyDown is true only on the press
        // frame, so the flag clears the next frame. An axis-button stays down while held, so its
        // listeners fire once until the axis drops back past the threshold.
        string button = GetKeyDown();
        if (string.IsNullOrEmpty(button))
        {
            button = GetAxisDown();
        }

        if (!string.IsNullOrEmpty(button))
        {
            if (!WasButtonDownLastFrame)
            {
                WasButtonDownLastFrame = true;
                foreach (System.Action<string> f in ButtonListeners)
                {
                    f.Invoke(button);
                }
            }
        }
        else
        {
            WasButtonDownLastFrame = false;
        }
    }

    public void InterpretAxis()
    {
        float axis = 0;
        string axisName = null;
        // Keeps the reading with the largest magnitude across shared axes, platform axes and
        // virtual joysticks, with ties going to the earlier source. For example, a shared axis at
        // 0.4 and a platform axis at -0.7 give -0.7 under the platform axis name. MultiplyFactor
        // scales or flips each reading first.
        foreach (AxisData f in Axis)
        {
            float tempAxis = Input.GetAxis(f.AxisName) * f.MultiplyFactor;
            if (Mathf.Abs(tempAxis) > Mathf.Abs(axis))
            {
                axis = tempAxis;
                axisName = f.AxisName;
            }
        }
        foreach (AxisData f in Control.ForPlatform(AxisWin, AxisMac, AxisLinux))
        {
            float tempAxis = Input.GetAxis(f.AxisName) * f.MultiplyFactor;
            if (Mathf.Abs(tempAxis) > Mathf.Abs(axis))
            {
                axis = tempAxis;
                axisName = f.AxisName;
            }
        }

        foreach (VirtualJoystick vj in VirtualJoysticks)
        {
            Vector2 vjAxes = vj.Interpret();
            // Every joystick contributes the same component, chosen by VirtualJoystickAxis.
            switch (VirtualJoystickAxis)
            {
                case VirtualJoystickAxis.Horizontal:
                    if (Mathf.Abs(vjAxes.x) > Mathf.Abs(axis))
                    {
                        axis = vjAxes.x;
                        axisName = vj.name;
                    }
                    break;
                case VirtualJoystickAxis.Vertical:
                    if (Mathf.Abs(vjAxes.y) > Mathf.Abs(axis))
                    {
                        axis = vjAxes.y;
                        axisName = vj.name;
                    }
                    break;
            }
        }

        // A centred input sends nothing, so listeners never get an explicit zero.
        if (Mathf.Abs(axis) >= 0.0001f)
        {
            foreach (System.Action<string, float> f in AxisListeners)
            {
                f.Invoke(axisName, axis);
            }
        }
    }

    public string GetKeyDown()
    {
        foreach (KeyCode button in Buttons)
        {
            if (Input.GetKeyDown(button))
            {
                // Returns the KeyCode's enum name, such as Space, which is what button listeners
                // receive.
                return button.ToString();
            }
        }

        foreach (KeyCode button in Control.ForPlatform(ButtonsWin, ButtonsMac, ButtonsLinux))
        {
            if (Input.GetKeyDown(button))
            {
                return button.ToString();
            }
        }
        return null;
    }

    public string GetAxisDown()
    {
        foreach (AxisInterpreter ai in ButtonAxis)
        {

            if (ai.IsDown())
            {
                // The press is reported by the axis name rather than a key name.
                return ai.AxisName;
            }
        }
        foreach (AxisInterpreter ai in Control.ForPlatform(ButtonAxisWin, ButtonAxisMac, ButtonAxisLinux))
        {

            if (ai.IsDown())
            {
                return ai.AxisName;
            }
        }
        return null;
    }

    public void SetTouchInput(bool touch)
    {
        // Toggles the GameObjects of every virtual button and joystick. Hidden joysticks are still
        // polled by InterpretAxis.
        foreach (VirtualButton VB in VirtualButtons)
        {
            VB.gameObject.SetActive(touch);
        }
        foreach (VirtualJoystick VJ in VirtualJoysticks)
        {
            VJ.gameObject.SetActive(touch);
        }
    }
}
