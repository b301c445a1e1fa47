using System;
using UnityEngine;

/// <summary>
/// The Android Native Plugin Activity, this class handles Android native functionality.
/// Right now it is structured such that it handles permissions and Android AlertDialog.
/// Further can be extended several other native functionalities.
/// </summary>

public class AndroidNativeActivity : MonoBehaviour {

    /// <summary>
    /// The events related to Android Permission.
    /// OnPermissionDeniedForever gets called when the user forever denies particular permission.
    /// OnPermissionDeniedOnce gets called when the user denies particular permission but not forever.
    /// OnPermissionGranted gets called when the user grants the permission.
    /// </summary>
    public delegate void Permission(string permission);
    public static event Permission OnPermissionGranted;
    public static event Permission OnPermissionDeniedOnce;
    public static event Permission OnPermissionDeniedForever;

    public static AndroidNativeActivity Instance;

    // Application package name.
    private const string UNITY_PACKAGE_NAME = "com.ralvetro.game";

    // Positive and Negative actions for the Alert dialog.
    private static Action positiveAction, negativeAction;

    // The unity methods will be invoked from this custom gameobject.
	void Awake () {
        if (Instance == null)
        {
            Instance = this;
            gameObject.name = "AndroidNativeActivity";
        }
        else
        {
            Destroy(gameObject);
        }
    }

    /// <summary>
    /// Close Unity player activity.
    /// </summary>
    public static void QuitApplication(){
		AndroidJavaClass unityPlayerActivity = new AndroidJavaClass(UNITY_PACKAGE_NAME + ".ExtendedUnityPlayerActivity");
        unityPlayerActivity.CallStatic("quitApplication");
	}

    /// <summary>
    /// Checks whether the permission is granted.
    /// </summary>
    /// <param name="permission">The required permission.</param>
    public static bool IsPermitted(AndroidPermission permission){
        AndroidJavaClass permissionClass = new AndroidJavaClass(UNITY_PACKAGE_NAME + ".Permission");
        return permissionClass.CallStatic<bool>("hasPermission", GetPermissionString(permission));
    }

    /// <summary>
    /// Determines whether the particular permission is denied or permitted by user.
    /// </summary>
    /// <returns><c>true</c> if is permission denied forever; if permission is permitted then <c>false</c>.</returns>
    /// <param name="permission">Permission.</param>
    public static bool IsPermissionDeniedForever(AndroidPermission permission){
        AndroidJavaClass permissionClass = new AndroidJavaClass(UNITY_PACKAGE_NAME + ".Permission");
        return permissionClass.CallStatic<bool>("isPermissionDeniedForever",GetPermissionString(permission));
    }

    /// <summary>
    /// Requests the permission to user.
    /// </summary>
    /// <param name="permission">The required permission.</param>
    public static void RequestPremission(AndroidPermission permission){
        AndroidJavaClass permissionClass = new AndroidJavaClass(UNITY_PACKAGE_NAME + ".Permission");
        permissionClass.CallStatic("requestPermission", GetPermissionString(permission));
    }

    /// <summary>
    /// Generates Android string for the given permission.
    /// </summary>
    /// <returns>Android string for the permission.</returns>
    /// <param name="permittion">Permission.</param>
    public static string GetPermissionString(AndroidPermission permittion){
        return "android.permission." + permittion.ToString();
    }

    /// <summary>
    /// Native code invokes this method to indicate the permission is granted by user.
    /// </summary>
    /// <param name="permission">Permission.</param>
    void _OnPermissionGranted(string permission){
        if (OnPermissionGranted != null){
            OnPermissionGranted(permission);
        }
    }

    /// <summary>
    /// Native code invokes this method to indicate the permission is denied by user.
    /// However is has not denied the permission forever.
    /// </summary>
    /// <param name="permission">Permission.</param>
    void _OnPermissionDeniedOnce(string permission){
        if (OnPermissionDeniedOnce != null){
            OnPermissionDeniedOnce(permission);
        }
    }

    /// <summary>
    /// Native code invokes this method to indicate the permission is denied by user.
    /// It has denied the permission forever, so you may need to explain benefits of the permission and ask user again.
    /// </summary>
    /// <param name="permission">Permission.</param>
    void _OnPermissionDeniedForever(string permission){
        if (OnPermissionDeniedForever != null){
            OnPermissionDeniedForever(permission);
        }
    }

    /// <summary>
    /// Shows an android AlertDialog messagebox.
    /// </summary>
    /// <param name="title">AlertDialog title.</param>
    /// <param name="message">AlertDialog message.</param>
    /// <param name="positiveButtonText">Positive button text.</param>
    /// <param name="negativeButtonText">Negative button text.</param>
    /// <param name="positiveCallback">Positive button action.</param>
    /// <param name="negativeCallback">Negative button action.</param>
    public static void ShowAndroidAlertDialog(string title, string message, string positiveButtonText, string negativeButtonText, Action positiveCallback = null, Action negativeCallback = null){
		positiveAction = positiveCallback; 
		negativeAction = negativeCallback;
        AndroidJavaClass unityPlayerActivity = new AndroidJavaClass(UNITY_PACKAGE_NAME + ".AlertBox");
        unityPlayerActivity.CallStatic("showAlertDialog", title, message, positiveButtonText, negativeButtonText);
    }

    /// <summary>
    /// Native code invokes this method when the positive button in the android AlertDialog is clicked.
    /// </summary>
    void _OnClickPositiveButton(){
        if (positiveAction != null){
            positiveAction();
        }
    }

    /// <summary>
    /// Native code invokes this method when the negative button in the android AlertDialog is clicked.
    /// </summary>
    void _OnClickNegativeButton(){
        if (negativeAction != null){
            negativeAction();
        }
    }
}
