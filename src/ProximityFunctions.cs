namespace GenericLatticeNoiseAlgorithm
{
    /// <summary>
    /// Corner shapes of the form of MainWindow.ProximityFunction: one corner's contribution at
    /// offset (x, y) from it, with x and y in -lambda..lambda. Offsets are divided by lambda, so a
    /// contribution is of the order of -1..1 whatever the cell size. The corner's random values
    /// come from PseudoRandom at xHash, yHash: indexes 0 and 1 are slopes, 2 a height, 3 and 4
    /// further coefficients, 5 and 6 an offset.
    /// </summary>
    public static class ProximityFunctions
    {
        // A plane through the corner with random slopes
        public static float Gradient(float x, float y, float lambda, float xHash, float yHash)
        {
            return (PseudoRandom.Value(xHash, yHash, 0) * x + PseudoRandom.Value(xHash, yHash, 1) * y) / lambda;
        }

        // A random height at the corner
        public static float Hill(float x, float y, float lambda, float xHash, float yHash)
        {
            return PseudoRandom.Value(xHash, yHash, 2);
        }

        public static float HillAndSlope(float x, float y, float lambda, float xHash, float yHash)
        {
            return Hill(x, y, lambda, xHash, yHash) + Gradient(x, y, lambda, xHash, yHash);
        }

        // A random quadratic surface through the corner
        public static float Curvature(float x, float y, float lambda, float xHash, float yHash)
        {
            float u = x / lambda;
            float v = y / lambda;
            return PseudoRandom.Value(xHash, yHash, 0) * u * u + PseudoRandom.Value(xHash, yHash, 3) * u * v + PseudoRandom.Value(xHash, yHash, 1) * v * v;
        }

        // Rigged gives sharp ridges, minus the absolute value
        public static float GradientRigged(float x, float y, float lambda, float xHash, float yHash)
        {
            return -System.Math.Abs(Gradient(x, y, lambda, xHash, yHash));
        }

        // Half-way between the plain and the rigged shape
        public static float GradientSemiRigged(float x, float y, float lambda, float xHash, float yHash)
        {
            return (Gradient(x, y, lambda, xHash, yHash) + GradientRigged(x, y, lambda, xHash, yHash)) / 2f;
        }

        // Billowed, the absolute value
        public static float GradientBillowed(float x, float y, float lambda, float xHash, float yHash)
        {
            return System.Math.Abs(Gradient(x, y, lambda, xHash, yHash));
        }

        public static float CurvatureRigged(float x, float y, float lambda, float xHash, float yHash)
        {
            return -System.Math.Abs(Curvature(x, y, lambda, xHash, yHash));
        }

        public static float CurvatureSemiRigged(float x, float y, float lambda, float xHash, float yHash)
        {
            return (Curvature(x, y, lambda, xHash, yHash) + CurvatureRigged(x, y, lambda, xHash, yHash)) / 2f;
        }

        public static float CurvatureBillowed(float x, float y, float lambda, float xHash, float yHash)
        {
            return System.Math.Abs(Curvature(x, y, lambda, xHash, yHash));
        }

        // The semi rigged curvature around a point moved off the corner by up to half a cell
        public static float CurvatureSemiRiggedDisplaced(float x, float y, float lambda, float xHash, float yHash)
        {
            float dx = PseudoRandom.Value(xHash, yHash, 5) * lambda / 2f;
            float dy = PseudoRandom.Value(xHash, yHash, 6) * lambda / 2f;
            return CurvatureSemiRigged(x - dx, y - dy, lambda, xHash, yHash);
        }

        // Two random planes through the corner, joined along the crease where they meet
        public static float DoublePlain(float x, float y, float lambda, float xHash, float yHash)
        {
            float second = (PseudoRandom.Value(xHash, yHash, 3) * x + PseudoRandom.Value(xHash, yHash, 4) * y) / lambda;
            return System.Math.Max(Gradient(x, y, lambda, xHash, yHash), second);
        }

        // A straight edge through the corner in a random direction, with the random height on one
        // side of it and 0 on the other
        public static float VerticalEdge(float x, float y, float lambda, float xHash, float yHash)
        {
            if (Gradient(x, y, lambda, xHash, yHash) > 0) { return PseudoRandom.Value(xHash, yHash, 2); }
            return 0f;
        }

        // The edge moved by up to half a cell
        public static float VerticalEdgeDisplaced(float x, float y, float lambda, float xHash, float yHash)
        {
            float dx = PseudoRandom.Value(xHash, yHash, 5) * lambda / 2f;
            float dy = PseudoRandom.Value(xHash, yHash, 6) * lambda / 2f;
            return VerticalEdge(x - dx, y - dy, lambda, xHash, yHash);
        }

        // The same edge turned over
        public static float VerticalEdgeInverse(float x, float y, float lambda, float xHash, float yHash)
        {
            return -VerticalEdge(x, y, lambda, xHash, yHash);
        }

        public static float VerticalEdgeInverseDisplaced(float x, float y, float lambda, float xHash, float yHash)
        {
            return -VerticalEdgeDisplaced(x, y, lambda, xHash, yHash);
        }

        // Four edges along the diagonals meet at the corner: a square pyramid of random height
        public static float TriangularEdgeOne(float x, float y, float lambda, float xHash, float yHash)
        {
            return PseudoRandom.Value(xHash, yHash, 2) * (1f - System.Math.Max(System.Math.Abs(x), System.Math.Abs(y)) / lambda);
        }

        // Four edges along the axes meet at the corner: a diamond pyramid of random height
        public static float TriangularEdgeTwo(float x, float y, float lambda, float xHash, float yHash)
        {
            return PseudoRandom.Value(xHash, yHash, 2) * (1f - (System.Math.Abs(x) + System.Math.Abs(y)) / lambda);
        }

        // x³ - 3xy², with a random amplitude
        public static float MonkeySaddle(float x, float y, float lambda, float xHash, float yHash)
        {
            float u = x / lambda;
            float v = y / lambda;
            return PseudoRandom.Value(xHash, yHash, 2) * (u * u * u - 3f * u * v * v);
        }

        // A hyperbolic paraboloid, whose level lines are hyperbolas
        public static float Hiperbolic(float x, float y, float lambda, float xHash, float yHash)
        {
            return PseudoRandom.Value(xHash, yHash, 2) * x * y / (lambda * lambda);
        }

        // The same hyperbolas, with tanh flattening the slopes into plains
        public static float HiperbolicPlains(float x, float y, float lambda, float xHash, float yHash)
        {
            return PseudoRandom.Value(xHash, yHash, 2) * (float)System.Math.Tanh(4 * x * y / (lambda * lambda));
        }

        public static float HiperbolicPlainsDisplaced(float x, float y, float lambda, float xHash, float yHash)
        {
            float dx = PseudoRandom.Value(xHash, yHash, 5) * lambda / 2f;
            float dy = PseudoRandom.Value(xHash, yHash, 6) * lambda / 2f;
            return HiperbolicPlains(x - dx, y - dy, lambda, xHash, yHash);
        }

        // A paraboloid with its top of random height at the corner, crossing 0 one cell away
        public static float Parabolic(float x, float y, float lambda, float xHash, float yHash)
        {
            return PseudoRandom.Value(xHash, yHash, 2) * (1f - (x * x + y * y) / (lambda * lambda));
        }

        // The paraboloid centred up to half a cell away from the corner
        public static float DiplacedParabole(float x, float y, float lambda, float xHash, float yHash)
        {
            float dx = PseudoRandom.Value(xHash, yHash, 5) * lambda / 2f;
            float dy = PseudoRandom.Value(xHash, yHash, 6) * lambda / 2f;
            return Parabolic(x - dx, y - dy, lambda, xHash, yHash);
        }

        public static float ParabolicInverse(float x, float y, float lambda, float xHash, float yHash)
        {
            return -Parabolic(x, y, lambda, xHash, yHash);
        }

        // The higher of the paraboloid and its inverse
        public static float ParabolicComposed(float x, float y, float lambda, float xHash, float yHash)
        {
            return System.Math.Max(Parabolic(x, y, lambda, xHash, yHash), ParabolicInverse(x, y, lambda, xHash, yHash));
        }

        // The lower of the paraboloid and its inverse
        public static float ParabolicComposedII(float x, float y, float lambda, float xHash, float yHash)
        {
            return System.Math.Min(Parabolic(x, y, lambda, xHash, yHash), ParabolicInverse(x, y, lambda, xHash, yHash));
        }
    }
}
