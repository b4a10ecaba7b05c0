/*
 * Stores and restores the game profile through iCloud key-value data on iOS. init subscribes to
 * iCloudManager's static init and data-received events and starts iCloud, and the init result
 * decides whether uploads are allowed. Upload and download use the same fixed key. A received
 * profile replaces the local one only after the player confirms a summary of it.
 */
using System.Security.Cryptography;
using AssemblyCSharp;
using CodeStage.AntiCheat.ObscuredTypes;
using DataObject;
using UnityEngine;

public class CloudSave_IOS : MonoBehaviour
{
    float v = 1.1f;
    /// <summary>
    /// The single key used for both setData and requestDataForKey.
    /// </summary>
    private string saveKey = "MyGameprofile_BillionHunter";
    /// <summary>
    /// Stays false until OnCloundInitAction reports success, and UploadSaveToCloud refuses to write
    /// while it is false.
    /// </summary>
    private bool initSuccess = false;
    private Texture2D imageRef;

    // Use this for initialization
    public void init(Texture2D img)
    {
        imageRef = img;
        iCloudManager.OnCloundInitAction += OnCloundInitAction;
        iCloudManager.OnCloudDataReceivedAction += OnCloudDataReceivedAction;

        iCloudManager.instance.init();
    }

    /// <summary>
    /// Returns false after showing a popup when iCloud init has not succeeded. A true result only
    /// means setData was called, not that the write completed.
    /// </summary>
    public bool UploadSaveToCloud()
    {
        if (!initSuccess)
        {
            IOSNativePopUpManager.showMessage("iCloud", "Login iCloud failed.");
            return false;
        }
        byte[] gameProfilebyte = StaticDataManager.GameProfileToByteArray();
        iCloudManager.instance.setData(saveKey, gameProfilebyte);
        return true;
    }

    public void LoadSavedGames()
    {
        // The data arrives asynchronously in OnCloudDataReceivedAction.
        iCloudManager.instance.requestDataForKey(saveKey);
    }

    private void OnCloundInitAction(ISN_Result result)
    {
        initSuccess = result.IsSucceeded;
        Debug.Log("iCloud initSuccess = " + result.IsSucceeded);
    }

    private void OnCloudDataReceivedAction(iCloudData data)
    {
        // An empty value for the key is ignored without any message.
        if (data.IsEmpty)
        {
        }
        else
        {
            GameProfile loadedProfile = StaticDataManager.ByteArrayToGameProfile(data.bytesValue);
            if (loadedProfile == null)
            {
                IOSNativePopUpManager.showMessage("Load Save", "Load save file.");
            }
            else
            {
                // Builds the confirmation text, one item per line: display name, mission id, coins
                // and diamonds, then the download notice.
                string tail = "Name : " + loadedProfile.getUserDisplayName();
                tail = tail + "\nMission State : " + loadedProfile.getUserCurrentMissionId();
                tail = tail + "\nCoins : " + loadedProfile.getUserCoins();
                tail = tail + "\nDiamond : " + loadedProfile.getUserDiamond();
                tail = tail + "\n" + GameText.getInstance().CloudSave_Download_Notification;
                PopUpBoardScript.CallYesNoBox(
                    GameText.getInstance().Notice_notice,
                    tail,
                    () =>
                {
                    // Yes replaces the profile, saves it locally and quits. No leaves everything
                    // unchanged.
                    StaticDataManager.getInstance().UpdateGameProfile(loadedProfile);
                    SaveDataManager.SaveGame_Now();
                    Application.Quit();
                }, () =>
                    {
                    }
                );
            }
        }
    }

    private void OnCloundDataChangedAction()
    {
        Debug.Log("save change");
    }

    private void OnDestroy()
    {
        iCloudManager.OnCloundInitAction -= OnCloundInitAction;
        iCloudManager.OnCloudDataReceivedAction -= OnCloudDataReceivedAction;
    }
}
