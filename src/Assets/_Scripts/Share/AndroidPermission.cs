/// <summary>
/// Android permissions, named as the android.permission constants
/// </summary>
public enum AndroidPermission
{
    WRITE_EXTERNAL_STORAGE
}
