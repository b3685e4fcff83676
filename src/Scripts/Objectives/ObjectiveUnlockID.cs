/*
 * A serializable wrapper around one string ID, empty by default, that configs embed and read
 * through ID.
 */
using System;
using UnityEngine;

namespace TerraScape.Objectives
{
    [Serializable]
    public class ObjectiveUnlockID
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
