using TerraScape.Utilities;
using UnityEngine;

namespace TerraScape.Configs
{
    /// <summary>
    /// Grid constants and geometry helpers. Corner lookups index a seven-entry corner table by the
    /// direction's integer value. The noise helpers read from noiseSource, so it must be set first.
    /// </summary>
    public static class HexMetrics {
        /// <summary>
        /// Maximum amount of neighbors a hex cell has
        /// </summary>
        public const int maxNeighbors = 6;
        
        /// <summary>
        /// Distance from hex center to corner in world space
        /// </summary>
        public const float outerRadius = 10f;

        /// <summary>
        /// Distance from hex center to corner in both X and Z coordinates
        /// </summary>
        public const float innerRadius = outerRadius * outerToInner;

        /// <summary>
        /// Factor to transform from corner to X or Z coordinate
        /// </summary>
        public const float outerToInner = 0.866025404f;

        /// <summary>
        /// Factor to transform from X or Z coordinate to a corner
        /// </summary>
        public const float innerToOuter = 1f / outerToInner;


        // FOR CALCULATING OUTER RADIUS POSITIONS
        // sqrt(outerRadius^2 - (0.5*outerRadius)^2)
        // sqrt(10^2 - (0.5*10)^2
        // sqrt((100 - 25))
        // sqrt(75)
        // = 8.66025404


        /// <summary>
        /// Corner vertices of a hex cell in the XZ plane
        /// </summary>
        private static Vector3[] corners = {
            new Vector3(0f, 0f, outerRadius), // Top
            new Vector3(  8.66025404f, 0f, 5f), // TopRight
            new Vector3(  8.66025404f, 0f, -5f), // BottomRight
            new Vector3(0f, 0f, -outerRadius), // Bottom
            new Vector3(-8.66025404f, 0f, -5f), // BottomLeft
            new Vector3(-8.66025404f, 0f, 5f), // TopLeft
            new Vector3(0f, 0f, outerRadius) // Top
        };

        /// <summary>
        /// Determines how big a solid hex cell is, should always be smaller than 1
        /// </summary>
        public const float solidFactor = 0.65f;
        
        
        /// <summary>
        /// Determines how smooth the transition in between two cells is
        /// </summary>
        public const float blendFactor = 1f - solidFactor;
        
        
        /// <summary>
        /// Distance per elevation step
        /// </summary>
        public const float elevationStep = 2f;

        /// <summary>
        /// How many terraces do the slopes have
        /// Must be equal or smaller than <see cref="terraceSteps"/>
        /// 
        /// | | ^
        /// | |_|
        /// | | ^
        /// | |_|
        /// | | ^
        /// </summary>
        public const int terracesPerSlope = 2;
        
        /// <summary>
        /// How many terraces the slope is going to have total
        /// </summary>
        public const int terraceSteps = 5;
        
        /// <summary>
        /// How wide is one terrace step?
        /// </summary>
        public const float horizontalTerraceStepSize = 1f / terraceSteps;
        
        /// <summary>
        /// How high is one terrace step?
        /// </summary>
        public const float verticalTerraceStepSize = 1f / (terracesPerSlope + 1f);

        /// <summary>
        /// Set through SetNoiseSource or SetNoiseSourceAndCalculatePerturbArray. Every sampling
        /// helper dereferences it, and GetPixelBilinear needs a readable texture.
        /// </summary>
        public static Texture2D noiseSource;

        /// <summary>
        /// Scale of the noise source, lower the number = bigger the noise scale
        /// </summary>
        public const float noiseScale = 0.003f;

        /// <summary>
        /// How much do we want the noise to distort the centers of cells
        /// </summary>
        public const float cellPerturbStrength = 2f;

        /// <summary>
        /// How much do we want the noise to distort the elevation of cells
        /// </summary>
        public const float elevationPerturbStrength = 0f;
        
        /// <summary>
        /// Size of one hex chunk
        /// </summary>
        public const int chunkSizeX = 4, chunkSizeZ = 4;
        
        /// <summary>
        /// How much lower do we want the elevation of a stream to go
        /// </summary>
        public const float streamBedElevationOffset = -1f;
        
        /// <summary>
        /// How much lower do we want the elevation of a river to go
        /// </summary>
        public const float riverElevationOffset = -0.2f;
        
        /// <summary>
        /// How much lower do we want the elevation of water cells to be
        /// </summary>
        public const float waterElevationOffset = -0.1f;

        /// <summary>
        /// How lower do we want the elevation of a shore between two cells to be
        /// </summary>
        public const float shoreElevationOffset = -0.12f;

        /// <summary>
        /// Scale of the water corners
        /// </summary>
        public const float waterFactor = 1f;

        /// <summary>
        /// Scale of the shore corners
        /// </summary>
        public const float shoreFactor = 1f;

        public const float shoreScale = 1f;

        /// <summary>
        /// Scale of the water bridge between two corners
        /// </summary>
        public const float waterBlendFactor = 0f;

        public const float cellHighlightMaxZPosition = -1.9f;
        
        /// <summary>
        /// Row-major cache with index z * width + x, filled only by
        /// SetNoiseSourceAndCalculatePerturbArray. PerturbFromArray fails while it is still unset.
        /// </summary>
        private static Vector4[] noiseSamples;
        
        /// <summary>
        /// Set the noise source
        /// </summary>
        /// <param name="noiseSource">Reference to the noise source texture</param>
        public static void SetNoiseSource(Texture2D noiseSource) => HexMetrics.noiseSource = noiseSource;
        
        // We dont need to define any direction, it uses a texture anyways

        /// <summary>
        /// Gets sample point to perturb from noise source
        /// </summary>
        /// <param name="position">Use position from desired vertes</param>
        /// <returns>Noise sampo</returns>
        public static Vector4 SampleNoise(Vector3 position) =>
            noiseSource.GetPixelBilinear(position.x * HexMetrics.noiseScale, position.z * HexMetrics.noiseScale);

        /// <summary>
        /// Jitter from the noise source
        /// </summary>
        /// <param name="position">Use position as origin point</param>
        /// <returns>Perturbed position</returns>
        public static Vector3 PerturbFromNoise(Vector3 position)
        {
            // Samples at the unperturbed position, so two vertices at the same spot always move
            // the same way and shared edges stay closed.
            var sample = HexMetrics.SampleNoise(position);
            // Maps the 0..1 channel to -1..1, then scales it by cellPerturbStrength. A sample of
            // 0.75 moves x by (1.5 - 1) * 2 = +1. Height is left as is.
            position.x += (sample.x * 2f - 1f) * cellPerturbStrength;
            position.z += (sample.z * 2f - 1f) * cellPerturbStrength;

            return position;
        }

        /// <summary>
        /// Calculates the noise and caches it into an array from where you can jitter from
        /// </summary>
        /// <param name="noiseSource">Noise texture reference</param>
        public static void SetNoiseSourceAndCalculatePerturbArray(Texture2D noiseSource)
        {
            HexMetrics.noiseSource = noiseSource;

            // Texel (x, z) is sampled at the same UV that SampleNoise uses for world position (x,
            // z). For 0 <= x < width, the cache therefore equals SampleNoise at integer positions.
            noiseSamples = new Vector4[noiseSource.width * noiseSource.height]; 
            
            for (int z = 0; z < noiseSource.height; z++)
            {
                for (int x = 0; x < noiseSource.width; x++)
                {
                    var sample = noiseSource.GetPixelBilinear(x * HexMetrics.noiseScale, z * HexMetrics.noiseScale);
                    noiseSamples[(z * noiseSource.width) + x] = sample;
                }
            }
        }
        
        /// <summary>
        /// Jitter from the cached noise array
        /// </summary>
        /// <param name="position">Use position as origin point</param>
        /// <returns>Perturbed position</returns>
        public static Vector3 PerturbFromArray(Vector3 position)
        {
            // The double modulo keeps the index non-negative for negative positions. With width
            // 256, -3 % 256 is -3, adding 256 gives 253, and % 256 keeps 253. Positions past the
            // texture size repeat the cache.
            var x = (Mathf.FloorToInt(position.x) % noiseSource.width + noiseSource.width) % noiseSource.width;
            var z = (Mathf.FloorToInt(position.z) % noiseSource.height + noiseSource.height) % noiseSource.height;
            // Only integer world positions are looked up, so all points within one unit square get
            // the same offset, unlike the bilinear PerturbFromNoise.
            var sample = noiseSamples[(z * noiseSource.width) + x];
            
            position.x += (sample.x * 2f - 1f) * cellPerturbStrength;
            position.z += (sample.z * 2f - 1f) * cellPerturbStrength;

            return position;
        }
        
        /// <summary>
        /// Perturb a position
        /// </summary>
        /// <param name="position">Position we want to perturb</param>
        /// <returns>Perturbed position</returns>
        public static Vector3 Perturb(Vector3 position) => HexMetrics.PerturbFromNoise(position);

        /// <summary>
        /// Get first shore corner of direction
        /// </summary>
        /// <param name="direction">Direction you want to get the corner of</param>
        /// <returns>Position of first corner</returns>
        public static Vector3 GetFirstShoreCorner(HexDirection direction)
        {
            // Vector3.Lerp clamps t to 0..1, so shoreFactor can only pull the corner toward the
            // center and never past the full corner. With 1 the corner is returned unchanged.
            var corner = Vector3.Lerp(Vector3.zero, corners[(int)direction], shoreFactor);
            // Sits 0.12 below the cell, a little under waterElevationOffset (-0.1).
            corner.y += HexMetrics.shoreElevationOffset;
            return corner;
        } 
        
        /// <summary>
        /// Get second shore corner of direction
        /// </summary>
        /// <param name="direction">Direction you want to get the corner of</param>
        /// <returns>Position of second corner</returns>
        public static Vector3 GetSecondShoreCorner(HexDirection direction)
        {
            // For the last direction (value 5), the +1 reads the seventh corner entry, a copy of
            // Top, so no wrap is needed. Any value above 5 runs past the table.
            var corner = Vector3.Lerp(Vector3.zero, corners[(int)direction + 1], shoreFactor);
            corner.y += HexMetrics.shoreElevationOffset;
            return corner;
        }

        /// <summary>
        /// Get first water corner of direction
        /// </summary>
        /// <param name="direction">Direction you want to get the corner of</param>
        /// <returns>Position of first corner</returns>
        public static Vector3 GetFirstWaterCorner(HexDirection direction) => corners[(int)direction] * waterFactor;       
        
        /// <summary>
        /// Get second water corner of direction
        /// </summary>
        /// <param name="direction">Direction you want to get the corner of</param>
        /// <returns>Position of second corner</returns>
        public static Vector3 GetSecondWaterCorner(HexDirection direction) => corners[(int)direction + 1] * waterFactor;
        
        /// <summary>
        /// Get water corner between two corners
        /// </summary>
        /// <param name="direction">Direction you want to get the corner of</param>
        /// <returns>Position of corner</returns>
        public static Vector3 GetWaterBridge(HexDirection direction) => (corners[(int)direction] + corners[(int)direction + 1]) * waterBlendFactor;

        /// <summary>
        /// Get first corner of direction
        /// </summary>
        /// <param name="direction">Direction you want to get the corner of</param>
        /// <returns>Position of first corner</returns>
        public static Vector3 GetFirstCorner(HexDirection direction) => corners[(int)direction];       
        
        /// <summary>
        /// Get second corner of direction
        /// </summary>
        /// <param name="direction">Direction you want to get the corner of</param>
        /// <returns>Position of second corner</returns>
        public static Vector3 GetSecondCorner(HexDirection direction) => corners[(int)direction + 1];

        /// <summary>
        /// Get first solid corner of direction
        /// </summary>
        /// <param name="direction">Direction you want to get the corner of</param>
        /// <returns>Position of first corner</returns>
        public static Vector3 GetFirstSolidCorner(HexDirection direction) => corners[(int)direction] * solidFactor;       
        
        /// <summary>
        /// Get second solid corner of direction
        /// </summary>
        /// <param name="direction">Direction you want to get the corner of</param>
        /// <returns>Position of second corner</returns>
        public static Vector3 GetSecondSolidCorner(HexDirection direction) => corners[(int)direction + 1] * solidFactor;

        /// <summary>
        /// Get corner between two corners
        /// </summary>
        /// <param name="direction">Direction you want to get the corner of</param>
        /// <returns>Position of corner</returns>
        public static Vector3 GetBridge(HexDirection direction) => (corners[(int)direction] + corners[(int)direction + 1]) * blendFactor;
        
        /// <summary>
        /// Calculates the position of the terrace step we are currently on with a vector
        /// </summary>
        /// <param name="a">World space position A</param>
        /// <param name="b">World space position B</param>
        /// <param name="step">The current terrace step</param>
        /// <returns>The position on the world space according to the current terrace step</returns>
        public static Vector3 TerraceLerp(Vector3 a, Vector3 b, int step, bool straight = false)
        {
            // NEW HORIZONTAL
            float x = step * HexMetrics.horizontalTerraceStepSize;
            // By default x grows by 1/terraceSteps per step (0.2, 0.4 … 1). Straight mode gives
            // vertical risers and flat treads instead of sloped steps: x is 0, 0.5, 0.5, 1, 1 for
            // steps 1 to 5, so odd steps only rise.
            if (straight)
            {
                x = (step / 2) * 0.5f;
                if (step % 2 != 0)
                    x = (((step + 1) / 2) - 1) * 0.5f;
            }
            
            // NEW VERTICAL
            var y = ((step + 1) / 2) * HexMetrics.verticalTerraceStepSize;
            if (straight)
            {
                y = (step / 2) * HexMetrics.verticalTerraceStepSize;
                if (step % 2 != 0)
                    y = ((step + 1) / 2) * HexMetrics.verticalTerraceStepSize;
            }
            
            // NEW CALCULATIONS
            a.x += (b.x - a.x) * x;
            a.z += (b.z - a.z) * x;
            // Height advances only on odd steps: y is 1/3, 1/3, 2/3, 2/3, 1 for steps 1 to 5.
            // Reaching 1 at step 5 relies on terraceSteps being 2 * terracesPerSlope + 1. Changing
            // one constant without the other leaves the last step short of b or past it.
            a.y += (b.y - a.y) * y;
            
            return a;
        }

        /// <summary>
        /// Calculates the color of the terrace step we are currently on with a color
        /// </summary>
        /// <param name="a">Color A</param>
        /// <param name="b">Color B</param>
        /// <param name="step">The current terrace step</param>
        /// <returns>Blended color</returns>
        public static Color TerraceLerp(Color a, Color b, int step)
        {
            // Unlike the vertical position, colour blends on every step: step 2 is 0.4 of the way
            // to b.
            var h = step * HexMetrics.horizontalTerraceStepSize;
            return Color.Lerp(a, b, h);
        }
        
        /// <summary>
        /// Gets the edge type of cell a and cell b
        /// </summary>
        /// <param name="elevation1">Cell 1 Elevation</param>
        /// <param name="elevation2">Cell 2 Elevation</param>
        /// <returns>Edge Type</returns>
        public static HexEdgeType GetEdgeType(int elevation1, int elevation2)
        {
            int elevationDifference = Mathf.Abs(elevation2 - elevation1);

            // Order matters. Equal heights are Flat first. Next, any pair both at 2 or lower is
            // Slope whatever the gap, so 0 and 2 give Slope, not Cliff. Only after that is a gap
            // of 1 a Terrace and a larger gap a Cliff.
            if (elevation1 == elevation2)
                return HexEdgeType.Flat;

            // Special case where slopes are rendered around coast
            if (elevation1 <= 2 && elevation2 <= 2)
            {
                return HexEdgeType.Slope;
            }

            if (elevationDifference == 1)
                return HexEdgeType.Terrace;

            if (elevationDifference >= 2)
                return HexEdgeType.Cliff;
            

            return HexEdgeType.Cliff;
        }

        /// <summary>
        /// Get solid edge middle
        /// </summary>
        /// <param name="hexDirection">Hex Direction</param>
        /// <returns>Middle of edge</returns>
        public static Vector3 GetSolidEdgeMiddle(HexDirection hexDirection)
        {
            var firstCorner = HexMetrics.corners[(int) hexDirection];
            var secondCorner = HexMetrics.corners[(int) hexDirection + 1];
            // Midpoint of the edge pulled in by solidFactor. For Top and TopRight: (0 + 8.66, 0,
            // 10 + 5) * 0.325 = (2.81, 0, 4.875).
            return (firstCorner + secondCorner) * (0.5f * solidFactor);
        }

        /// <summary>
        /// Get random hex rotation
        /// </summary>
        /// <returns>Y axis rotation for every direction of the cell corner / edges</returns>
        public static float RandomHexRotation() => Helper.RandomRange(0f, 5f) * 30f;
        
        /// <summary>
        /// Multiply two float arrays together and return resulting array
        /// </summary>
        /// <param name="array1">First array</param>
        /// <param name="array2">Second array</param>
        /// <returns>Multiplied array</returns>
        public static float[,] MultiplyMaps(float[,] array1, float[,] array2) => MultiplyMaps(array1, array2, Vector2Int.zero);
        
        /// <summary>
        /// Output takes array1's shape. array2 is read at [z + offset.x % len0, x + offset.y %
        /// len1]. Only the offset is reduced, not the sum, so array2 must reach that far, and a
        /// negative offset gives a negative remainder.
        /// </summary>
        public static float[,] MultiplyMaps(float[,] array1, float[,] array2, Vector2Int offset)
        {
            float[,] multipliedArray = new float[array1.GetLength(0), array1.GetLength(1)];
             
            for (int z = 0; z < array1.GetLength(0); z++)
            {
                for (int x = 0; x < array1.GetLength(1); x++)
                {
                    int posX = (z + (offset.x % array1.GetLength(0)));
                    int posZ = (x + (offset.y % array1.GetLength(1)));
                    multipliedArray[z, x] = array1[z, x] * array2[posX, posZ];
                }
            }
            
            return multipliedArray;
        }

        /// <summary>
        /// Output takes array1's shape; array2 must be at least as large in both dimensions.
        /// </summary>
        public static float[,] AddMap(float[,] array1, float[,] array2)
        {
            float[,] addedArray = new float[array1.GetLength(0), array1.GetLength(1)];
             
            for (int z = 0; z < array1.GetLength(0); z++)
            {
                for (int x = 0; x < array1.GetLength(1); x++)
                {
                    addedArray[z, x] = array1[z, x] + array2[z, x];
                }
            }
            
            return addedArray;
        }

        /// <summary>
        /// Changes the array in place and returns the same reference. Values equal to threshold
        /// become 1.
        /// </summary>
        public static float[,] ConvertArrayToBinary(float[,] array, float threshold)
        {
            for (int x = 0; x < array.GetLength(1); x++)
            {
                for (int z = 0; z < array.GetLength(0); z++)
                {
                    if (array[z, x] >= threshold)
                    {
                        array[z, x] = 1;
                    }
                    else
                    {
                        array[z, x] = 0;
                    }
                }
            }

            return array;
        }
        
        /// <summary>
        /// The first dimension is texture width and the second is height. Array values become grey
        /// levels, 0 black and 1 white. Apply uploads the SetPixel changes to the GPU.
        /// </summary>
        public static Texture2D ArrayToImage(float[,] array)
        {
            var texture = new Texture2D(array.GetLength(0), array.GetLength(1));
            texture.filterMode = FilterMode.Point;
            texture.wrapMode = TextureWrapMode.Clamp;

            for (int x = 0; x < array.GetLength(0); x++)
            {
                for (int z = 0; z < array.GetLength(1); z++)
                {
                    texture.SetPixel(x, z, new Color(array[x, z], array[x, z], array[x, z], 1f));
                }
            }

            texture.Apply();
            return texture;
        }
        
         public static float[,] RescaleArray(float[,] array, float highestValue)
        {
            float[,] rescaledArray = new float[array.GetLength(0), array.GetLength(1)];
            
            for (int z = 0; z < array.GetLength(0); z++)
            {
                for (int x = 0; x < array.GetLength(1); x++)
                {
                    // A highestValue of zero turns every entry into infinity or NaN, following
                    // float division.
                    rescaledArray[z, x] = array[z, x] / highestValue;
                }
            }
            
            return rescaledArray;
        }

         /// <summary>
         /// Linear remap of val from valMin..valMax into min..max, without clamping. 5 in 0..10
         /// mapped to 0..1 gives 0.5, and 15 gives 1.5. Equal valMin and valMax divide by zero.
         /// </summary>
         public static float RescaleValue(float val, float valMin, float valMax, float min, float max) => ((val - valMin) / (valMax - valMin)) * (max - min) + min;

         /// <summary>
         /// Hermite curve 3x² - 2x³ applied after clamping the normalised input. Halfway gives 0.5
         /// and a quarter gives 0.15625.
         /// </summary>
         public static float Smoothstep(float edge0, float edge1, float x)
         {
             x = Clamp((x - edge0) / (edge1 - edge0), 0f, 1f);
             return x * x * (3f - 2f * x);
         }

         private static float Clamp(float x, float lowerlimit, float upperlimit)
         {
             if (x < lowerlimit)
                 x = lowerlimit;
             if (x > upperlimit)
                 x = upperlimit;
             return x;
         }
     }

}
