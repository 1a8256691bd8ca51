using System;

namespace GenericLatticeNoiseAlgorithm
{
    /// <summary>
    /// Seeded values in -1..1 for the lattice corners. A corner is found by its pixel coordinates,
    /// multiplied by the scale, and an index that gives it several independent values.
    /// </summary>
    public static class PseudoRandom
    {
        // Cells of the table on each axis; coordinates beyond its sides wrap round. Corners span
        // -512..2048 scaled pixels, 10240 quarter-pixel cells, so none of them repeats another
        private const int TableSize = 16384;
        private const int TableMask = TableSize - 1;
        // Scaled coordinates are counted in quarter pixels, the finest corner spacing: 4096 px gives
        // a scale of 0.25
        private const float Resolution = 4f;

        private static int seed;
        private static bool cSharpRandomUsed = true;
        private static float scale = 1f;
        // Filled from System.Random at Initiate: a shuffled order of the cells and a value for each
        private static int[] permutation = new int[TableSize];
        private static float[] values = new float[TableSize];

        public static void Initiate(int newSeed)
        {
            seed = newSeed;
            Random random = new Random(newSeed);
            for (int i = 0; i < TableSize; i++)
            {
                permutation[i] = i;
                values[i] = (float)(random.NextDouble() * 2 - 1);
            }
            // Fisher-Yates shuffle
            for (int i = TableSize - 1; i > 0; i--)
            {
                int j = random.Next(i + 1);
                int swap = permutation[i];
                permutation[i] = permutation[j];
                permutation[j] = swap;
            }
        }

        // True takes the values from the table that System.Random filled, false from an integer hash
        public static void SetCSharpRandomClasUsed(bool used)
        {
            cSharpRandomUsed = used;
        }

        public static void SetScale(float newScale)
        {
            scale = newScale;
        }

        /// <summary>
        /// The value in -1..1 of the corner at pixel coordinates xHash, yHash for the given index.
        /// </summary>
        public static float Value(float xHash, float yHash, int index)
        {
            int x = (int)System.Math.Round(xHash * scale * Resolution);
            int y = (int)System.Math.Round(yHash * scale * Resolution);

            if (cSharpRandomUsed)
            {
                // The mask wraps negative coordinates round too
                return values[permutation[(permutation[(permutation[x & TableMask] + y) & TableMask] + index) & TableMask]];
            }

            // Mixes the corner, the index and the seed, then spreads the bits over the whole word
            uint hash = (uint)x * 0x8DA6B343u + (uint)y * 0xD8163841u + (uint)index * 0xCB1AB31Fu + (uint)seed * 0x9E3779B9u;
            hash ^= hash >> 16;
            hash *= 0x85EBCA6Bu;
            hash ^= hash >> 13;
            hash *= 0xC2B2AE35u;
            hash ^= hash >> 16;
            // The top 24 bits give 0..2, moved to -1..1
            return (hash >> 8) / 8388608f - 1f;
        }
    }
}
