// Stand-in for the Unity engine (not on these machines): objects, assets, game objects and their components.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class Object
    {
        private static readonly Dictionary<int, Object> liveObjects = new Dictionary<int, Object>();
        private static int lastInstanceID;

        private int instanceID;

        public Object()
        {
            Register();
        }

        public string name { get; set; } = string.Empty;

        public int GetInstanceID() => instanceID;

        public override string ToString() => $"{name} ({GetType().FullName})";

        internal static Object FindByInstanceID(int id)
        {
            lock (liveObjects)
            {
                return liveObjects.TryGetValue(id, out Object found) ? found : null;
            }
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            lock (liveObjects)
            {
                return liveObjects.Values.OfType<T>().ToArray();
            }
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            Object copy = original.Copy();
            copy.name = original.name + "(Clone)";
            return (T)copy;
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            T copy = Instantiate(original);
            if (copy is GameObject gameObject)
            {
                gameObject.transform.position = position;
                gameObject.transform.rotation = rotation;
            }
            return copy;
        }

        /// <summary>
        /// Destruction here happens at once, or after t seconds on a thread-pool timer outside any
        /// frame loop, unlike Unity, which always defers destruction until after the current
        /// frame's update.
        /// </summary>
        public static void Destroy(Object obj, float t = 0f)
        {
            if (t > 0f)
            {
                Task.Delay(TimeSpan.FromSeconds(t)).ContinueWith(_ => obj.OnDestroy());
                return;
            }
            obj.OnDestroy();
        }

        internal virtual Object Copy()
        {
            Object copy = (Object)MemberwiseClone();
            copy.Register();
            return copy;
        }

        /// <summary>
        /// Destroying only drops the object from the registry that FindByInstanceID and
        /// FindObjectsOfType read; the C# reference stays non-null and usable, unlike Unity, where
        /// a destroyed object compares equal to null.
        /// </summary>
        internal virtual void OnDestroy()
        {
            lock (liveObjects)
            {
                liveObjects.Remove(instanceID);
            }
        }

        private void Register()
        {
            lock (liveObjects)
            {
                instanceID = ++lastInstanceID;
                liveObjects[instanceID] = this;
            }
        }
    }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject => (T)CreateInstance(typeof(T));

        public static ScriptableObject CreateInstance(Type type)
        {
            ScriptableObject instance = (ScriptableObject)Activator.CreateInstance(type, true);
            Serializer.Fill(instance);
            return instance;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform => gameObject?.transform;
    }

    public class Transform : Component
    {
        public Vector3 position { get; set; }
        public Quaternion rotation { get; set; } = Quaternion.identity;
    }

    public class Behaviour : Component
    {
    }

    public class MonoBehaviour : Behaviour
    {
    }

    public sealed class GameObject : Object
    {
        private List<Component> components = new List<Component>();

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name)
        {
            this.name = name;
            AddComponent<Transform>();
        }

        public Transform transform => GetComponent<Transform>();

        public T GetComponent<T>() where T : class => components.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            component.name = name;
            components.Add(component);
            return component;
        }

        // A copy carries copies of its components.
        internal override Object Copy()
        {
            GameObject copy = (GameObject)base.Copy();
            copy.components = new List<Component>();
            foreach (Component component in components)
            {
                Component componentCopy = (Component)component.Copy();
                componentCopy.gameObject = copy;
                copy.components.Add(componentCopy);
            }
            return copy;
        }

        internal override void OnDestroy()
        {
            base.OnDestroy();
            foreach (Component component in components)
            {
                component.OnDestroy();
            }
        }
    }

    public class Sprite : Object
    {
    }

    public class AudioClip : Object
    {
    }

    public enum TextureFormat
    {
        Alpha8 = 1,
        RGB24 = 3,
        RGBA32 = 4,
        DXT1 = 10,
        DXT5 = 12,
    }

    public enum FilterMode
    {
        Point = 0,
        Bilinear = 1,
        Trilinear = 2,
    }

    public enum TextureWrapMode
    {
        Repeat = 0,
        Clamp = 1,
    }

    public class Texture2D : Object
    {
        private readonly Color[] pixels;

        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
            pixels = new Color[width * height];
        }

        public int width { get; }
        public int height { get; }
        public FilterMode filterMode { get; set; } = FilterMode.Bilinear;
        public TextureWrapMode wrapMode { get; set; } = TextureWrapMode.Repeat;

        public void SetPixel(int x, int y, Color color) => pixels[y * width + x] = color;

        // In Unity this uploads the pixels to the graphics card; the stand-in has none, and samples the pixels it holds.
        public void Apply()
        {
        }

        private Color GetPixel(int x, int y)
        {
            return pixels[Wrap(y, height) * width + Wrap(x, width)];
        }

        // Samples between the four nearest pixel centres, as Unity does.
        public Color GetPixelBilinear(float u, float v)
        {
            float x = u * width - 0.5f;
            float y = v * height - 0.5f;
            int x0 = (int)Math.Floor(x);
            int y0 = (int)Math.Floor(y);
            float tx = x - x0;
            float ty = y - y0;
            Color bottom = Color.Lerp(GetPixel(x0, y0), GetPixel(x0 + 1, y0), tx);
            Color top = Color.Lerp(GetPixel(x0, y0 + 1), GetPixel(x0 + 1, y0 + 1), tx);
            return Color.Lerp(bottom, top, ty);
        }

        private int Wrap(int value, int size)
        {
            if (wrapMode == TextureWrapMode.Clamp)
            {
                return value < 0 ? 0 : value >= size ? size - 1 : value;
            }
            return ((value % size) + size) % size;
        }
    }
}
