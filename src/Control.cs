using UnityEngine;

/// <summary>
/// A control with a control key and possibly an axis. 
/// </summary>
public class Control  {


    /// <summary>
    /// x-axis in Windows, as per Unity input settings, Axes
    /// </summary>
    public string AxisNameWin;

    /// <summary>
    /// x-axis on MacOS, as per Unity input settings, Axes
    /// </summary>
    public string AxisNameMac;

    /// <summary>
    /// x-axis on Linux, as per Unity input settings, Axes
    /// </summary>
    public string AxisNameLinux;

    /// <summary>
    /// x-axis on platform, as per Unity input settings, Axes
    /// </summary>
    public string AxisName = "";

    /// <summary>
    /// Keycode on Windows
    /// </summary>
    public KeyCode KeyCodeWin;

    /// <summary>
    /// Keycode on Mac
    /// </summary>
    public KeyCode KeyCodeMac;

    /// <summary>
    /// Keycode on Linux
    /// </summary>
    public KeyCode KeyCodeLinux;

    /// <summary>
    /// The actual key code used on the current platform
    /// </summary>
    public KeyCode KeyCode = KeyCode.Help;

    /// <summary>
    /// Text that describes how the player should press the key
    /// </summary>
    public ControlIndicator Indicator;

    /// <summary>
    /// Control with an axis
    /// </summary>
    /// <param name="axisName"></param>
    /// <param name="indicator"></param>
    public Control(string axisName, ControlIndicator indicator)
    {
        AxisName = axisName;
        Indicator = indicator;
    }

    /// <summary>
    /// Control with an axis
    /// </summary>
    /// <param name="axisNameWin"></param>
    /// <param name="axisNameMac"></param>
    /// <param name="axisNameLinux"></param>
    /// <param name="indicator"></param>
    public Control(string axisNameWin, string axisNameMac, string axisNameLinux, ControlIndicator indicator)
    {
        // AxisName keeps its empty default here, so GetAxis chooses among these three names each
        // time it is called.
        AxisNameWin = axisNameWin;
        AxisNameMac = axisNameMac;
        AxisNameLinux = axisNameLinux;
        Indicator = indicator;
    }

    /// <summary>
    /// Control that only has a key code, so no axis is used
    /// </summary>
    /// <param name="keyCode"></param>
    /// <param name="indicator"></param>
    public Control(KeyCode keyCode, ControlIndicator indicator)
    {
        KeyCode = keyCode;
        Indicator = indicator;
    }

    /// <summary>
    /// Control that only has a key code, so no axis is used
    /// </summary>
    /// <param name="keyCodeWin"></param>
    /// <param name="keyCodeMac"></param>
    /// <param name="keyCodeLinux"></param>
    /// <param name="indicator"></param>
    public Control(KeyCode keyCodeWin, KeyCode keyCodeMac, KeyCode keyCodeLinux, ControlIndicator indicator)
    {
        // KeyCode keeps its Help default here, so GetKey chooses among these three codes each time
        // it is called.
        KeyCodeWin = keyCodeWin;
        KeyCodeMac = keyCodeMac;
        KeyCodeLinux = keyCodeLinux;
        Indicator = indicator;
    }

    /// <summary>
    /// The x-axis name on the current platform
    /// </summary>
    /// <returns></returns>
    public string GetAxis()
    {
        // An empty AxisName means no single name was given, and the per-platform names decide
        // instead.
        if (AxisName != "")
        {
            return AxisName;
        }

        return ForPlatform(AxisNameWin, AxisNameMac, AxisNameLinux);
    }

    /// <summary>
    /// The keycode on the current platform
    /// </summary>
    /// <returns></returns>
    public KeyCode GetKey()
    {
        // KeyCode.Help is the default and serves as the unset marker, so a control deliberately
        // bound to Help still falls through to the per-platform codes.
        if (KeyCode != KeyCode.Help)
        {
            return KeyCode;
        }

        return ForPlatform(KeyCodeWin, KeyCodeMac, KeyCodeLinux);
    }

    /// <summary>
    /// The one of the three for the current platform: Windows, MacOS, else Linux
    /// </summary>
    /// <returns></returns>
    public static T ForPlatform<T>(T win, T mac, T linux)
    {
        // Player and editor count alike. Every platform other than Windows and macOS, including
        // mobile and web, gets the third value.
        switch (Application.platform)
        {
            case RuntimePlatform.WindowsPlayer:
            case RuntimePlatform.WindowsEditor:
                return win;
            case RuntimePlatform.OSXPlayer:
            case RuntimePlatform.OSXEditor:
                return mac;
            default:
                return linux;
        }
    }
}
