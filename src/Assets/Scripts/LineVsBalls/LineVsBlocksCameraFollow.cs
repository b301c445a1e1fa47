/*
 * Makes this rig follow the snake head vertically and eases the root's z rotation toward a tilt
 * that ToggleChangeRotation sets. During gameplay it also drifts the main camera upward and ends
 * the game once the camera's local height reaches 5. A timer in Update calls MoveCamera after
 * about two seconds and then stops until ResetCamPosition clears isToMove and the timer.
 */
using DG.Tweening;
using UnityEngine;

public class LineVsBlocksCameraFollow : MonoBehaviour
{
    public static LineVsBlocksCameraFollow Instance;
    public Transform root;

    public Camera mainCamera;

    public bool isToStopFollowingCam;

    public GameObject levelCompleteParticle;

    public Transform mainCamTransform;

    public LineVsBlockCameraOrientation cameraOrientation;

    float rotationZ;
    //Some Helper Variable
    public float camPositionChangeDuration = 0.5f;
    public Vector3 mainCamPosition;
    public float deltaTimeToMoveCamera;
    bool isToMove;

    void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
        }
        mainCamera = Camera.main;

        levelCompleteParticle.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
        // Only y is copied, so the rig keeps its own x and z.
        if ((LineVsBlocksPlayerController.instance.snake.head != null) && !isToStopFollowingCam)
        {
            Vector3 pos = this.transform.position;
            pos.y = LineVsBlocksPlayerController.instance.snake.head.position.y;
            this.transform.position = pos;
        }

        //Rotation
        Vector3 eulerAngles = root.localEulerAngles;
        eulerAngles.z = rotationZ;
        // t is deltaTime divided by 0.3, about 0.056 at 60 fps, so each frame closes a fraction of
        // the remaining angle.
        root.localRotation = Quaternion.Slerp(root.rotation,
            Quaternion.Euler(eulerAngles), Time.deltaTime / 0.3f);

        //Position
        if (GlobalData.isInGamePlay && !isToStopFollowingCam)
        {
            // Translate uses the camera's own space and scales the step by frame time, so the rise
            // is steady regardless of frame rate.
            mainCamera.transform.Translate(PV.UP * Time.deltaTime / 1f);
        }

        if (!isToMove)
        {
            if (deltaTimeToMoveCamera < 1f)
            {
                // Dividing by 2 makes the timer reach 1 after about two seconds.
                deltaTimeToMoveCamera += Time.deltaTime / 2f;
            }
            else
            {
                deltaTimeToMoveCamera = 0f;
                isToMove = true;
                MoveCamera();
            }
        }



        if (!LineVsBlocksPlayerController.instance.isDead)
        {
            // Setting isDead before DoGameOver makes this branch fire once per life.
            if (mainCamera.transform.localPosition.y >= 5f)
            {

                LineVsBlocksPlayerController.instance.isDead = true;
                LineVsBlocksPlayerController.instance.DoGameOver(false, 1f);

            }
        }
    }

    public enum LineVsBlockCameraOrientation
    {
        Middle, Left, Right
    }

    public void ToggleChangeRotation()
    {

        // Any value other than 9, including the starting 0, switches to 9 (Right), so the first
        // call tilts right and later calls alternate.
        if (rotationZ.IsEqual(9))
        {
            rotationZ = -9;
            cameraOrientation = LineVsBlockCameraOrientation.Left;
        }
        else
        {
            rotationZ = 9;
            cameraOrientation = LineVsBlockCameraOrientation.Right;
        }
    }

    public void ResetCamPosition()
    {
        // Uses a DOTween tween to bring the camera back to local y 0 over one second.
        mainCamera.transform.DOLocalMoveY(0f, 1f);

        isToMove = false;
        deltaTimeToMoveCamera = 0;
        mainCamPosition = PV.V_0_0_0;
        camPositionChangeDuration = 0.4f;
    }

    public void MoveCamera()
    {
        mainCamPosition = new Vector3(0, 5, 0);
        camPositionChangeDuration = 3f;
    }
}
