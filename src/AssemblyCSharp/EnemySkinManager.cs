/*
 * Swaps the enemy's renderer, and optionally extra renderers, to a material picked by index from
 * the skins array, and derives a skin index from a mission id.
 */
using System;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

namespace AssemblyCSharp
{
    public class EnemySkinManager : MonoBehaviour
    {
        public UnityEngine.Material[] skins;

        public void SwitchSkin(int type, UnityEngine.Renderer[] otherParts)
        {
            GetComponent<Renderer>().material = skins[type];
            if (otherParts != null)
            {
                foreach (Renderer element in otherParts)
                {
                    if (element != null)
                    {
                        element.material = skins[type];
                    }
                }
            }
        }

        public void SwitchSkin(int type)
        {
            GetComponent<Renderer>().material = skins[type];
        }

        public int GetRandomSkinbasedOnMissionId(
            ObscuredDouble missionId)
        {
            // An empty skins array returns 1.
            if (skins.Length < 1)
            {
                return 1;
            }

            // Mission id ÷ 100, at least 1 and at most the skin count. Mission 350 gives 3.
            int baseSkinNumer = (int) Math.Max(missionId / 100.0, 1);
            baseSkinNumer = Mathf.Min(baseSkinNumer, skins.Length);
            int randomSkinNumber = UnityEngine.Random.Range(baseSkinNumer, 1);
            return randomSkinNumber;
        }
    }
}
