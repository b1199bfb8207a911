using UnityEngine;


/// <summary>
/// Data used by GameController to manage ColorCategorys
/// </summary>
[System.Serializable]
public class UIColor
{
    public ColorCategory Category;
    public Color Color;
    public Color GrayColor;


    /// <summary>
    /// Constructs the object
    /// </summary>
    public UIColor(ColorCategory category, Color color, Color grayColor)
    {
        Category = category;
        Color = color;
        GrayColor = grayColor;
    }
}
