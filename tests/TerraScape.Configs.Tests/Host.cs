using System;
using System.Reflection;
using TerraScape.Configs;
using UnityEngine;
using Xunit;

// Configurations._configs is shared by every test.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace TerraScape.Configs.Tests
{
    // Loads configs as the host does: an instance per asset, filled from its JSON.
    internal static class Host
    {
        public static T Load<T>(string json) where T : ScriptableObject
        {
            T asset = ScriptableObject.CreateInstance<T>();
            JsonUtility.FromJsonOverwrite(json, asset);
            return asset;
        }

        // The game's start: the loaded assets become the shared configs.
        public static Configurations Start(Action<Configurations> assign)
        {
            Configurations configurations = ScriptableObject.CreateInstance<Configurations>();
            assign(configurations);
            Configurations._configs = null;
            configurations.InitStaticConfigs();
            return configurations;
        }

        // The JSON of a reference to a Unity object.
        public static string Ref(UnityEngine.Object target) => $"{{\"instanceID\": {target.GetInstanceID()}}}";

        // As the editor calls it.
        public static void Validate(object asset)
        {
            asset.GetType().GetMethod("OnValidate", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).Invoke(asset, null);
        }
    }
}
