/*
 * Configures the map's biomes: for each biome its name, type, images, textures, shader inputs,
 * ambient audio and preview color, plus settings for texture arrays. MapBiomes looks biomes up by
 * type and encodes a biome as a vertex color. The biomes other than NONE, in list order, split the
 * red channel into equal slots; a biome's red value is the middle of its slot, and its alpha comes
 * from its shader infos. GetBiomeByVertexColorR reverses that encoding, so both sides depend on
 * the same list contents and order. Editor validation renames each biome from its type.
 */
using System;
using System.Collections.Generic;
using TerraScape.Audio;
using TerraScape.Utilities;
using UnityEngine;
using UnityEngine.Serialization;

namespace TerraScape.Configs
{
    [Serializable]
    public class MapBiome
    {
        [SerializeField]
        private string name = "";
        public string Name => name;

        [SerializeField]
        private HexCellBiome biomeType;
        public HexCellBiome BiomeType => biomeType;
    
        [SerializeField]
        private Sprite image;
        public Sprite Image => image;

        [SerializeField]
        private Sprite bakedImage;
        public Sprite BakedImage => bakedImage;
    
        [SerializeField]
        private BiomeTextures biomeTextures;

        public BiomeTextures BiomeTextures => biomeTextures;
        
        [FormerlySerializedAs("biomeTextures")] 
        public BiomeShaderInfos biomeShaderInfos;

        public BiomeShaderInfos BiomeShaderInfos => biomeShaderInfos;

        [Header("Ambient Audio")]
        [SerializeField]
        private AudioClip ambientClip = null;
        public AudioClip AmbientClip => ambientClip;
        
        [SerializeField]
        private float ambientVolume = 1f;
        public float AmbientVolume => ambientVolume;
        
        [SerializeField]
        private float ambientWeightMultiplier = 1f;
        
        public float AmbientWeightMultiplier => ambientWeightMultiplier;

        [FormerlySerializedAs("color")]
        [SerializeField]
        private Color previewColor;
        public Color PreviewColor => previewColor;

        /// <summary>
        /// The empty string marks the cache as unfilled, so a Helper result that is itself empty is
        /// recomputed on every read.
        /// </summary>
        private string _tooltipLoca = string.Empty;
        public string TooltipLocaCached
        {
            get
            {
                if(_tooltipLoca == string.Empty)
                    _tooltipLoca = Helper.ToTooltipLocaId(BiomeType);
                return _tooltipLoca;
            }
        }
        
        /// <summary>
        /// Sets the name to the upper-cased type in brackets, so the hole type gives "[HOLE]";
        /// called from MapBiomes.OnValidate.
        /// </summary>
        public void OnValidate()
        {
            string biomeName = String.Format("[{0}]", BiomeType.ToString().ToUpper());
            name = biomeName.Replace("(UnityEngine.GameObject)", "");
        }
    }
    
    [Serializable]
    public class BiomeTextures
    {
        public Texture2D baseMap;
        [FormerlySerializedAs("MaskMap")] 
        public Texture2D maskMap;
        public Texture2D normalMap;
    }

    [CreateAssetMenu(fileName = "MapBiomes", menuName = "TerraScape/Map/MapBiomes", order = 1)]
    public class MapBiomes : ScriptableObject
    {
        [SerializeField]
        private List<MapBiome> mapBiomes;

        [SerializeField]
        public TextureFormat texture2DArrayBaseFormat;
        [SerializeField]
        public TextureFormat texture2DArrayMaskFormat;
        [SerializeField]
        public TextureFormat texture2DArrayNormFormat;
        [SerializeField]
        public int texture2DArraySize = 1024;
        [SerializeField]
        public string texture2DArrayPath = "Assets/Graphics/GlobalMaterials/TextureArrays/";

        /// <summary>
        /// Unity runs this when the asset changes in the editor; it refreshes every biome's name
        /// from its type.
        /// </summary>
        private void OnValidate()
        {
            foreach (var biome in mapBiomes)
            {
                biome.OnValidate();
            }
        }

        /// <summary>
        /// Returns the first biome with the given type, or null; entries of type NONE are searched
        /// here, unlike in the vertex color methods.
        /// </summary>
        public MapBiome GetBiomeByType(HexCellBiome biome)
        {
            for (int i = 0; i < mapBiomes.Count; i++)
            {
                if (mapBiomes[i].BiomeType == biome)
                    return mapBiomes[i];
            }
            return null;
        }

        public List<MapBiome> GetAllBiomes() => mapBiomes;
        
        [SerializeField] private static Color[] mapBiomeVertexColors = new[]
        {
            new Color(1f, 1f, 1f, 1f), // None
            new Color(0.05f, 0, 0, 0), // Ferrum
            new Color(0.15f, 0, 0, 0), // Sand
            new Color(0.25f, 0, 0, 0), // Dirt
            new Color(0.35f, 0, 0, 0), // Thaumium
            new Color(1f, 0, 0, 0), // Nature
            new Color(0f, 0, 0, 1f), // Aqueous
        };

        /// <summary>
        /// Slot index i among the valid biomes gives red = (i + 0.5) / count; with four valid
        /// biomes, index 2 gives (0.5 + 0.75) / 2 = 0.625. Without a current biome, the slot and
        /// alpha are those of biome. With a current biome, both come from currentBiome instead,
        /// except that for hole the slot switches to biome while alpha stays hole's. A type not in
        /// the list leaves index 0, the first valid biome. At least one valid biome is required,
        /// because index 0 is read unconditionally.
        /// </summary>
        public Color GetBiomeVertexColor(HexCellBiome biome, HexCellBiome currentBiome = HexCellBiome.NONE)
        {
            var validBiomes = GetValidMapBiomes();
            var biomesCount = validBiomes.Count;
            var colorSteps = 1f / biomesCount;
            
            var colorStepIndexStart = 0;
            var alpha = 1f;
            if (currentBiome != HexCellBiome.NONE)
            {
                for (int i = 0; i < biomesCount; i++)
                {
                    if (validBiomes[i].BiomeType == currentBiome)
                    {
                        colorStepIndexStart = i;
                        break;
                    }
                }
                
                alpha = validBiomes[colorStepIndexStart].BiomeShaderInfos.vertextColorAlpha;
                
                //Edge case: Make black Hole Transition instant
                if (currentBiome == HexCellBiome.hole)
                {
                    for (int i = 0; i < biomesCount; i++)
                    {
                        if (validBiomes[i].BiomeType == biome)
                        {
                            colorStepIndexStart = i;
                            break;
                        }
                    }
                }
            }
            else
            {
                for (int i = 0; i < biomesCount; i++)
                {
                    if (validBiomes[i].BiomeType == biome)
                    {
                        colorStepIndexStart = i;
                        break;
                    }
                }
                
                alpha = validBiomes[colorStepIndexStart].BiomeShaderInfos.vertextColorAlpha;
            }
            
            var startCol = (colorStepIndexStart * colorSteps + (colorStepIndexStart + 1f) * colorSteps) / 2;

            return new Color(startCol, 0, 0, alpha);
        }

        /// <summary>
        /// Rebuilds the same slot centers and returns the biome whose center Mathf.Approximately
        /// equals red, so 0.625 with four valid biomes gives index 2. A red value lying between
        /// centers returns NONE, and adding or reordering biomes changes the mapping.
        /// </summary>
        public HexCellBiome GetBiomeByVertexColorR(float red)
        {
            var validBiomes = GetValidMapBiomes();
            var biomesCount = validBiomes.Count;
            var colorSteps = 1f / biomesCount;

            for (int i = 0; i < biomesCount; i++)
            {
                if (Mathf.Approximately((i * colorSteps + (i + 1f) * colorSteps) / 2, red))
                    return validBiomes[i].BiomeType;
            }
            
            return HexCellBiome.NONE;
        }
        
        
        
        /// <summary>
        /// Returns the shader infos of the biome, or null when the type has no entry.
        /// </summary>
        public BiomeShaderInfos GetBiomeTexturesByType(HexCellBiome biome)
        {
            var mapBiome = GetBiomeByType(biome);
            if (mapBiome != null)
                return mapBiome.BiomeShaderInfos;
            return null;
        }

        /// <summary>
        /// Unknown types give white with zero alpha instead of null.
        /// </summary>
        public Color GetPreviewColorByType(HexCellBiome biome)
        {
            var mapBiome = GetBiomeByType(biome);
            if (mapBiome != null)
                return mapBiome.PreviewColor;
            return new Color(1,1,1,0);
        }
        
        
        /// <summary>
        /// Builds a new list on each call with every biome except those of type NONE, keeping the
        /// serialized order, which fixes the vertex color slots.
        /// </summary>
        public List<MapBiome> GetValidMapBiomes()
        {
            List<MapBiome> validBiomes = new List<MapBiome>();
            foreach(MapBiome biome in GetAllBiomes())
            {
                if (biome.BiomeType == HexCellBiome.NONE)
                    continue;
                validBiomes.Add(biome);
            }
            
            return validBiomes;
        }
    }
    
    [Serializable]
    public class BiomeShaderInfos
    {
        public Texture2D baseMap;
        [FormerlySerializedAs("MaskMap")] 
        public Texture2D maskMap;
        public Texture2D normalMap;
        /// <summary>
        /// This is the alpha that GetBiomeVertexColor writes; the Range attribute limits it to 0 to
        /// 1 in the inspector only.
        /// </summary>
        [FormerlySerializedAs("alpha")] 
        [Range(0f, 1f)] 
        public float vertextColorAlpha = 1f;
        
        [FormerlySerializedAs("alpha")] 
        [Range(0f, 1f)] 
        public float transitionAlpha = 1f;
    }
}
