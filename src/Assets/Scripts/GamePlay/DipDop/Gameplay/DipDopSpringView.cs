/*
 * Holds the spring's renderer, transforms, shake animator, and the scales and colors the spring
 * jump switches between; the faded color is transparent red.
 */
using UnityEngine;
using UnityEngine.Events;
using DG.Tweening;

public class DipDopSpringView : MonoBehaviour
{
    public SpriteRenderer springRenderer;
    public Transform spring;
    public Transform springTop;
    public bool isToFadeSpring;
    public Animator springShake;

    public Vector3 normalScale = new Vector3(1f, 1f, 1f);
    public Vector3 squeezedScale = new Vector3(1f , 0.3f , 1f);

    public Color normalColor = new Color(1, 0, 0, 1f);
    public Color fadedColor = new Color(1 , 0 , 0 , 0);

    public void FadeSpring()
    {
        // Tweens only the renderer's alpha to 0 over 0.25 s.
        springRenderer.DOFade(0, 0.25f);
    }
}
