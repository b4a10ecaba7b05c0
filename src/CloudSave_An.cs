/*
 * Bridges the game profile to Google Play saved games on Android. init must run first: it hooks
 * this component's handlers onto the static GooglePlayConnection and GooglePlaySavedGamesManager
 * events, and OnDestroy removes most of them. Uploading turns the profile into bytes and writes
 * them with a half-size screen capture into a snapshot. Loading lists the available snapshots,
 * opens the first one and, once the player confirms, replaces the local profile, saves it and
 * quits. Both paths show the shared loading text and pair a flag with a delayed check that reports
 * failure if no result event clears the flag first.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Security.Cryptography;
using AssemblyCSharp;
using CodeStage.AntiCheat.ObscuredTypes;
using DataObject;
using UnityEngine;

public class CloudSave_An : MonoBehaviour
{
    /// <summary>
    /// Set when an upload starts and cleared by ActionGameSaveResult, so the coroutine's check
    /// after 8 seconds reports failure only when no save result has arrived.
    /// </summary>
    private bool ifTimeOutCheck;
    /// <summary>
    /// Plays the same role for loading: set by LoadSavedGames and cleared by
    /// ActionAvailableGameSavesLoaded or by the delayed check itself, whichever runs first.
    /// </summary>
    private bool ifCheckLoadTimeout;

    /// <summary>
    /// The subscribed events are static, so the handlers stay attached until OnDestroy removes
    /// them. Each call to init adds every handler again.
    /// </summary>
    public void init(Texture2D img)
    {
        GooglePlayConnection.ActionPlayerConnected += OnPlayerConnected;
        GooglePlayConnection.ActionPlayerDisconnected += OnPlayerDisconnected;
        GooglePlayConnection.ActionConnectionStateChanged += OnChangeState;
        GooglePlayConnection.ActionConnectionResultReceived += OnConnectionResult;

        GooglePlaySavedGamesManager.ActionNewGameSaveRequest += ActionNewGameSaveRequest;

        GooglePlaySavedGamesManager.ActionGameSaveLoaded += ActionGameSaveLoaded;

        GooglePlaySavedGamesManager.ActionGameSaveResult += ActionGameSaveResult;
        GooglePlaySavedGamesManager.ActionConflict += ActionConflict;
    }

    public void RequestConnect()
    {
        // When already connected, the connected handler runs at once, and it only logs.
        if (GooglePlayConnection.state == GPConnectionState.STATE_CONNECTED)
        {

            OnPlayerConnected();

        }
        else
        {
            GooglePlayConnection.Instance.Connect();
        }
    }

    void OnDestroy()
    {
        GooglePlayConnection.ActionPlayerConnected -= OnPlayerConnected;
        GooglePlayConnection.ActionPlayerDisconnected -= OnPlayerDisconnected;
        GooglePlayConnection.ActionConnectionResultReceived -= OnConnectionResult;

        GooglePlaySavedGamesManager.ActionNewGameSaveRequest -= ActionNewGameSaveRequest;
        GooglePlaySavedGamesManager.ActionGameSaveLoaded -= ActionGameSaveLoaded;
        GooglePlaySavedGamesManager.ActionConflict -= ActionConflict;
    }

    public void LoadSavedGames()
    {
        CloudSaveManager.GetInstance().loadingText.gameObject.SetActive(true);
        ifCheckLoadTimeout = true;
        if (GooglePlayConnection.state == GPConnectionState.STATE_CONNECTED)
        {
            // Subscribed on each call and removed inside the handler, so the listing handler does
            // not pile up once it has run. The listing is requested only in this branch. The other
            // branch only starts a connection, and the delayed check below then reports failure
            // unless something clears the flag.
            GooglePlaySavedGamesManager.ActionAvailableGameSavesLoaded += ActionAvailableGameSavesLoaded;
            GooglePlaySavedGamesManager.instance.LoadAvailableSavedGames();
        }
        else
        {
            GooglePlayConnection.instance.connect();
        }
        // Failure fallback: if the flag is still set when the delay given to
        // StaticHelper.DispatchAfter ends, the loading text is hidden and a failure message is
        // shown.
        StaticHelper.DispatchAfter(this, delegate
        {
            if (ifCheckLoadTimeout)
            {
                ifCheckLoadTimeout = false;
                CloudSaveManager.GetInstance().loadingText.gameObject.SetActive(false);
                AndroidMessage.Create("Fail", "Available Game Saves Load failed");
            }
        }, 8);
    }

    //Available Game Save Event
    private void ActionAvailableGameSavesLoaded(GooglePlayResult res)//Event on recieving available game saves
    {
        // Clearing the flag first keeps the pending delayed check from also reporting failure.
        ifCheckLoadTimeout = false;
        CloudSaveManager.GetInstance().loadingText.gameObject.SetActive(false);
        GooglePlaySavedGamesManager.ActionAvailableGameSavesLoaded -= ActionAvailableGameSavesLoaded;
        if (res.isSuccess)
        {
            foreach (GP_SnapshotMeta meta in GooglePlaySavedGamesManager.instance.AvailableGameSaves)
            {
                Debug.Log("Meta.Title: " + meta.Title);
                Debug.Log("Meta.Description: " + meta.Description);
                Debug.Log("Meta.CoverImageUrl): " + meta.CoverImageUrl);
                Debug.Log("Meta.LastModifiedTimestamp: " + meta.LastModifiedTimestamp);
            }
            // Only the first listed snapshot is opened, by its title, and its data arrives later
            // in ActionGameSaveLoaded. An empty list ends here with no message.
            if (GooglePlaySavedGamesManager.instance.AvailableGameSaves.Count > 0)
            {
                GP_SnapshotMeta meta = GooglePlaySavedGamesManager.instance.AvailableGameSaves[0];
                GooglePlaySavedGamesManager.instance.LoadSpanshotByName(meta.Title);
            }
        }
        else
        {
            AndroidMessage.Create("Fail", "Available Game Saves Load failed");
        }
    }

    private void ActionGameSaveLoaded(GP_SpanshotLoadResult result)   //Event on recieving file data
    {
        Debug.Log("ActionGameSaveLoaded: " + result.message);
        if (result.isSuccess)
        {
            // A null return means the bytes could not be turned into a profile.
            GameProfile loadedProfile = StaticDataManager.ByteArrayToGameProfile(result.Snapshot.bytes);
            if (loadedProfile == null)
            {
                AndroidMessage.Create("Notification", "Load save fail.");
            }
            else
            {
                // The profile is replaced only after the player confirms the notice. It is then
                // written with SaveGame_Now before Application.Quit. A failed load result only
                // logs.
                CloudSaveManager.GetInstance().ShowNotice(GameText.getInstance().Notice_notice, GameText.getInstance().CloudSave_LoadSuccess, () =>
                {
                    StaticDataManager.getInstance().UpdateGameProfile(loadedProfile);
                    SaveDataManager.SaveGame_Now();
                    Application.Quit();
                });
            }
        }
    }

    public void UploadSaveToCloud()
    {

        if (GooglePlayConnection.state == GPConnectionState.STATE_CONNECTED)
        {
            // The snapshot write runs as a coroutine so it can wait for the end of the frame
            // before reading the screen.
            this.StartCoroutine(MakeScreenshotAndSaveGameData());
        }
        else
        {
            GooglePlayConnection.instance.connect();
            // The coroutine starts right after connect() is requested, without waiting for the
            // connection result.
            this.StartCoroutine(MakeScreenshotAndSaveGameData());
        }
        CloudSaveManager.GetInstance().loadingText.gameObject.SetActive(true);
    }

    IEnumerator MakeScreenshotAndSaveGameData()
    {
        // ReadPixels copies the current frame buffer, which is only complete at the end of the
        // frame.
        yield return new WaitForEndOfFrame();
        ifTimeOutCheck = true;
        // Played time is always sent as 0.
        long TotalPlayedTime = 0;

        string currentSaveName = "MyGameprofile_BillionHunter";

        string description = "Modified data at: " + System.DateTime.Now.ToString("MM/dd/yyyy H:mm:ss");

        byte[] gameProfilebyte = StaticDataManager.GameProfileToByteArray();
        Debug.Log("gameProfile byte : " + gameProfilebyte.Length);

        // Half the screen size, e.g. 1920x1080 gives 960x540. A rect at the origin copies that
        // block from the bottom-left corner of the screen.
        int width = Screen.width / 2;
        int height = Screen.height / 2;
        Texture2D Screenshot = new Texture2D(width, height, TextureFormat.RGB24, false);
        Screenshot.ReadPixels(new Rect(0, 0, width, height), 0, 0);
        Screenshot.Apply();

        // The snapshot name is fixed, so every upload targets the same saved game. A clash with
        // another copy of it goes to ActionConflict.
        GooglePlaySavedGamesManager.instance.CreateNewSnapshot(currentSaveName, description, Screenshot, StaticDataManager.GameProfileToByteArray(), TotalPlayedTime);
        // The result normally arrives in ActionGameSaveResult, which clears ifTimeOutCheck. If the
        // flag is still set after 8 seconds, failure is shown here.
        yield return new WaitForSeconds(8f);
        if (ifTimeOutCheck)
        {
            ifTimeOutCheck = false;
            CloudSaveManager.GetInstance().loadingText.gameObject.SetActive(false);
            CloudSaveManager.GetInstance().ShowNotice(GameText.getInstance().Notice_notice, GameText.getInstance().CloudSave_Fail, () => { });
        }
    }

    //Create New Snapshot Part
    private void ActionGameSaveResult(GP_SpanshotLoadResult result)
    {
        Debug.Log("ActionGameSaveResult: " + result.message);
        // Cleared on either outcome so the upload coroutine's timeout branch stays silent.
        ifTimeOutCheck = false;
        if (result.isSuccess)
        {
            Debug.Log("Games Saved: " + result.Snapshot.meta.Title);
            CloudSaveManager.GetInstance().ShowNotice(GameText.getInstance().Notice_notice, GameText.getInstance().CloudSave_Success, () => { });
            AndroidMessage.Create("Game Save Result", GameText.getInstance().CloudSave_Success);
        }
        else
        {
            Debug.Log("Games Save Failed");
            CloudSaveManager.GetInstance().ShowNotice(GameText.getInstance().Notice_notice, GameText.getInstance().CloudSave_Fail, () => { });
            AndroidMessage.Create("Game Save Result", GameText.getInstance().CloudSave_Fail);
        }
        // Hides the loading text that UploadSaveToCloud showed, whatever the outcome.
        CloudSaveManager.GetInstance().loadingText.gameObject.SetActive(false);
    }

    ///Confict Handling when saving
    void ActionConflict(GP_SnapshotConflict result)
    {
        Debug.Log("Conflict Detected: ");

        GP_Snapshot local = result.Snapshot;
        GP_Snapshot remote = result.ConflictingSnapshot;

        GP_Snapshot toUpload = local;
        // The snapshot with the later LastModifiedTimestamp wins, and a tie keeps the local one.
        // E.g. local 100 and remote 250 resolves with the remote snapshot.
        if (local.meta.LastModifiedTimestamp < remote.meta.LastModifiedTimestamp)
        {
            toUpload = remote;
        }

        // The notice only informs the player; resolution does not wait for it to be dismissed.
        CloudSaveManager.GetInstance().ShowNotice(GameText.getInstance().Notice_notice, "Game Save Conflict", () => { });

        result.Resolve(toUpload);
    }

    void OnPlayerDisconnected()
    {
        CloudSaveManager.GetInstance().ShowNotice(GameText.getInstance().Notice_notice, GameText.getInstance().CloudSave_ConnectToGooglePlayService, () => { });
    }

    void OnPlayerConnected()
    {
        Debug.Log("Player Connected");
    }

    void OnConnectionResult(GooglePlayConnectionResult result)
    {
        Debug.Log(result.code.ToString());
    }

    void OnChangeState(GPConnectionState connectionState)
    {
        Debug.Log(connectionState.ToString());
    }

    /// <summary>
    /// Subscribed in init, but takes no action for this event.
    /// </summary>
    void ActionNewGameSaveRequest()
    {
    }
}
