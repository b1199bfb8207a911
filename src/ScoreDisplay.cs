using TMPro;
using UnityEngine;


/// <summary>
/// Displays a score
/// <para />
/// This is a TextMeshPro-specific script
/// </summary>
public class ScoreDisplay : MonoBehaviour
{
    TextMeshProUGUI t;

    public string TextBecoreScore = "";
    public string TextAfterScore = "";


    /// <summary>
    /// Finds local components
    /// </summary>
    void Start()
    {
        t = GetComponent<TextMeshProUGUI>();
    }


    /// <summary>
    /// Updates the text while playing
    /// </summary>
    void Update()
    {
        // Display text if we're using score
        if (GameController.obj.UsesScore)
        {
            t.text = TextBecoreScore + GameController.obj.Score.ToString(GameController.obj.ScoreFormat) + TextAfterScore;
        }

        // Otherwise, hide
        else
        {
            transform.parent.gameObject.SetActive(false);
        }
    }
}
