/*
 * An asset holding every extra card and draw slot, plus the tooltip keys and icon used for unlock
 * rewards. Lookups are linear scans in list order. Single-result lookups return the first match or
 * null, and filter methods build a new list on each call, while GetAllExtras and GetExtraCardSlots
 * hand out the asset's own lists. OnValidate forwards validation to each card and gives a newly
 * added slot its own ID.
 */
using System.Collections.Generic;
using UnityEngine;

namespace TerraScape.Configs
{
    [CreateAssetMenu(fileName = "ExtraCards", menuName = "TerraScape/Cards/ExtraCards")]
    public class ExtraCards : ScriptableObject
    {
        [SerializeField] private List<ExtraCard> extraCards = new List<ExtraCard>();
        [SerializeField] private List<ExtraCardSlot> extraCardSlots = new List<ExtraCardSlot>();

        [Header("Unlock")] [SerializeField] private string unlockCardTooltipLocaID = "metareward_specialcard";

        [SerializeField] private string unlockSlotTooltipLocaID = "metareward_specialdrawslot";
        [SerializeField] private string unlockSlotTitleLocaID = "metareward_specialdrawslot_title";
        [SerializeField] private Sprite unlockCardSlotIcon;
        public string UnlockCardTooltipLocaID => unlockCardTooltipLocaID;
        public string UnlockSlotTooltipLocaID => unlockSlotTooltipLocaID;
        public string UnlockSlotTitleLocaID => unlockSlotTitleLocaID;
        public Sprite UnlockCardSlotIcon => unlockCardSlotIcon;

        private void OnValidate()
        {
            for (int i = 0; i < extraCards.Count; i++)
            {
                extraCards[i].OnValidate();
            }

            // set reset current, because when added within scriptable object it destroys all unused fields on new element added
            if (extraCardSlots != null && extraCardSlots.Count > 0)
            {
                // A lone slot is reset only while its ID is empty, as happens for the first slot
                // added to a blank list.
                if (extraCardSlots.Count == 1)
                {
                    if (string.IsNullOrEmpty(extraCardSlots[0].ID))
                    {
                        extraCardSlots[extraCardSlots.Count - 1].ResetValues();
                    }
                }
                else
                {
                    // Unity's inspector adds a list element as a copy of the last one, so equal
                    // IDs in the last two entries mark a fresh copy. For example, adding to [A(x)]
                    // gives [A(x), A(x)], and the second entry then gets a new GUID. Only the last
                    // two entries are compared.
                    ExtraCardSlot beforeSlot = extraCardSlots[extraCardSlots.Count - 2];
                    if (extraCardSlots[extraCardSlots.Count - 1].ID == beforeSlot.ID)
                    {
                        extraCardSlots[extraCardSlots.Count - 1].ResetValues();
                    }
                }
            }
        }

        /// <summary>
        /// Returns the live list, so changes made by callers alter the asset itself.
        /// </summary>
        public List<ExtraCardSlot> GetExtraCardSlots()
        {
            return extraCardSlots;
        }

        /// <summary>
        /// Returns the first slot whose ID equals id, compared ordinally. Returns null when nothing
        /// matches or the list is empty.
        /// </summary>
        public ExtraCardSlot GetExtraCardSlot(string id)
        {
            for (int i = 0; i < extraCardSlots.Count; i++)
            {
                if (extraCardSlots[i].ID == id)
                {
                    return extraCardSlots[i];
                }
            }

            return null;
        }

        /// <summary>
        /// The same scan by display name. Names are not forced to be unique, so the earliest match
        /// wins.
        /// </summary>
        public ExtraCardSlot GetExtraCardSlotByName(string name)
        {
            for (int i = 0; i < extraCardSlots.Count; i++)
            {
                if (extraCardSlots[i].Name == name)
                {
                    return extraCardSlots[i];
                }
            }

            return null;
        }

        /// <summary>
        /// Returns the live list itself, not a copy.
        /// </summary>
        public List<ExtraCard> GetAllExtras()
        {
            return extraCards;
        }

        /// <summary>
        /// Filters on the category test, which gives the same result as GetAllSelectableExtras
        /// because IsSelectable is that test's negation.
        /// </summary>
        public List<ExtraCard> GetAllExtrasExceptBuildings()
        {
            List<ExtraCard> extras = new List<ExtraCard>();
            for (int i = 0; i < extraCards.Count; i++)
            {
                if (!extraCards[i].ExtraCategory.IsBuildingExtra())
                {
                    extras.Add(extraCards[i]);
                }
            }

            return extras;
        }

        public List<ExtraCard> GetAllSelectableExtras()
        {
            List<ExtraCard> extras = new List<ExtraCard>();
            for (int i = 0; i < extraCards.Count; i++)
            {
                if (extraCards[i].IsSelectable)
                {
                    extras.Add(extraCards[i]);
                }
            }

            return extras;
        }

        /// <summary>
        /// Keeps only non-building cards whose sandbox flag is set.
        /// </summary>
        public List<ExtraCard> GetAllSandboxExtras()
        {
            List<ExtraCard> extras = new List<ExtraCard>();
            for (int i = 0; i < extraCards.Count; i++)
            {
                if (extraCards[i].AvailableInSandbox)
                {
                    extras.Add(extraCards[i]);
                }
            }

            return extras;
        }


        /// <summary>
        /// Returns the first card of the given type, so any later card with the same type is never
        /// returned.
        /// </summary>
        public ExtraCard GetExtraByType(ExtraCardType type)
        {
            for (int i = 0; i < extraCards.Count; i++)
            {
                if (extraCards[i].CardType == type)
                {
                    return extraCards[i];
                }
            }

            return null;
        }

        public ExtraCard GetSelectableExtraByType(ExtraCardType type)
        {
            for (int i = 0; i < extraCards.Count; i++)
            {
                if (extraCards[i].CardType == type && extraCards[i].IsSelectable)
                {
                    return extraCards[i];
                }
            }

            return null;
        }

        /// <summary>
        /// Matches building extras by their BuildingType field, not by CardType.
        /// </summary>
        public ExtraCard GetBuildingExtraByType(BuildingType buildingType)
        {
            for (int i = 0; i < extraCards.Count; i++)
            {
                if (extraCards[i].IsBuildingExtra && extraCards[i].BuildingType == buildingType)
                {
                    return extraCards[i];
                }
            }

            return null;
        }

        public List<ExtraCard> GetExtrasByCategory(ExtraCardCategory category)
        {
            List<ExtraCard> combinations = new List<ExtraCard>();
            for (int i = 0; i < extraCards.Count; i++)
            {
                if (extraCards[i].ExtraCategory == category)
                {
                    combinations.Add(extraCards[i]);
                }
            }

            return combinations;
        }

        /// <summary>
        /// With caseSensitive false, both names go through culture-dependent ToLower, so "Forest"
        /// matches "forest".
        /// </summary>
        public ExtraCard GetExtraByName(string name, bool caseSensitive = true)
        {
            for (int i = 0; i < extraCards.Count; i++)
            {
                if (caseSensitive && extraCards[i].CardName.Equals(name))
                {
                    return extraCards[i];
                }
                else if (!caseSensitive && extraCards[i].CardName.ToLower().Equals(name.ToLower()))
                {
                    return extraCards[i];
                }
            }

            return null;
        }

        /// <summary>
        /// Works like GetExtraByName but matches selectable cards only.
        /// </summary>
        public ExtraCard GetSelectableExtraByName(string name, bool caseSensitive = true)
        {
            for (int i = 0; i < extraCards.Count; i++)
            {
                if (extraCards[i].IsSelectable & caseSensitive && extraCards[i].CardName.Equals(name))
                {
                    return extraCards[i];
                }
                else if (extraCards[i].IsSelectable && !caseSensitive && extraCards[i].CardName.ToLower().Equals(name.ToLower()))
                {
                    return extraCards[i];
                }
            }

            return null;
        }
    }
}
