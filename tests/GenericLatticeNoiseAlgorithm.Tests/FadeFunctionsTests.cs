/*
 * Puts all eight fades through two checks: weight 1 at the origin and 0 along the sides x = 1 and
 * y = 1, and, at one point inside the cell, eight different weights, so no two fades coincide
 * there.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GenericLatticeNoiseAlgorithm;
using Xunit;

public class FadeFunctionsTests
{
    private static readonly Dictionary<string, Func<float, float, float>> Fades = new Dictionary<string, Func<float, float, float>>
    {
        { nameof(FadeFunctions.Hermite), FadeFunctions.Hermite },
        { nameof(FadeFunctions.HermiteQuintic), FadeFunctions.HermiteQuintic },
        { nameof(FadeFunctions.Sigmoid), FadeFunctions.Sigmoid },
        { nameof(FadeFunctions.ExtremeSigmoid), FadeFunctions.ExtremeSigmoid },
        { nameof(FadeFunctions.HermiteSigmoid), FadeFunctions.HermiteSigmoid },
        { nameof(FadeFunctions.Linear), FadeFunctions.Linear },
        { nameof(FadeFunctions.HermiteDisplaced), FadeFunctions.HermiteDisplaced },
        { nameof(FadeFunctions.Pyramid), FadeFunctions.Pyramid },
    };

    [Fact]
    public void EveryFadeIsOneAtItsCornerAndZeroOnTheFarSides()
    {
        foreach (KeyValuePair<string, Func<float, float, float>> fade in Fades)
        {
            Assert.True(Math.Abs(fade.Value(0f, 0f) - 1f) < 1e-5f, fade.Key);
            // Steps of 0.125 are exact in float, so t lands on 1 and the far corner (1, 1) is
            // tested too.
            for (float t = 0f; t <= 1f; t += 0.125f)
            {
                Assert.True(Math.Abs(fade.Value(1f, t)) < 1e-5f, fade.Key);
                Assert.True(Math.Abs(fade.Value(t, 1f)) < 1e-5f, fade.Key);
            }
        }
    }

    [Fact]
    public void TheEightFadesGiveEightWeightsInsideTheCell()
    {
        // Four places hide float noise; at (0.3, 0.2) Linear gives 0.7 × 0.8 = 0.56 and Pyramid
        // 0.7.
        IEnumerable<double> weights = Fades.Values.Select(fade => Math.Round(fade(0.3f, 0.2f), 4));

        Assert.Equal(8, weights.Distinct().Count());
    }
}
