/*
 * Holds one inspector-configured reaction to clicking an entity and runs it at a world position:
 * it either plays an audio clip there or spawns a particle prefab with a timed lifetime. It also
 * declares the decoration variants a hex cell can use.
 */
using MyBox;
using TerraScape.Utilities;
using UnityEngine;

namespace TerraScape.Configs
{
    [System.Serializable]
    public class EntityClickAction
    {
        private enum Action
        {
            /// <summary>
            /// None is -1, so a newly created instance defaults to PlaySfx (value 0), not None.
            /// With None, Play does nothing.
            /// </summary>
            None = -1,
            PlaySfx,
            Particle,
        }

        [SerializeField] private string name = string.Empty;
        [SerializeField] private Action action;

        /// <summary>
        /// MyBox ConditionalField shows these fields in the inspector only while action matches the
        /// given value.
        /// </summary>
        [SerializeField, ConditionalField(nameof(action), false, EntityClickAction.Action.PlaySfx)] AudioClip audioClip;
        [SerializeField, ConditionalField(nameof(action), false, EntityClickAction.Action.PlaySfx)] float volume = 1;

        [SerializeField, ConditionalField(nameof(action), false, EntityClickAction.Action.Particle)] GameObject particle;
        [SerializeField, ConditionalField(nameof(action), false, EntityClickAction.Action.Particle)] bool triggerParticle;
        [SerializeField, ConditionalField(nameof(action), false, EntityClickAction.Action.Particle)] float particleLifeTime = 3;

        public void Play(Vector3 pos)
        {
            switch (action)
            {
                case Action.PlaySfx:
                    AudioSource.PlayClipAtPoint(audioClip, pos, volume);
                    break;
                case Action.Particle:
                    GameObject spawnPrefab = GameObject.Instantiate(particle, pos, Quaternion.identity);
                    if (triggerParticle)
                        spawnPrefab.GetComponent<ParticleSystem>().Play();

                    // Reuses a DestroyAfterTime already on the prefab instead of adding a second
                    // one, then passes it particleLifeTime, which is 3 by default.
                    var destroyer = spawnPrefab.GetComponent<DestroyAfterTime>();
                    if (destroyer == null)
                        destroyer = spawnPrefab.AddComponent<DestroyAfterTime>();

                    destroyer.SetLifeTime(particleLifeTime);
                    break;
            }
        }
    }

    public enum HexCellDecorationVariant
    {
        DEFAULT,
        bush,
        flower,
        rock,
        animal,
    }
}
