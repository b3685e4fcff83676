/*
 * A ScriptableObject asset that holds the tier list plus the keep upgrade icon and text key, the
 * no-tier text key, and the tier-reached sound with its volume. In the editor, OnValidate walks
 * the list to refresh each tier's name, and tier lookups scan the list in order.
 */
using System;
using TerraScape.Configs;
using UnityEngine;
using UnityEngine.Rendering;

namespace TerraScape.Configs
{
    [CreateAssetMenu(fileName = "Tiers", menuName = "TerraScape/Tiers/Tiers", order = 1)]
    public class Tiers : ScriptableObject
    {
        [Header("Progress Bar stuff")]
        [SerializeField] private Sprite keepUpgradeIcon = null;
        [SerializeField] private string keepUpgradeLoca = "";
        [Header("No Tier")]
        [SerializeField] private string noTierLoca = "tier_noTier";
        [Header("Tiers")]
        [SerializeField] private Tier[] tierInfos;
        [Header("Audio")]
        [SerializeField] private AudioClip tierReachedClip = null;
        [SerializeField] private float tierReachedVolume = 1f;

        public Sprite KeepUpgradeIcon => keepUpgradeIcon;
        public string KeepUpgradeLoca => keepUpgradeLoca;
        public string NoTierLoca => noTierLoca;
        public Tier[] TierInfos => tierInfos;

        private void OnValidate()
        {
            for (int i = 0; i < TierInfos.Length; i++)
            {
                TierInfos[i].OnValidate();
            }
        }

        /// <summary>
        /// Returns the first tier whose type matches, or null when none does, so a caller must
        /// handle a missing tier.
        /// </summary>
        public Tier GetTierByType(TierType tierType)
        {
            for (int i = 0; i < TierInfos.Length; i++)
            {
                if(TierInfos[i].TierType == tierType)
                {
                    return TierInfos[i];
                }
            }
            return null;
        }

        /// <summary>
        /// Returns the clip and its volume together through the out parameter; the volume defaults
        /// to 1.
        /// </summary>
        public AudioClip GetTierReachedClip(out float volume)
        {
            volume = tierReachedVolume;
            return tierReachedClip;
        }
    }
}
