/*
 * Turns one analog axis into a button state. The axis counts as down when its value reaches the
 * threshold, checked upward or downward.
 */
using UnityEngine;

public class AxisInterpreter {

    public string AxisName;

    public bool GreaterThan;

    public float Threshold;

    public AxisInterpreter(string axisName, bool greaterThan, float threshold)
    {
        AxisName = axisName;
        GreaterThan = greaterThan;
        Threshold = threshold;
    }

    public bool IsDown()
    {
        // Both comparisons include the threshold, so a value equal to it reads as down.
        if (GreaterThan)
        {
            if (Input.GetAxis(AxisName) >= Threshold)
            {
                return true;
            }
        }
        else
        {
            if (Input.GetAxis(AxisName) <= Threshold)
            {
                return true;
            }
        }
        return false;
    }

}
