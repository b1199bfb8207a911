using UnityEngine;
using TMPro;
using UnityEngine.UI;
using System;


/// <summary>
/// Displays a logo, fading in and out, with the option to play music at a certain time
/// <para />
/// Duplicate, set custom variables in inspector, and ASSIGN SCENE REFS, to use!
/// </summary>
public class Logo : MonoBehaviour
{
    [Header("Settings")]
    [Header("Image")]
    public Sprite LogoSprite;
    [Range(0f, 1f)]
    public float LogoScale = 1f;

    [Header("Text")]
    public string Text = "http://website.url";

    [Header("Audio")]
    public AudioClip Audio;
    [Range(0f, 1f)]
    public float Volume = 1f;
    public float AudioDelay;
    bool hasPlayedAudio = false;

    [Header("Animation")]
    public float TimeInitialDelay = 0.5f;
    public float TimeFadingIn = 1f;
    public float TimeSustain = 1f;
    public float TimeFadingOut = 1f;
    public float TimeEndingDelay = 0.5f;

    [Header("Scene References")]
    public CanvasGroup img;
    public AudioSource audioSource;
    public Image image;
    public TextMeshProUGUI text;

    [Header("Variables")]
    public float progress;
    public Action Callback;
    public bool IsPlaying;


    /// <summary>
    /// Sets up the logo object
    /// </summary>
    void Start()
    {
        // Assign sprite
        image.sprite = LogoSprite;

        // Resize sprite
        RectTransform rt = img.GetComponent<RectTransform>();
        rt.sizeDelta = new Vector2(LogoSprite.rect.width, LogoSprite.rect.height); // resize to sprite base
        rt.localScale = Vector2.one * LogoScale; // rescale to edited value

        // Assign text
        text.text = Text;

        // Assign audio
        audioSource.clip = Audio;
        audioSource.volume = Volume * Volume;
    }


    /// <summary>
    /// Animates the logo image
    /// </summary>
    void Update()
    {
        // Only progress while active
        if (IsPlaying)
        {
            // Progress the timer
            progress += Time.deltaTime;

            // Play audio after delay
            if (progress > AudioDelay && hasPlayedAudio == false)
            {
                hasPlayedAudio = true;
                audioSource.Play();
            }

            // We are in the initial delay section of the animation
            if (progress < TimeInitialDelay)
            {
                img.alpha = 0;
            }

            // Logo is fading in
            if (progress >= TimeInitialDelay && progress < TimeInitialDelay + TimeFadingIn)
            {
                img.alpha = (progress - TimeInitialDelay) / TimeFadingIn;
            }

            // Logo is fully visible
            if (progress >= TimeInitialDelay + TimeFadingIn && progress < TimeInitialDelay + TimeFadingIn + TimeSustain)
            {
                img.alpha = 1;
            }

            // Logo is fading out
            if (progress >= TimeInitialDelay + TimeFadingIn + TimeSustain && progress < TimeInitialDelay + TimeFadingIn + TimeSustain + TimeFadingOut)
            {
                // Use math to make number go 1 -> 0
                img.alpha = Mathf.Abs((TimeInitialDelay + TimeFadingIn + TimeSustain + TimeFadingOut - progress) / TimeFadingOut);
            }

            // Wait some time before continuing
            if (progress >= TimeInitialDelay + TimeFadingIn + TimeSustain + TimeFadingOut && progress < TimeInitialDelay + TimeFadingIn + TimeSustain + TimeFadingOut + TimeEndingDelay)
            {
                img.alpha = 0;
            }

            // Finish and call back
            if (progress >= TimeInitialDelay + TimeFadingIn + TimeSustain + TimeFadingOut + TimeEndingDelay)
            {
                // Call back
                Callback();

                // Reset state
                img.alpha = 0;
                IsPlaying = false;
            }
        }
    }


    /// <summary>
    /// Sets the callback and readies the Logo to be played
    /// </summary>
    public void SetUp(Action callback)
    {
        // Setup state
        img.alpha = 0;
        Callback = callback;
    }


    /// <summary>
    /// Animates the logo image
    /// </summary>
    public void Play()
    {
        // Start playback
        hasPlayedAudio = false;
        progress = 0;
        IsPlaying = true;
    }
}
