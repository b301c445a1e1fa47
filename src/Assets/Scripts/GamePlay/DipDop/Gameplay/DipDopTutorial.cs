/*
 * Hides two tutorial panels by sliding the first to x −10 and the second to x 10 over one second,
 * then deactivating each.
 */
using UnityEngine;
using DG.Tweening;

public class DipDopTutorial : MonoBehaviour
{
    public RectTransform tutorial1;
    public RectTransform tutorial2;

    public bool isTutorialHidden = false;

    private void OnEnable()
    {
        
    }

    public void Hide()
    {
        // Set at once, before the slides finish.
        isTutorialHidden = true;
        tutorial1.DOLocalMoveX(-10f, 1).OnComplete(()=> {
            tutorial1.gameObject.SetActive(false);
        });

        tutorial2.DOLocalMoveX(10f, 1).OnComplete(() => {
            tutorial2.gameObject.SetActive(false);
        });
    }
}
