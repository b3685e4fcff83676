/*
 * Checks map shape lookups and the static hex geometry helpers: corners and bridges per direction,
 * terrace interpolation and edge classification. It also covers noise sampling and perturbation
 * from a texture, float map array arithmetic and direction arithmetic. The sampling calls take no
 * texture argument, so each noise fact first installs its texture with SetNoiseSource or
 * SetNoiseSourceAndCalculatePerturbArray.
 */
using System;
using UnityEngine;
using Xunit;

namespace TerraScape.Configs.Tests
{
    // Map shapes, hex geometry and directions.
    public class HexTests
    {
        /// <summary>
        /// Compares each component to three decimal places, which absorbs float error in the
        /// trigonometric corner values.
        /// </summary>
        private static void AssertVector(float x, float y, float z, Vector3 actual)
        {
            Assert.Equal(x, actual.x, 3);
            Assert.Equal(y, actual.y, 3);
            Assert.Equal(z, actual.z, 3);
        }

        [Fact]
        public void ShapeAndLandscapeConfigurationsByType()
        {
            // Shape 1 is Shape2 and landscape type 3 is Lake. Types without an entry return null,
            // so the null-conditional reads give null instead of throwing.
            MapShapes mapShapes = Host.Load<MapShapes>("""
            { "mapShapeConfigs": [ { "mapShape": 1, "maskThreshold": 0.4 } ], "landscapeConfigs": [ { "landscapeType": 3 } ] }
            """);

            Assert.Equal(0.4f, mapShapes.GetMapShapeConfigurationsByMapShape(MapShape.Shape2)?.maskThreshold);
            Assert.Null(mapShapes.GetMapShapeConfigurationsByMapShape(MapShape.Shape1));
            Assert.Equal(LandscapeType.Lake, mapShapes.GetLandscapeConfigurationsByLandscapeType(LandscapeType.Lake)?.landscapeType);
            Assert.Null(mapShapes.GetLandscapeConfigurationsByLandscapeType(LandscapeType.Sea));
        }

        [Fact]
        public void CornersOfADirection()
        {
            // Corners lie on a radius of 10: NE runs from (0, 0, 10) to (8.66, 0, 5), and NW ends
            // where NE starts. Solid corners are 0.65 of the full ones, so SW's second corner is
            // 0.65 × (−8.66, −5) = (−5.63, −3.25). Water corners coincide with the full corners
            // here, and shore corners sit 0.12 lower.
            AssertVector(0f, 0f, 10f, HexMetrics.GetFirstCorner(HexDirection.NE));
            AssertVector(8.660254f, 0f, 5f, HexMetrics.GetSecondCorner(HexDirection.NE));
            AssertVector(0f, 0f, 10f, HexMetrics.GetSecondCorner(HexDirection.NW));
            AssertVector(0f, 0f, -6.5f, HexMetrics.GetFirstSolidCorner(HexDirection.SW));
            AssertVector(-5.629165f, 0f, -3.25f, HexMetrics.GetSecondSolidCorner(HexDirection.SW));
            AssertVector(-8.660254f, 0f, 5f, HexMetrics.GetFirstWaterCorner(HexDirection.NW));
            AssertVector(8.660254f, 0f, -5f, HexMetrics.GetSecondWaterCorner(HexDirection.E));
            AssertVector(8.660254f, -0.12f, 5f, HexMetrics.GetFirstShoreCorner(HexDirection.E));
            AssertVector(8.660254f, -0.12f, -5f, HexMetrics.GetSecondShoreCorner(HexDirection.E));
            // The bridge is 0.35 times the sum of the two corners, so NE gives 0.35 × (8.66, 15) =
            // (3.03, 5.25). The water bridge comes out zero, and E's solid edge middle lies at
            // 0.65 × 8.66 on x.
            AssertVector(3.031089f, 0f, 5.25f, HexMetrics.GetBridge(HexDirection.NE));
            AssertVector(0f, 0f, 0f, HexMetrics.GetWaterBridge(HexDirection.NE));
            AssertVector(5.629165f, 0f, 0f, HexMetrics.GetSolidEdgeMiddle(HexDirection.E));
        }

        [Fact]
        public void TerraceLerpRunsFromTheFirstToTheLastStep()
        {
            Vector3 a = new Vector3(0f, 0f, 0f);
            Vector3 b = new Vector3(10f, 6f, 5f);

            // Step 1 moves a fifth of the way across (x 2 of 10, z 1 of 5) but a third of the way
            // up (y 2 of 6). The last step, terraceSteps, lands exactly on b.
            AssertVector(0f, 0f, 0f, HexMetrics.TerraceLerp(a, b, 0));
            AssertVector(2f, 2f, 1f, HexMetrics.TerraceLerp(a, b, 1));
            AssertVector(10f, 6f, 5f, HexMetrics.TerraceLerp(a, b, HexMetrics.terraceSteps));
            // With the flag set, the horizontal move lags behind. Step 1 stays at x 0 while rising
            // to y 2, and step 3 reaches the horizontal midpoint at two thirds of the height.
            AssertVector(0f, 2f, 0f, HexMetrics.TerraceLerp(a, b, 1, true));
            AssertVector(5f, 4f, 2.5f, HexMetrics.TerraceLerp(a, b, 3, true));
            // Colours blend by the horizontal fraction alone, so step 4 is 0.8 of the way from red
            // to green. The strings are compared to tolerate float rounding.
            Assert.Equal(new Color(0.2f, 0.8f, 0f, 1f).ToString(), HexMetrics.TerraceLerp(Color.red, Color.green, 4).ToString());
            Assert.Equal(Color.green, HexMetrics.TerraceLerp(Color.red, Color.green, HexMetrics.terraceSteps));
        }

        [Theory]
        [InlineData(3, 3, HexEdgeType.Flat)]
        [InlineData(3, 4, HexEdgeType.Terrace)]
        [InlineData(4, 3, HexEdgeType.Terrace)]
        [InlineData(1, 3, HexEdgeType.Cliff)]
        [InlineData(5, 1, HexEdgeType.Cliff)]
        [InlineData(2, 1, HexEdgeType.Slope)]
        public void EdgeTypeByElevationDifference(int elevation1, int elevation2, HexEdgeType expected)
        {
            // Equal elevations give Flat, and a difference of two or more gives Cliff. A
            // difference of one gives Terrace for 3 and 4 but Slope for 2 and 1.
            Assert.Equal(expected, HexMetrics.GetEdgeType(elevation1, elevation2));
        }

        // At the origin a bilinear sample sits between four pixels: repeated, they all count; clamped, only the first.
        [Theory]
        [InlineData(TextureWrapMode.Repeat, -1f)]
        [InlineData(TextureWrapMode.Clamp, 2f)]
        public void NoisePerturbsAPositionFromTheTexturePixels(TextureWrapMode wrapMode, float offset)
        {
            // Only pixel (0, 0) is set. Perturbation shifts x and z by the same sampled offset and
            // leaves y at 3, and the precomputed array must agree with direct sampling.
            Texture2D noise = new Texture2D(2, 2) { wrapMode = wrapMode };
            noise.SetPixel(0, 0, new Color(1f, 0f, 1f, 1f));
            HexMetrics.SetNoiseSourceAndCalculatePerturbArray(noise);

            AssertVector(offset, 3f, offset, HexMetrics.Perturb(new Vector3(0f, 3f, 0f)));
            AssertVector(offset, 3f, offset, HexMetrics.PerturbFromArray(new Vector3(0f, 3f, 0f)));
        }

        // The array holds a sample for each whole position, and a position outside it takes the one it wraps to.
        [Fact]
        public void PerturbingFromTheArrayTakesThePositionsOwnSample()
        {
            // Red rises and blue falls along x, so every column gives a different sample.
            Texture2D noise = new Texture2D(256, 2);
            for (int x = 0; x < noise.width; x++)
            {
                noise.SetPixel(x, 0, new Color(x / 255f, 0f, 1f - x / 255f, 1f));
            }
            HexMetrics.SetNoiseSourceAndCalculatePerturbArray(noise);

            Vector3 inside = HexMetrics.PerturbFromArray(new Vector3(200f, 3f, 1f));
            Assert.Equal(HexMetrics.Perturb(new Vector3(200f, 3f, 1f)), inside);
            // (−56, −1) wraps to (200, 1) in the 256 by 2 array and gets the same sample added to
            // its own position. The result therefore lands exactly 256 lower on x and 2 lower on
            // z.
            AssertVector(inside.x - 256f, 3f, inside.z - 2f, HexMetrics.PerturbFromArray(new Vector3(-56f, 3f, -1f)));
        }

        [Fact]
        public void SampledNoiseFollowsThePosition()
        {
            // Positions are divided by noiseScale below, so the texture coordinates are 0.25, 0.5
            // and 0.75. These are the centre of the unset pixel, the boundary, and the centre of
            // the red pixel, and bilinear filtering with clamping gives 0, 0.5 and 1.
            Texture2D noise = new Texture2D(2, 1) { wrapMode = TextureWrapMode.Clamp };
            noise.SetPixel(1, 0, new Color(1f, 0f, 0f, 1f));
            HexMetrics.SetNoiseSource(noise);

            Assert.Equal(0f, HexMetrics.SampleNoise(new Vector3(0.25f / HexMetrics.noiseScale, 0f, 0f)).x, 3);
            Assert.Equal(0.5f, HexMetrics.SampleNoise(new Vector3(0.5f / HexMetrics.noiseScale, 0f, 0f)).x, 3);
            Assert.Equal(1f, HexMetrics.SampleNoise(new Vector3(0.75f / HexMetrics.noiseScale, 0f, 0f)).x, 3);
        }

        [Fact]
        public void MapArraysMultipliedAddedMadeBinaryAndRescaled()
        {
            float[,] a = { { 1f, 2f }, { 3f, 4f } };
            float[,] b = { { 0.5f, 2f }, { 0f, 1f } };

            // Multiply and add work element by element. RescaleArray divides by 4, so 3 becomes
            // 0.75. ConvertArrayToBinary maps values below 2 to 0 and values of 2 or more to 1.
            // RescaleValue maps 5 in 0..10 to 0.5 in 0..1.
            Assert.Equal(new float[,] { { 0.5f, 4f }, { 0f, 4f } }, HexMetrics.MultiplyMaps(a, b));
            Assert.Equal(new float[,] { { 1.5f, 4f }, { 3f, 5f } }, HexMetrics.AddMap(a, b));
            Assert.Equal(new float[,] { { 0.25f, 0.5f }, { 0.75f, 1f } }, HexMetrics.RescaleArray(a, 4f));
            Assert.Equal(new float[,] { { 0f, 1f }, { 1f, 1f } }, HexMetrics.ConvertArrayToBinary(a, 2f));
            Assert.Equal(0.5f, HexMetrics.RescaleValue(5f, 0f, 10f, 0f, 1f));
        }

        [Fact]
        public void ArrayToImageWritesEachValueAsGrey()
        {
            // The first array index becomes x, so a 2 by 1 array gives a 2 by 1 image. Point
            // filtering lets a sample at each pixel's centre read the written grey exactly, with
            // alpha 1.
            Texture2D image = HexMetrics.ArrayToImage(new float[,] { { 0.2f }, { 0.8f } });

            Assert.Equal(2, image.width);
            Assert.Equal(1, image.height);
            Assert.Equal(FilterMode.Point, image.filterMode);
            Assert.Equal(0.2f, image.GetPixelBilinear(0.25f, 0.5f).g, 3);
            Assert.Equal(0.8f, image.GetPixelBilinear(0.75f, 0.5f).b, 3);
            Assert.Equal(1f, image.GetPixelBilinear(0.75f, 0.5f).a, 3);
        }

        [Fact]
        public void SmoothstepAndRandomRotation()
        {
            // With edges 0.2 and 0.6, the value 0.4 is the midpoint and maps to 0.5. Values
            // outside the edges clamp to 0 and 1.
            Assert.Equal(0f, HexMetrics.Smoothstep(0.2f, 0.6f, 0.1f));
            Assert.Equal(0.5f, HexMetrics.Smoothstep(0.2f, 0.6f, 0.4f), 4);
            Assert.Equal(1f, HexMetrics.Smoothstep(0.2f, 0.6f, 0.9f));
            // Only the range is checked, since the rotation is random.
            Assert.All(new int[50], _ => Assert.InRange(HexMetrics.RandomHexRotation(), 0f, 150f));
        }

        [Fact]
        public void DirectionsWrapRound()
        {
            // Direction arithmetic wraps around the six values, so NW.Next is NE and W.Previous2
            // is SE.
            Assert.Equal(HexDirection.SW, HexDirection.NE.Opposite());
            Assert.Equal(HexDirection.E, HexDirection.W.Opposite());
            Assert.Equal(HexDirection.NE, HexDirection.NW.Next());
            Assert.Equal(HexDirection.SW, HexDirection.SE.Next());
            Assert.Equal(HexDirection.NW, HexDirection.NE.Previous());
            Assert.Equal(HexDirection.E, HexDirection.NW.Next2());
            Assert.Equal(HexDirection.SE, HexDirection.NE.Next2());
            Assert.Equal(HexDirection.NW, HexDirection.E.Previous2());
            Assert.Equal(HexDirection.SE, HexDirection.W.Previous2());
            // Rotations wrap at 360, so 390 behaves like 30 and falls on NE, while 90 falls on E.
            Assert.Equal(HexDirection.E, 90f.GetDirectionFromRotation());
            Assert.Equal(HexDirection.NE, 390f.GetDirectionFromRotation());
        }

        [Fact]
        public void ToVectorPointsToTheEdgeOfTheDirection()
        {
            // Each direction maps to the unit vector toward its edge centre, NE at (0.5, 0,
            // 0.866). A value outside the six directions throws.
            AssertVector(0.5f, 0f, 0.866025f, HexDirection.NE.ToVector());
            AssertVector(1f, 0f, 0f, HexDirection.E.ToVector());
            AssertVector(-0.5f, 0f, -0.866025f, HexDirection.SW.ToVector());
            AssertVector(-0.5f, 0f, 0.866025f, HexDirection.NW.ToVector());
            Assert.Throws<ArgumentOutOfRangeException>(() => ((HexDirection)6).ToVector());
        }
    }
}
