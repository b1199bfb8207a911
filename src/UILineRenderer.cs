using UnityEngine;


/// <summary>
/// Renders a Line between 2 RecTransforms
/// </summary>
public class UILineRenderer : MonoBehaviour
{
    public float LineWidth = 2;
    Vector2 StartPos;
    Vector2 EndPos;
    Canvas Canvas;
    public RectTransform RT;
    public RectTransform img;
    public RectTransform start;
    public RectTransform end;


    void Start()
    {
        // Find canvas as a parent
        for (var t = transform.parent; t != null; t = t.parent)
        {
            var canvasComponent = t.gameObject.GetComponent<Canvas>();

            // Canvas exist
            if (canvasComponent) 
            {
                Canvas = canvasComponent;
                return;
            }
        }
    }

    /// <summary>
    /// Places, sizes and rotates the line between its two ends
    /// </summary>
    void Update()
    {
        // Get local refs
        StartPos = start.position;
        EndPos = end.position;

        // Check to invert
        int invert = 1;
        if (EndPos.x < StartPos.x)
        {
            invert = -1;
        }
        
        // Place
        RT.position = Vector2.Lerp(StartPos, EndPos, 0.5f);

        // Size
        float distance = Vector2.Distance(StartPos, EndPos);  // line's true length
        distance /= Canvas.scaleFactor; // reduce by canvas scalar so that line is appropriately scaled to its canvas' scale

        // Size Width
        RT.sizeDelta = new Vector2(distance, LineWidth);

        // Rotate
        float rotation = Vector2.Angle(Vector2.up, StartPos - EndPos);
        RT.rotation = Quaternion.Euler(0, 0, invert * rotation + 90);
    }
}
