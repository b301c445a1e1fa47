/*
 * Extension that reports whether two floats are equal within Mathf.Approximately's tolerance.
 */
using UnityEngine;

public static class FloatExtension
{
    public static bool IsEqual(this float value1, float value2)
    {
        if (Mathf.Approximately(value1, value2))
        {
            return true;
        }

        return false;
    }
}
