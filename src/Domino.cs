using TMPro;
using UnityEngine;
using UnityEngine.UI;


/// <summary>
/// Controls the toppling of a domino
/// </summary>
public class Domino : MonoBehaviour
{
    public bool falling;
    public float endRotation = -80f;
    public float currentRotation;
    public RectTransform rt;
    public Domino Next;
    public bool NextTriggered;
    public int DominoNumber;
    public Image img;


    /// <summary>
    /// Finds local components
    /// </summary>
    void Start()
    {
        rt = GetComponent<RectTransform>();
    }


    /// <summary>
    /// Handles domino falling
    /// </summary>
    void Update()
    {
        // Shimmer dominoes for hints
        if (GameController.obj.GameProgression == 0)
        {
            // Fade first ones
            switch(DominoNumber)
            {
                case 0:
                img.color = Color.black;
                break;

                case 1:
                img.color = Color.black;
                break;

                case 2:
                img.color = Color.Lerp(Color.black, Color.grey, (DominoNumber + 1) / 5f);
                break;

                case 3:
                img.color = Color.Lerp(Color.black, Color.grey, (DominoNumber + 1) / 5f);
                break;

                case 4:
                img.color = Color.Lerp(Color.black, Color.grey, (DominoNumber + 1) / 5f);
                break;

                default :
                img.color = Color.grey;
                break;
            }
        }


        // Only progress while playing
        if (GameController.obj.GameState != GameStates.PLAYING)
        {
            return;
        }


        // Eventually, fade in
        if (GameController.obj.GameProgression == 1)
        {
            img.color = Color.Lerp(img.color, Color.black, 1f * Time.deltaTime);
        }


        if (falling)
        {
            // Tell game controller that domino falling started
            GameController.obj.GameProgression = 1;

            // Rotate at ~90 degrees per second
            float dif = Mathf.Clamp(currentRotation / 45f, -1, -1);
            currentRotation += dif * Time.deltaTime * 90f * GameController.obj.GameSpeed; // "90" rotation speed

            // Orders next domino to topple
            if (!NextTriggered && currentRotation <= -16.173f)
            {
                // Trigger next
                NextTriggered = true;

                // If next exists...
                if (Next != null)
                {
                    // Tell next to fall
                    Next.falling = true;

                    // Assign camera parameters
                    GameController.obj.CameraTargetX = Next.transform.position.x;

                    // Reserve next domino
                    GameController.obj.SpawnNextDomino();
                }
            }

            // Clamp to end rotation
            if (currentRotation <= endRotation)
            {
                // Clamp rotation
                currentRotation = endRotation;

                // Tell game logic that falling should stop
                falling = false;
            }

            // Assign rotation
            rt.localRotation = Quaternion.Euler(0, 0, currentRotation);
        }
    }


    /// <summary>
    /// Used by DominoConroller to start the toppling sequence
    /// </summary>
    public void Topple()
    {
        // Tell local instance to start falling
        this.falling = true;

        // Tell game controller that domino falling started
        GameController.obj.OnFirstDominoFall();
    }
}
