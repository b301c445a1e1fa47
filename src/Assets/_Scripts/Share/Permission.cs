/*
 * Routes a share action through an Android storage write permission check: if writing is already
 * allowed it shares at once, otherwise it shows a native dialog whose buttons either request the
 * permission or share anyway. The native permission results come back through
 * AndroidNativeActivity's static events, which the handlers below turn into a share or a repeat of
 * the dialog.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Linq.Expressions;

public class Permission : MonoBehaviour
{
    #region Singleton

    public static Permission Instance;

    #endregion Singleton

    /// <summary>
    /// Only the first instance becomes Instance; later ones stay alive but are not referenced by
    /// it.
    /// </summary>
    private void Awake()
    {
        if(Instance == null)
        {
            Instance = this;
        }
    }

    /// <summary>
    /// The events are static, so each subscription here must be undone in OnDisable; otherwise a
    /// disabled or destroyed component would still receive permission results.
    /// </summary>
    private void OnEnable()
    {

        AndroidNativeActivity.OnPermissionGranted += OnPermissionGranted;
        AndroidNativeActivity.OnPermissionDeniedOnce += OnPermissionDenied;
        AndroidNativeActivity.OnPermissionDeniedForever += OnPermissionDeniedForever;
    }

    private void OnDisable()
    {

        AndroidNativeActivity.OnPermissionGranted -= OnPermissionGranted;
        AndroidNativeActivity.OnPermissionDeniedOnce -= OnPermissionDenied;
        AndroidNativeActivity.OnPermissionDeniedForever -= OnPermissionDeniedForever;
    }

    public void OpenPermissionPopup ()
    {
        if (!AndroidNativeActivity.IsPermitted(AndroidPermission.WRITE_EXTERNAL_STORAGE))
        {
            string negativeButtonText = Localize.GetTextValue(Localize.GetMemberName(() => Messages.share_anyway));
            string positiveButtonText = Localize.GetTextValue(Localize.GetMemberName(() => Messages.accept));
            string popupTile = Localize.GetTextValue(Localize.GetMemberName(() => Messages.access_permission));
            string popupMessage = Localize.GetTextValue(Localize.GetMemberName(() => Messages.needs_read_write));

            // The positive button leads to the system permission request, while the negative one
            // shares without the permission.
            AndroidNativeActivity.ShowAndroidAlertDialog(
                            popupTile,
                            popupMessage,
                            positiveButtonText,
                            negativeButtonText,
                            () => AskWritePermission(),
                            () => ShareService.Instance.Share());
        }
        else
        {
            ShareService.Instance.Share();
        }
    }

    public void AskWritePermission()
    {
        // Checked again because the permission may have been granted while the dialog was open.
        if (!AndroidNativeActivity.IsPermitted(AndroidPermission.WRITE_EXTERNAL_STORAGE))
        {
            AndroidNativeActivity.RequestPremission(AndroidPermission.WRITE_EXTERNAL_STORAGE);
        }
        else
        {
            ShareService.Instance.Share();
        }
    }

    #region Permission Handlers

    void OnPermissionGranted(string permission)
    {
        ShareService.Instance.Share();
    }

    /// <summary>
    /// A one-time denial shows the dialog again, so the user keeps being asked until they grant,
    /// deny forever or pick share anyway.
    /// </summary>
    void OnPermissionDenied(string permission)
    {
        OpenPermissionPopup();
    }

    /// <summary>
    /// After a permanent denial no further request is made, so sharing goes ahead without the
    /// permission.
    /// </summary>
    void OnPermissionDeniedForever(string permission)
    {
        ShareService.Instance.Share();
    }

    #endregion Permission Handlers
}
