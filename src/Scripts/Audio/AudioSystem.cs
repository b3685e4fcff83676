using UnityEngine;

namespace TerraScape.Audio
{
    public enum AudioChannel
    {
        SFX,
    }

    public static class AudioSystem
    {
        /// <summary>
        /// Plays the clip once at the position.
        /// </summary>
        public static void Spawn3DSourceOneShot(Vector3 position, AudioClip clip, float volume, AudioChannel channel, bool destroyOnEnd)
        {
            AudioSource.PlayClipAtPoint(clip, position, volume);
        }
    }
}
