/*
 * Fills the SaveGameBox components under one container with save details. LoadSaveBoxes goes
 * through each user folder under the persistent data path, looking for autosave slots 1 and 2.
 * LoadBackupSaveBoxes reads every .sav file in one user's backup folder. Both then clear the boxes
 * they did not fill.
 */
using System.IO;
using UnityEngine;

// The title scene's list of saves: the two autosave slots of each player, and a player's backups.
public class SaveLoadPage : MonoBehaviour
{
    public Menu menu;
    public GameObject saveBoxContainer;
    SaveGameBox[] saveBoxes;

    /// <summary>
    /// The boxes are looked up once, on first use, including inactive ones, and each is given the
    /// menu. The array stays fixed afterwards.
    /// </summary>
    SaveGameBox[] Boxes()
    {
        if (saveBoxes == null)
        {
            saveBoxes = saveBoxContainer.GetComponentsInChildren<SaveGameBox>(true);
            foreach (SaveGameBox box in saveBoxes)
                box.menu = menu;
        }
        return saveBoxes;
    }

    public void LoadSaveBoxes()
    {
        int index = 0;
        string root = Application.persistentDataPath;

        if (Directory.Exists(root))
        {
            foreach (string userDir in Directory.GetDirectories(root))
            {
                for (int slot = 1; slot <= 2; slot++)
                {
                    // Example: a user folder named player1 and slot 2 give
                    // "player1/ATI_save_2.sav".
                    string file = Path.GetFileName(userDir) + "/ATI_save_" + slot + ".sav";
                    // Once every box is filled, any further saves are skipped.
                    if (ES3.FileExists(file) && index < Boxes().Length)
                        Boxes()[index++].LoadSaveDetails(ES3.Load<Save>("auto", file));
                }
            }
        }
        ClearFrom(index);
    }

    public void LoadBackupSaveBoxes(string username)
    {
        int index = 0;
        string folder = Path.Combine(Application.persistentDataPath, username, "backup");

        if (Directory.Exists(folder))
        {
            foreach (string file in Directory.GetFiles(folder, "*.sav"))
            {
                if (index < Boxes().Length)
                {
                    Save save = ES3.Load<Save>("auto", file);
                    // The label is taken from the file name, replacing whatever label was stored
                    // in the save.
                    save.backupLabel = Path.GetFileNameWithoutExtension(file); // SaveBackup keeps the label in the file's name
                    Boxes()[index++].LoadBackupSaveDetails(save);
                }
            }
        }
        ClearFrom(index);
    }

    /// <summary>
    /// Empties every box from the index onward, so a shorter list than last time leaves no old
    /// entries showing.
    /// </summary>
    void ClearFrom(int index)
    {
        for (int i = index; i < Boxes().Length; i++)
            Boxes()[i].ClearSave();
    }
}
