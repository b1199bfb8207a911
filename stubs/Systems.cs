// Stand-in for Unity's static services (Time, Debug, Input, Screen, ScreenCapture, PlayerPrefs, Application,
// SystemInfo) and inspector attributes, written from the calls in src/: not Unity's code.
// Input is the devices' stand-in: the host says what is pressed or moved.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        /// <summary>
        /// The frame's seconds times timeScale
        /// </summary>
        public static float deltaTime { get; internal set; }

        public static float timeScale { get; set; } = 1;
    }

    /// <summary>
    /// Writes to the console
    /// </summary>
    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        public static void LogError(object message)
        {
            Console.WriteLine("Error: " + message);
        }
    }

    /// <summary>
    /// The devices: the host presses keys and buttons, moves axes and connects pads
    /// </summary>
    public static class Input
    {
        static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        static readonly HashSet<string> buttonsDown = new HashSet<string>();
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

        /// <summary>
        /// Names of the connected pads
        /// </summary>
        public static string[] Pads = new string[0];

        /// <summary>
        /// Begins a key's press: GetKeyDown is true for it during the next frame
        /// </summary>
        public static void Press(KeyCode key)
        {
            keysDown.Add(key);
        }

        /// <summary>
        /// Begins a named button's press, such as "LMB": GetButtonDown is true for it during the next frame
        /// </summary>
        public static void Press(string button)
        {
            buttonsDown.Add(button);
        }

        /// <summary>
        /// Moves a named axis; it keeps the value until moved again
        /// </summary>
        public static void SetAxis(string axisName, float value)
        {
            axes[axisName] = value;
        }

        public static float GetAxis(string axisName)
        {
            // An axis that was never set gives 0 in this stub, unlike Unity, which throws an
            // ArgumentException for an axis that is not set up.
            return axes.TryGetValue(axisName, out float value) ? value : 0;
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return keysDown.Contains(key);
        }

        public static bool GetButtonDown(string buttonName)
        {
            return buttonsDown.Contains(buttonName);
        }

        public static string[] GetJoystickNames()
        {
            return (string[])Pads.Clone();
        }

        internal static void EndFrame()
        {
            keysDown.Clear();
            buttonsDown.Clear();
        }
    }

    public enum KeyCode
    {
        Help,
        Space,
        Alpha1,
        Alpha2,
        Alpha3,
        Alpha4,
        E,
        F,
        G,
        Q,
        RightShift,
        LeftShift,
        RightControl,
        LeftControl,
        RightAlt,
        LeftAlt,
        Mouse0,
        Mouse1,
        Mouse2,
        Mouse3,
        JoystickButton0,
        JoystickButton1,
        JoystickButton2,
        JoystickButton3,
        JoystickButton4,
        JoystickButton5,
        JoystickButton6,
        JoystickButton7,
        JoystickButton8,
        JoystickButton11,
        JoystickButton12,
        JoystickButton13,
        JoystickButton14,
        JoystickButton16,
        JoystickButton17,
        JoystickButton18,
        JoystickButton19
    }

    public static class Screen
    {
        public static int width { get; private set; } = 1920;

        public static int height { get; private set; } = 1080;

        public static void SetResolution(int width, int height, bool fullscreen)
        {
            // In this stub the size changes at once and fullscreen is ignored, unlike Unity, which
            // applies the change at the end of the frame.
            Screen.width = width;
            Screen.height = height;
        }
    }

    public static class ScreenCapture
    {
        /// <summary>
        /// Writes a blank placeholder file of that name: there is no renderer
        /// </summary>
        public static void CaptureScreenshot(string filename)
        {
            File.WriteAllBytes(filename, new byte[0]);
        }
    }

    /// <summary>
    /// Keeps its values in a plain file, one key=value a line, so that a value set in one run is read in the next
    /// </summary>
    public static class PlayerPrefs
    {
        public static string FilePath = "PlayerPrefs.txt";

        public static float GetFloat(string key, float defaultValue)
        {
            return Read().TryGetValue(key, out string value) ? float.Parse(value, CultureInfo.InvariantCulture) : defaultValue;
        }

        public static void SetFloat(string key, float value)
        {
            Dictionary<string, string> prefs = Read();
            prefs[key] = value.ToString("R", CultureInfo.InvariantCulture);
            // Every set rewrites the file at once in this stub, unlike Unity, which keeps changes
            // in memory until PlayerPrefs.Save or a normal quit.
            File.WriteAllLines(FilePath, prefs.Select(p => p.Key + "=" + p.Value));
        }

        static Dictionary<string, string> Read()
        {
            return !File.Exists(FilePath) ? new Dictionary<string, string>()
                : File.ReadAllLines(FilePath).Select(l => l.Split('=', 2)).ToDictionary(p => p[0], p => p[1]);
        }
    }

    public static class Application
    {
        /// <summary>
        /// This machine's OS, unless the host or a test sets another, as a device would
        /// </summary>
        public static RuntimePlatform platform { get; set; } = OperatingSystem.IsWindows() ? RuntimePlatform.WindowsPlayer
            : OperatingSystem.IsMacOS() ? RuntimePlatform.OSXPlayer : RuntimePlatform.LinuxPlayer;

        /// <summary>
        /// Reports the URL: there is no browser here
        /// </summary>
        public static void OpenURL(string url)
        {
            Console.WriteLine("OpenURL " + url);
        }

        /// <summary>
        /// Ends the frame loop
        /// </summary>
        public static void Quit()
        {
            Engine.Running = false;
        }
    }

    public enum RuntimePlatform
    {
        OSXEditor,
        OSXPlayer,
        WindowsPlayer,
        WindowsEditor,
        LinuxPlayer
    }

    public enum DeviceType
    {
        Unknown,
        Handheld,
        Console,
        Desktop
    }

    public static class SystemInfo
    {
        /// <summary>
        /// This machine, a desktop, unless the host or a test sets another, as a device would
        /// </summary>
        public static DeviceType deviceType { get; set; } = DeviceType.Desktop;
    }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class RangeAttribute : Attribute
    {
        public RangeAttribute(float min, float max)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        public RequireComponent(Type type)
        {
        }
    }
}
