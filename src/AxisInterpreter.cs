using UnityEngine;

public class AxisInterpreter {

    public string AxisName;

    public bool GreaterThan;

    public float Threshold;

    public AxisInterpreter(string axisName, bool positive, float treshold)
    {
        AxisName = axisName;
        GreaterThan = positive;
        Threshold = treshold;
    }

    public bool IsDown()
    {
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
