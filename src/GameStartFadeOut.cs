using UnityEngine;


/// <summary>
/// Handles the UI fadeout of the title screen
/// </summary>
public class GameStartFadeOut : MonoBehaviour
{
    float timer = 1.1f;
    CanvasGroup cg;


    /// <summary>
    /// Finds local components
    /// </summary>
    void Start()
    {
        cg = GetComponent<CanvasGroup>();
    }

    /// <summary>
    /// Manages the gameobject while active
    /// </summary>
    void Update()
    {
        // Progress the timer
        timer -= Time.deltaTime;
        cg.alpha = timer; // don't change this, it needs to exactly match 1.1 seconds

        // Fully hide
        if (cg.alpha <= 0.01f)
        {
            gameObject.SetActive(false);
        }
    }
}
