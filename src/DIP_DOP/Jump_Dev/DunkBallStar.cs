/*
 * On collection, a star adds one currency, returns its slot to the platform controller and hides
 * itself.
 */
using UnityEngine;

public class DunkBallStar : MonoBehaviour
{
    public Transform ballPosition;

    public void CollectStar()
    {
        CurrencyManager.UpdateCurrency(1);

        DUnkBallPlatformController.Instance.activeBallList.Add(ballPosition);
        DUnkBallPlatformController.Instance.currentBall--;
        gameObject.SetActive(false);
    }
}
