/*
 * Keeps a rig under the target by copying its position each late frame with y forced to 0, until
 * following is stopped. It also tweens a camera transform's local x with DOTween: a short shake, a
 * reset move and a slow slide that ends by destroying the player.
 */
using UnityEngine;
using DG.Tweening;
public class DipDopCamera : MonoBehaviour
{
    public static DipDopCamera Instance;

    public Transform target;
    public Camera mainCamera;
    public Transform mainCamTransfrom;
    public GameObject levelCompleteParticle;

    private Vector3 _targetPosition;

    public bool isToStopFollow;
    private float camWidth;

    private Tween camMoveTween;
    private Tween camResetPositionTween;

    private void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
        }

        mainCamera = Camera.main;
        // Half the visible width of an orthographic camera, since orthographicSize is half the
        // height; a size of 5 with aspect 0.5 gives 2.5.
        camWidth = mainCamera.orthographicSize * mainCamera.aspect;
    }

    private void LateUpdate()
    {
        if (isToStopFollow)
            return;

        _targetPosition = target.position;
        _targetPosition.y = 0;
        transform.position = _targetPosition;
    }

    public void Shake()
    {
        transform.GetChild(0).DOShakePosition(0.5f, 0.1f, 10, 90, false, true);
    }

    public void MoveCamera()
    {
        if (camMoveTween != null)
            camMoveTween.Kill();

        // The reset lasts 1s and the slide waits 1s, so the slide starts roughly when the reset
        // ends, even though both tween the same local x.
        ResetCamera();
        camWidth = mainCamera.orthographicSize * mainCamera.aspect;

        // The slide ends at camWidth after 2.5s and then ends the run as a failure, because
        // DestroyPlayer is called without a level-complete flag.
        camMoveTween = mainCamTransfrom.DOLocalMoveX(camWidth, 2.5f).SetDelay(1).SetEase(Ease.InQuad).OnComplete(() =>
        {
            DipDopPlayerController.instance.DestroyPlayer();
        });
    }

    public void ResetCamera()
    {
        if (camResetPositionTween != null)
            camResetPositionTween.Kill();

        camResetPositionTween = mainCamTransfrom.DOLocalMoveX(1.21f, 1f).SetEase(Ease.OutQuad);
    }
}
