// Stand-in for the UniAndroidPermission plug-in: a device whose permissions start ungranted and whose user allows every request; grants are kept in a file under persistentDataPath.
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public class UniAndroidPermission : MonoBehaviour
{
    private static string GrantsPath
    {
        get { return Path.Combine(Application.persistentDataPath, "AndroidPermissions.txt"); }
    }

    public static bool IsPermitted(AndroidPermission permission)
    {
        return File.Exists(GrantsPath) && new List<string>(File.ReadAllLines(GrantsPath)).Contains(permission.ToString());
    }

    // (sic) the plug-in spells it this way.
    public static void RequestPremission(AndroidPermission permission, System.Action onAllow = null, System.Action onDeny = null)
    {
        Debug.Log("Permission requested and allowed: " + permission);
        if (!IsPermitted(permission))
        {
            Directory.CreateDirectory(Application.persistentDataPath);
            File.AppendAllLines(GrantsPath, new string[] { permission.ToString() });
        }

        if (onAllow != null)
        {
            onAllow();
        }
    }

    /// <summary>
    /// Android gives true only after the user denied a request; this device's user never denies.
    /// </summary>
    public static bool ShouldShowRequestPermissionRationale(AndroidPermission permission)
    {
        return false;
    }

    public static void ShowRationalDialog(string title, string message, string button, System.Action onClose)
    {
        Debug.Log(string.Format("Dialog: {0} / {1} [{2}]", title, message, button));
        if (onClose != null)
        {
            onClose();
        }
    }
}
