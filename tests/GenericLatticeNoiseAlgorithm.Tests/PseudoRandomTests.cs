/*
 * Checks both sources of PseudoRandom, the shuffled table and the integer hash, for values that
 * repeat with the seed and stay in -1..1, then the table alone for scale and wrapping. Each test
 * sets the flag, scale and seed itself, since they are static and last from one test to the next.
 */
using System.Collections.Generic;
using System.Linq;
using GenericLatticeNoiseAlgorithm;
using Xunit;

// PseudoRandom keeps its seed, source and scale in static fields, so the tests run one at a time
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class PseudoRandomTests
{
    // Values of a few corners, negative ones included, for three indexes
    private static List<float> Corners()
    {
        // Five by five corners from -128 to 128 with three indexes each, 75 values; negative
        // coordinates pass through the table's mask and the hash's unsigned casts.
        List<float> values = new List<float>();
        for (int x = -128; x <= 128; x += 64)
        {
            for (int y = -128; y <= 128; y += 64)
            {
                for (int index = 0; index < 3; index++) { values.Add(PseudoRandom.Value(x, y, index)); }
            }
        }
        return values;
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void ASeedRepeatsAndAnotherSeedDiffers(bool cSharpRandomUsed)
    {
        PseudoRandom.SetCSharpRandomClasUsed(cSharpRandomUsed);
        PseudoRandom.SetScale(1f);
        PseudoRandom.Initiate(100);
        List<float> first = Corners();

        PseudoRandom.Initiate(100);
        // Initiate refills the table and resets the seed used by the hash, so one seed gives the
        // same list on either source.
        Assert.Equal(first, Corners());
        PseudoRandom.Initiate(101);
        Assert.NotEqual(first, Corners());
        // Several independent values a corner
        Assert.True(first.Distinct().Count() > first.Count / 2);
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void ValuesStayWithinMinusOneAndOne(bool cSharpRandomUsed)
    {
        PseudoRandom.SetCSharpRandomClasUsed(cSharpRandomUsed);
        PseudoRandom.SetScale(1f);
        PseudoRandom.Initiate(7);
        List<float> values = new List<float>();
        for (int x = -1024; x <= 1024; x += 16)
        {
            for (int y = -1024; y <= 1024; y += 16) { values.Add(PseudoRandom.Value(x, y, x & 7)); }
        }

        Assert.All(values, value => Assert.InRange(value, -1f, 1f));
        // These bounds show the values spread over nearly all of -1..1, not a narrow band.
        Assert.True(values.Min() < -0.9f && values.Max() > 0.9f);
    }

    [Fact]
    public void ScaleGivesEverySizeTheSameLandscape()
    {
        PseudoRandom.SetCSharpRandomClasUsed(true);
        PseudoRandom.Initiate(100);
        PseudoRandom.SetScale(1024f / 1024);
        // At scale 1 pixel 512 becomes 512 × 1 × 4 = 2048 quarter pixels; 256 at scale 2 and 2048
        // at scale 0.25 give the same 2048, so all three read one corner.
        List<float> values = Enumerable.Range(0, 3).Select(index => PseudoRandom.Value(512, 512, index)).ToList();

        PseudoRandom.SetScale(1024f / 512);
        Assert.Equal(values, Enumerable.Range(0, 3).Select(index => PseudoRandom.Value(256, 256, index)));
        PseudoRandom.SetScale(1024f / 4096);
        Assert.Equal(values, Enumerable.Range(0, 3).Select(index => PseudoRandom.Value(2048, 2048, index)));
        // Neighbouring corners of the finest lattice at 4096 px keep values of their own
        Assert.NotEqual(PseudoRandom.Value(2048, 2048, 0), PseudoRandom.Value(2049, 2048, 0));
    }

    [Fact]
    public void TheTableDoesNotWrapWithinThePicture()
    {
        PseudoRandom.SetCSharpRandomClasUsed(true);
        PseudoRandom.Initiate(100);
        PseudoRandom.SetScale(1024f / 512);
        // Corners of the largest cells of a 512 px picture, on the centered and the corner hashing grids
        float[] corners = { -256, 0, 256, 512, 768, 1024 };

        // At scale 2 these become -2048..8192 quarter pixels in steps of 2048; the mask turns
        // -2048 into 14336, so all six cells stay apart.
        Assert.Equal(corners.Length, corners.Select(x => PseudoRandom.Value(x, 0, 2)).Distinct().Count());
    }

    [Fact]
    public void TheFlagChangesTheValuesACornerGets()
    {
        PseudoRandom.SetScale(1f);
        PseudoRandom.Initiate(100);
        PseudoRandom.SetCSharpRandomClasUsed(true);
        List<float> table = Corners();
        PseudoRandom.SetCSharpRandomClasUsed(false);

        // Seed and scale are unchanged and only the flag differs, so the difference comes from the
        // source alone.
        Assert.NotEqual(table, Corners());
    }
}
