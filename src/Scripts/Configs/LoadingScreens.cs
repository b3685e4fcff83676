/*
 * Picks and builds loading screens. A list of configs keyed by scene and game mode is searched for
 * an exact match on both, falling back to the config for scene NONE with an empty game mode.
 * CreateLoadingScreen instantiates the shared prefab and draws a random description loca ID and
 * background from the chosen config. The minimum lifetime and background color are global for all
 * screens.
 */
using System;
using System.Collections.Generic;
using TerraScape.Utilities;
using UnityEngine;

namespace TerraScape.Configs
{
    [CreateAssetMenu(fileName = "LoadingScreens", menuName = "TerraScape/LoadingScreenConfig", order = 10)]
    public class LoadingScreens : ScriptableObject
    {
        [SerializeField]
        private float loadingScreenMinLifeTime = 3.0f;
        [SerializeField]
        private Color backgroundColor = Color.white;
        [SerializeField]
        private GameObject loadingScreenPrefab;
        [SerializeField]
        private List<LoadingScreenConfig> loadingScreenConfigs;

        [Serializable]
        public class LoadingScreenConfig
        {
            [SerializeField]
            private string name = String.Empty;
            [SerializeField]
            private SceneLoader.Scene scene;
            [SerializeField]
            private string gameModeName = string.Empty;
            [SerializeField]
            private string[] descriptionLocaIDs;
            [SerializeField]
            private Sprite[] backgrounds;

            public SceneLoader.Scene GetScene => scene;
            public string GetGameModeName => gameModeName;

            /// <summary>
            /// An empty or missing list yields an empty string rather than null.
            /// </summary>
            public string GetRandomDescriptionLocaID()
            {
                if (descriptionLocaIDs == null || descriptionLocaIDs.Length == 0)
                    return string.Empty;

                return descriptionLocaIDs[Utilities.Helper.RandomRange(0, descriptionLocaIDs.Length)];
            }

            public Sprite GetRandomBackground()
            {
                if (backgrounds == null || backgrounds.Length == 0)
                    return null;

                return backgrounds[Utilities.Helper.RandomRange(0, backgrounds.Length)];
            }
        }

        public Color GetBackgroundColor => backgroundColor;
        public float MinLifeTime => loadingScreenMinLifeTime;

        /// <summary>
        /// The prefab is instantiated before the lookup, and the found config is used without a
        /// null check, so a match or the NONE default must exist for the out values to be filled.
        /// </summary>
        public GameObject CreateLoadingScreen(SceneLoader.Scene scene, string gameModeName, out string descriptionLocaID, out Sprite background)
        {
            GameObject instance = Instantiate(loadingScreenPrefab);
            var loadingScreenConfig = GetLoadingScreenConfig(scene, gameModeName);
            descriptionLocaID = loadingScreenConfig.GetRandomDescriptionLocaID();
            background = loadingScreenConfig.GetRandomBackground();
            return instance;
        }

        /// <summary>
        /// Scene is compared with == and game mode with ordinal string equality; the first entry
        /// matching both wins.
        /// </summary>
        public LoadingScreenConfig GetLoadingScreenConfig(SceneLoader.Scene scene, string gameModeName)
        {
            if (loadingScreenConfigs == null)
            {
                Debug.LogError("There are no loading screen configs defined - there needs to be atleast a default one with the scene tag NONE");
                return null;
            }
            
            for (int i = 0; i < loadingScreenConfigs.Count; i++)
            {
                if (loadingScreenConfigs[i].GetScene == scene && loadingScreenConfigs[i].GetGameModeName == gameModeName)
                    return loadingScreenConfigs[i];
            }

            // Reached with no exact match. For the default pair itself this ends the search with
            // an error; otherwise the call below retries with NONE and an empty game mode, so
            // recursion goes at most one level deep. A non-null but empty list reaches here too.
            if (scene == SceneLoader.Scene.NONE && gameModeName == String.Empty)
            {
                Debug.LogError("There is no default loading screen config with the scene tag NONE");
                return null;
            }

            return GetLoadingScreenConfig(SceneLoader.Scene.NONE, String.Empty);
        }
    }   
}
