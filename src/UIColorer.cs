using UnityEngine;
using UnityEngine.UI;


/// <summary>
/// Colours a UI graphic component via a ColorCategory
/// </summary>
public class UIColorer : MonoBehaviour
{
    public ColorCategory Category;

    Graphic graphic;


    /// <summary>
    /// Finds local components
    /// </summary>
    void Start()
    {
        // Find graphic component
        graphic = GetComponent<Graphic>();

        // Escape if we don't actually have a graphic
        if (graphic == null)
        {
            Debug.LogError("Element " + name + " has UIColorer but no Graphic to colour.");
            return;
        }
    }


    /// <summary>
    /// Updates the colour of the graphic
    /// </summary>
    void Update()
    {
        // Get current alpha
        float currentA = graphic.color.a;

        // Colour graphic per colourer component
        Color newC = GameController.obj.GetCategoryColor(Category);

        // Recombine modified RBG with unmodified alpha
        newC.a = currentA;

        // Assign to graphic
        graphic.color = newC;
    }
}
