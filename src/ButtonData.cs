/// <summary>
/// Data used by Controller to manage buttons
/// </summary>
public class ButtonData
{
    public bool MappingInUse;
    public string MappingName;
    public string ButtonName;

    /// <summary>
    /// Constructs the object
    /// </summary>
    public ButtonData(bool mappingInUse, string mappingName, string buttonName)
    {
        MappingInUse = mappingInUse;
        MappingName = mappingName;
        ButtonName = buttonName;
    }
}
