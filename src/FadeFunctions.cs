namespace GenericLatticeNoiseAlgorithm
{
    /// <summary>
    /// Fades of the form of MainWindow.FadeFunction: x and y are a pixel's place in its lattice
    /// cell, each 0..1, and the result is the weight of the corner at the origin. Each is 1 at
    /// (0, 0) and 0 along the far sides x = 1 and y = 1.
    /// </summary>
    public static class FadeFunctions
    {
        // Cubic smoothstep 3t² - 2t³ on each axis, turned to fall from 1 to 0
        public static float Hermite(float x, float y)
        {
            return (1f - x * x * (3f - 2f * x)) * (1f - y * y * (3f - 2f * y));
        }

        // Quintic smoothstep 6t⁵ - 15t⁴ + 10t³ on each axis, turned to fall from 1 to 0
        public static float HermiteQuintic(float x, float y)
        {
            return (1f - x * x * x * (x * (6f * x - 15f) + 10f)) * (1f - y * y * y * (y * (6f * y - 15f) + 10f));
        }

        // Logistic curve centred on 0.5, written with tanh, and brought to 1 at 0 and 0 at 1
        public static float Sigmoid(float x, float y)
        {
            float fx = 0.5f - 0.5f * (float)(System.Math.Tanh(5 * (x - 0.5)) / System.Math.Tanh(2.5));
            float fy = 0.5f - 0.5f * (float)(System.Math.Tanh(5 * (y - 0.5)) / System.Math.Tanh(2.5));
            return fx * fy;
        }

        // The same logistic curve, four times steeper, so the weight falls almost at once mid-cell
        public static float ExtremeSigmoid(float x, float y)
        {
            float fx = 0.5f - 0.5f * (float)(System.Math.Tanh(20 * (x - 0.5)) / System.Math.Tanh(10));
            float fy = 0.5f - 0.5f * (float)(System.Math.Tanh(20 * (y - 0.5)) / System.Math.Tanh(10));
            return fx * fy;
        }

        // The mean of the Hermite and the sigmoid fades
        public static float HermiteSigmoid(float x, float y)
        {
            return (Hermite(x, y) + Sigmoid(x, y)) / 2f;
        }

        // A straight fall on each axis
        public static float Linear(float x, float y)
        {
            return (1f - x) * (1f - y);
        }

        // Hermite of the squared place, so its middle moves from 0.5 to about 0.71
        public static float HermiteDisplaced(float x, float y)
        {
            return Hermite(x * x, y * y);
        }

        // Falls straight with the larger of the two distances
        public static float Pyramid(float x, float y)
        {
            return 1f - System.Math.Max(x, y);
        }
    }
}
