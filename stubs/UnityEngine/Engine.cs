// Stand-in for the Unity engine (not on these machines): sound, particles, cursor, input keys, curves and logging.
// It has no loudspeaker, particles or mouse: what they are asked to do is kept where a caller can read it.
using System;

namespace UnityEngine
{
    public class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;
        public bool isPlaying { get; private set; }

        public void Play() => isPlaying = true;

        // As in Unity: a game object "One shot audio" at the position plays the clip once.
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume = 1f)
        {
            GameObject oneShot = new GameObject("One shot audio");
            oneShot.transform.position = position;
            AudioSource source = oneShot.AddComponent<AudioSource>();
            source.clip = clip;
            source.volume = volume;
            source.Play();
        }
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }

        public void Play() => isPlaying = true;
    }

    public enum CursorMode
    {
        Auto = 0,
        ForceSoftware = 1,
    }

    public static class Cursor
    {
        public static Texture2D texture { get; private set; }
        public static Vector2 hotspot { get; private set; }
        public static CursorMode cursorMode { get; private set; }

        public static void SetCursor(Texture2D texture, Vector2 hotspot, CursorMode cursorMode)
        {
            Cursor.texture = texture;
            Cursor.hotspot = hotspot;
            Cursor.cursorMode = cursorMode;
        }
    }

    public enum KeyCode
    {
        None = 0,
        B = 98,
        F = 102,
        R = 114,
        T = 116,
    }

    [Serializable]
    public struct LayerMask
    {
        public int value;
    }

    [Serializable]
    public class AnimationCurve
    {
    }

    [Serializable]
    public struct GradientColorKey
    {
        public Color color;
        public float time;

        public GradientColorKey(Color color, float time)
        {
            this.color = color;
            this.time = time;
        }
    }

    [Serializable]
    public class Gradient
    {
        public GradientColorKey[] colorKeys = new[] { new GradientColorKey(Color.white, 0f), new GradientColorKey(Color.white, 1f) };

        // Blends the colour keys around the time (keys in time order).
        public Color Evaluate(float time)
        {
            if (time <= colorKeys[0].time)
            {
                return colorKeys[0].color;
            }
            for (int i = 1; i < colorKeys.Length; i++)
            {
                if (time <= colorKeys[i].time)
                {
                    GradientColorKey from = colorKeys[i - 1];
                    GradientColorKey to = colorKeys[i];
                    return Color.Lerp(from.color, to.color, (time - from.time) / (to.time - from.time));
                }
            }
            return colorKeys[colorKeys.Length - 1].color;
        }
    }

    public static class Debug
    {
        public static void LogError(object message) => Console.Error.WriteLine(message);
    }
}

namespace UnityEngine.UI
{
    public class Image : MonoBehaviour
    {
        public Sprite sprite { get; set; }
    }
}
