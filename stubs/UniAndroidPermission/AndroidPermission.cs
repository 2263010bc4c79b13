// Stand-in for the UniAndroidPermission plug-in's permission names.
public enum AndroidPermission
{
    WRITE_EXTERNAL_STORAGE,
}
