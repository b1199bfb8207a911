/*
 * Runs a single game session, driven by GameState. Each state change is followed by UpdateUI,
 * which hides every screen and shows only the ones for the current state. Start fills in the UI
 * text, volume and help panels, then lays out a row of year labels and seven linked dominoes.
 * Update steers the camera, ramps GameSpeed and fades colours, but only while the state is
 * PLAYING. GetCategoryColor reads the mutable UIColors list, so the grey fade also changes what
 * later lookups return.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameController : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake. Other scripts reach the controller through it, and it holds whichever
    /// instance woke last.
    /// </summary>
    public static GameController obj;

    public const string TITLE = "Dominoes";
    public const string INSTRUCTIONS = "Click on the dominoes";
    public const string AUTHOR = "Sam Rivera";
    public const string DATE = "9 February 2019";
    public const string JAM = "1 hour game jam 198";
    public const string THEME = "Minimalist";

    /// <summary>
    /// Credits to be displayed in the game from top (developer) to bottom.
    /// </summary>
    public const string CREDITS = 
        "<b>Game Developer</b>\n" +
          "Sam Rivera\n\n" +
        "<b>One Hour Game Jam Theme Song</b>\n" +
          "Pixelwave, Tonecraft\n\n" +
        "<b>One Hour Game Jam Logo</b>\n" +
          "Pixelwave\n\n";

    /// <summary>
    /// Each entry pairs a category with its normal colour and the grey it fades to when
    /// GameProgression is 1. A category missing from this list makes GetCategoryColor log an error
    /// and return magenta.
    /// </summary>
    public List<UIColor> UIColors = new List<UIColor>()
    {
        new UIColor(ColorCategory.BACKGROUND, Color.blue, Color.gray),
        new UIColor(ColorCategory.BUTTON, Color.blue, Color.gray),
        new UIColor(ColorCategory.PANEL, Color.black, Color.gray),
        new UIColor(ColorCategory.TEXT, Color.white, Color.gray),
        new UIColor(ColorCategory.TEXT_HIGHLIGHT, Color.yellow, Color.gray),
        new UIColor(ColorCategory.DANGER, Color.red, Color.gray),
        new UIColor(ColorCategory.WARNING, Color.yellow, Color.gray),
        new UIColor(ColorCategory.INFO, Color.cyan, Color.gray),
        new UIColor(ColorCategory.SUCCESS, Color.green, Color.gray)
    };

    // INIT
    void Awake()
    {
        // Time.timeScale survives a scene load, so restarting from a paused game (scale 0) needs
        // this reset to 1.
        Time.timeScale = 1;

        GameState = GameStates.INSTRUCTIONS;

        obj = this;
    }

    // Use this for initialization
    void Start()
    {
        Refs.obj.GameStartFader.gameObject.SetActive(true);
        Refs.obj.CreditsText.text = "This game was made by " + AUTHOR + "\n" + DATE + " for " + JAM + ". Theme \"" + THEME + "\"";
        Refs.obj.TitleText.text = TITLE;
        Refs.obj.InstructionsText.text = INSTRUCTIONS;

        // Reads the saved volume, or 1 when nothing is stored, and applies it to existing
        // AudioSources through the Volume setter. INPUT_SetVolume writes the same key.
        Volume = PlayerPrefs.GetFloat("Volume", 1);
        Refs.obj.VolumeSlider.value = Volume;

        Camera.main.backgroundColor = GetCategoryColor(ColorCategory.BACKGROUND);

        Validate();

        Refs.obj.FullCreditsText.text = CREDITS;
        // Grows the credits rect to the text's preferred height so the whole credits string fits,
        // keeping the current width.
        Refs.obj.FullCreditsRT.sizeDelta = new Vector2(Refs.obj.FullCreditsRT.rect.width, Refs.obj.FullCreditsText.preferredHeight);

        CloseAllHelpPanels();
        OpenHelpPanel("INSTRUCTIONS");
        UpdateUI();

        // Each call advances Date by one and places its label 30 units further right. Only the
        // seventeenth call is flagged as the last year, and its RectTransform becomes the camera's
        // final target.
        SpawnNextDateIndicator();
        SpawnNextDateIndicator();
        SpawnNextDateIndicator();
        SpawnNextDateIndicator();
        SpawnNextDateIndicator();
        SpawnNextDateIndicator();
        SpawnNextDateIndicator();
        SpawnNextDateIndicator();
        SpawnNextDateIndicator();
        SpawnNextDateIndicator();
        SpawnNextDateIndicator();
        SpawnNextDateIndicator();
        SpawnNextDateIndicator();
        SpawnNextDateIndicator();
        SpawnNextDateIndicator();
        SpawnNextDateIndicator();
        SpawnNextDateIndicator(true);
        SpawnNextDateIndicator();
        SpawnNextDateIndicator();
        SpawnNextDateIndicator();

        // Spawns seven dominoes, each linked from the one before. LastDominoSpawned must already
        // be non-null here.
        for (int i = 0; i < 7; i++)
        {
            SpawnNextDomino();
        }
    }

    public void Validate()
    {
        if (Refs.obj.MusicAudio.clip == null)
        {
            Debug.Log("Select Music");
            return;
        }
    }

    public List<Vector2> ScreenshotResolutions = new List<Vector2>();

    public int LastScreenshotCapturedIndex = 0;

    public int LastScreenResizeIndex = 0;

    // Update is called once per frame
    void Update()
    {
        // ScreenshotResolutions is empty by default, so both blocks do nothing. With entries, both
        // indices advance once per frame. Each frame captures the screen at its current size, with
        // the file named by that width and height, and then requests the next windowed resolution.
        if (LastScreenshotCapturedIndex < ScreenshotResolutions.Count)
        {
            int width = Screen.width;
            int height = Screen.height;
            ScreenCapture.CaptureScreenshot("screenshot_" + width + "x" + height + ".png");
            LastScreenshotCapturedIndex++;
        }

        if (LastScreenResizeIndex < ScreenshotResolutions.Count)
        {
            int width = Mathf.RoundToInt(ScreenshotResolutions[LastScreenResizeIndex].x);
            int height = Mathf.RoundToInt(ScreenshotResolutions[LastScreenResizeIndex].y);
            Screen.SetResolution(width, height, false);
            LastScreenResizeIndex++;
        }

        // Everything below is gameplay, skipped while paused, on instructions or after the game
        // ends.
        if (GameState != GameStates.PLAYING)
        {
            return;
        }

        // Eases the camera toward CameraTargetX, or toward the last year's label once reached,
        // keeping y at 0 and z at -10. At 60 fps the factor 2 × deltaTime is about 0.033, so each
        // frame closes roughly 3% of the remaining gap.
        if (!LastYearReached)
        {
            Camera.main.transform.position = Vector3.Lerp(Camera.main.transform.position, new Vector3(CameraTargetX, 0, -10), CameraMove.CAMERA_LERP_SPEED * Time.deltaTime);
        }
        else
        {
            Camera.main.transform.position = Vector3.Lerp(Camera.main.transform.position, new Vector3(LastYearRT.position.x, 0, -10), CameraMove.CAMERA_LERP_SPEED * Time.deltaTime);
        }

        // Recovers GameSpeed at 0.5 per second, capped at 1. After OnFirstDominoFall sets 0.1, it
        // takes (1 - 0.1) / 0.5 = 1.8 seconds of play to reach full speed.
        GameSpeed = Mathf.Min(1, GameSpeed + Time.deltaTime * 0.5f);

        if (obj.ActiveDateIndicator != null)
        {
            // Keeps the active date label horizontally centred on the moving camera.
            RectTransform rt = obj.ActiveDateIndicator.text.GetComponent<RectTransform>();
            Vector3 rtp = rt.position;
            rtp.x = Camera.main.transform.position.x;
            rt.position = rtp;
        }

        // At GameProgression 1, the background and every UIColor move a fraction of the way toward
        // grey each frame.
        if (GameProgression == 1)
        {
            Camera.main.backgroundColor = Color.Lerp(Camera.main.backgroundColor, Color.grey, Time.deltaTime);
            foreach (UIColor c in UIColors)
            {
                c.Color = Color.Lerp(c.Color, c.GrayColor, Time.deltaTime);
            }
        }
    }

    // PLAYING GAME
    public void PauseGame()
    {
        GameState = GameStates.PAUSED;
        Time.timeScale = 0;
        UpdateUI();
    }
    public void UnpauseGame()
    {
        GameState = GameStates.PLAYING;
        Time.timeScale = 1;
        UpdateUI();
    }
    public void INPUT_PauseGame()
    {
        PauseGame();
    }
    public void INPUT_UnpauseGame()
    {
        UnpauseGame();
    }

    // CREDITS
    /// <summary>
    /// Opens Twitter in web browser
    /// </summary>
    public void INPUT_OpenTwitter()
    {
        Application.OpenURL("https://twitter.com/SamRiveraGames");
    }
    /// <summary>
    /// Opens the developer's website in web browser
    /// </summary>
    public void INPUT_OpenRenvaVel()
    {
        Application.OpenURL("https://samrivera.example/");
    }
    /// <summary>
    /// Opens One Hour Game Jam in web browser
    /// </summary>
    public void INPUT_OpenJam()
    {
        Application.OpenURL("https://onehourgamejam.com/");
    }

    // HELPDIALOG
    /// <summary>
    /// Show the instructions again
    /// </summary>
    public void INPUT_OpenInstructions()
    {
        GameState = GameStates.INSTRUCTIONS;

        CloseAllHelpPanels();
        OpenHelpPanel("INSTRUCTIONS");
        UpdateUI();
    }

    /// <summary>
    /// Close the instructions and continue playing.
    /// </summary>
    public void INPUT_CloseInstructions()
    {
        GameState = GameStates.PLAYING;
        UpdateUI();
    }
    public float Volume
    {
        get { return _volume; }
        // Applies the value to every AudioSource that exists at that moment. Sources created later
        // keep their own volume.
        set {
            _volume = value;
            foreach (AudioSource a in FindObjectsOfType(typeof(AudioSource)) as AudioSource[])
            {
                a.volume = _volume;
            }
        }
    }
    private float _volume = 1;
    public void INPUT_SetVolume()
    {
        Volume = Refs.obj.VolumeSlider.value;
        // Persists the slider value under the key that Start reads back.
        PlayerPrefs.SetFloat("Volume", Volume);
    }
    public void INPUT_Restart()
    {
        // Reloading the scene recreates this controller, so Awake and Start set everything up
        // again.
        SceneManager.LoadScene("scene");
    }
    public void INPUT_QuitGame()
    {
        Application.Quit();
    }

    // HELP PANEL
    public void INPUT_OpenHelpPanel(string panel)
    {
        CloseAllHelpPanels();
        OpenHelpPanel(panel);
    }
    private void CloseAllHelpPanels()
    {
        // Resets the four tab buttons and hides all four panels, after which OpenHelpPanel shows
        // one.
        Refs.obj.HelpInstructionsButton.interactable = true;
        Refs.obj.HelpCreditsButton.interactable = true;
        Refs.obj.HelpSettingsButton.interactable = false;
        Refs.obj.HelpControlsButton.interactable = false;

        Refs.obj.HelpInstructionsPanel.SetActive(false);
        Refs.obj.HelpCreditsPanel.SetActive(false);
        Refs.obj.HelpSettingsPanel.SetActive(false);
        Refs.obj.HelpControlsPanel.SetActive(false);
    }

    private void OpenHelpPanel(string panel)
    {
        CloseAllHelpPanels();
        // The open panel's button becomes non-interactable so the current tab cannot be clicked
        // again. An unknown identifier logs an error and leaves every panel hidden.
        switch (panel)
        {
            case "INSTRUCTIONS":
                Refs.obj.HelpInstructionsPanel.SetActive(true);
                Refs.obj.HelpInstructionsButton.interactable = false;
                break;
            case "CREDITS":
                Refs.obj.HelpCreditsPanel.SetActive(true);
                Refs.obj.HelpCreditsButton.interactable = false;
                break;
            case "SETTINGS":
                Refs.obj.HelpSettingsPanel.SetActive(true);
                Refs.obj.HelpSettingsButton.interactable = false;
                break;
            case "CONTROLS":
                Refs.obj.HelpControlsPanel.SetActive(true);
                Refs.obj.HelpControlsButton.interactable = false;
                break;
            default:
                Debug.LogError("Unknown help panel identifier: " + panel);
                break;
        }
    }

    /// <summary>
    /// Shows the game win dialog.
    /// </summary>
    public void Win()
    {
        GameState = GameStates.WIN;
        UpdateUI();
    }

    /// <summary>
    /// Shows the game over dialog.
    /// </summary>
    public void GameOver()
    {
        GameState = GameStates.GAME_OVER;
        UpdateUI();
    }

    // UPDATE USER INTERFACE
    public void UpdateUI()
    {
        // Hides all five screens first. PAUSED then shows only the pause screen, and the score
        // appears only when UsesScore is true.
        Refs.obj.InstructionsScreen.SetActive(false);
        Refs.obj.GameButtons.SetActive(false);
        Refs.obj.ScoreDisplay.SetActive(false);
        Refs.obj.GameOverScreen.SetActive(false);
        Refs.obj.PauseScreen.SetActive(false);

        switch (GameState)
        {
            case GameStates.INSTRUCTIONS:
                Refs.obj.InstructionsScreen.SetActive(true);
                Refs.obj.ScoreDisplay.SetActive(UsesScore);
                break;
            case GameStates.PLAYING:
                Refs.obj.GameButtons.SetActive(true);
                Refs.obj.ScoreDisplay.SetActive(UsesScore);
                break;
            case GameStates.PAUSED:
                Refs.obj.PauseScreen.SetActive(true);
                break;
            case GameStates.WIN:
                // WIN and GAME_OVER share one screen and differ only in its header text.
                Refs.obj.GameOverHeader.text = "You win!";
                Refs.obj.GameOverScreen.SetActive(true);
                break;
            case GameStates.GAME_OVER:
                Refs.obj.GameOverHeader.text = "Game Over";
                Refs.obj.GameOverScreen.SetActive(true);
                break;
            default:
                break;
        }
    }

    // GRAPHICS

    public Color GetCategoryColor(ColorCategory colorCategory)
    {
        // Returns the first match, which reflects any fade already applied in place by Update.
        foreach (UIColor c in UIColors)
        {
            if (c.Category == colorCategory)
            {
                return c.Color;
            }
        }

        Debug.LogError("Missing colour for colour category " + colorCategory);
        return Color.magenta;
    }

    // SETTINGS
    public bool SkipInstructionsInEditor = true;

    // VARIABLES
    [Header("Variables")]
    public GameStates GameState;

    public bool UsesScore = false;

    public float Score = 0;

    public string ScoreFormat = "0";

	public Domino DominoPrefab;

	public RectTransform DominoParent;

	public bool LastYearReached = false;

	public RectTransform LastYearRT;

	public int dominoCount = 0;

	public Domino LastDominoSpawned;

	public void SpawnNextDomino()
	{
		// The count is raised before use. The first domino sits at x = -3.993 + 1 × 3.223 = -0.77,
		// and the seventh at -3.993 + 7 × 3.223 = 18.568.
		dominoCount++;
		Domino o = Instantiate (DominoPrefab, DominoParent);
		RectTransform rt = o.GetComponent<RectTransform>();
		rt.anchoredPosition = new Vector2 (-3.993f + dominoCount * 3.223f, 0.6f);
		rt.localScale = Vector3.one;
		rt.localRotation = Quaternion.identity;
		// Links the previous tail to the new domino before the new one becomes the tail, forming a
		// chain in spawn order.
		LastDominoSpawned.Next = o;
		LastDominoSpawned = o;
        o.DominoNumber = dominoCount;
	}

	public int Date = 2002;

	public int GameProgression = 0;

	public DateIndicator DateIndicatorPrefab;

	public RectTransform DateIndicatorParent;

	public DateIndicator ActiveDateIndicator;

    public void SpawnNextDateIndicator(bool isLast = false)
	{
		// Date is raised before use, so the first label sits at x = 6.38 + 1 × 30 = 36.38, with
		// each later label 30 units further right.
		Date++;
		DateIndicator o = Instantiate (DateIndicatorPrefab, DateIndicatorParent);
		RectTransform rt = o.GetComponent<RectTransform>();
		rt.anchoredPosition = new Vector2 (6.38f + (Date - 2002) * 30f, 0f);
		rt.localScale = Vector3.one;
		rt.localRotation = Quaternion.identity;
		o.text.text = Date.ToString();
        o.IsLastYear = isLast;
        // Only the flagged label is kept, and the camera targets it once LastYearReached is set.
        if (isLast)
        {
            LastYearRT = rt;
        }
    }

    public float GameSpeed = 1;

    public float CameraTargetX = 0;

    public void OnFirstDominoFall()
    {
        // Drops speed to a tenth, and Update then ramps it back to 1.
        GameSpeed = 0.1f;
    }

    public void INPUT_ToggleTouchInput()
    {
        // Only copies the toggle state into InputController. It does not show or hide any virtual
        // controls itself.
        InputController.obj.TouchInputEnabled = Refs.obj.TouchInputToggle.isOn;
    }

    public int GetGamepadNumber()
    {
        // Logs each reported joystick name and returns the number of entries in the list.
        string[] controllers = Input.GetJoystickNames();
        foreach (string s in controllers)
        {
            Debug.Log(s);
        }
        return Input.GetJoystickNames().Length;
    }
}
