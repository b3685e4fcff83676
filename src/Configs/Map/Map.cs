/*
 * Holds one map's serialized settings and derives a point-based level curve from them.
 * GetDeckThreshholdForLevel and GetDeckBudgetForLevel build cumulative values from
 * DeckProgression, picking each level's increment through GetValueByThreshhold. Results are cached
 * per level in one pair of dictionaries for the default game-speed multiplier and another pair for
 * any other multiplier. CreateLevelTables sets that default, which is 1 until it is called, so
 * calling it first decides which tables later lookups fill. The points-based tier and keep-upgrade
 * queries turn points into a level with GetLevelFromPoints_CorrectCalc_CurrentlyUseForTiersOnly,
 * then filter MapTiers or KeepUpgrades by playerLevel.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MyBox;
using TerraScape.Objectives;
using UnityEngine;
using UnityEngine.Serialization;

namespace TerraScape.Configs
{
    [Serializable]
    public class Map
    {
        /// <summary>
        /// OnValidate rebuilds this from the preset flag, position, size and shape, so a value
        /// entered here does not last.
        /// </summary>
        [SerializeField, HideInInspector] private string name = "test";
        /// <summary>
        /// OnValidate assigns a new GUID while this is empty and keeps it after that, so the id
        /// stays stable across later validations.
        /// </summary>
        [SerializeField, ReadOnly] private string id = string.Empty;
        [SerializeField] private string loca = "";
        [SerializeField] private string descriptionLoca = "";
        [SerializeField] private string goalDescriptionLoca = string.Empty;
        [SerializeField] private string unlockTaskTextLoca = string.Empty;
        [SerializeField] private string leaderboardName = "";
        [Tooltip("The maximum value that is seen as valid/possible to be added to the leaderboard.")]
        [SerializeField] private int leaderboardScoreLimit = 100000;
        [Header("Configs")]
        [SerializeField] private MapSize mapSize = MapSize.Size3;
        [SerializeField] private Sprite mapIcon;
        [SerializeField] private Sprite mapIconLocked;
        [SerializeField] private Color color;
        [SerializeField] private LandscapeType landscapeType = LandscapeType.Mountain;
        [SerializeField] private MapShape mapShape;
        
        [SerializeField, Range(-1, 1)]
        private float normalizedCurveOffsetX;
        [SerializeField, Range(-1, 1)]
        private float normalizedCurveOffsetY;
        [SerializeField, Min(0)]
        private int elevationOffset;

        [Header("Preset")]
        [Tooltip("When left empty it will count as unlocked otherwise it is going to check the meta progression if the objective is completed.")]
        [SerializeField] private ObjectiveUnlockID objectiveUnlockID;
        /// <summary>
        /// FormerlySerializedAs lets Unity load values saved under the older field names; the same
        /// applies to the preset fields below.
        /// </summary>
        [SerializeField, FormerlySerializedAs("useAsPreset"), FormerlySerializedAs("useAsTerraPreset")] private bool isScenarioTerra;
        /// <summary>
        /// ConditionalField only hides this in the inspector while isScenarioTerra is off; the
        /// value is still serialized.
        /// </summary>
        [SerializeField, ConditionalField("isScenarioTerra"), FormerlySerializedAs("presetPosition"), FormerlySerializedAs("terraPresetPosition")] private int scenarioPresetPosition;
        [SerializeField, ConditionalField("isScenarioTerra")] private ObjectiveUnlockID objectiveMainQuestsID;
        [SerializeField, ConditionalField("isScenarioTerra")] private ObjectiveUnlockID objectiveOptionalQuestsID;
        [SerializeField, FormerlySerializedAs("useAsFreePreset"), FormerlySerializedAs("isFreeTerra")] private bool isKingdomTerra;
        [SerializeField, ConditionalField("isKingdomTerra"), FormerlySerializedAs("freePresetPosition")] private int kingdomPresetPosition;

        [Header("Map Gen")]
        [SerializeField] private MapGenConfigs mapGenConfigs;
        [SerializeField] private HeightMapGenConfigs heightMapGenConfigs;
        [ArrayElementTitle("featureType","spawnChance")]
        [SerializeField] private List<FeatureSpawnChances> featureSpawnChances;
        [SerializeField] private DeckProgression deckProgression;

        public string Name => name;
        public string Id => id;
        public string Loca => loca;
        public string DescriptionLoca => descriptionLoca;
        public string GoalDescriptionLoca => goalDescriptionLoca;
        public string UnlockTaskTextLoca => unlockTaskTextLoca;
        public string LeaderboardName => leaderboardName;
        public int LeaderboardScoreLimit => leaderboardScoreLimit;
        public Sprite MapIcon => mapIcon;
        public Sprite MapIconLocked => mapIconLocked;
        public Color Color => color;
        public MapSize MapSize => mapSize;
        public MapShape MapShape => mapShape;
        public LandscapeType LandscapeType => landscapeType;
        
        public float NormalizedCurveOffsetX => normalizedCurveOffsetX;

        public float NormalizedCurveOffsetY => normalizedCurveOffsetY;

        public int ElevationOffset => elevationOffset;
        public string UnlockID => objectiveUnlockID.ID;
        /// <summary>
        /// True only when isScenarioTerra is set and isKingdomTerra is not. With both flags set,
        /// this is false and IsKingdomTerra is true, so such a map counts only as a kingdom preset.
        /// </summary>
        public bool IsScenarioTerra => isScenarioTerra && !isKingdomTerra;
        public int ScenarioPresetPosition => scenarioPresetPosition;
        public string ObjectiveMainQuestsID => objectiveMainQuestsID.ID;
        public string ObjectiveOptionalQuestsID => objectiveOptionalQuestsID.ID;
        /// <summary>
        /// IsScenarioTerra is already false whenever isKingdomTerra is set, so the second test
        /// always passes and this equals isKingdomTerra.
        /// </summary>
        public bool IsKingdomTerra => isKingdomTerra && !IsScenarioTerra;
        public int KingdomPresetPosition => kingdomPresetPosition;
        public MapGenConfigs MapGenConfigs => mapGenConfigs;
        public HeightMapGenConfigs HeightMapGenConfigs => heightMapGenConfigs;
        public List<FeatureSpawnChances> FeatureSpawnChances => featureSpawnChances;
        public float MapTierRewardMultiplier => mapTierRewardMultiplier;
        public List<MapTier> MapTiers => mapTiers;
        public int[] MultiplayerTargetScoreTypes => multiplayerTargetScoreTypes;

        /// <summary>
        /// Indexes multiplayerTargetScoreTypes by the enum's integer value, so the array order must
        /// match the enum order. A value past the array length throws IndexOutOfRangeException.
        /// </summary>
        public int GetMultiplayerTargetScoreByType(MultiplayerTargetScoreType type)
        {
            return MultiplayerTargetScoreTypes[(int) type];
        }

        public int MultiplayerVSBaseReward => multiplayerVSBaseReward;
        public List<KeepUpgradeStep> KeepUpgrades => keepUpgrades;
        public List<DeckUnlockData> DeckUnlockDatas => deckUnlockDatas;
        public List<ExtraUnlockData> ExtraUnlockDatas => extraUnlockDatas;
        public DeckProgression DeckProgression => deckProgression;
        /// <summary>
        /// True when either effective preset flag is set. A map with both raw flags set is still
        /// true here, through IsKingdomTerra.
        /// </summary>
        public bool UseAsPreset => IsScenarioTerra || IsKingdomTerra;

        [Header("Balancing Free")]
        [SerializeField] private float mapTierRewardMultiplier = 1;
        [SerializeField] [ArrayElementTitle("tierType","playerLevel")] private List<MapTier> mapTiers = new List<MapTier>();
        [SerializeField][Tooltip("Make sure to serialize them in the correct order short -> long")] private int[] multiplayerTargetScoreTypes = new int[3];
        [SerializeField] private int multiplayerVSBaseReward = 1000;
        [Header("Keep")]
        [SerializeField, ArrayElementTitle("keepVariant"), Tooltip("MUST be in order lowest -> higest")]
        private List<KeepUpgradeStep> keepUpgrades = new List<KeepUpgradeStep>();
        [SerializeField, ArrayElementTitle("deckType")]
        private List<DeckUnlockData> deckUnlockDatas = new List<DeckUnlockData>();
        [SerializeField, ArrayElementTitle("extraType")]
        private List<ExtraUnlockData> extraUnlockDatas = new List<ExtraUnlockData>();

        /// <summary>
        /// Cumulative point thresholds per level at the default multiplier. Entries are added with
        /// TryAdd, so once a level is set its value is never replaced.
        /// </summary>
        private Dictionary<int, int> thresholdTable = new Dictionary<int, int>();
        /// <summary>
        /// Deck budgets per level at the default multiplier, filled the same way.
        /// </summary>
        private Dictionary<int, int> budgetTable = new Dictionary<int, int>();
        /// <summary>
        /// Keyed by level only and used for any non-default multiplier. Whichever non-default
        /// multiplier first fills a level supplies that level's value to later calls.
        /// </summary>
        private Dictionary<int, int> customThresholdTable = new Dictionary<int, int>();
        private Dictionary<int, int> customBudgetTable = new Dictionary<int, int>();
        /// <summary>
        /// Decides which table pair a lookup reads and fills. It is compared with the caller's
        /// multiplier using exact float equality.
        /// </summary>
        private float defaultGameSpeedPointsMultiplier = 1f;

        /// <summary>
        /// Called from Maps.OnValidate. Example: a scenario preset at position 2 with MapSize.Size3
        /// is named "Scenario 2 (Size3 X)", where X is its shape name. A map that is neither preset
        /// gets an empty prefix, so its name starts with a space.
        /// </summary>
        public void OnValidate()
        {
            var mainDescription = "";
            if (IsScenarioTerra)
            {
                mainDescription = $"Scenario {ScenarioPresetPosition}";
            } else if (IsKingdomTerra)
            {
                mainDescription = $"Kingdom {KingdomPresetPosition}";
            }
            
            name = $"{mainDescription} ({MapSize.ToString()} {MapShape.ToString()})";

            if (string.IsNullOrEmpty(id))
            {
                id = Guid.NewGuid().ToString();
            }
        }

        /// <summary>
        /// Level 0 returns before anything is cached, so this stores levels 1 to 99. The default is
        /// assigned first so the first loop fills thresholdTable and budgetTable. The second loop
        /// runs only when the game speed differs and fills the custom tables. Calling again with a
        /// new default leaves the earlier entries in place, because the tables are filled with
        /// TryAdd.
        /// </summary>
        public void CreateLevelTables(float defaultGameSpeedPointsMultiplier, float gameSpeedPointsMultiplier)
        {
            this.defaultGameSpeedPointsMultiplier = defaultGameSpeedPointsMultiplier;

            for (int i = 0; i < 100; i++)
            {
                GetDeckThreshholdForLevel(i, defaultGameSpeedPointsMultiplier);
                GetDeckBudgetForLevel(i, defaultGameSpeedPointsMultiplier);
            }
            
            if (defaultGameSpeedPointsMultiplier != gameSpeedPointsMultiplier)
            {
                for (int i = 0; i < 100; i++)
                {
                    GetDeckThreshholdForLevel(i, gameSpeedPointsMultiplier);
                    GetDeckBudgetForLevel(i, gameSpeedPointsMultiplier);
                }
            }
        }

        /// <summary>
        /// Returns the first step whose keepVariant matches. If none matches, it returns a fallback
        /// step with BuildingVariant.Default, one selectable deck, player level 0 and all other
        /// fields zero. The result is therefore never null, despite the nullable return type.
        /// </summary>
        public KeepUpgradeStep? GetKeepUpgradeStepByBuildingVariant(BuildingVariant variant)
        {
            for (int i = 0; i < KeepUpgrades.Count; i++)
            {
                if (KeepUpgrades[i].keepVariant == variant)
                {
                    return KeepUpgrades[i];
                }
            }
            
            return new KeepUpgradeStep
            {
                keepVariant = BuildingVariant.Default,
                selectableDecks = 1,
                playerLevel = 0
            };
        }

        /// <summary>
        /// Sorts a copy of KeepUpgrades by playerLevel and returns the first step strictly above
        /// the current step's level. Example with steps at levels 0, 5 and 10: level 5 gives the
        /// level-10 step. Level 10 has nothing above it, so the last sorted step, the level-10 step
        /// itself, is returned. An empty list returns the fallback step from the variant lookup.
        /// </summary>
        public KeepUpgradeStep? GetNextKeepUpgradeStepByBuildingVariant(BuildingVariant currentVariant)
        {
            KeepUpgradeStep? currentStep = GetKeepUpgradeStepByBuildingVariant(currentVariant);

            if (currentStep.HasValue)
            {
                KeepUpgradeStep value = currentStep.Value;
                List<KeepUpgradeStep> ordered = new List<KeepUpgradeStep>(KeepUpgrades).OrderBy(x => x.playerLevel).ToList();

                for (int i = 0; i < ordered.Count; i++)
                {
                    if (ordered[i].playerLevel > value.playerLevel)
                    {
                        return ordered[i];
                    }
                }
                
                return ordered.Count > 0 ? ordered[ordered.Count - 1] : value;
            }

            return null;
        }

        /// <summary>
        /// Takes the last list element, not the step with the highest playerLevel, so it relies on
        /// keepUpgrades being stored lowest to highest. An empty list gives an all-zero step with
        /// BuildingVariant.Default.
        /// </summary>
        public KeepUpgradeStep GetHighestKeepUpgradeStep()
        {
            if (KeepUpgrades.Count > 0)
            {
                return KeepUpgrades[KeepUpgrades.Count - 1];
            }
            
            return new KeepUpgradeStep(BuildingVariant.Default, 0, 0, 0, 0);
        }

        /// <summary>
        /// An exact playerLevel match wins; failing that, a level above every step returns the
        /// highest step. Example with steps at 0, 5 and 10: level 12 gives the level-10 step. Level
        /// 7, or any negative level, falls through to the all-zero default rather than the step
        /// below it.
        /// </summary>
        public KeepUpgradeStep GetKeepUpgradeStepByLevel(int playerLevel)
        {
            if (playerLevel >= 0)
            {
                for (int i = 0; i < KeepUpgrades.Count; i++)
                {
                    if (KeepUpgrades[i].playerLevel == playerLevel)
                    {
                        return KeepUpgrades[i];
                    }
                }

                var ordered = new List<KeepUpgradeStep>(KeepUpgrades).OrderBy(x => x.playerLevel).ToList();

                if (ordered.Count > 0 && playerLevel > ordered[ordered.Count - 1].playerLevel)
                {
                    return ordered[ordered.Count - 1];
                }
            }
            
            return new KeepUpgradeStep(BuildingVariant.Default, 0, 0, 0, 0);
        }

        /// <summary>
        /// Same pattern as GetKeepUpgradeStepByLevel, but matched and ordered on keepLevel, the
        /// integer value of keepVariant.
        /// </summary>
        public KeepUpgradeStep GetKeepUpgradeStepByKeepLevel(int keepLevel)
        {
            if (keepLevel >= 0)
            {
                for (int i = 0; i < KeepUpgrades.Count; i++)
                {
                    if (KeepUpgrades[i].keepLevel == keepLevel)
                    {
                        return KeepUpgrades[i];
                    }
                }

                var ordered = new List<KeepUpgradeStep>(KeepUpgrades).OrderBy(x => x.keepLevel).ToList();

                if (ordered.Count > 0 && keepLevel > ordered[ordered.Count - 1].keepLevel)
                {
                    return ordered[ordered.Count - 1];
                }
            }
            
            return new KeepUpgradeStep(BuildingVariant.Default, 0, 0, 0, 0);
        }

        /// <summary>
        /// Turns points into a level with the counting level calculation, then returns every step
        /// unlocked at that level.
        /// </summary>
        public List<KeepUpgradeStep> GetKeepUpgradeStepsWihtinPointsRange(int points, float gameSpeedPointsMultiplier)
        {
            int currentLevel = GetLevelFromPoints_CorrectCalc_CurrentlyUseForTiersOnly(points, gameSpeedPointsMultiplier);

            return GetKeepUpgradeStepsWihtinLevelRange(currentLevel);
        }

        /// <summary>
        /// Uses the playerLevel of the first tier with this type. A tier type with no entry gives
        /// an empty list, not the level-0 steps.
        /// </summary>
        public List<KeepUpgradeStep> GetKeepUpgradeStepsWihtinCurrentTierRange(TierType tier)
        {
            for (int i = 0; i < MapTiers.Count; i++)
            {
                if (MapTiers[i].tierType == tier)
                {
                    return GetKeepUpgradeStepsWihtinLevelRange(MapTiers[i].playerLevel);
                }
            }
            
            return new List<KeepUpgradeStep>();
        }

        /// <summary>
        /// Keeps list order and includes steps whose playerLevel equals currentLevel.
        /// </summary>
        public List<KeepUpgradeStep> GetKeepUpgradeStepsWihtinLevelRange(int currentLevel)
        {
            List<KeepUpgradeStep> unlocked = new List<KeepUpgradeStep>();
            
            for (int i = 0; i < KeepUpgrades.Count; i++)
            {
                if (KeepUpgrades[i].playerLevel <= currentLevel)
                {
                    unlocked.Add(KeepUpgrades[i]);
                }
            }

            return unlocked;
        }

        /// <summary>
        /// Returns the first tier with this type, or TierNONE at level 0 when none matches.
        /// </summary>
        public MapTier GetMapTierByType(TierType tier)
        {
            for (int i = 0; i < MapTiers.Count; i++)
            {
                if (MapTiers[i].tierType == tier)
                {
                    return MapTiers[i];
                }
            }

            return new MapTier(TierType.TierNONE, 0);
        }

        public MapTier GetCurrentReachedTierFromPoints(int points, float gameSpeedPointsMultiplier)
        {
            int currentLevel = GetLevelFromPoints_CorrectCalc_CurrentlyUseForTiersOnly(points, gameSpeedPointsMultiplier);

            return GetCurrentReachedTierFromLevel(currentLevel);
        }

        /// <summary>
        /// Picks the tier with the highest playerLevel not above currentLevel. The search starts
        /// from level 0 and uses a strict greater-than, so a tier at level 0 or below is never
        /// chosen. Among tiers sharing a level, the first in the list wins. Example with tiers at
        /// 3, 6 and 9: level 7 gives the level-6 tier, and level 2 gives TierNONE.
        /// </summary>
        public MapTier GetCurrentReachedTierFromLevel(int currentLevel)
        {
            MapTier mapTier = new MapTier(TierType.TierNONE, 0);

            if (MapTiers.Count > 0)
            {
                for (int i = 0; i < MapTiers.Count; i++)
                {
                    if (MapTiers[i].playerLevel <= currentLevel && MapTiers[i].playerLevel > mapTier.playerLevel)
                    {
                        mapTier = MapTiers[i];
                    }
                }
            }
            
            return mapTier;
        }

        public MapTier GetCurrentTargetTierFromPoints(int points, float gameSpeedPointsMultiplier)
        {
            int currentLevel = GetLevelFromPoints_CorrectCalc_CurrentlyUseForTiersOnly(points, gameSpeedPointsMultiplier);

            return GetCurrentTargetTierFromLevel(currentLevel);
        }

        /// <summary>
        /// Returns the next tier still to be reached. The first loop finds the tier with the
        /// highest playerLevel, and that top tier is returned once currentLevel reaches it.
        /// Otherwise, each time the second loop meets a tier below the current pick and above
        /// currentLevel, it makes that tier the pick. This ends on the lowest tier level above
        /// currentLevel, whatever the list order. Example with tiers at 3, 6 and 9: level 2 gives
        /// 3, level 7 gives 9, and level 9 or more gives 9.
        /// </summary>
        public MapTier GetCurrentTargetTierFromLevel(int currentLevel)
        {
            MapTier mapTier = new MapTier(TierType.TierNONE, 0);
            
            for (int i = 0; i < MapTiers.Count; i++)
            {
                if (MapTiers[i].playerLevel > mapTier.playerLevel)
                {
                    mapTier = MapTiers[i];
                }
            }

            if (currentLevel >= mapTier.playerLevel)
            {
                return mapTier;
            }
            
            if (MapTiers.Count > 0)
            {
                for (int i = 0; i < MapTiers.Count; i++)
                {
                    if (MapTiers[i].playerLevel < mapTier.playerLevel && MapTiers[i].playerLevel > currentLevel)
                    {
                        mapTier = MapTiers[i];
                    }
                }
                
                return mapTier;
            }
            
            // Reached only when MapTiers is empty and currentLevel is negative; an empty list with
            // a level of 0 or more returns at the earlier check.
            return new MapTier(TierType.TierNONE, 0);
        }

        public List<MapTier> GetAllReachedMapTiersFromPoints(int points, float gameSpeedPointsMultiplier)
        {
            int currentLevel = GetLevelFromPoints_CorrectCalc_CurrentlyUseForTiersOnly(points, gameSpeedPointsMultiplier);
            
            return GetAllReachedMapTiersFromLevel(currentLevel);
        }

        /// <summary>
        /// Takes no points: it keeps every tier whose TierType enum value is at or below the given
        /// one, in list order. The result therefore follows the enum's declaration order, not
        /// playerLevel.
        /// </summary>
        public List<MapTier> GetAllReachedMapTiersFromPoints(TierType tier)
        {
            List<MapTier> mapTiers = new List<MapTier>();

            for (int i = 0; i < MapTiers.Count; i++)
            {
                if (MapTiers[i].tierType <= tier)
                {
                    mapTiers.Add(MapTiers[i]);
                }
            }
            
            return mapTiers;
        }

        /// <summary>
        /// Unlike GetCurrentReachedTierFromLevel, this includes tiers at level 0 whenever
        /// currentLevel is at least 0.
        /// </summary>
        public List<MapTier> GetAllReachedMapTiersFromLevel(int currentLevel)
        {
            List<MapTier> mapTiers = new List<MapTier>();

            for (int i = 0; i < MapTiers.Count; i++)
            {
                if (MapTiers[i].playerLevel <= currentLevel)
                {
                    mapTiers.Add(MapTiers[i]);
                }
            }
            
            return mapTiers;
        }

        /// <summary>
        /// Counts how many levels have a threshold at or below points, starting from 0. With
        /// thresholds 100, 300 and 600: 99 points give 0, 100 give 1, and 450 give 2. The loop ends
        /// only when a threshold exceeds points, so it depends on thresholds growing with level.
        /// </summary>
        public int GetLevelFromPoints_CorrectCalc_CurrentlyUseForTiersOnly(int points, float gameSpeedPointsMultiplier)
        {
            if (points < 0)
            {
                return 0;
            }
            
            int level = 0;
            while (GetDeckThreshholdForLevel(level + 1, gameSpeedPointsMultiplier) <= points)
            {
                level++;
            }
            
            return level;
        }

        /// <summary>
        /// Returns the lowest level, from 1 up, whose threshold is at or above points, which is the
        /// level being worked toward. With thresholds 100, 300 and 600: 0 or 100 points give 1, and
        /// 101 or 300 give 2. It differs from the counting calculation between thresholds (150
        /// points give 2 here and 1 there) and at 0 points.
        /// </summary>
        public int GetLevelFromPoints_WrongCalc(int points, float gameSpeedPointsMultiplier)
        {
            if (points < 0)
            {
                return 0;
            }
            
            int level = 1;
            while (GetDeckThreshholdForLevel(level, gameSpeedPointsMultiplier) < points)
            {
                level++;
            }
            
            return level;
        }

        /// <summary>
        /// Cumulative points needed to reach a level, and 0 for level 0 or below. Level 1 costs
        /// pointsPerDeck times the multiplier, truncated to int. Each further level adds an
        /// increment that grows by a bracket value. Example with pointsPerDeck 100, multiplier 1
        /// and no brackets, where each increment is 100 more than the last: thresholds 100, 300,
        /// 600, 1000. A cache miss recomputes from level 1 without using cached lower levels.
        /// </summary>
        public int GetDeckThreshholdForLevel(int level, float gameSpeedPointsMultiplier)
        {
            if (level <= 0)
            {
                return 0;
            }
            
            // Exact float comparison picks the cache, so any multiplier that differs even slightly
            // from the default uses the custom table.
            if (gameSpeedPointsMultiplier == defaultGameSpeedPointsMultiplier)
            {
                if (thresholdTable.TryGetValue(level, out var cachedValue))
                {
                    return cachedValue;
                }
            }
            else
            {
                if (customThresholdTable.TryGetValue(level, out var cachedValue))
                {
                    return cachedValue;
                }
            }

            int additionalPoints = (int) (DeckProgression.pointsPerDeck * gameSpeedPointsMultiplier);
            int lastValue = additionalPoints;
            for (int i = 2; i <= level; i++)
            {
                // The bracket is chosen by the running total, so once the total crosses a bracket,
                // each later increment grows by that bracket's value.
                int threshold = GetAdditionalPointsByThreshhold(additionalPoints, gameSpeedPointsMultiplier);
                var addition = lastValue + threshold;
                lastValue = addition;
                additionalPoints = additionalPoints + addition;
            }

            if (gameSpeedPointsMultiplier == defaultGameSpeedPointsMultiplier)
            {
                thresholdTable.TryAdd(level, additionalPoints);
            }
            else
            {
                customThresholdTable.TryAdd(level, additionalPoints);
            }
            
            return additionalPoints;
        }

        /// <summary>
        /// Total budget at a level, and 0 for level 0 or below. basePoints starts at budgetPerDeck
        /// and grows like the threshold curve. Both the points bracket and the budget bracket are
        /// chosen from it, and only the budget bracket's value is added to the total. Example with
        /// budgetPerDeck 10, multiplier 1 and no brackets: level 1 gives 10. Level 2 adds the
        /// fallback of pointsPerDeck, so with pointsPerDeck 100 it gives 110.
        /// </summary>
        public int GetDeckBudgetForLevel(int level, float gameSpeedPointsMultiplier)
        {
            if (level <= 0)
            {
                return 0;
            }

            if (gameSpeedPointsMultiplier == defaultGameSpeedPointsMultiplier)
            {
                if (budgetTable.TryGetValue(level, out var cachedValue))
                {
                    return cachedValue;
                }
            }
            else
            {
                if (customBudgetTable.TryGetValue(level, out var cachedValue))
                {
                    return cachedValue;
                }
            }

            int basePoints = DeckProgression.budgetPerDeck;
            int additionalBudget = basePoints;
            int lastAdditiveValue = basePoints;
            for (int i = 2; i <= level; i++)
            {
                int pointsThreshold = GetAdditionalPointsByThreshhold(basePoints, gameSpeedPointsMultiplier);
                int budgetThreshold = GetAdditionalBudgetByThreshhold(basePoints, gameSpeedPointsMultiplier);
                int addition = lastAdditiveValue + pointsThreshold;
                lastAdditiveValue = addition;
                basePoints += addition;
                additionalBudget += budgetThreshold;
            }

            if (gameSpeedPointsMultiplier == defaultGameSpeedPointsMultiplier)
            {
                budgetTable.TryAdd(level, additionalBudget);
            }
            else
            {
                customBudgetTable.TryAdd(level, additionalBudget);
            }
            
            return additionalBudget;
        }

        /// <summary>
        /// Fraction from 0 to 1 of the way from the previous level's threshold to the next one. It
        /// uses the level being worked toward, which is at least 1, so level 1 spans 0 to its
        /// threshold. Example with thresholds 100 and 300: 200 points give level 2 and (200 - 100)
        /// / (300 - 100) = 0.5, and 300 points give 1. Negative points, or a span of zero width,
        /// leave progress at 0.
        /// </summary>
        public float CalculateHighestDeckProgress(int points, float gameSpeedPointsMultiplier)
        {
            float progress = 0;
            if (points >= 0)
            {
                int currentLevel = GetLevelFromPoints_WrongCalc(points, gameSpeedPointsMultiplier);

                var currentLevelThreshold = GetDeckThreshholdForLevel(currentLevel, gameSpeedPointsMultiplier);
                var lastLevelThreshhold = GetDeckThreshholdForLevel(currentLevel - 1, gameSpeedPointsMultiplier);
                var maxLevelPoints = currentLevelThreshold - lastLevelThreshhold;
                var maxDeckLevelPoints = points - lastLevelThreshhold;

                if (maxLevelPoints != 0)
                {
                    progress = maxDeckLevelPoints / (float) maxLevelPoints;
                
                    progress = Mathf.Clamp(progress, 0f, 1f);
                }
            }
            
            return progress;
        }

        private int GetAdditionalPointsByThreshhold(int threshhold, float gameSpeedPointsMultiplier)
        {
            return GetValueByThreshhold(DeckProgression.deckThreshholds, threshhold, gameSpeedPointsMultiplier);
        }

        private int GetAdditionalBudgetByThreshhold(int threshhold, float gameSpeedPointsMultiplier)
        {
            return GetValueByThreshhold(DeckProgression.budgetThreshholds, threshhold, gameSpeedPointsMultiplier);
        }
        
        /// <summary>
        /// Sorts a copy of the brackets by threshold, highest first, on every call. It returns the
        /// scaled additionalPoints of the first bracket whose scaled threshold the value reaches,
        /// which is the highest bracket reached; scaling truncates to int. Example with brackets 0
        /// giving 50 and 500 giving 80, at multiplier 1: 300 gives 50 and 600 gives 80. When no
        /// bracket is reached, it returns pointsPerDeck times the multiplier, for budget brackets
        /// too.
        /// </summary>
        private int GetValueByThreshhold(List<Threshhold> threshholds, int threshhold, float gameSpeedPointsMultiplier)
        {
            List<Threshhold> ordered = new List<Threshhold>(threshholds).OrderByDescending(x => x.threshhold).ToList();

            for (int i = 0; i < ordered.Count; i++)
            {
                if (threshhold >= (int)(ordered[i].threshhold * gameSpeedPointsMultiplier))
                {
                    return (int)(ordered[i].additionalPoints * gameSpeedPointsMultiplier);
                }
            }
            
            return (int)(DeckProgression.pointsPerDeck * gameSpeedPointsMultiplier);
        }

        /// <summary>
        /// Returns the chance of the first matching entry; a feature type with no entry gets chance
        /// 0.
        /// </summary>
        public float GetFeatureSpawnChanceByType(HexCellFeature type)
        {
            for (int i = 0; i < FeatureSpawnChances.Count; i++)
            {
                if (FeatureSpawnChances[i].featureType == type)
                {
                   return FeatureSpawnChances[i].spawnChance;
                }
            }
            
            return 0;
        }

        /// <summary>
        /// Returns the first entry for the type, or null when there is none.
        /// </summary>
        public DeckUnlockData? GetDeckUnlockDataByType(DeckType type)
        {
            for (int i = 0; i < DeckUnlockDatas.Count; i++)
            {
                if (DeckUnlockDatas[i].deckType == type)
                {
                    return DeckUnlockDatas[i];
                }
            }

            return null;
        }

        public ExtraUnlockData? GetExtraUnlockDataByType(ExtraCardType type)
        {
            for (int i = 0; i < ExtraUnlockDatas.Count; i++)
            {
                if (ExtraUnlockDatas[i].extraType == type)
                {
                    return ExtraUnlockDatas[i];
                }
            }

            return null;
        }

        /// <summary>
        /// Reverse of GetMultiplayerTargetScoreByType: it returns the array index of the first
        /// entry equal to score, cast to the enum. A score with no entry maps to Short, and among
        /// duplicate scores the lower index wins.
        /// </summary>
        public MultiplayerTargetScoreType GetTargetScoreTypeByScore(int score)
        {
            for (int i = 0; i < multiplayerTargetScoreTypes.Length; i++)
            {
                if (multiplayerTargetScoreTypes[i] == score)
                {
                    return (MultiplayerTargetScoreType) i;
                }
            }

            return MultiplayerTargetScoreType.Short;
        }
    }
}
