// Stand-in for Unity's Android bridge (AndroidJavaClass / AndroidJavaObject), the Java side the scripts call
// (the activity and its package manager, the game's own plugin classes ...Permission, ...AlertBox and
// ...ExtendedUnityPlayerActivity) and Handheld.Vibrate. There is no phone: every Java call prints what it would
// do and answers as a device would. Only the game itself is installed; a permission is not granted until it is
// requested, and a request is then granted; an alert dialog is answered with its positive button. Answers from
// Java reach the scripts as UnitySendMessage does: a message to the active GameObject of that name.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        internal readonly string className;

        public AndroidJavaObject(string className, params object[] args) { this.className = className; }

        public void Call(string methodName, params object[] args) => AndroidJava.Invoke(this, methodName, args, false);
        public T Call<T>(string methodName, params object[] args) => AndroidJava.As<T>(AndroidJava.Invoke(this, methodName, args, true));
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }

        public void CallStatic(string methodName, params object[] args) => AndroidJava.Invoke(this, methodName, args, false);
        public T CallStatic<T>(string methodName, params object[] args) => AndroidJava.As<T>(AndroidJava.Invoke(this, methodName, args, true));
        public T GetStatic<T>(string fieldName) => AndroidJava.As<T>(AndroidJava.Invoke(this, fieldName, null, true));
    }

    public static class ScreenCapture
    {
        public static void CaptureScreenshot(string filename) => Debug.Log("[Screen] screenshot " + filename);
    }

    public static class Handheld
    {
        public static void Vibrate() => Debug.Log("[Android] vibrate");
    }

    // The Java side: the calls the scripts make, answered as a device with only this game installed would.
    internal static class AndroidJava
    {
        static readonly HashSet<string> grantedPermissions = new HashSet<string>();

        internal static T As<T>(object value) => value is T t ? t : default;

        static string SimpleName(string className) => className.Substring(className.LastIndexOf('.') + 1);

        internal static object Invoke(AndroidJavaObject target, string member, object[] args, bool returns)
        {
            string call = "[Android] " + target.className + "." + member
                          + (args == null ? "" : "(" + string.Join(", ", args.Select(a => a?.ToString() ?? "null")) + ")");
            args = args ?? new object[0];
            string type = SimpleName(target.className);
            object result = Answer(type, member, args);
            string answer = result is AndroidJavaObject o ? o.className : result is bool b ? (b ? "true" : "false") : result?.ToString() ?? "null";
            Debug.Log(returns ? call + " -> " + answer : call);
            Perform(type, member, args);
            return result;
        }

        // What a call returns.
        static object Answer(string type, string member, object[] args)
        {
            switch (type + "." + member)
            {
                case "UnityPlayer.currentActivity": return new AndroidJavaObject("android.app.Activity");
                case "Activity.getPackageManager": return new AndroidJavaObject("android.content.pm.PackageManager");
                case "PackageManager.getLaunchIntentForPackage":
                    return (string)args[0] == Application.identifier ? new AndroidJavaObject("android.content.Intent") : null;
                case "Permission.hasPermission": return grantedPermissions.Contains((string)args[0]);
                case "Permission.isPermissionDeniedForever": return false;
                case "Intent.ACTION_SEND": return "android.intent.action.SEND";
                case "Intent.EXTRA_SUBJECT": case "Intent.EXTRA_TEXT": case "Intent.EXTRA_STREAM":
                    return "android.intent.extra." + member.Substring("EXTRA_".Length);
                default: return null;
            }
        }

        // What a call does after it has returned, as the user and the system answer it.
        static void Perform(string type, string member, object[] args)
        {
            switch (type + "." + member)
            {
                case "ExtendedUnityPlayerActivity.quitApplication":
                    Application.Quit();
                    break;
                case "Permission.requestPermission":
                    grantedPermissions.Add((string)args[0]);
                    Debug.Log("[Android] permission " + args[0] + " granted");
                    UnitySendMessage("AndroidNativeActivity", "_OnPermissionGranted", (string)args[0]);
                    break;
                case "AlertBox.showAlertDialog":
                    Debug.Log("[Android] alert dialog \"" + args[0] + "\": \"" + args[1] + "\" [" + args[2] + "] [" + args[3] + "] -> " + args[2]);
                    UnitySendMessage("AndroidNativeActivity", "_OnClickPositiveButton", null);
                    break;
            }
        }

        // Native code's way back into the scripts: the named active GameObject receives the message.
        internal static void UnitySendMessage(string objectName, string methodName, string message)
        {
            GameObject target = GameObject.Find(objectName);
            if (target == null)
            {
                Debug.Log("SendMessage: object " + objectName + " not found!");
                return;
            }
            target.SendMessage(methodName, message, SendMessageOptions.DontRequireReceiver);
        }
    }
}
