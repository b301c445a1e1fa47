/*
 * Configures physics so that only the segment layer collides, and only in 2D, with each of the
 * seven other listed layers. Awake first disables every pair among the 32 layers in both 3D and 2D
 * physics, then re-enables the segment pairs. All other pairs, including segment with segment,
 * never collide.
 */
using UnityEngine;

public class LineVsBlocksLayers : MonoBehaviour
{
    public static LineVsBlocksLayers Instance;
    public int circleLayer = 8;
    public int barLayer = 9;
    public int segmentLayer = 10;
    public int segmentBallLayer = 11;
    public int finishLineLayer = 12;
    public int starLayer = 13;
    public int rocketModeLayer = 14;
    public int killerRocketLayer = 15;

    void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
        }
        SetPhysicsMatrix();
    }


    private void SetPhysicsMatrix()
    {

        // This must run before the re-enabling calls below, or it would switch them off again.
        for (int i = 0; i <= 31; i++)
        {
            for (int j = 0; j <= 31; j++)
            {
                Physics.IgnoreLayerCollision(i, j, true);
                Physics2D.IgnoreLayerCollision(i, j, true);
            }
        }

       
        // Only the 2D matrix is reopened, so 3D physics stays fully disabled.
        Physics2D.IgnoreLayerCollision(segmentLayer, circleLayer, false);
        Physics2D.IgnoreLayerCollision(segmentLayer, barLayer, false);
        Physics2D.IgnoreLayerCollision(segmentLayer, segmentBallLayer, false);
        Physics2D.IgnoreLayerCollision(segmentLayer, finishLineLayer, false);
        Physics2D.IgnoreLayerCollision(segmentLayer, starLayer, false);
        Physics2D.IgnoreLayerCollision(segmentLayer, rocketModeLayer, false);
        Physics2D.IgnoreLayerCollision(segmentLayer, killerRocketLayer, false);
    }

}
