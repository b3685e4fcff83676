/*
 * Describes one configurable reaction that, when played at a world position, plays a 3D one-shot
 * sound, spawns a particle prefab, or does both, depending on the chosen Action. Play is the only
 * entry point; it reads the serialized fields and keeps nothing between calls.
 */
using MyBox;
using System;
using TerraScape.Audio;
using TerraScape.Utilities;
using UnityEngine;

namespace TerraScape.Configs
{
    [Serializable]
    public class ClickAction
    {
        /// <summary>
        /// None is -1, so Play matches no case and does nothing; the other members count up from 0.
        /// </summary>
        private enum Action { None = -1, PlaySfx, Particle, Both }

        [SerializeField] private string name = string.Empty;
        [SerializeField] private Action action = Action.None;
        /// <summary>
        /// MyBox's ConditionalField shows this field in the inspector only while action equals the
        /// listed value.
        /// </summary>
        [SerializeField, ConditionalField(nameof(action), false, Action.PlaySfx)]
        private AudioClip audioClip = default;
        [SerializeField, ConditionalField(nameof(action), false, Action.PlaySfx)]
        private AudioChannel audioChannel = AudioChannel.SFX;
        [SerializeField, ConditionalField(nameof(action), false, Action.PlaySfx)]
        private float volume = 1f;
        [SerializeField, ConditionalField(nameof(action), false, Action.Particle)]
        private GameObject particle = default;
        [SerializeField, ConditionalField(nameof(action), false, Action.Particle)]
        private float particleLifeTime = 3f;
        [SerializeField, ConditionalField(nameof(action), false, Action.Particle)]
        private bool triggerParticle = false;

        /// <summary>
        /// Plays all defined <see cref="ClickAction"/>.
        /// </summary>
        /// <param name="position">The start position of all <see cref="ClickAction"/>.</param>
        public void Play(Vector3 position)
        {
            switch (action)
            {
                case Action.PlaySfx:
                    AudioSystem.Spawn3DSourceOneShot(position, audioClip, volume, audioChannel, true);
                    break;
                case Action.Particle:
                    var particleInstance = UnityEngine.Object.Instantiate(particle, position, Quaternion.identity);

                    if (triggerParticle)
                    {
                        // This call needs a ParticleSystem on the spawned root object;
                        // GetComponent returns null otherwise, and the call then throws.
                        particleInstance.GetComponent<ParticleSystem>().Play();
                    }

                    // A DestroyAfterTime already on the prefab is reused rather than added again,
                    // and in either case its lifetime is overwritten with particleLifeTime, which
                    // is 3 by default.
                    var destroyAfterTime = particleInstance.GetComponent<DestroyAfterTime>();

                    if (destroyAfterTime == null)
                        destroyAfterTime = particleInstance.AddComponent<DestroyAfterTime>();

                    destroyAfterTime.SetLifeTime(particleLifeTime);
                    break;
                case Action.Both:
                    AudioSystem.Spawn3DSourceOneShot(position, audioClip, volume, audioChannel, true);
                    // goto case runs the Particle branch after the sound, so Both does exactly
                    // what PlaySfx does followed by what Particle does.
                    goto case Action.Particle;
            }
        }
    }
}
