using TMPro;
using UnityEngine;
using UnityEngine.UI;


/// <summary>
/// Handles progression of the game and display of the date indicator
/// </summary>
public class DateIndicator : MonoBehaviour
{
    public TextMeshProUGUI text;
    public bool IsLastYear;
    public CanvasGroup canvasGroup;


    /// <summary>
    /// no
    /// </summary>
    void Start()
    {
        
    }


    public bool WasActive;

    void Update()
    {
        // Hide while in the shop
        if (GameController.obj.GameProgression == 0)
        {
            canvasGroup.alpha = 0;
        }


        // Only progress while playing
        if (GameController.obj.GameState != GameStates.PLAYING)
        {
            return;
        }

        
        // Make visible
        if (GameController.obj.GameProgression == 1)
        {
            canvasGroup.alpha = Mathf.Min(1, canvasGroup.alpha + 1f * Time.deltaTime);
        }

        // Mark final item reached
        if (IsLastYear && Camera.main.transform.position.x >= transform.position.x)
        {
            GameController.obj.LastYearReached = true;
        }

        // If we haven't worked up to a new year yet, swap out the year indicator
        if (!WasActive && GameController.obj.ActiveDateIndicator != this && Camera.main.transform.position.x >= transform.position.x)
        {
            // Delet old one
            if (GameController.obj.ActiveDateIndicator != null)
            {
                Destroy(GameController.obj.ActiveDateIndicator.gameObject);
            }

            // Assign new one
            GameController.obj.ActiveDateIndicator = this;
            WasActive = true;
        }
    }
}
