/*
 * Holds the inspector-set data for one extra card: its identity, art, category, balancing, deck
 * and building dependencies, and unlock link. Depending on the category it also holds either
 * building display settings or the nested selectable build data. The category decides which half
 * applies: IsBuildingExtra and IsSelectable are exact opposites, and MyBox conditional fields hide
 * one half or the other through the private IsABuilding checks. Most getters read a field
 * directly, while the build, sound and sandbox getters forward to the nested SelectableExtraData.
 * The copy constructor shares the dependency lists but gives the copy its own SelectableExtraData.
 */
using System.Collections.Generic;
using MyBox;
using TerraScape.Objectives;
using UnityEngine;

namespace TerraScape.Configs
{
    [System.Serializable]
    public class ExtraCard
    {
        [Header("Card")] [SerializeField] private string cardName = "";
        [SerializeField] private ExtraCardType cardType;
        [SerializeField] private string cardLoca = "";
        [SerializeField] private Sprite image;
        [SerializeField] private Sprite noticeImage;
        [SerializeField] private ExtraCardCategory extraCategory;

        [Header("Card Balancing")] [SerializeField]
        private int extraValue = 0;

        [SerializeField] private List<DeckType> deckDependenciesAnd = new List<DeckType>();
        [SerializeField] private List<DeckType> deckDependenciesOr = new List<DeckType>();

        [SerializeField]
        [Tooltip("Only configure buildings that CAN be unlocked because they are configured in a deck")]
        private BuildingType buildingDependency;

        /// <summary>
        /// Defaults to 99 when the inspector leaves it unset, and is exposed unchanged through
        /// PickAfterCards.
        /// </summary>
        [SerializeField] private int pickAfterCards = 99;

        [Header("Unlock")] [SerializeField] private bool isUnlockable = false;

        [SerializeField] private ObjectiveUnlockID unlockID;

        /// <summary>
        /// With true as its first argument, ConditionalField names a method, so this field shows
        /// only while IsABuilding returns true. The method is found by its name string, so renaming
        /// it breaks the link.
        /// </summary>
        [Header("Extra")] [SerializeField]
        [ConditionalField(true, "IsABuilding")]
        private BuildingType buildingType;

        [SerializeField] [ConditionalField(true, "IsABuilding")]
        private LegendaryBuildingType legendaryBuildingType;

        [SerializeField] [ConditionalField(true, "IsABuilding")]
        private bool useCustomColor;

        /// <summary>
        /// Shown only for building cards that also have useCustomColor ticked, as checked by
        /// IsABuildingWithCustomColor.
        /// </summary>
        [SerializeField] [ConditionalField(true, "IsABuildingWithCustomColor")]
        private Color customColor;

        /// <summary>
        /// The trailing true inverts the condition, so the selectable build data can be edited only
        /// on non-building cards.
        /// </summary>
        [SerializeField] [ConditionalField(true, "IsABuilding", true)]
        private SelectableExtraData selectableExtraData;

        #region Properties

        public string CardName => cardName;

        public ExtraCardType CardType => cardType;
        public string CardLoca => cardLoca;

        public Sprite Image => image;
        public Sprite NoticeImage => noticeImage;

        public ExtraCardCategory ExtraCategory => extraCategory;

        public int ExtraValue => extraValue;
        public List<DeckType> DeckDependenciesAnd => deckDependenciesAnd;
        /// <summary>
        /// True only for a non-null list with at least one entry, so a null list and an empty list
        /// both read as no dependency. HasDeckDependencyOr below follows the same rule.
        /// </summary>
        public bool HasDeckDependencyAnd => deckDependenciesAnd != null && deckDependenciesAnd.Count > 0;
        public List<DeckType> DeckDependenciesOr => deckDependenciesOr;
        public bool HasDeckDependencyOr => deckDependenciesOr != null && deckDependenciesOr.Count > 0;
        public BuildingType BuildingDependency => buildingDependency;
        /// <summary>
        /// BuildingType.NONE means no dependency, and any other value counts as one.
        /// </summary>
        public bool HasBuildingDependency => buildingDependency != BuildingType.NONE;

        public int PickAfterCards => pickAfterCards;

        public bool IsUnlockable
        {
            get => isUnlockable;
            set => isUnlockable = value;
        }

        public ObjectiveUnlockID ObjectiveUnlockIDReference => unlockID;

        /// <summary>
        /// Reads and writes the ID held inside unlockID, not a separate field of this card.
        /// </summary>
        public string UnlockID
        {
            get => unlockID.ID;
            set => unlockID.ID = value;
        }

        /// <summary>
        /// Called only by name from the ConditionalField attributes above, and it gives the same
        /// answer as IsBuildingExtra.
        /// </summary>
        private bool IsABuilding()
        {
            return IsBuildingExtra;
        }

        private bool IsABuildingWithCustomColor()
        {
            return IsABuilding() && useCustomColor;
        }

        // only for buildingExtraType - not used for other additionals
        public BuildingType BuildingType => buildingType;

        public LegendaryBuildingType LegendaryBuildingType => legendaryBuildingType;

        public bool UseCustomColor => useCustomColor;

        public Color CustomColor => customColor;

        /// <summary>
        /// Trims surrounding whitespace from cardLoca before appending the shared tooltip suffix.
        /// For example, " key " becomes "key" followed by that suffix.
        /// </summary>
        public string CardTooltip => CardLoca.Trim() + Utilities.Helper.tooltipAppendix;

        /// <summary>
        /// The exact negation of IsBuildingExtra, both taken from the category, so every card is
        /// either selectable or a building extra.
        /// </summary>
        public bool IsSelectable
        {
            get => !extraCategory.IsBuildingExtra();
        }

        public bool IsBuildingExtra
        {
            get => extraCategory.IsBuildingExtra();
        }

        /// <summary>
        /// False for any building extra whatever its sandbox flag; for other cards the nested flag
        /// decides.
        /// </summary>
        public bool AvailableInSandbox => !extraCategory.IsBuildingExtra() && selectableExtraData.AvailableInSandbox;
        /// <summary>
        /// These getters read selectableExtraData without checking the category, so on a building
        /// card they return whatever that data holds.
        /// </summary>
        public int Points => selectableExtraData.Points;
        public int RecyclePoints => selectableExtraData.RecyclePoints;
        public bool Buildable => selectableExtraData.Buildable;
        public GroundType GroundType => selectableExtraData.GroundType;
        public GameObject Prefab => selectableExtraData.Prefab;
        public HexCellFeature SpawnFeature => selectableExtraData.SpawnFeature;
        public GameObject PreviewPrefab => selectableExtraData.PreviewPrefab;
        public RotationStep? RotationStep => selectableExtraData.RotationStep;
        public HexCellBiome ChangedMapBiome => selectableExtraData.ChangedMapBiome;
        public bool ChangeMapBiomeOnPreview => selectableExtraData.ChangeMapBiomeOnPreview;
        public AudioClip BuildSfx => selectableExtraData.BuildSfx;
        public float BuildSfxVolumeScale => selectableExtraData.BuildSfxVolumeScale;

        #endregion

        // Only Unity Editor
        public void OnValidate()
        {
        }

        // Copy-Constructor, not a deep copy
        public ExtraCard(ExtraCard extraCard)
        {
            this.cardName = extraCard.CardName;
            this.cardType = extraCard.CardType;
            this.cardLoca = extraCard.CardLoca;
            this.image = extraCard.Image;
            this.noticeImage = extraCard.NoticeImage;
            this.extraCategory = extraCard.ExtraCategory;
            this.extraValue = extraCard.ExtraValue;
            // The copy points to the same list objects as the source. Adding a deck dependency to
            // one card's list therefore changes the other card's list too.
            this.deckDependenciesAnd = extraCard.DeckDependenciesAnd;
            this.deckDependenciesOr = extraCard.DeckDependenciesOr;
            this.buildingDependency = extraCard.BuildingDependency;
            this.pickAfterCards = extraCard.PickAfterCards;
            this.isUnlockable = extraCard.IsUnlockable;
            this.unlockID = extraCard.ObjectiveUnlockIDReference;
            this.buildingType = extraCard.BuildingType;
            this.legendaryBuildingType = extraCard.LegendaryBuildingType;
            this.useCustomColor = extraCard.UseCustomColor;
            this.customColor = extraCard.CustomColor;


            // Unlike the lists, the nested build data gets its own instance, so its values can
            // later differ between the source and the copy. The prefabs, sprites and clips it
            // refers to stay the same assets.
            this.selectableExtraData = new SelectableExtraData(extraCard.selectableExtraData);
        }

        #region Additional Card Select Data

        /// <summary>
        /// Build, preview, sound and sandbox settings used by non-building cards. The class is
        /// private, so outside code reaches these values only through ExtraCard's forwarding
        /// getters.
        /// </summary>
        [System.Serializable]
        private class SelectableExtraData
        {
            [Header("Sandbox")] [SerializeField] private bool availableInSandbox;

            [Header("Extra Balancing")]
            [SerializeField]
            [Tooltip("We dont use the points configured in Building Value for Extra Cards")]
            private int points;

            [SerializeField] private int recyclePoints;

            [Header("Build")] [SerializeField] private bool buildable = false;
            /// <summary>
            /// Shown only while buildable is ticked.
            /// </summary>
            [SerializeField] [ConditionalField(new string[] {"buildable"})] private GameObject prefab;
            /// <summary>
            /// The condition is inverted, so this field shows only while buildable is off, making
            /// prefab and spawnFeature alternatives in the inspector.
            /// </summary>
            [SerializeField] [ConditionalField("buildable", true)] private HexCellFeature spawnFeature;

            [Header("Build Constraints")] [SerializeField]
            private GroundType groundType;

            [Header("Preview")] [SerializeField] private GameObject previewPrefab;
            [SerializeField] private RotationStep? rotationStep;

            [SerializeField] private HexCellBiome changedMapBiome;
            [SerializeField] private bool changeMapBiomeOnPreview;

            [SerializeField] private AudioClip buildSfx;
            /// <summary>
            /// Defaults to 1 for cards that set no scale of their own.
            /// </summary>
            [SerializeField] private float buildSfxVolumeScale = 1f;

            public bool AvailableInSandbox => availableInSandbox;
            public int Points => points;
            public int RecyclePoints => recyclePoints;
            public bool Buildable => buildable;
            public GameObject Prefab => prefab;
            public HexCellFeature SpawnFeature => spawnFeature;
            public GroundType GroundType => groundType;
            public GameObject PreviewPrefab => previewPrefab;
            public RotationStep? RotationStep => rotationStep;
            public HexCellBiome ChangedMapBiome => changedMapBiome;
            public bool ChangeMapBiomeOnPreview => changeMapBiomeOnPreview;
            public AudioClip BuildSfx => buildSfx;
            public float BuildSfxVolumeScale => buildSfxVolumeScale;

            /// <summary>
            /// Assigns each field from its parameter. The parameter order differs from the field
            /// order: groundType comes right after buildable.
            /// </summary>
            public SelectableExtraData(bool availableInSandbox, int points, int recyclePoints, bool buildable,
                GroundType groundType, GameObject prefab, HexCellFeature spawnFeature, GameObject previewPrefab,
                RotationStep? rotationStep, HexCellBiome changedMapBiome, bool changeMapBiomeOnPreview,
                AudioClip buildSfx, float buildSfxVolumeScale)
            {
                this.availableInSandbox = availableInSandbox;
                this.points = points;
                this.recyclePoints = recyclePoints;
                this.buildable = buildable;
                this.groundType = groundType;
                this.prefab = prefab;
                this.spawnFeature = spawnFeature;
                this.previewPrefab = previewPrefab;
                this.rotationStep = rotationStep;
                this.changedMapBiome = changedMapBiome;
                this.changeMapBiomeOnPreview = changeMapBiomeOnPreview;
                this.buildSfx = buildSfx;
                this.buildSfxVolumeScale = buildSfxVolumeScale;
            }

            /// <summary>
            /// Copies every field of another instance; C# lets it read that instance's private
            /// fields directly. Reference fields such as prefabs and clips end up pointing to the
            /// same objects.
            /// </summary>
            public SelectableExtraData(SelectableExtraData selectableExtraData)
            {
                this.availableInSandbox = selectableExtraData.availableInSandbox;
                this.points = selectableExtraData.points;
                this.recyclePoints = selectableExtraData.recyclePoints;
                this.buildable = selectableExtraData.buildable;
                this.groundType = selectableExtraData.groundType;
                this.prefab = selectableExtraData.prefab;
                this.spawnFeature = selectableExtraData.spawnFeature;
                this.previewPrefab = selectableExtraData.previewPrefab;
                this.rotationStep = selectableExtraData.rotationStep;
                this.changedMapBiome = selectableExtraData.changedMapBiome;
                this.changeMapBiomeOnPreview = selectableExtraData.changeMapBiomeOnPreview;
                this.buildSfx = selectableExtraData.buildSfx;
                this.buildSfxVolumeScale = selectableExtraData.buildSfxVolumeScale;
            }
        }

        #endregion
    }
}
