/*
 * Shows one save entry in the save/load menu. LoadSaveDetails or LoadBackupSaveDetails fills the
 * labels and activates the box. Update then refreshes play time and offline time every frame from
 * the menu's shared epoch clock. LoadSavedGame hands the save and that clock value to DataStorage
 * and starts the menu's loading image. ClearSave hides the box and drops the save, which also
 * stops the time text from updating.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;

public class SaveGameBox : MonoBehaviour
{
    
    public Menu menu;
    public Save save;
    public TextMeshProUGUI usernameLabel;
    public TextMeshProUGUI usernameText;
    public string backup = "";
    public TextMeshProUGUI gameTimeText;
    public TextMeshProUGUI timeOfflineText;
    public TextMeshProUGUI versionText;
    public Transform backupImage;
#region updates
    private void Update()
    {
        // Play time and offline time update only once the menu has a positive epoch time and a
        // save is loaded.
        if (menu.gameEpochTime > 0  && save != null)
        {
            gameTimeText.text = DisplayConversions.FormatTime_D_H_M_S( save.player.gameTimer );
            
            if (save.saveEpochTime > 0)
            {
                // Offline time is the gap between the two epoch values; for example, menu 1000 and
                // save 400 gives 600, which is passed to the formatter as a float.
                double timeOffline = menu.gameEpochTime - save.saveEpochTime;
                
                if ( timeOffline < 0 )
                    timeOfflineText.text = "Calculating offline time...";
                else
                timeOfflineText.text = DisplayConversions.FormatTime_D_H_M_S((float)( timeOffline ));
            }
            else
            {
                timeOfflineText.text = "Invalid Value";                
            }
        }
        else
        {
            timeOfflineText.text = "Contacting server...";
        }
    }
    #endregion
    #region save details
    public void ClearSave()
    {
        save = null;
        gameObject.SetActive(false);
    }
    public void LoadBackupSaveDetails(Save save)
    {
        gameObject.SetActive(true);
        this.save = save;
        usernameText.text = save.player.username;
        versionText.text = save.versionNumber;
        backup = save.backupLabel;
        // An empty backup label falls back to the save's epoch time as text, so every backup box
        // still shows something.
        if ( backup == "" )
        {
            backup = save.saveEpochTime.ToString();
        }
        backupImage.gameObject.SetActive(false);

        // Backup boxes reuse the username row to show the backup label, replacing the username
        // written just above.
        usernameLabel.text = "Backup Label:";
        usernameText.text = backup;
    }
    public void LoadSaveDetails(Save save)
    {
        gameObject.SetActive(true);
        this.save = save;
        usernameText.text = save.player.username;
        versionText.text = save.versionNumber;
        
        backupImage.gameObject.SetActive(true);

    }
#endregion
    public void LoadSavedGame()
    {
        DataStorage.Save = save;
        DataStorage.TimeStamp = menu.gameEpochTime;
        CustomFunctions.ShowObject(menu.loadingImage.gameObject, 0.4f );
        menu.loadDelayTime = .5f;
    }
    public void ViewBackupSaves()
    {
        menu.saveLoadPage.LoadBackupSaveBoxes(save.player.username);
    }
}
