using UnityEngine;

/// <summary>
/// This class is attached on StoreView
/// </summary>
public class StoreView : MonoBehaviour
{
    public Canvas storeCanvas;
    public GameObject warningSign; // on StoreButton in home: a special character can be unlocked

    private void Start()
    {
        CheckToActiveDeactiveWarning();
    }

    public void Open()
    {
        storeCanvas.gameObject.SetActive(true);
    }

    public void Close()
    {
        storeCanvas.gameObject.SetActive(false);
    }

    public void CheckToActiveDeactiveWarning()
    {
        bool isToShowWarning = false;

        foreach (ItemInfo itemInfo in PurchaseManager.Instance.itemInfos)
        {
            if (itemInfo.IsToUnlockSpecialCharacter())
            {
                isToShowWarning = true;
            }
        }

        warningSign.SetActive(isToShowWarning);
    }
}
