using Xunit;

public class MatrixesTests
{
    [Fact]
    public void MatrixAlgebra()
    {
        double[] a = { 1, 2, 3, 4, 5, 6 };
        Assert.Equal(new double[] { 1, 4, 2, 5, 3, 6 }, Matrixes.FuncComputeTranspMatrix(a, 2, 3));
        Assert.Equal(new double[] { 2, 4, 6, 8, 10, 12 }, Matrixes.FuncComputeSummMatrix(a, a, 2, 3));
        Assert.Equal(new double[] { 0, 1, 2, 3, 4, 5 }, Matrixes.FuncComputeDiffMatrix(a, new double[] { 1, 1, 1, 1, 1, 1 }, 2, 3));
        Assert.Equal(new double[] { 22, 28, 49, 64 }, Matrixes.FuncComputeMultMatrix(a, 2, 3, new double[] { 1, 2, 3, 4, 5, 6 }, 3, 2));
        double[] inverse = Matrixes.FuncComputeInverseMatrix(new double[] { 4, 7, 2, 6 }, 2);
        double[] expected = { 0.6, -0.7, -0.2, 0.4 };
        for (int i = 0; i < 4; i++)
            Assert.Equal(expected[i], inverse[i], 12);
        Assert.Equal(10.0, Matrixes.FuncComputeTraceMatrix(new double[] { 1, 2, 3, 4, 5, 6, 7, 8, 4 }, 3));
    }

    [Fact]
    public void ZeroPivotAndMismatchedProduct()
    {
        Assert.Equal(1e20, Matrixes.FuncComputeInverseMatrix(new double[] { 0 }, 1)[0]);
        Assert.Equal(new double[] { 0, 0, 0, 0 }, Matrixes.FuncComputeMultMatrix(new double[] { 1, 2, 3, 4 }, 2, 2, new double[] { 1, 2, 3, 4, 5, 6 }, 3, 2));
    }

    [Fact]
    public void ArrayHelpers()
    {
        double[] a = { 1, 2, 3, 4, 5, 6 };
        Assert.Equal(new double[] { 3, 4, 5 }, Matrixes.FucnMoveArrayPart(a, 2, 5));
        Assert.Equal(21.0, Matrixes.ArraySumm(a));
        Assert.Equal(3.5, Matrixes.ArrayMeanValue(a));
    }
}
