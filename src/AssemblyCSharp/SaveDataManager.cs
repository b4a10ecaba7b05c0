/*
 * Writes the game profile to encrypted local save files on a background thread. SaveGame_Now goes
 * through the static instance set in Awake and does nothing if no instance exists yet.
 * SaveGame_Locally serializes the profile on the calling thread, then starts a thread that writes
 * it under a lock to either the main file or the backup file.
 */
using System;
using System.Threading;
using DataObject;
using UnityEngine;

namespace AssemblyCSharp {
    public class SaveDataManager : MonoBehaviour {
        /// <summary>
        /// Passed as the ES2 encryption password for both the main and the backup save file.
        /// </summary>
        const string saveGameKey = "SAVE_GAME_PASSWORD_PLACEHOLDER";

        private static SaveDataManager instance;

        private object locker = new object();

        /// <summary>
        /// The profile's bytes, taken on the game's thread that changes it; a save thread writes the
        /// latest.
        /// </summary>
        private volatile byte[] latestSave;

        // Use this for initialization
        void Awake () {
            //初始化實例
            instance = this;
        }

        /// <summary>
        /// 取得存檔實例
        /// </summary>
        /// <returns>The instance.</returns>
        public static SaveDataManager GetInstance() {
            return instance;
        }

        /// <summary>
        /// 存檔
        /// </summary>
        public static void SaveGame_Now() {
            SaveGame_Now(false);
        }

        /// <summary>
        /// 存檔
        /// </summary>
        public static void SaveGame_Now(bool isBackup) {
            SaveDataManager mgr = GetInstance ();
            if (mgr != null) {
                mgr.SaveGame_Locally (isBackup);
            }
        }

        /// <summary>
        /// 存檔
        /// </summary>
        public void SaveGame_Locally() {
            SaveGame_Locally(false);
        }

        /// <summary>
        /// 存檔
        /// </summary>
        public void SaveGame_Locally(bool isbackup) {
            try {
                string password = saveGameKey;
                string path = StaticDataManager.SaveFilePath ();
                // Taken before the thread starts, so serializing the profile happens on the
                // calling thread. The thread reads this field only once it holds the lock, so when
                // two saves overlap, both may write the newer bytes.
                latestSave = StaticDataManager.GameProfileToByteArray ();

                var save = new Thread(() => {
                    SaveInternal(password,path,isbackup);
                });
                save.Start ();//開始執行
            } catch(Exception ex){
                Debug.LogError (ex.ToString ());
            }
        }

        private void SaveInternal(string password, string filePath, bool isBackupSave) {
            lock (locker){
                // isBackupSave only picks the file name: "savedGames" or "savedGamesBackup"
                // appended to the save path, followed by the encryption options in the query part.
                if(!isBackupSave){
                    ES2.Save(latestSave, filePath + "savedGames" + "?encrypt=true&password=" + password);
                }else{
                    ES2.Save(latestSave, filePath + "savedGamesBackup" + "?encrypt=true&password=" + password);
                }
            }
        }
    }
}
