/*
 * Holds the per-cell state of a hex map in a form Unity can serialize. This covers indices and
 * coordinates, height and water level, rivers, the biome, building, feature and marker layers,
 * neighbour coordinates and a water-cluster list. There are three constructors: an empty one, a
 * copy constructor that also normalises underwater and ghost cells, and a full-argument one. The
 * two non-empty constructors set isHalfOrThirdCell to false and derive vertexColor from
 * Configurations._configs.mapBiomes, so that configuration has to be loaded before either is
 * called. Neighbours are kept as coordinates rather than object references and are filled in
 * through SetNeighbor.
 */
using System.Collections.Generic;
using UnityEngine;

namespace TerraScape.Configs
{
    [System.Serializable]
    public class HexCellData
    {
        /// <summary>
        /// Both indices start at -1 until the map assigns them.
        /// </summary>
        public int cellNumber = -1;
        public int chunkNumber = -1;

        public int uOffset;

        public HexCoordinates coordinates;

        /// <summary>
        /// Because the elevation starts at int.MinValue and waterLevel at 1, a cell built with the
        /// empty constructor reports IsUnderwater until its elevation is set.
        /// </summary>
        public int elevation = int.MinValue;

        public int waterLevel = 1;

        public bool isGhostCell = false;

        public bool isHalfOrThirdCell = false;

        public bool hasIncomingRiver, hasOutgoingRiver;
        public HexDirection incomingRiver, outgoingRiver;

        /// <summary>
        /// There is one slot per direction, indexed by (int)HexDirection in SetNeighbor; a null
        /// entry means no coordinates are stored for that side.
        /// </summary>
        private HexCoordinates?[] _neighbors = new HexCoordinates?[HexMetrics.maxNeighbors];
        public HexCoordinates?[] neighbors { get => _neighbors; set => _neighbors = value; }

        public Color vertexColor;
        public HexCellBiome biome;
        public HexCellBiome currentBiome;
        public HexCellBiome previewBiome;
        public BuildingType buildingType;
        public MergedBuildingType mergedBuildingType;
        public ExtraCardType extraType;

        public HexCellTransition[] transitionTypes = new HexCellTransition[HexMetrics.maxNeighbors];

        public HexCellFeature featureType;
        public HexCellFeature currentFeatureType;

        public HexCellFeature blockerType;

        public bool hasMountainRidge;

        /// <summary>
        /// Unity serialization does not store nullable fields, so the ridge is kept as this plain
        /// direction plus hasMountainRidge, and mountainRidgeDirection rebuilds the nullable value
        /// from those two.
        /// </summary>
        [SerializeField] private HexDirection mrDirection = default;

        public HexDirection? mountainRidgeDirection
        {
            get
            {
                return hasMountainRidge ? (HexDirection?)mrDirection : null;
            }
            set
            {
                hasMountainRidge = value != null;
                // Assigning null clears the flag and stores NE in the field; the getter ignores
                // the field while the flag is false.
                mrDirection = value ?? HexDirection.NE;
            }
        }

        public MapMarkerType mapMarkerType;

        /// <summary>
        /// The comparison is strict, so a cell whose elevation equals its waterLevel, for example
        /// both 1, counts as dry.
        /// </summary>
        public bool IsUnderwater => waterLevel > elevation;

        #region Water Analysis
        private List<HexCoordinates> _waterCluster = new List<HexCoordinates>();
        public List<HexCoordinates> waterCluster { get => _waterCluster; set => _waterCluster = value; }
        #endregion

        public HexCellData()
        { }

        /// <summary>
        /// This method resets every value to its default, ignoring the preview mechanic.
        /// </summary>
        /// <param name="data">The clone <see cref="HexCellData"/>.</param>
        public HexCellData(HexCellData data)
        {
            // neighbors and waterCluster are not copied, so the new cell starts with all-null
            // neighbour slots and a fresh empty list.
            cellNumber = data.cellNumber;
            chunkNumber = data.chunkNumber;
            uOffset = data.uOffset;
            coordinates = data.coordinates;
            elevation = data.elevation;
            waterLevel = data.waterLevel;
            isGhostCell = data.isGhostCell;
            // The source's flag is not copied, so the copy always starts with isHalfOrThirdCell
            // set to false.
            isHalfOrThirdCell = false;
            hasIncomingRiver = data.hasIncomingRiver;
            hasOutgoingRiver = data.hasOutgoingRiver;
            incomingRiver = data.incomingRiver;
            outgoingRiver = data.outgoingRiver;
            previewBiome = data.previewBiome;
            buildingType = data.buildingType;
            mergedBuildingType = data.mergedBuildingType;
            extraType = data.extraType;
            featureType = data.featureType;
            currentFeatureType = data.currentFeatureType;
            mountainRidgeDirection = data.mountainRidgeDirection;
            // Only the array reference is copied, so the clone and the source share one
            // transitionTypes array, and changing an entry through one shows in the other.
            transitionTypes = data.transitionTypes;
            mapMarkerType = data.mapMarkerType;

            biome = data.biome;
            currentBiome = data.currentBiome;
            blockerType = data.blockerType;

            // An underwater cell whose biome is neither sea nor lake gets sea in both biome
            // fields, and any blocker is cleared. For example, elevation 0 with waterLevel 1 turns
            // any other biome into sea.
            if (waterLevel > elevation)
            {
                if (biome != HexCellBiome.sea && biome != HexCellBiome.lake)
                {
                    biome = HexCellBiome.sea;
                    currentBiome = HexCellBiome.sea;
                }
                blockerType = HexCellFeature.NONE;
            }

            // Because isHalfOrThirdCell was just set to false, every ghost copy ends with
            // currentBiome set to hole, which replaces the sea value set above.
            currentBiome = isGhostCell && isHalfOrThirdCell == false ? HexCellBiome.hole : currentBiome;

            // The colour depends on both biome and currentBiome, so it has to be computed after
            // both have their final values.
            if (currentBiome != HexCellBiome.NONE)
                this.vertexColor = Configurations._configs.mapBiomes.GetBiomeVertexColor(biome, currentBiome);
            else
                this.vertexColor = Configurations._configs.mapBiomes.GetBiomeVertexColor(biome, HexCellBiome.NONE);
        }

        public HexCellData(int cellNumber, int chunkNumber, int uOffset, HexCoordinates coordinates, int elevation, int waterLevel,
            bool isGhostCell, bool isHalfOrThirdCell, bool hasIncomingRiver, bool hasOutgoingRiver, HexDirection incomingRiver, HexDirection outgoingRiver,
            Color vertexColor, HexCellBiome biome, HexCellBiome currentBiome, HexCellBiome previewBiome, BuildingType buildingType, MergedBuildingType mergedBuildingType, ExtraCardType extraType,
            HexCellFeature featureType, HexCellFeature currentFeatureType, HexCellFeature blockerType, HexDirection? mountainRidgeDirection, HexCellTransition[] transitionTypes, MapMarkerType mapMarkerType)
        {
            this.cellNumber = cellNumber;
            this.chunkNumber = chunkNumber;
            this.uOffset = uOffset;
            this.coordinates = coordinates;
            this.elevation = elevation;
            this.waterLevel = waterLevel;
            this.isGhostCell = isGhostCell;
            // The isHalfOrThirdCell and vertexColor arguments are not stored: the flag is set to
            // false here, and the colour is recomputed from the biomes at the end.
            this.isHalfOrThirdCell = false;
            this.hasIncomingRiver = hasIncomingRiver;
            this.hasOutgoingRiver = hasOutgoingRiver;
            this.incomingRiver = incomingRiver;
            this.outgoingRiver = outgoingRiver;
            this.biome = biome;
            this.previewBiome = previewBiome;
            this.buildingType = buildingType;
            this.mergedBuildingType = mergedBuildingType;
            this.extraType = extraType;
            this.featureType = featureType;
            this.currentFeatureType = currentFeatureType;
            this.blockerType = blockerType;
            this.mountainRidgeDirection = mountainRidgeDirection;
            this.transitionTypes = transitionTypes;
            this.mapMarkerType = mapMarkerType;
            // As in the copy constructor, any ghost cell gets currentBiome set to hole; no
            // underwater normalisation happens here, so the biome arguments are kept as given.
            this.currentBiome = this.isGhostCell && this.isHalfOrThirdCell == false ? HexCellBiome.hole : currentBiome;

            if (this.currentBiome != HexCellBiome.NONE)
                this.vertexColor = Configurations._configs.mapBiomes.GetBiomeVertexColor(this.biome, this.currentBiome);
            else
                this.vertexColor = Configurations._configs.mapBiomes.GetBiomeVertexColor(this.biome, HexCellBiome.NONE);
        }

        /// <summary>
        /// The direction must cast to an index below HexMetrics.maxNeighbors, or the array access
        /// throws.
        /// </summary>
        public void SetNeighbor(HexDirection direction, HexCoordinates? coordinates)
        {
            neighbors[(int)direction] = coordinates;
        }
    }
}
