// The host's part: builds the splash scene and "scene" as Unity's scene files would hold them.
using System;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builders of the game's two scenes, registered with the engine
/// </summary>
public static class Scenes
{
    public const string SPLASH = "splash";
    public const string GAME = "scene";

    /// <summary>
    /// Must run before Engine.Load, which looks the name up in its builders and throws
    /// KeyNotFoundException for a name never added.
    /// </summary>
    public static void Register()
    {
        Engine.AddScene(SPLASH, BuildSplash);
        Engine.AddScene(GAME, BuildGame);
    }

    /// <summary>
    /// An object with a component of the type under the parent
    /// </summary>
    public static T Make<T>(string name, Transform parent) where T : Component
    {
        GameObject go = new GameObject(name);
        go.transform.parent = parent;
        // Every GameObject is created with a RectTransform, so Make<RectTransform> returns that
        // one rather than attaching a second. Any other type is added, and it wakes at once when
        // the object is active in the hierarchy.
        return go.GetComponent<T>() ?? go.AddComponent<T>();
    }

    /// <summary>
    /// Two logos, then "scene"
    /// </summary>
    public static void BuildSplash()
    {
        Transform canvas = Make<Canvas>("Canvas", null).transform;
        // The canvas is active, so Awake runs inside AddComponent before Logo1 and Logo2 are
        // assigned. Only Start, on the first Engine.Frame, sees them set.
        SplashController splash = Make<SplashController>("SplashController", canvas);
        splash.Logo1 = MakeLogo("Logo1", canvas);
        splash.Logo2 = MakeLogo("Logo2", canvas);
    }

    static Logo MakeLogo(string name, Transform parent)
    {
        Logo logo = Make<Logo>(name, parent);
        logo.LogoSprite = new Sprite(256, 256);
        logo.Audio = new AudioClip(name, 1);
        logo.audioSource = logo.gameObject.AddComponent<AudioSource>();
        logo.image = Make<Image>("Image", logo.transform);
        logo.img = logo.image.gameObject.AddComponent<CanvasGroup>();
        logo.text = Make<TextMeshProUGUI>("Text", logo.transform);
        return logo;
    }

    /// <summary>
    /// The game: camera, controllers, every object Refs names, the prefabs and the first domino
    /// </summary>
    public static void BuildGame()
    {
        // Made first, so Camera.main, which Program.Status reads for the x position, finds this
        // camera.
        Make<Camera>("Main Camera", null).transform.position = new Vector3(0, 0, -10);
        Canvas canvas = Make<Canvas>("Canvas", null);
        Refs refs = canvas.gameObject.AddComponent<Refs>();
        foreach (FieldInfo field in typeof(Refs).GetFields(BindingFlags.Public | BindingFlags.Instance))
        {
            // Fills each public instance field of Refs by its type. A Canvas field gets this
            // canvas; any other field gets a new object under it, named after the field.
            field.SetValue(refs, field.FieldType == typeof(Canvas) ? canvas : MakePart(field.FieldType, field.Name, canvas.transform));
        }
        // The title fader starts off: GameController switches it on
        refs.GameStartFader.gameObject.SetActive(false);
        // A child of the score display object holding a ScoreDisplay and then a text. The text is
        // added second, so it is absent while ScoreDisplay's Awake runs.
        Make<ScoreDisplay>("Score", refs.ScoreDisplay.transform).gameObject.AddComponent<TextMeshProUGUI>();

        AudioController audio = Make<AudioController>("AudioController", null);
        audio.AudioSourceContainer = audio.transform;
        audio.AvailableSounds = new[]
        {
            new AudioController.Sound { Category = SoundCategory.BEEP, Clip = new AudioClip("Beep", 0.2f) },
            new AudioController.Sound { Category = SoundCategory.BOOP, Clip = new AudioClip("Boop", 0.2f) }
        };
        Make<InputController>("InputController", null);

        // GameController's fields are set below, after its Awake has already run in AddComponent.
        GameController game = Make<GameController>("GameController", null);
        Transform prefabs = Make<RectTransform>("Prefabs", null);
        // Inactive, so the prefabs under it are never woken, started or updated, and
        // FindObjectsOfType skips them. Program.Dominoes therefore sees only dominoes under the
        // canvas. Instantiate copies the prefab's own active flag, so its clones come alive under
        // an active parent.
        prefabs.gameObject.SetActive(false);
        game.DominoParent = Make<RectTransform>("Dominoes", canvas.transform);
        game.DominoPrefab = MakeDomino(prefabs);
        // The only domino present when play begins. Program.FirstDomino uses Single, so exactly
        // one live domino may have DominoNumber 0.
        game.LastDominoSpawned = MakeDomino(game.DominoParent);
        ((RectTransform)game.LastDominoSpawned.transform).anchoredPosition = new Vector2(-3.993f, 0.6f);
        game.DateIndicatorParent = Make<RectTransform>("Years", canvas.transform);
        game.DateIndicatorPrefab = Make<DateIndicator>("DateIndicator", prefabs);
        game.DateIndicatorPrefab.canvasGroup = game.DateIndicatorPrefab.gameObject.AddComponent<CanvasGroup>();
        game.DateIndicatorPrefab.text = Make<TextMeshProUGUI>("Year", game.DateIndicatorPrefab.transform);
    }

    static Domino MakeDomino(Transform parent)
    {
        Domino domino = Make<Domino>("Domino", parent);
        domino.img = domino.gameObject.AddComponent<Image>();
        ((RectTransform)domino.transform).sizeDelta = new Vector2(1, 4);
        return domino;
    }

    /// <summary>
    /// The object behind one of Refs' fields, with the parts its scripts use
    /// </summary>
    static object MakePart(Type type, string name, Transform parent)
    {
        // Make<RectTransform> returns the transform the object already has, so each part object
        // starts with only that component.
        GameObject go = Make<RectTransform>(name, parent).gameObject;
        if (type == typeof(GameObject))
        {
            go.AddComponent<Image>();
            go.AddComponent<UIColorer>().Category = ColorCategory.PANEL;
            return go;
        }
        if (type == typeof(RectTransform))
        {
            return go.transform;
        }
        // Any other field type becomes a component of that type, woken at once because the canvas
        // is active. The switch adds companion parts by type, and types without a case get none.
        Component part = go.AddComponent(type);
        switch (part)
        {
            case TextMeshProUGUI:
                go.AddComponent<UIColorer>().Category = ColorCategory.TEXT;
                break;
            case Button:
                go.AddComponent<Image>();
                go.AddComponent<UIColorer>().Category = ColorCategory.BUTTON;
                break;
            case ControlIndicator indicator:
                indicator.Text = Make<TextMeshProUGUI>("Label", go.transform);
                break;
            case VirtualButton button:
                button.T = Make<TextMeshProUGUI>("Label", go.transform);
                break;
            case VirtualJoystick stick:
                go.AddComponent<VirtualJoystickEventTrigger>();
                stick.RT = (RectTransform)go.transform;
                // 200 × 200 gives a rect from -100 to 100 on each axis around the stick's centre.
                stick.RT.sizeDelta = new Vector2(200, 200);
                stick.HandleRT = Make<RectTransform>("Handle", go.transform);
                break;
            case AudioSource music:
                // A 120 s clip: once played, AudioSource.isPlaying stays true for 120 s of
                // Engine.Clock, longer than Program's 62 s run.
                music.clip = new AudioClip("Music", 120);
                break;
            case GameStartFadeOut:
                go.AddComponent<CanvasGroup>();
                break;
        }
        return part;
    }
}
