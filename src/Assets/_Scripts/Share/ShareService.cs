/*
 * Share starts a coroutine that checks the storage-write permission and, when it is granted,
 * captures the screen and waits out the frame. It then reads three localized strings and builds an
 * ACTION_SEND intent carrying subject and text. The screenshot is attached as a file URI with type
 * image/png, or the type falls back to text/plain. A chooser is then started from Unity's current
 * Android activity. Instance is a shared singleton set by the first ShareService to wake.
 */
using System.Collections;
using System.IO;
using UnityEngine;

/// <summary>
/// Shares the game's message through the Android share sheet (an ACTION_SEND intent).
/// A screenshot is included when the write permission was granted (see Permission).
/// </summary>
public class ShareService : MonoBehaviour
{
    #region Singleton

    /// <summary>
    /// Only the first Awake sets this; a later ShareService leaves it pointing at the first one and
    /// still stays alive itself.
    /// </summary>
    public static ShareService Instance;

    #endregion Singleton

    const string SCREENSHOT_NAME = "screenshot.png";

    private void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
        }
    }

    public void Share()
    {
        StartCoroutine(ShareMessage());
    }

    IEnumerator ShareMessage()
    {
        bool isWithScreenshot = AndroidNativeActivity.IsPermitted(AndroidPermission.WRITE_EXTERNAL_STORAGE);
        // The capture call below gets only the bare file name; this full path is where that name
        // lands, and the URI must point to it.
        string screenshotPath = Path.Combine(Application.persistentDataPath, SCREENSHOT_NAME);

        if (isWithScreenshot)
        {
            // saved under persistentDataPath at the end of the frame
            ScreenCapture.CaptureScreenshot(SCREENSHOT_NAME);
            yield return new WaitForEndOfFrame();
        }

        string subject = Localize.GetTextValue(Localize.GetMemberName(() => Messages.shared_title));
        string message = Localize.GetTextValue(Localize.GetMemberName(() => Messages.download_this_amazing_game));
        string chooserTitle = Localize.GetTextValue(Localize.GetMemberName(() => Messages.share));

        AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
        AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");
        intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));
        intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_SUBJECT"), subject);
        intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TEXT"), message);

        if (isWithScreenshot)
        {
            AndroidJavaClass uriClass = new AndroidJavaClass("android.net.Uri");
            AndroidJavaObject uriObject = uriClass.CallStatic<AndroidJavaObject>("parse", "file://" + screenshotPath);
            intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_STREAM"), uriObject);
            intentObject.Call<AndroidJavaObject>("setType", "image/png");
        }
        else
        {
            intentObject.Call<AndroidJavaObject>("setType", "text/plain");
        }

        AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject currentActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
        AndroidJavaObject chooser = intentClass.CallStatic<AndroidJavaObject>("createChooser", intentObject, chooserTitle);
        // The chooser, titled with the localized share text, wraps the intent so the user picks
        // the receiving app.
        currentActivity.Call("startActivity", chooser);
    }
}
