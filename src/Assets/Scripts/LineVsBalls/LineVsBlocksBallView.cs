using TMPro;
using UnityEngine;
using DG.Tweening;

public class LineVsBlocksBallView : MonoBehaviour
{
    public SpriteRenderer spriteRenderer;
    public TextMeshPro text;
    public int point;
    public CircleCollider2D circleCollider;

    private Vector3 originalSpriteScale;

    private void Reset()
    {
        spriteRenderer = transform.GetChild(0).GetComponent<SpriteRenderer>();
        text = transform.GetChild(1).GetComponent<TextMeshPro>();
    }

    private void Awake()
    {
        originalSpriteScale = spriteRenderer.transform.localScale;
    }

    private void OnEnable()
    {
        circleCollider.enabled = true;
        spriteRenderer.transform.localScale = originalSpriteScale;
        text.color = Color.white;
        if (LevelManager.IsInMediumLevel)
        {
            point = Random.Range(4, 10);
        }
        else
        {
            point = Random.Range(1, 10);
        }
        text.text = point.ToString();
        spriteRenderer.color = ColorManager.GetSequenceGamePlayElementColor();
    }

    public void ShowEffect()
    {
        circleCollider.enabled = false;
        spriteRenderer.transform.DOScale(originalSpriteScale * 2f , 0.25f);
        spriteRenderer.DOFade(0 , 0.25f).OnComplete(() => {
            gameObject.SetActive(false);
        });
        text.DOFade(0 , 0.25f);
    }
}
