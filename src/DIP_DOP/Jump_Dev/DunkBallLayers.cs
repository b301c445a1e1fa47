/*
 * Stores layer indices and rebuilds the collision matrix on Awake so that only the listed pairs
 * interact.
 */
using UnityEngine;

public class DunkBallLayers : MonoBehaviour
{
    public static DunkBallLayers Instance;

	public int spike = 8;

	public int barLayer = 9;

	public int player = 10;

	public int playerBallLayer = 11;

	public int starLayer = 12;

	public int finishLayer = 13;

	public int rocketModeLayer = 14;

    public int basketLayer = 15;

    public int ballTopBottomLayer = 16;
    // Use this for initialization
    void Awake ()
    {
        if (Instance == null)
        {
            Instance = this;
        }

        SetPhysicsMatrix();
    }

    /// <summary>
    /// Collisions are first switched off for every pair among the 32 layers, in both 3D and 2D
    /// physics. Then only 2D pairs are switched back on: the player with each gameplay layer, and
    /// the basket with the ball's top and bottom layer. Any layer not named here, including layer
    /// 0, collides with nothing afterwards.
    /// </summary>
    void SetPhysicsMatrix()
    {
        for (int i =  0; i <= 31; i++)
        {
            for (int j = 0; j <= 31; j++)
            {
                Physics.IgnoreLayerCollision(i, j, true);
                Physics2D.IgnoreLayerCollision(i, j, true);
            }
        }

        Physics2D.IgnoreLayerCollision(player, spike, false);
        Physics2D.IgnoreLayerCollision(player, barLayer, false);
        Physics2D.IgnoreLayerCollision(player, playerBallLayer, false);
        Physics2D.IgnoreLayerCollision(player, starLayer, false);
        Physics2D.IgnoreLayerCollision(player, finishLayer, false);
        Physics2D.IgnoreLayerCollision(player, rocketModeLayer, false);
        Physics2D.IgnoreLayerCollision(player, basketLayer, false);
        Physics2D.IgnoreLayerCollision(player, ballTopBottomLayer, false);
        Physics2D.IgnoreLayerCollision(basketLayer, ballTopBottomLayer, false);
    }
}
