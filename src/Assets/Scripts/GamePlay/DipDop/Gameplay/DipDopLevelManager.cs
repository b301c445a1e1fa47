/*
 * Holds the easy, medium and hard level tables, each entry a platform count and serial, and
 * exposes the instance set in Awake through a static field.
 */
using UnityEngine;

public class DipDopLevelManager : MonoBehaviour
{
    public static DipDopLevelManager Instance;

    public DipDopLevel[] easyLevels;
    public DipDopLevel[] mediumLevels;
    public DipDopLevel[] hardLevels;

    private void Awake()
    {
        Instance = this;
    }
}

[System.Serializable]
public class DipDopLevel
{
    public int numberOfPlatform;
    public long platformSerial;
}
