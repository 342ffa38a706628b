/*
 * Linearly maps value from one range onto another; for example, 5 in 0–10 maps to 150 in 100–200.
 */
using UnityEngine;

public static class Remap
{

    public static float RemapFloat(this float value, float inputFrom, float inputTo, float outputFrom, float outputTo)
    {
        return (value - inputFrom) / (inputTo - inputFrom) * (outputTo - outputFrom) + outputFrom;
    }

}
