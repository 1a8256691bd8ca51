/*
 * Samples all 27 corner shapes of ProximityFunctions at three offsets around each of sixteen
 * corners, and checks that they are finite, vary with the corner and differ from one another. It
 * also checks exact identities: Gradient is 0 at its corner, the rigged and billowed forms are
 * minus and plus the absolute value of the plain shape, and MonkeySaddle is odd.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GenericLatticeNoiseAlgorithm;
using Xunit;

public class ProximityFunctionsTests
{
    /// <summary>
    /// Matches the signature shared by the ProximityFunctions methods, so any of them can be stored
    /// and called alike.
    /// </summary>
    private delegate float Proximity(float x, float y, float lambda, float xHash, float yHash);

    private static readonly Dictionary<string, Proximity> Shapes = new Dictionary<string, Proximity>
    {
        { nameof(ProximityFunctions.Gradient), ProximityFunctions.Gradient },
        { nameof(ProximityFunctions.Hill), ProximityFunctions.Hill },
        { nameof(ProximityFunctions.HillAndSlope), ProximityFunctions.HillAndSlope },
        { nameof(ProximityFunctions.Curvature), ProximityFunctions.Curvature },
        { nameof(ProximityFunctions.GradientRigged), ProximityFunctions.GradientRigged },
        { nameof(ProximityFunctions.GradientSemiRigged), ProximityFunctions.GradientSemiRigged },
        { nameof(ProximityFunctions.GradientBillowed), ProximityFunctions.GradientBillowed },
        { nameof(ProximityFunctions.CurvatureRigged), ProximityFunctions.CurvatureRigged },
        { nameof(ProximityFunctions.CurvatureSemiRigged), ProximityFunctions.CurvatureSemiRigged },
        { nameof(ProximityFunctions.CurvatureBillowed), ProximityFunctions.CurvatureBillowed },
        { nameof(ProximityFunctions.CurvatureSemiRiggedDisplaced), ProximityFunctions.CurvatureSemiRiggedDisplaced },
        { nameof(ProximityFunctions.DoublePlain), ProximityFunctions.DoublePlain },
        { nameof(ProximityFunctions.VerticalEdge), ProximityFunctions.VerticalEdge },
        { nameof(ProximityFunctions.VerticalEdgeDisplaced), ProximityFunctions.VerticalEdgeDisplaced },
        { nameof(ProximityFunctions.VerticalEdgeInverse), ProximityFunctions.VerticalEdgeInverse },
        { nameof(ProximityFunctions.VerticalEdgeInverseDisplaced), ProximityFunctions.VerticalEdgeInverseDisplaced },
        { nameof(ProximityFunctions.TriangularEdgeOne), ProximityFunctions.TriangularEdgeOne },
        { nameof(ProximityFunctions.TriangularEdgeTwo), ProximityFunctions.TriangularEdgeTwo },
        { nameof(ProximityFunctions.MonkeySaddle), ProximityFunctions.MonkeySaddle },
        { nameof(ProximityFunctions.Hiperbolic), ProximityFunctions.Hiperbolic },
        { nameof(ProximityFunctions.HiperbolicPlains), ProximityFunctions.HiperbolicPlains },
        { nameof(ProximityFunctions.HiperbolicPlainsDisplaced), ProximityFunctions.HiperbolicPlainsDisplaced },
        { nameof(ProximityFunctions.Parabolic), ProximityFunctions.Parabolic },
        { nameof(ProximityFunctions.DiplacedParabole), ProximityFunctions.DiplacedParabole },
        { nameof(ProximityFunctions.ParabolicInverse), ProximityFunctions.ParabolicInverse },
        { nameof(ProximityFunctions.ParabolicComposed), ProximityFunctions.ParabolicComposed },
        { nameof(ProximityFunctions.ParabolicComposedII), ProximityFunctions.ParabolicComposedII },
    };

    /// <summary>
    /// xUnit builds a new instance for each test, so each starts from seed 100, the table source
    /// and scale 1; these are static and shared with PseudoRandomTests, whose assembly attribute
    /// runs tests one at a time.
    /// </summary>
    public ProximityFunctionsTests()
    {
        PseudoRandom.SetCSharpRandomClasUsed(true);
        PseudoRandom.SetScale(1f);
        PseudoRandom.Initiate(100);
    }

    // One shape at several offsets inside a cell of 64 px, for sixteen corners
    private static List<float> Samples(Proximity shape)
    {
        List<float> values = new List<float>();
        for (int corner = 0; corner < 16; corner++)
        {
            foreach (float offset in new[] { -40f, 19f, 52f })
            {
                // corner % 4 and corner / 4 put the corners on a 4 × 4 grid 64 px apart, corner 5
                // at (64, 64); offset -40 pairs with y = 27, 19 with -2.5 and 52 with -19.
                values.Add(shape(offset, -0.5f * offset + 7f, 64f, 64 * (corner % 4), 64 * (corner / 4)));
            }
        }
        return values;
    }

    [Fact]
    public void EachShapeIsFiniteChangesFromCornerToCornerAndDiffersFromTheOthers()
    {
        foreach (KeyValuePair<string, Proximity> shape in Shapes)
        {
            List<float> values = Samples(shape.Value);
            Assert.True(values.All(float.IsFinite), shape.Key);
            // Every third value is the first offset, (-40, 27), at each corner; more than one
            // distinct value among the sixteen shows the shape reads its corner's random values,
            // as Hill does though it ignores the offset.
            Assert.True(values.Where((value, i) => i % 3 == 0).Distinct().Count() > 1, shape.Key);
        }

        // Each shape's 48 samples are joined into one string; 27 distinct strings means no two
        // shapes agree on all of them.
        Assert.Equal(27, Shapes.Values.Select(shape => string.Join(",", Samples(shape))).Distinct().Count());
    }

    [Fact]
    public void GradientIsZeroAtItsCorner()
    {
        for (int corner = 0; corner < 16; corner++)
        {
            // Both slopes are multiplied by 0, so any random values give 0; the negative y corners
            // reach the table through its wrapping mask.
            Assert.Equal(0f, ProximityFunctions.Gradient(0f, 0f, 64f, 64 * corner, -32 * corner));
        }
    }

    [Fact]
    public void RiggedIsMinusAndBillowedPlusTheAbsoluteValueOfThePlainShape()
    {
        List<float> gradient = Samples(ProximityFunctions.Gradient);
        List<float> curvature = Samples(ProximityFunctions.Curvature);

        // Exact equality holds because the rigged and billowed forms call the plain shape with the
        // same arguments and only take the absolute value, negated or not.
        Assert.Equal(gradient.Select(value => -Math.Abs(value)), Samples(ProximityFunctions.GradientRigged));
        Assert.Equal(gradient.Select(Math.Abs), Samples(ProximityFunctions.GradientBillowed));
        Assert.Equal(curvature.Select(value => -Math.Abs(value)), Samples(ProximityFunctions.CurvatureRigged));
        Assert.Equal(curvature.Select(Math.Abs), Samples(ProximityFunctions.CurvatureBillowed));
    }

    [Fact]
    public void MonkeySaddleIsOdd()
    {
        foreach (float offset in new[] { -40f, 19f, 52f })
        {
            float value = ProximityFunctions.MonkeySaddle(offset, 0.7f * offset + 3f, 64f, 128f, 64f);
            // A nonzero value keeps the oddness check from passing on 0 = -0.
            Assert.NotEqual(0f, value);
            Assert.Equal(-value, ProximityFunctions.MonkeySaddle(-offset, -(0.7f * offset + 3f), 64f, 128f, 64f));
        }
    }
}
