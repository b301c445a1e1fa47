/*
 * Shared read-only constants: 2D and 3D vectors, cached WaitForSeconds delays, the identity
 * rotation and two colors. Each static readonly field is built once when the class is first
 * touched, so callers reuse the same value rather than constructing it again. RotateEffect2 scales
 * FORWARD by its amount. The class derives from MonoBehaviour but has no instance members.
 */
using UnityEngine;

public class PV : MonoBehaviour
{
    public static readonly Vector2 V_0_0 = new Vector2(0f, 0f);
    public static readonly Vector2 V_1_1 = new Vector2(1f, 1f);
    /// <summary>
    /// Declared Vector3 but built from a Vector2, so the implicit conversion yields (0.5, 0.5, 0).
    /// </summary>
    public static readonly Vector3 V_P5_P5 = new Vector2(0.5f, 0.5f);

    public static readonly Vector3 V_0_0_0 = new Vector3(0f, 0f, 0f);
    public static readonly Vector3 V_1_1_1 = new Vector3(1f, 1f, 1f);
    public static readonly Vector3 V_2_2_2 = new Vector3(2f, 2f, 2f);
    public static readonly Vector3 V_0P8_0_0 = new Vector3(0.8f, 0f, 0f);
    public static readonly Vector3 V_P25_P25_P25 = new Vector3(0.25f, 0.25f, 0.25f);
    public static readonly Vector3 V_P5_P5_P5 = new Vector3(0.5f, 0.5f, 0.5f);
    public static readonly Vector3 V_P75_P75_P75 = new Vector3(0.75f, 0.75f, 0.75f);
    /// <summary>
    /// Unit directions with the same values as Vector3.forward, up, right, back, down and left.
    /// </summary>
    public static readonly Vector3 FORWARD = new Vector3(0f, 0f, 1f);
    public static readonly Vector3 UP = new Vector3(0f, 1f, 0f);
    public static readonly Vector3 RIGHT = new Vector3(1f, 0f, 0f);
    public static readonly Vector3 BACK = new Vector3(0f, 0f, -1f);
    public static readonly Vector3 DOWN = new Vector3(0f, -1f, 0f);
    public static readonly Vector3 LEFT = new Vector3(-1f, 0f, 0f);

    public static readonly Vector3 V_0_1_1 = new Vector3(0f, 1f, 1f);
    public static readonly Vector3 V_1_0_1 = new Vector3(1f, 0f, 1f);
    public static readonly Vector3 V_1_1_0 = new Vector3(1f, 1f, 0f);

    public static readonly Vector3 V_0_90_0 = new Vector3(0f, 90f, 0f);
    public static readonly Vector3 V_0_M90_0 = new Vector3(0f, -90f, 0f);
    public static readonly Vector3 V_0_180_0 = new Vector3(0f, 180f, 0f);
    public static readonly Vector3 V_0_0_360 = new Vector3(0f, 0f, 360f);

    public static readonly Vector3 V_0_M55_0 = new Vector3(0f, -55f, 0f);
    public static readonly Vector3 V_0_0_10 = new Vector3(0f, 0f, 10f);
    public static readonly Vector3 V_0_0_M10 = new Vector3(0f, 0f, -10f);
    public static readonly Vector3 V_0_0_270 = new Vector3(0f, 0f, 270f);
    /// <summary>
    /// The int literal 0 converts implicitly to 0f.
    /// </summary>
    public static readonly Vector3 V_0_M250_0 = new Vector3(0, -250f, 0f);
    public static readonly Vector3 V_0_50_0 = new Vector3(0, 50f, 0f);
    public static readonly Vector3 V_1_P75_1 = new Vector3(1f, 0.75f, 1f);
    public static readonly Vector3 V_M7P5_1P1_M6P09 = new Vector3(-7.5f, 1.1f, -6.09f);

    /// <summary>
    /// A WaitForSeconds can be yielded by many coroutines, so one cached instance per delay avoids
    /// allocating a new object on every wait.
    /// </summary>
    public static readonly WaitForSeconds W_P01 = new WaitForSeconds(0.01f);
    public static readonly WaitForSeconds W_P02 = new WaitForSeconds(0.02f);
    public static readonly WaitForSeconds W_P1 = new WaitForSeconds(0.1f);
    public static readonly WaitForSeconds W_P2 = new WaitForSeconds(0.2f);
    public static readonly WaitForSeconds W_P3 = new WaitForSeconds(0.3f);
    public static readonly WaitForSeconds W_P5 = new WaitForSeconds(0.5f);
    public static readonly WaitForSeconds W_1 = new WaitForSeconds(1f);
    public static readonly WaitForSeconds W_2 = new WaitForSeconds(2f);
    public static readonly WaitForSeconds W_3 = new WaitForSeconds(3f);
    public static readonly WaitForSeconds W_4 = new WaitForSeconds(4f);
    public static readonly WaitForSeconds W_5 = new WaitForSeconds(5f);

    /// <summary>
    /// Quaternion.identity means no rotation.
    /// </summary>
    public static readonly Quaternion QUATERNION_IDENTITY = Quaternion.identity;

    /// <summary>
    /// Declared Vector3 though built from Vector4; the implicit conversion keeps x, y, z and drops
    /// w, giving (0,0,0) and (1,1,1).
    /// </summary>
    public static readonly Vector3 V_0_0_0_0 = new Vector4(0f, 0f, 0f, 0f);
    public static readonly Vector3 V_1_1_1_1 = new Vector4(1f, 1f, 1f, 1f);

    /// <summary>
    /// Fully transparent black and opaque white, RGBA components in the 0 to 1 range.
    /// </summary>
    public static readonly Color COLOR_0_0_0_0 = new Color(0f, 0f, 0f, 0f);
    public static readonly Color COLOR_1_1_1_1 = new Color(1f, 1f, 1f, 1f);
}
