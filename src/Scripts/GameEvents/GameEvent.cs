/*
 * A component holding a serialized string ID, empty by default, that can be read and set through
 * ID.
 */
using TerraScape.Objectives;
using UnityEngine;

namespace TerraScape.GameEvents
{
    public class GameEvent : MonoBehaviour, IUniqueIdentifier
    {
        [SerializeField]
        private string id = string.Empty;

        public string ID
        {
            get => id;
            set => id = value;
        }
    }
}
