/*
 * Holds inspector-editable level settings as parallel arrays of twelve entries for each difficulty
 * tier. LineVsBallLevelManager reads them by index, so entry i of every array in a tier describes
 * level i+1. Awake keeps the first instance in Instance.
 */
using UnityEngine;

public class LineVsBallLevelProperties : MonoBehaviour
{
    public static LineVsBallLevelProperties Instance;

    [Header("Easy Level Properties")]
    public int[] EasyTime = new int[12];
    public float[] EasySpeedUp = new float[12];
    public int[] EasyDefaultball = new int[12];
    public int[] EasyPlatform = new int[12];

    [Header("Medium Level Properties")]
    public int[] MidTime = new int[12];
    public float[] MidSpeedUp = new float[12];
    public int[] MidDefaultball = new int[12];
    public int[] MidPlatform = new int[12];

    [Header("Hard Level Properties")]
    public int[] HardTime = new int[12];
    public float[] HardSpeedUp = new float[12];
    public int[] HardDefaultball = new int[12];
    public int[] HardPlatform = new int[12];

    private void Awake()
    {
        Instance = Instance == null ? this : Instance;
    }
}
