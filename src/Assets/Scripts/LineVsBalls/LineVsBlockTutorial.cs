using UnityEngine;

public class LineVsBlockTutorial : MonoBehaviour
{
    private void OnEnable()
    {
        GameEvents.OnGamePlay += StartMoving;
    }

    private void OnDisable()
    {
        GameEvents.OnGamePlay -= StartMoving;
    }

    //The line starts to climb as soon as the play starts
    void StartMoving()
    {
        LineVsBlocksPlayerController.instance.isMoving = true;
    }
}
