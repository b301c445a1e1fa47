/*
 * On Awake, it turns off collisions between every pair of the 32 layers in both 3D and 2D physics.
 * It then turns 2D collisions back on only between the ball layer and eight other layers from
 * ThreeSixtyLayers.
 */
using UnityEngine;

namespace ThreeSixty
{
    public class ThreeSixtySetLayerMatrix : MonoBehaviour
    {
        private void Awake()
        {
            // This edits the global collision matrix, so the result outlives this object and holds
            // in later scenes until changed.
            for (int i = 0; i <= 31; i++)
            {
                for (int j = 0; j <= 31; j++)
                {
                    Physics.IgnoreLayerCollision(i, j, true);
                    Physics2D.IgnoreLayerCollision(i, j, true);
                }
            }

            // 3D physics stays fully disabled, and no pair of non-ball layers can collide in 2D.
            Physics2D.IgnoreLayerCollision(ThreeSixtyLayers.BALL, ThreeSixtyLayers.BORDER, false);
            Physics2D.IgnoreLayerCollision(ThreeSixtyLayers.BALL, ThreeSixtyLayers.POINT, false);
            Physics2D.IgnoreLayerCollision(ThreeSixtyLayers.BALL, ThreeSixtyLayers.STAR, false);
            Physics2D.IgnoreLayerCollision(ThreeSixtyLayers.BALL, ThreeSixtyLayers.OBSTACLE, false);
            Physics2D.IgnoreLayerCollision(ThreeSixtyLayers.BALL, ThreeSixtyLayers.SPIKE, false);
            Physics2D.IgnoreLayerCollision(ThreeSixtyLayers.BALL, ThreeSixtyLayers.LEVEL_FINISH, false);
            Physics2D.IgnoreLayerCollision(ThreeSixtyLayers.BALL, ThreeSixtyLayers.DEAD_BORDER, false);
            Physics2D.IgnoreLayerCollision(ThreeSixtyLayers.BALL, ThreeSixtyLayers.ROCKET, false);
        }
    }
}
