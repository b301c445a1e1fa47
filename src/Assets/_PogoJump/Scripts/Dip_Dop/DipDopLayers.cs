/*
 * Holds the Dip Dop layer indices as fields. On Awake, it turns off collisions between every pair
 * of the 32 layers in both 3D and 2D physics. It then turns 2D contacts back on only between the
 * player layer and nine other layers.
 */
using UnityEngine;

public class DipDopLayers : MonoBehaviour
{
    public static DipDopLayers Instance;

    public int circleLayer = 8;
    public int barLayer = 9;
    public int player = 10;
    public int playerBallLayer = 11;
    public int line = 12;
    public int star = 13;
    public int spike = 14;
    public int finishLine = 15;
    public int rocketMode = 16;
    public int restPlatform = 17;

    private void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
        }

        SetPhysicsMatrix();
    }

    private void SetPhysicsMatrix()
    {
        // These calls change the global collision matrix, so the settings stay in place after this
        // object is gone and affect every later scene until something changes them again.
        for (int i = 0; i <= 31; i++)
        {
            for (int j = 0; j <= 31; j++)
            {
                Physics.IgnoreLayerCollision(i, j, true);
                Physics2D.IgnoreLayerCollision(i, j, true);
            }
        }

        // Serialized field values are loaded before Awake, so inspector overrides of the layer
        // indices take effect here. 3D physics is never re-enabled.
        Physics2D.IgnoreLayerCollision(player, circleLayer, false);
        Physics2D.IgnoreLayerCollision(player, barLayer, false);
        Physics2D.IgnoreLayerCollision(player, playerBallLayer, false);
        Physics2D.IgnoreLayerCollision(player, line, false);
        Physics2D.IgnoreLayerCollision(player, star, false);
        Physics2D.IgnoreLayerCollision(player, spike, false);
        Physics2D.IgnoreLayerCollision(player, finishLine, false);
        Physics2D.IgnoreLayerCollision(player, rocketMode, false);
        Physics2D.IgnoreLayerCollision(player, restPlatform, false);
    }
}
