/*
 * Collects scene objects dragged in through the Inspector and publishes this component through the
 * static obj field, so other code can reach them as Refs.obj.Field without searching the scene.
 * The fields are plain public references grouped by Header: input widgets, help and settings UI,
 * control indicators for mouse, gamepad, keyboard and phone, and the game's screens. This class
 * only holds them and never reads or changes them.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;


/// <summary>
/// Holds references used by scripts
/// <para />
/// Assign scene objects to remove the requirement to manually re-reference objects
/// </summary>
public class Refs : MonoBehaviour
{
    // Public/static reference to this object.
    public static Refs obj;

    /// <summary>
    /// Headers only group fields in the Inspector; any reference left unassigned there stays null
    /// at runtime.
    /// </summary>
    [Header("Canvas")]
    public Canvas Canvas;

    [Header("Virtual Joysticks")]
    public VirtualJoystick VirtualJoystickLeft;
    public VirtualJoystick VirtualJoystickRight;

    /// <summary>
    /// Twelve buttons in all. VirtualButton.SetUp hides a button whose buttonInUse is false, and
    /// INPUT_OnPress hands each callback the GameObject's name, so renaming these scene objects
    /// changes the string callbacks receive.
    /// </summary>
    [Header("Virtual Button")]
    public VirtualButton VirtualButtonPrimary;
    public VirtualButton VirtualButtonSecondary;
    public VirtualButton VirtualButtonTertiary;
    public VirtualButton VirtualButtonQuaternary;
    public VirtualButton VirtualButtonAction1;
    public VirtualButton VirtualButtonAction2;
    public VirtualButton VirtualButtonAction3;
    public VirtualButton VirtualButtonAction4;
    public VirtualButton VirtualButtonTriggerLeft;
    public VirtualButton VirtualButtonTriggerRight;
    public VirtualButton VirtualButtonShoulderLeft;
    public VirtualButton VirtualButtonShoulderRight;

    /// <summary>
    /// Each of the four Help panels has a Button field with the same suffix beside it.
    /// </summary>
    [Header("Help Panel")]
    public GameObject InstructionsScreen;
    public TextMeshProUGUI TitleText;
    public TextMeshProUGUI InstructionsText;
    public TextMeshProUGUI CreditsText;
    public TextMeshProUGUI FullCreditsText;
    public RectTransform FullCreditsRT;
    public GameObject HelpInstructionsPanel;
    public GameObject HelpCreditsPanel;
    public GameObject HelpSettingsPanel;
    public GameObject HelpControlsPanel;
    public Button HelpInstructionsButton;
    public Button HelpCreditsButton;
    public Button HelpSettingsButton;
    public Button HelpControlsButton;

    [Header("Settings")]
    public Slider VolumeSlider;
    public Toggle TouchInputToggle;

    /// <summary>
    /// Each indicator's SetActive shows or hides its whole GameObject, and Setup writes the control
    /// name into its Text label.
    /// </summary>
    [Header("Control Bindings - Mouse")]
    public ControlIndicator MouseLeft;
    public ControlIndicator MouseRight;
    public ControlIndicator MouseMiddle;
    public ControlIndicator Mouse4;
    public ControlIndicator MouseHorizontal;
    public ControlIndicator MouseVertical;

    [Header("Control Bindings - Gamepad")]
    public ControlIndicator GamepadA;
    public ControlIndicator GamepadB;
    public ControlIndicator GamepadX;
    public ControlIndicator GamepadY;
    public ControlIndicator GamepadTriggerLeft;
    public ControlIndicator GamepadTriggerRight;
    public ControlIndicator GamepadShoulderLeft;
    public ControlIndicator GamepadShoulderRight;
    public ControlIndicator GamepadDPadUp;
    public ControlIndicator GamepadDPadDown;
    public ControlIndicator GamepadDPadLeft;
    public ControlIndicator GamepadDPadRight;
    public ControlIndicator GamepadJoystickLeftHorizontal;
    public ControlIndicator GamepadJoystickLeftVertical;
    public ControlIndicator GamepadJoystickRightHorizontal;
    public ControlIndicator GamepadJoystickRightVertical;

    [Header("Control Bindings - Keyboard")]
    public ControlIndicator KeyboardHorizontal;
    public ControlIndicator KeyboardVertical;
    public ControlIndicator KeyboardCtrl;
    public ControlIndicator KeyboardAlt;
    public ControlIndicator KeyboardShift;
    public ControlIndicator KeyboardSpace;
    public ControlIndicator KeyboardEnter;
    public ControlIndicator KeyboardEsc;
    public ControlIndicator KeyboardNumber1;
    public ControlIndicator KeyboardNumber2;
    public ControlIndicator KeyboardNumber3;
    public ControlIndicator KeyboardNumber4;
    public ControlIndicator KeyboardQ;
    public ControlIndicator KeyboardE;
    public ControlIndicator KeyboardF;
    public ControlIndicator KeyboardG;

    [Header("Control Bindings - Phone")]
    public ControlIndicator PhoneHorizontal;
    public ControlIndicator PhoneVertical;
    public ControlIndicator PhoneMouseHorizontal;
    public ControlIndicator PhoneMouseVertical;
    public ControlIndicator PhonePrimary;
    public ControlIndicator PhoneSecondary;
    public ControlIndicator PhoneTertiary;
    public ControlIndicator PhoneQuarternary;
    public ControlIndicator PhoneButton1;
    public ControlIndicator PhoneButton2;
    public ControlIndicator PhoneButton3;
    public ControlIndicator PhoneButton4;
    public ControlIndicator PhoneTriggerLeft;
    public ControlIndicator PhoneTriggerRight;
    public ControlIndicator PhoneShoulderLeft;
    public ControlIndicator PhoneShoulderRight;

    /// <summary>
    /// GameStartFadeOut sets its alpha from a timer that starts at 1.1 and deactivates its own
    /// GameObject once alpha reaches 0.01 or less, roughly 1.09 seconds in.
    /// </summary>
    [Header("UI Screens")]
    public GameStartFadeOut GameStartFader;
    public GameObject GameButtons;
    public AudioSource MusicAudio;
    public GameObject GameOverScreen;
    public GameObject ScoreDisplay;
    public GameObject PauseScreen;
    public TextMeshProUGUI GameOverHeader;


    /// <summary>
    /// Keeps a reference to this object
    /// </summary>
    void Awake()
    {
        // Each Awake overwrites obj, so with several Refs the last one to wake is kept; Unity runs
        // Awake on active objects before any Start, so reading obj from Start onward sees it.
        obj = this;
    }
}
