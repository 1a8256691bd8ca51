/*
 * Checks that Auxiliary.JaggedArray gives every level of a two- and a three-level jagged array its
 * requested length.
 */
using GenericLatticeNoiseAlgorithm;
using Xunit;

public class AuxiliaryTests
{
    [Fact]
    public void JaggedArrayGivesTheShapesOfTheHeightAndSplatMaps()
    {
        float[][] heightmap = Auxiliary.JaggedArray<float[][]>(4097, 4097);
        Assert.Equal(4097, heightmap.Length);
        Assert.Equal(4097, heightmap[4096].Length);
        // Rows come from separate CreateLevel calls, not from one shared array.
        Assert.NotSame(heightmap[0], heightmap[1]);

        float[][][] splatmap = Auxiliary.JaggedArray<float[][][]>(4096, 4096, 4);
        Assert.Equal(4096, splatmap.Length);
        Assert.Equal(4096, splatmap[4095].Length);
        Assert.Equal(4, splatmap[4095][4095].Length);
    }
}
