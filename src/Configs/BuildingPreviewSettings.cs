/*
 * Holds the tuning values for the building placement preview as a ScriptableObject asset. It
 * covers whether and how the preview is shown, how fast it follows its target, and the colour sets
 * for preview, range, overlay and UI point states. It also holds the parameters of the influence
 * particle effect. Every value lives in a private serialized field that is edited in the inspector
 * and exposed through a getter with no setter, so code elsewhere reads these values but cannot
 * assign them. Colours and numbers come back as copies, while the particle prefab and the
 * animation curves come back as shared references that a caller could still change. Only
 * InfluenceDelay computes anything: it draws a new random value on each read.
 */
using System;
using UnityEngine;
using UnityEngine.Serialization;

namespace TerraScape.Configs
{
    /// <summary>
    /// The attribute adds a Create menu entry under TerraScape/Gameplay that makes a new asset
    /// named BuildingPreviewSettings; order 2 sets its place within that submenu.
    /// </summary>
    [CreateAssetMenu(fileName = "BuildingPreviewSettings", menuName = "TerraScape/Gameplay/BuildingPreviewSettings", order = 2)]
    public class BuildingPreviewSettings : ScriptableObject
    {
        /// <summary>
        /// default leaves the enum at its zero value until the asset assigns one.
        /// </summary>
        [SerializeField] private MergedBuildingPointsPosition _mergedBuildingPointsPosition = default;
        [SerializeField] private bool _hidePreviewIfNotBuildable = false;

        public MergedBuildingPointsPosition mergedBuildingPointsPosition => _mergedBuildingPointsPosition;
        public bool hidePreviewIfNotBuildable => _hidePreviewIfNotBuildable;


        [SerializeField] private bool _colorizePreview = true;
        public bool colorizePreview => _colorizePreview;
        /// <summary>
        /// Space(10) only adds a 10-pixel gap above the next field in the inspector; it has no
        /// effect at runtime, and the same holds for every Space and Header attribute below.
        /// </summary>
        [Space(10)]
        [SerializeField] private float _previewPositioningLerpFactor = 15f;
        public float previewPositioningLerpFactor => _previewPositioningLerpFactor;

        /// <summary>
        /// Colour defaults are RGBA with components from 0 to 1, and the last component is alpha.
        /// For example, 0.3 here makes the buildable preview colour 30% opaque, and 0.4 makes the
        /// positive biome tint 40% opaque.
        /// </summary>
        [Header("Colors")]
        [SerializeField] private Color _colorPreviewBuildable = new Color(1f, 1f, 1f, 0.3f);
        [SerializeField] private Color _colorPreviewBuildableBiomePositive = new Color(0f, 1f, 0f, 0.4f);
        [SerializeField] private Color _colorPreviewBuildableBiomeNegative = new Color(1f, 0f, 0f, 0.2f);
        [SerializeField] private Color _colorPreviewNotBuildable = new Color(1f, 0f, 0f, 0.4f);
        public Color colorPreviewBuildable => _colorPreviewBuildable;
        public Color colorPreviewBuildableBiomePositive => _colorPreviewBuildableBiomePositive;
        public Color colorPreviewBuildableBiomeNegative => _colorPreviewBuildableBiomeNegative;
        public Color colorPreviewNotBuildable => _colorPreviewNotBuildable;

        [Space(10)]
        [SerializeField] private Color _colorRange = new Color(1f, 1f, 1f, 0.3f);

        [Space(10)]
        [SerializeField] private Color _colorRangeBuildingNeutral = new Color(1f, 1f, 0f, 0.7f);
        [SerializeField] private Color _colorRangeBuildingPositive = new Color(0f, 1f, 0f, 0.7f);
        /// <summary>
        /// This field shares the default (0, 1, 0, 0.7) with _colorRangeBuildingPositive, so the
        /// highlighted state only looks different once the asset gives it another colour.
        /// </summary>
        [SerializeField] private Color _colorRangeBuildingPositiveHighlighted = new Color(0f, 1f, 0f, 0.7f);
        [SerializeField] private Color _colorRangeBuildingNegative = new Color(1f, 0f, 0f, 0.7f);
        public Color colorRange => _colorRange;
        public Color colorRangeBuildingNeutral => _colorRangeBuildingNeutral;
        public Color colorRangeBuildingPositive => _colorRangeBuildingPositive;
        public Color colorRangeBuildingPositiveHighlighted => _colorRangeBuildingPositiveHighlighted;
        public Color colorRangeBuildingNegative => _colorRangeBuildingNegative;

        [Space(10)]
        [SerializeField] private Color _colorRangeMergedBuildingNeutral = new Color(1f, 1f, 0f, 0.7f);
        [SerializeField] private Color _colorRangeMergedBuildingPositive = new Color(0f, 1f, 0f, 0.7f);
        [SerializeField] private Color _colorRangeMergedBuildingNegative = new Color(1f, 0f, 0f, 0.7f);
        public Color colorRangeMergedBuildingNeutral => _colorRangeMergedBuildingNeutral;
        public Color colorRangeMergedBuildingPositive => _colorRangeMergedBuildingPositive;
        public Color colorRangeMergedBuildingNegative => _colorRangeMergedBuildingNegative;

        [Space(10)]
        [SerializeField] private Color _colorRangeMapNeutral = new Color(1f, 1f, 0f, 0.7f);
        [SerializeField] private Color _colorRangeMapPositive = new Color(0f, 1f, 0f, 0.7f);
        /// <summary>
        /// Like the building range pair above, the map positive colour and its highlight start with
        /// identical defaults.
        /// </summary>
        [SerializeField] private Color _colorRangeMapPositiveHighlight = new Color(0f, 1f, 0f, 0.7f);
        [SerializeField] private Color _colorRangeMapNegative = new Color(1f, 0f, 0f, 0.7f);
        public Color colorRangeMapNeutral => _colorRangeMapNeutral;
        public Color colorRangeMapPositive => _colorRangeMapPositive;
        public Color colorRangeMapPositiveHighlight => _colorRangeMapPositiveHighlight;
        public Color colorRangeMapNegative => _colorRangeMapNegative;

        [Space(10)]
        [SerializeField] private Color _colorOverlayBuildingPositive = new Color(0f, 1f, 0f, 0.7f);
        /// <summary>
        /// The building positive overlay and its highlight also share one default green, so they
        /// differ only after the asset overrides them.
        /// </summary>
        [SerializeField] private Color _colorOverlayBuildingPositiveHighlight = new Color(0f, 1f, 0f, 0.7f);
        [SerializeField] private Color _colorOverlayMergedBuilding = new Color(0f, 1f, 0f, 0.7f);
        /// <summary>
        /// The biome, feature and blocker positive overlays and their highlights default to the
        /// same red (1, 0, 0, 0.7) as _colorOverlayNegative, so they can only be told apart once
        /// the asset sets them.
        /// </summary>
        [SerializeField] private Color _colorOverlayBiomePositive = new Color(1f, 0f, 0f, 0.7f);
        [SerializeField] private Color _colorOverlayBiomePositiveHighlight = new Color(1f, 0f, 0f, 0.7f);
        [SerializeField] private Color _colorOverlayFeaturePositive = new Color(1f, 0f, 0f, 0.7f);
        [SerializeField] private Color _colorOverlayFeaturePositiveHighlight = new Color(1f, 0f, 0f, 0.7f);
        [SerializeField] private Color _colorOverlayBlockerPositive = new Color(1f, 0f, 0f, 0.7f);
        [SerializeField] private Color _colorOverlayBlockerPositiveHighlight = new Color(1f, 0f, 0f, 0.7f);
        [SerializeField] private Color _colorOverlayNegative = new Color(1f, 0f, 0f, 0.7f);
        public Color colorOverlayBuildingPositive => _colorOverlayBuildingPositive;
        public Color colorOverlayBuildingPositiveHighlight => _colorOverlayBuildingPositiveHighlight;
        public Color colorOverlayMergedBuilding => _colorOverlayMergedBuilding;
        public Color colorOverlayBiomePositive => _colorOverlayBiomePositive;
        public Color colorOverlayBiomePositiveHighlight => _colorOverlayBiomePositiveHighlight;
        public Color colorOverlayFeaturePositive => _colorOverlayFeaturePositive;
        public Color colorOverlayFeaturePositiveHighlight => _colorOverlayFeaturePositiveHighlight;
        public Color colorOverlayBlockerPositive => _colorOverlayBlockerPositive;
        public Color colorOverlayBlockerPositiveHighlight => _colorOverlayBlockerPositiveHighlight;
        public Color colorOverlayNegative => _colorOverlayNegative;

        [Space(10)]
        [SerializeField] private Color _uiPositivePreviewPointsColor = Color.green;
        [SerializeField] private Color _uiNegativePreviewPointsColor = Color.red;
        [SerializeField] private Color _uiDefaultTotalPointsColor = Color.green;
        [SerializeField] private Color _uiNegativeTotalPointsColor = Color.red;
        public Color uiPositivePreviewPointsColor => _uiPositivePreviewPointsColor;
        public Color uiNegativePreviewPointsColor => _uiNegativePreviewPointsColor;
        public Color uiDefaultTotalPointsColor => _uiDefaultTotalPointsColor;
        public Color uiNegativeTotalPointsColor => _uiNegativeTotalPointsColor;

        [Space(10)]
        [FormerlySerializedAs("_colorPreviewDemolition")]
        [SerializeField] private Color _colorPreviewExtra = new Color(1f, 0f, 0f, 0.7f);
        public Color colorPreviewExtra => _colorPreviewExtra;

        [Space(10)]
        [SerializeField] private Color _colorPreviewMarker = new Color(1f, 0f, 0f, 0.7f);
        public Color colorPreviewMarker => _colorPreviewMarker;


        [Header("Influence Effect")]
        [SerializeField] private GameObject influenceParticle = default;
        [SerializeField] private float influenceDuration = 2f;
        [SerializeField] private float influenceAddedHeight = 10f;
        [SerializeField, Tooltip("Defines the Y hight in the center of spherical interpolation.")]
        private float influenceCurveHeight = 5f;
        [SerializeField, Tooltip("Multiplier of the Size of the Particle depending on its total Points.")]
        private AnimationCurve influenceTotalPointsSizeMultiplier = default;
        [SerializeField, FormerlySerializedAs("influenceSpeedCurve"), Tooltip("Adds a directional position offset to the start to target position lerp.")]
        private AnimationCurve influenceDirLerpCurve = default;
        /// <summary>
        /// x is the lower bound and y the upper bound that InfluenceDelay passes to Random.Range.
        /// </summary>
        [SerializeField] private Vector2 influenceDelayRange = new Vector2(0f, 0.25f);

        /// <summary>
        /// Both colours default to fully opaque Unity constants.
        /// </summary>
        [SerializeField] private Color influencePositiveColor = Color.yellow;
        [SerializeField] private Color influenceNegativeColor = Color.red;
        public GameObject InfluenceParticle => influenceParticle;
        public float InfluenceDuration => influenceDuration;
        public float InfluenceAddedHeight => influenceAddedHeight;
        public float InfluenceCurveHeight => influenceCurveHeight;
        public AnimationCurve InflucenceTotalPointsSizeMultiplier => influenceTotalPointsSizeMultiplier;
        public AnimationCurve InfluenceDirLerpCurve => influenceDirLerpCurve;
        /// <summary>
        /// Each read calls UnityEngine.Random.Range again, so two reads give different delays. With
        /// the default (0, 0.25), the result lies between 0 and 0.25, and the float overload
        /// includes both ends. Store the value in a local if the same delay is needed twice.
        /// </summary>
        public float InfluenceDelay => UnityEngine.Random.Range(influenceDelayRange.x, influenceDelayRange.y);

        public Color InfluencePositiveColor                                                                       => influencePositiveColor;
        public Color InfluenceNegativeColor                                                                       => influenceNegativeColor;
    }
}
