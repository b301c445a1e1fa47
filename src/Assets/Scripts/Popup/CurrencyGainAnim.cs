/*
 * Flies a row of star images from preset positions to a target, one after another, then fades the
 * dark panel and credits the currency. PlayAnim resets every star, plays a sound and starts the
 * Move coroutine. Move gives each star its own DOTween sequence that moves, fades, shrinks and
 * then hides it. SetInitialPosition runs on start, enable, disable and each play, so an
 * interrupted run is put back to its starting look.
 */
using UnityEngine;
using DG.Tweening;
using System.Collections;
using UnityEngine.UI;

public class CurrencyGainAnim : MonoBehaviour
{
    public Image currencyAnimPanel;

    public RectTransform[] starTransforms;
    public RectTransform targetTransform;
    /// <summary>
    /// Indexed with the same i as starTransforms, so it needs at least that many entries. The
    /// values are world positions, since they are assigned to star.position.
    /// </summary>
    public Vector3[] initialPositions;
    private Sequence[] sequences;

    public float animDuration;
    public float callInterval;

    private int starTransformsLength;

    private Vector3[] firstPoses;

    private void Awake()
    {
        starTransformsLength = starTransforms.Length;
        sequences = new Sequence[starTransformsLength];
    }

    private void Start()
    {
        SetInitialPosition();
    }

    private void SetInitialPosition()
    {
        Transform star;
        for (int i = 0; i < starTransformsLength; i++)
        {
            star = starTransforms[i];

            // Kills the sequence from an earlier play, so a leftover tween cannot keep moving the
            // star after it is reset.
            sequences[i].Kill();

            star.position = initialPositions[i];
            star.localScale = PV.V_1_1_1;

            Color color = star.GetComponent<Image>().color;
            color.a = 1f;
            star.GetComponent<Image>().color = color;

            star.gameObject.SetActive(true);
        }

        // Stops a Move run that is still spawning stars. A panel fade that has already started is
        // a tween, so it is not stopped here.
        StopAllCoroutines();
        // Restores the semi-opaque panel colour that Move fades to zero.
        currencyAnimPanel.color = new Color(0f, 0f, 0f, 0.7058824f);
    }

    private void OnEnable()
    {
        SetInitialPosition();
    }

    [ContextMenu("OnDisable")]
    private void OnDisable()
    {
        SetInitialPosition();
    }

    public void PlayAnim(int currencyToAdd)
    {
        SoundManager.PlaySound(SoundManager.Instance.sound_star_collect);

        SetInitialPosition();
        StartCoroutine(Move(currencyToAdd));
    }

    private IEnumerator Move(int currencyToAdd)
    {
        for (int i = 0; i < starTransformsLength; i++)
        {
            Transform star = starTransforms[i];
            sequences[i] = DOTween.Sequence();

            // X takes twice as long as Y, which bends the path. For example, with animDuration
            // 0.5, Y arrives at 0.5s, the fade ends at 0.875s, and X, the scale and the completion
            // all land at 1s.
            sequences[i].Join(star.DOMoveX(targetTransform.position.x, animDuration * 2f));
            sequences[i].Join(star.DOMoveY(targetTransform.position.y, animDuration));

            sequences[i].Join(star.GetComponent<Image>().DOFade(0f, animDuration * 1.75f));
            sequences[i].Join(star.DOScale(0.25f, animDuration * 2f));
            // star is declared inside the loop, so each callback hides its own star.
            sequences[i].OnComplete(() => star.gameObject.SetActive(false));

            // Staggers the stars, so star i starts i × callInterval after Move begins.
            yield return new WaitForSeconds(callInterval);
        }

        yield return new WaitForSeconds(callInterval);

        // The fade ignores timeScale. The currency is granted only when this fade completes, 0.4s
        // after it begins.
        currencyAnimPanel.DOFade(0, 0.2f).SetDelay(0.2f).SetUpdate(true).OnComplete(() =>
        {
            CurrencyManager.GiveVirtualCurrency(currencyToAdd);
            Notification.CurrencyAnimStop();
        });
    }
}
