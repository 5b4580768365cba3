using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

//Cloud saves of the signed-in player.  Sign-in (Unity Services) is not part of this build, so the player is never
//signed in: every cloud call says so and nothing is ever uploaded.
public class CloudSave : MonoBehaviour
{
    public GameManager GM;
    public Button cloudSaveButton;
    public List<string> cloudSaveList = new List<string>();
    public double epochModified;
    public bool saveInProgress;

    bool SignedIn()
    {
        if (!DataStorage.Authenticated)
        {
            Debug.Log("Cloud save: the player is not signed in, so there is no cloud save");
            return false;
        }
        Debug.Log("Cloud save: the cloud save service is not available in this build");
        return false;
    }

    public void GetPlayerFileList()
    {
        cloudSaveList.Clear();
        SignedIn();
    }

    /// <returns>the player's cloud save file, or null when there is none</returns>
    public string GetPlayerFileMetadata(string username)
    {
        string file = cloudSaveList.Find(name => name == username + ".sav");
        if (file == null)
        {
            epochModified = 0;
        }
        return file;
    }

    public void SaveToCloud()
    {
        if (!SignedIn())
        {
            GM.PopUpMessage("You must be logged in to cloud save");
            cloudSaveButton.interactable = false;
        }
    }
}
