/*
 * On enable, a pickup ball takes a random border color from the platform controller and a random
 * point value from 1 to 9 (the upper bound is exclusive), which it shows in its text.
 */
using DG.Tweening;
using TMPro;
using UnityEngine;

public class DunkBallBallView : MonoBehaviour
{
    public Transform ballPosition;

    public TextMeshPro text;

    public int point;

    public SpriteRenderer sprite;

    private void OnEnable()
    {
        sprite.color = DUnkBallPlatformController.Instance.borderColors[Random.Range(0, DUnkBallPlatformController.Instance.borderColors.Length)];

        point = Random.Range(1, 10);
        text.text = point.ToString();
    }
}
