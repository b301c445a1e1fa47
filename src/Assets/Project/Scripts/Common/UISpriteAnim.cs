/*
 * Cycles an Image through a sprite array, advancing one frame each time more than duration seconds
 * of unscaled time pass, so it keeps running while Time.timeScale is zero.
 */
using UnityEngine;
using UnityEngine.UI;

public class UISpriteAnim : MonoBehaviour
{
    public Image anim;
    public Sprite[] sprites;

    public float duration;

    private int currFrame;

    private float animTimer;


    private void LateUpdate()
    {
        animTimer += Time.unscaledDeltaTime;

        if (animTimer > this.duration)
        {
            animTimer = 0;
            PlayNextFrame();
        }
    }

    private void PlayNextFrame()
    {
        currFrame++;

        try
        {
            // With 3 sprites the shown index goes 1, 2, 0, 1.
            currFrame %= sprites.Length;
            anim.sprite = sprites[currFrame];
        }
        catch (System.DivideByZeroException e) // animation length is nada
        {
            Debug.LogError("Assign sprite. animation sprite length is nada! " + e);
        }
    }
}
