using UnityEngine;

public class CONSTANT
{
    // The bundle version of the build (Player Settings > Version)
    public static readonly string BUNDLE_VERSION = Application.version;
}
