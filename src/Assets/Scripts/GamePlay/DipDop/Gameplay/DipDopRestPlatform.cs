/*
 * Resets the three bar sprites to white whenever the platform is enabled.
 */
using UnityEngine;

public class DipDopRestPlatform : MonoBehaviour
{
    public SpriteRenderer bar_up;
    public SpriteRenderer bar_mid;
    public SpriteRenderer bar_down;

    private void OnEnable()
    {
        Color color = Color.white;
        bar_up.color = color;
        bar_mid.color = color;
        bar_down.color = color;
    }
    private void OnTriggerEnter2D(Collider2D collision)
    {
        // Compares the collider's layer index with the player layer stored on DipDopLayers, so
        // only the player triggers the hit sound and light vibration.
        if (collision.gameObject.layer == DipDopLayers.Instance.player)
        {
            SoundManager.PlaySound(SoundManager.Instance.sound_hit);
            VibrationManager.TriggerVibration(HapticTypes.LightImpact);   
        }
    }
}
