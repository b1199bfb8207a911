/// <summary>
/// Data used by Controller to manage axes
/// </summary>
public class AxisData
{
    public string AxisName;
    public float MultiplyFactor;

    /// <summary>
    /// Constructs the object
    /// </summary>
    public AxisData(string axisName)
    {
        AxisName = axisName;
        MultiplyFactor = 1f;
    }
    
    
    /// <summary>
    /// Constructs the object
    /// </summary>
    public AxisData(string axisName, float multiplyFactor)
    {
        AxisName = axisName;
        MultiplyFactor = multiplyFactor;
    }
}
