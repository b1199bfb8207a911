using UnityEngine;
using UnityEngine.SceneManagement;


/// <summary>
/// Sets up and plays a logo animation sequence before loading gameplay scene
/// <para />
/// Adjust settings in either inspector or via the object's Logo and Logo scripts
/// </summary>
public class SplashController : MonoBehaviour
{
    /// <summary>
    /// Both logos must be assigned, or Start throws when setting them up.
    /// </summary>
    [Header("Scene References")]
    public Logo Logo1;
    public Logo Logo2;


    /// <summary>
    /// Sets up and plays the logos
    /// </summary>
    private void Start()
    {
        // Set up logo 1 with a callback that runs logo 2
        Logo1.SetUp(() => { Logo2.Play(); });

        // Set up logo 2 with a callback that opens the gampelay scene
        Logo2.SetUp(() => OpenPlayScene());

        // Play the first logo
        Logo1.Play();
    }


    /// <summary>
    /// Detects input to proceed
    /// </summary>
    private void Update()
    {
        // Escape if a button was pressed
        if (Input.GetButtonDown(ButtonCodes.MOUSE_RIGHT) || Input.GetButtonDown(ButtonCodes.MOUSE_LEFT))
        {
            // A click skips whatever logo is still playing and loads immediately.
            OpenPlayScene();
        }
    }


    /// <summary>
    /// Opens the gameplay scene
    /// </summary>
    public void OpenPlayScene()
    {
        // Loading by name only works if this scene is in the build's scene list.
        SceneManager.LoadScene("scene");
    }


    /// <summary>
    /// Opens the gameplay scene
    /// </summary>
    public void INPUT_OpenPlayScene()
    {
        // Does the same as OpenPlayScene.
        OpenPlayScene();
    }
}
