/*
 * Swaps the 3D environment, skybox and fog to match the current mission's region. DetermineRegion
 * maps a mission id to a region from 1 to 10. LoadBackground starts a coroutine that loads the
 * matching prefab from Resources asynchronously, replaces the previous environment and then runs
 * the caller's follow-up action. currentMapId and currentEnv carry the loaded region between
 * calls.
 */
using UnityEngine;
using System.Collections;
using UniRx;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Collections.Generic;
using AssemblyCSharp;

namespace AssemblyCSharp
{
    public class BackgroundManager : MonoBehaviour, IReadyListener
    {
        /// <summary>
        /// Assets/Resources/Area 总共 有 10 个包 , 每个 开放 10个关卡 
        /// </summary> 
        public const int totalScene = 10;

        public Image evironmentIcon;
        public string[] environmentNames;
        public Sprite[] environmentIcons;
        /// <summary>
        /// Zero means nothing is loaded yet, so the first load never takes the same-region shortcut
        /// and never plays the unlock effect.
        /// </summary>
        private ObscuredDouble currentMapId = 0;
        private GameObject currentEnv;
        private Material currentSkybox;
        private static BackgroundManager instance;
        public delegate void FollowUpVoidAction();

        void Awake()
        {
            MissionManager.SubscribeStartGame(this);
            instance = this;

        }

        public void OnReady()
        {
        }


        /// <summary>
        /// // 第一包 1~10 第二包 11~20 以此类推
        /// </summary>
        /// <param name="missionId"></param>
        /// <returns></returns>
        public static ObscuredDouble DetermineRegion(ObscuredDouble missionId)
        {
            // Mission ids are 1-based; after subtracting one, each block of ten missions shares a
            // region, and the region cycles every hundred missions. Example: mission 25 gives num
            // 24, a 4, num 2, current 3, which the swap below turns into 4; mission 101 gives num
            // 100, then 10, then current 1.
            missionId -= 1.0;

            int num = (int)missionId;
            int a = num % totalScene;
            num = (num - a) / totalScene;
            // 1 2 3 4 5 6 7 8 9 .. rearrange by number
            int current = num % totalScene + 1;
            // Regions 3 and 4 trade places, as do 5 and 6; other values pass through, so the
            // result stays within 1 to 10.
            if (current == 5)
            {
                return 6;
            }
            if (current == 3)
            {
                return 4;
            }
            if (current == 4)
            {
                return 3;
            }
            if (current == 6)
            {
                return 5;
            }
            return (double)current;
        }

        /// <summary>
        /// Requires a background to have been loaded first, since currentEnv is only set by
        /// LoadBackgroundById.
        /// </summary>
        public void HideCurrent3D()
        {
            currentEnv.SetActive(false);
        }

        public void ResumeCurrent3D()
        {
            currentEnv.SetActive(true);
        }

        /// <summary>
        /// // 第一包 1~10 第二包 11~20 以此类推
        /// </summary>
        public void LoadBackground(ObscuredDouble missionId, FollowUpVoidAction action,bool needUnlockEffect)
        {

            StartCoroutine(LoadBackgroundById(DetermineRegion(missionId), action,needUnlockEffect));

        }

    private IEnumerator LoadBackgroundById(ObscuredDouble envId, FollowUpVoidAction action, bool needUnlockEffect)
    {
        // Same region: nothing is reloaded, but the follow-up action still runs, so callers always
        // get their continuation.
        if (currentMapId == envId)
        {
            action.Invoke();
            yield break;
        }
        GameObject preEnv = currentEnv;
        double previousMapId = currentMapId;
        currentMapId = envId;
        int currentId = (int)envId;

        // envId is 1-based, so environmentNames needs at least as many entries as the highest
        // region id.
        ResourceRequest rr = Resources.LoadAsync("Area/" + environmentNames[currentId - 1], typeof(GameObject));
        while (!rr.isDone)
        {
            yield return new WaitForSeconds(0.1f);
        }
        GameObject bg = Object.Instantiate(rr.asset as GameObject);
        bg.transform.parent = gameObject.transform;
        currentEnv = bg;
        bg.SetActive(true);
        // The old environment is destroyed only after the new one is instantiated and active.
        if (preEnv != null)
        {
            Destroy(preEnv);
        }


        string skyBoxName = "Skybox_Sunny";
        if (envId == 3)
        {
            skyBoxName = "Skybox_Night";
        }
        else if (envId == 5 || envId == 7)
        {
            skyBoxName = "Skybox_Earth";
        }
        else if (envId == 9)
        {
            skyBoxName = "Skybox_Night";
        }
        else if (envId == 4 || envId == 6)
        {
            skyBoxName = "Skybox_Desert";
        }
        else if (envId == 8 || envId == 10)
        {
            skyBoxName = "Skybox_Purple";
        }

        if (envId == 2 || envId == 4)
        {
            RenderSettings.fogEndDistance = 120f;
        }
        else
        {
            RenderSettings.fogEndDistance = 66f;
        }

        Material skybox = Resources.Load("Skybox/" + skyBoxName, typeof(Material)) as Material;
        RenderSettings.skybox = skybox;
        currentSkybox = skybox;
        // Runs after the old environment and skybox are replaced, so their assets can be freed.
        Resources.UnloadUnusedAssets();
        // The unlock effect is skipped on the very first load, when previousMapId is still zero.
        if (previousMapId != 0 && needUnlockEffect)
        {
            //arriving new region need special effect.
            //play some sound as well
            RegionUnlockNotice.GetInstance().PlayUnlockNewRegion();
            SoundFXManager.GetInstance().PlayUnlockNewRegion();
        }


        action.Invoke();

    }


    public static BackgroundManager GetInstance()
    {
        return instance;

    }

    public void ShowEffect()
    {
        RegionUnlockNotice.GetInstance().PlayUnlockNewRegion();
        SoundFXManager.GetInstance().PlayUnlockNewRegion();
    }

}
}
