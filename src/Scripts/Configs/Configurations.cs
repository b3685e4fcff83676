/*
 * Holds references to all the config assets listed below and makes the first instance reachable
 * through a static field. Code such as Deck reads Configurations._configs directly instead of
 * holding an asset reference, so InitStaticConfigs must run before any such lookup. InitData then
 * builds the runtime building data.
 */
using UnityEngine;

namespace TerraScape.Configs
{
    [CreateAssetMenu(fileName = "Configurations", menuName = "TerraScape/Configs", order = 1)]
    public class Configurations : ScriptableObject
    {
        /// <summary>
        /// Set by InitStaticConfigs and null until then, so any lookup through it before that call
        /// fails with a null reference.
        /// </summary>
        public static Configurations _configs;

        [SerializeField] public BuildingPreviewSettings buildingPreviewSettings;
        [SerializeField] public Buildings buildings;
        [SerializeField] public MergedBuildings mergedBuildings;
        [SerializeField] public Decks decks;
        [SerializeField] public ExtraCards extraCards;
        [SerializeField] public Maps mapInfos;
        [SerializeField] [UnityEngine.Serialization.FormerlySerializedAs("rangeRewardInfos")] public RangeRewardAndLegendaryConfigs rangeRewardAndLegendaryLocas;
        [SerializeField] public RewardXPs rewardXPs;
        [SerializeField] public MapShapes mapShapes;
        [SerializeField] public MapBiomes mapBiomes;
        [SerializeField] public MapFeatures mapFeatures;
        [SerializeField] public MapDecorations mapDecorations;
        [SerializeField] public MapTransitions mapTransitions;
        [SerializeField] public Hints hints;
        [SerializeField] public Objectives objectives;
        [SerializeField] public GameCursorIcons gameCursorIcons;
        [SerializeField] public LoadingScreens loadingScreens;
        [SerializeField] public Entities entities;
        [SerializeField] public PlayerConfig playerConfig;
        [SerializeField] public Tiers tiers;
        [SerializeField] public Markers markers;
        [SerializeField] public LocaTagsDefinition locaTags;
        [SerializeField] public InputIcons inputIcons;


        public void InitStaticConfigs()
        {
            // Only the first caller becomes the shared instance; later calls, from this or another
            // Configurations asset, leave it unchanged.
            if (_configs == null)
            {
                _configs = this;
            }
        }

        public void InitData()
        {
            // Only runtime setup step here: the Buildings asset builds its influence tables, so
            // buildings must be assigned before this is called.
            buildings.CreateInfluenceTables();
        }
    }
}
