using System.Collections.Generic;
using TMPro;
using UnityEngine;


/// <summary>
/// Script attached to buttons handles displaying buttons and passing input calls back to the main Controller
/// </summary>
public class VirtualButton : MonoBehaviour
{
    public List<System.Action<string>> Callbacks; // callback used to emulate a Controller button input, as it would feel
    public TextMeshProUGUI T;


    /// <summary>
    /// No
    /// </summary>
	void Start()
    {
	}


    /// <summary>
    /// No
    /// </summary>
    void Update()
    {
	}


    /// <summary>
    /// Setups the callback and text for the button
    /// </summary>
    public void SetUp(List<System.Action<string>> callbacks, string buttonText, bool buttonInUse)
    {
        Callbacks = callbacks;
        T.text = buttonText;
        gameObject.SetActive(buttonInUse);
    }


    /// <summary>
    /// Invokes callback to say the button was pressed
    /// <para />
    /// Passes along this GameObject's name as a string so that VirtualController can identify WHICH button was pressed
    /// </summary>
    public void INPUT_OnPress()
    {
        foreach (System.Action<string> callback in Callbacks)
        {
            callback(name);
        }
    }
}
