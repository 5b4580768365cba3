using System.IO;
using UnityEngine;

// Where saves live on this platform, and the messages that saving and loading show.
public static class SaveLoadController
{
    public static string GetSaveDataLocation(string username)
    {
        return Path.Combine(Application.persistentDataPath, username);
    }

    public static void PlatformSafeMessage(string message)
    {
        Debug.Log(message);
    }

    public static void SyncFiles()
    {
        // Files are written straight to disk on this platform: nothing to flush (WebGL builds flush IndexedDB here).
    }
}
