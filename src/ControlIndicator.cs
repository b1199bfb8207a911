using TMPro;
using UnityEngine;


/// <summary>
/// Controls the state of a control indicator
/// <para />
/// This is for displaying a different icon whether or not a control is available or not
/// </summary>
public class ControlIndicator : MonoBehaviour
{
    public GameObject GO;
    public TextMeshProUGUI Text;


    /// <summary>
    /// Shows or hides the indicator
    /// </summary>
    /// <param name="isActive">True to show, false to hide</param>
    public void SetActive(bool isActive)
    {
        gameObject.SetActive(isActive);
    }
    
    
    /// <summary>
    /// Assigns a text label to this control
    /// </summary>
    public void Setup(string controlName)
    {
        Text.text = controlName;
    }
}
