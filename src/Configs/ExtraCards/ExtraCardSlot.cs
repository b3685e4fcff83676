/*
 * Configures one draw slot: a display name, a GUID-string ID that the inspector shows read-only,
 * an amount defaulting to 1, and an unlock reference. UnlockID reads and writes the ID inside that
 * unlock reference.
 */
using MyBox;
using TerraScape.Objectives;
using UnityEngine;

namespace TerraScape.Configs
{
    [System.Serializable]
    public class ExtraCardSlot : IUniqueIdentifier
    {
        [SerializeField] private string name = string.Empty;
        [SerializeField] [ReadOnly] private string id = string.Empty;
        [SerializeField] private int amount = 1;
        [SerializeField] private ObjectiveUnlockID unlockID;

        public string Name => name;
        public string ID
        {
            get => id;
            set => id = value;
        }
        public int Amount => amount;
        public string UnlockID
        {
            get => unlockID.ID;
            set => unlockID.ID = value;
        }

        public ObjectiveUnlockID ObjectiveUnlockIdReference => unlockID;

        /// <summary>
        /// Gives the slot a fresh GUID, the default name and amount, and a new unlock reference.
        /// ExtraCards.OnValidate calls this when a newly added slot arrives without an ID of its
        /// own.
        /// </summary>
        public void ResetValues()
        {
            this.id = System.Guid.NewGuid().ToString();
            this.name = "New Slot";
            this.amount = 1;
            this.unlockID = new ObjectiveUnlockID();
        }
    }
}
