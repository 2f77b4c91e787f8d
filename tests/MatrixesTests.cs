/*
 * Tests Matrixes routines on small matrices stored as flat row-major arrays, plus a least-squares
 * line fit that can be worked by hand.
 */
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
        // Multiplying [1 2 3; 4 5 6] by [1 2; 3 4; 5 6] gives a first entry of 1 + 6 + 15 = 22.
        Assert.Equal(new double[] { 22, 28, 49, 64 }, Matrixes.FuncComputeMultMatrix(a, 2, 3, new double[] { 1, 2, 3, 4, 5, 6 }, 3, 2));
        // The determinant of [4 7; 2 6] is 24 − 14 = 10, so the inverse is [6 −7; −2 4] / 10.
        double[] inverse = Matrixes.FuncComputeInverseMatrix(new double[] { 4, 7, 2, 6 }, 2);
        double[] expected = { 0.6, -0.7, -0.2, 0.4 };
        for (int i = 0; i < 4; i++)
            Assert.Equal(expected[i], inverse[i], 12);
        Assert.Equal(10.0, Matrixes.FuncComputeTraceMatrix(new double[] { 1, 2, 3, 4, 5, 6, 7, 8, 4 }, 3));
    }

    [Fact]
    public void ZeroPivotAndMismatchedProduct()
    {
        // A zero pivot is expected to give 1e20. A 2×2 times a 3×2 product is expected to give a
        // zero 2×2 result.
        Assert.Equal(1e20, Matrixes.FuncComputeInverseMatrix(new double[] { 0 }, 1)[0]);
        Assert.Equal(new double[] { 0, 0, 0, 0 }, Matrixes.FuncComputeMultMatrix(new double[] { 1, 2, 3, 4 }, 2, 2, new double[] { 1, 2, 3, 4, 5, 6 }, 3, 2));
    }

    [Fact]
    public void ArrayHelpers()
    {
        double[] a = { 1, 2, 3, 4, 5, 6 };
        // This takes the elements from index 2 up to, but not including, index 5.
        Assert.Equal(new double[] { 3, 4, 5 }, Matrixes.FucnMoveArrayPart(a, 2, 5));
        Assert.Equal(21.0, Matrixes.ArraySumm(a));
        Assert.Equal(3.5, Matrixes.ArrayMeanValue(a));
    }

    [Fact]
    public void AdjustmentFitsLine()
    {
        double[] a = { 1, 1, 1, 2, 1, 3, 1, 4 };
        double[] x = null, q = null, v = null;
        double[] m = Matrixes.Adjustment(a, new double[] { 3.1, 4.9, 7.05, 9.0 }, 4, 2, ref x, ref q, ref v);
        // The normal matrix is [4 10; 10 30], with inverse [1.5 −0.5; −0.5 0.2]. The residuals are
        // Ax − l, for example 1.05 + 1.985 − 3.1 = −0.065. Then vᵀv = 0.02075 divided by 4 − 2
        // gives m0 ≈ 0.10186, so m0·√1.5 ≈ 0.12475 and m0·√0.2 ≈ 0.04555.
        double[] expected = { 1.05, 1.985, -0.065, 0.12, -0.045, -0.01, 0.12475, 0.04555 };
        double[] actual = { x[0], x[1], v[0], v[1], v[2], v[3], m[0], m[1] };
        for (int i = 0; i < expected.Length; i++)
            Assert.Equal(expected[i], actual[i], 5);
        Assert.Equal(0.02075, Matrixes.funcCompPV2(v, new double[] { 1, 0, 0, 0, 0, 1, 0, 0, 0, 0, 1, 0, 0, 0, 0, 1 }, 4), 12);
    }

    [Fact]
    public void AdjustmentWithoutRedundancyLeavesMeanErrorsZero()
    {
        double[] x = null, q = null, v = null;
        double[] m = Matrixes.Adjustment(new double[] { 1, 1, 1, 2 }, new double[] { 3, 5 }, 2, 2, ref x, ref q, ref v);
        // Two observations for two unknowns leave no redundancy, and both mean errors are expected
        // to be zero.
        Assert.Equal(new double[] { 0, 0 }, m);
    }
}
