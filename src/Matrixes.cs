/*
 * Dense matrix arithmetic on row-major one-dimensional double arrays, with the dimensions passed
 * beside each array, plus a least-squares adjustment built on it. Adjustment chains transpose,
 * multiply, in-place inversion and difference to solve the normal equations, then derives
 * residuals and mean errors; funcCompPV2 forms a weighted residual sum. Every method that returns
 * an array allocates a fresh one, except the inverse, which overwrites and returns its input.
 */
using System;

internal class Matrixes
{
    /// <summary>
    /// Copies InitArray[FirstElem] up to InitArray[LenghtOfElements − 1], so the second int is an
    /// end index rather than a count: (a, 2, 5) returns a[2], a[3], a[4].
    /// </summary>
    public static double[] FucnMoveArrayPart(double[] InitArray, int FirstElem, int LenghtOfElements)
    {
        double[] array = null;
        int num = LenghtOfElements - FirstElem;
        Array.Resize(ref array, num);
        for (int i = 0; i < num; i++)
        {
            array[i] = InitArray[i + FirstElem];
        }
        return array;
    }

    /// <summary>
    /// Inverts an N×N matrix in place by N pivot steps down the diagonal with no row exchanges, so
    /// each pivot met must be nonzero, as it is for a symmetric positive-definite matrix such as
    /// AᵀA. Step i sets the pivot to 1/p, divides row i by −p and column i by p, and reduces the
    /// rest. [[2,1],[1,2]] becomes [[0.5,−0.5],[0.5,1.5]] after step 0 and [[2/3,−1/3],[−1/3,2/3]]
    /// after step 1.
    /// </summary>
    public static double[] FuncComputeInverseMatrix(double[] InitMat, int N)
    {
        double[] array = null;
        Array.Resize(ref array, N * N);
        for (int i = 0; i < N; i++)
        {
            int num3 = 0;
            for (int num2 = 0; num2 < N; num2++)
            {
                for (int num4 = 0; num4 < N; num4++)
                {
                    if (num2 == i)
                    {
                        if (num4 == i)
                        {
                            if (InitMat[num4 + num3] == 0.0)
                            {
                                // A zero pivot puts 1e20 only on the diagonal; the other entries
                                // of that step still divide by the zero pivot.
                                array[num4 + num3] = Math.Pow(10.0, 20.0);
                            }
                            else
                            {
                                array[num4 + num3] = 1.0 / InitMat[num4 + num3];
                            }
                        }
                        else
                        {
                            array[num4 + num3] = -(InitMat[num4 + num3] / InitMat[(N + 1) * i]);
                        }
                    }
                    else if (num4 == i)
                    {
                        array[num3 + num4] = InitMat[num3 + i] / InitMat[(N + 1) * i];
                    }
                    else
                    {
                        array[num4 + num3] = InitMat[num4 + num3] - InitMat[N * i + num4] * InitMat[num3 + i] / InitMat[(N + 1) * i];
                    }
                }
                num3 = N + num3;
            }
            // The copy waits until the whole step is done because every entry reads the old row i
            // and column i, which writing in place would already have changed.
            int num5 = 0;
            for (int num6 = 0; num6 < N; num6++)
            {
                for (int num7 = num5; num7 < num5 + N; num7++)
                {
                    InitMat[num7] = array[num7];
                }
                num5 = N + num5;
            }
        }
        return InitMat;
    }

    /// <summary>
    /// Element (r, c) at r·Cols + c moves to c·Rows + r of the Cols×Rows result, so a 2×3
    /// [1,2,3,4,5,6] becomes [1,4,2,5,3,6].
    /// </summary>
    public static double[] FuncComputeTranspMatrix(double[] InitMat, int Rows, int Cols)
    {
        double[] array = null;
        Array.Resize(ref array, Rows * Cols);
        int num = 0;
        if (num <= Rows - 1)
        {
            int num2 = 0;
            while (true)
            {
                int num3 = 0;
                if (num3 <= Cols - 1)
                {
                    int num4 = num;
                    do
                    {
                        array[num4] = InitMat[num2 + num3];
                        num3++;
                        num4 = Rows + num4;
                    }
                    while (num3 <= Cols - 1);
                }
                num++;
                num2 = Cols + num2;
                if (num > Rows - 1)
                    break;
            }
        }
        return array;
    }

    /// <summary>
    /// Element-wise sum over Rows·Cols entries; both inputs must hold at least that many.
    /// </summary>
    public static double[] FuncComputeSummMatrix(double[] InitMat1, double[] InitMat2, int Rows, int Cols)
    {
        double[] array = null;
        Array.Resize(ref array, Rows * Cols);
        if (0 <= Rows - 1)
        {
            int num = 0;
            int num2 = Rows;
            while (true)
            {
                if (0 <= Cols - 1)
                {
                    int num3 = num;
                    int num4 = Cols;
                    do
                    {
                        array[num3] = InitMat1[num3] + InitMat2[num3];
                        num3++;
                        num4--;
                    }
                    while (num4 > 0);
                }
                num = Cols + num;
                num2--;
                if (num2 <= 0)
                    break;
            }
        }
        return array;
    }

    /// <summary>
    /// Element-wise InitMat1 − InitMat2, in that order.
    /// </summary>
    public static double[] FuncComputeDiffMatrix(double[] InitMat1, double[] InitMat2, int Rows, int Cols)
    {
        double[] array = null;
        Array.Resize(ref array, Rows * Cols);
        if (0 <= Rows - 1)
        {
            int num = 0;
            int num2 = Rows;
            while (true)
            {
                if (0 <= Cols - 1)
                {
                    int num3 = num;
                    int num4 = Cols;
                    do
                    {
                        array[num3] = InitMat1[num3] - InitMat2[num3];
                        num3++;
                        num4--;
                    }
                    while (num4 > 0);
                }
                num = Cols + num;
                num2--;
                if (num2 <= 0)
                    break;
            }
        }
        return array;
    }

    /// <summary>
    /// Product of a Rows1×Cols1 and a Rows2×Cols2 matrix; num7 walks column num5 of the second by
    /// steps of Cols2. When Cols1 ≠ Rows2, the Rows1×Cols2 result comes back all zeros.
    /// </summary>
    public static double[] FuncComputeMultMatrix(double[] InitMat1, int Rows1, int Cols1, double[] InitMat2, int Rows2, int Cols2)
    {
        double[] array = null;
        Array.Resize(ref array, Rows1 * Cols2);
        double num = 0.0;
        if (Cols1 == Rows2 && 0 <= Rows1 - 1)
        {
            int num2 = 0;
            int num3 = 0;
            int num4 = Rows1;
            while (true)
            {
                int num5 = 0;
                if (num5 <= Cols2 - 1)
                {
                    do
                    {
                        int num6 = 0;
                        if (num6 <= Cols1 - 1)
                        {
                            int num7 = num5;
                            do
                            {
                                num = InitMat1[num2 + num6] * InitMat2[num7] + num;
                                num6++;
                                num7 = Cols2 + num7;
                            }
                            while (num6 <= Cols1 - 1);
                        }
                        array[num3 + num5] = num;
                        num = 0.0;
                        num5++;
                    }
                    while (num5 <= Cols2 - 1);
                }
                num3 = Cols2 + num3;
                num2 = Cols1 + num2;
                num4--;
                if (num4 <= 0)
                    break;
            }
        }
        return array;
    }

    /// <summary>
    /// Sums InitMat[0], InitMat[N + 1], InitMat[2N + 2] and so on, the diagonal of an N×N matrix.
    /// </summary>
    public static double FuncComputeTraceMatrix(double[] InitMat, int RowsCols)
    {
        double num = 0.0;
        if (0 <= RowsCols - 1)
        {
            int num2 = 0;
            int num3 = RowsCols + 1;
            int num4 = RowsCols;
            do
            {
                num = InitMat[num2] + num;
                num2 = num3 + num2;
                num4--;
            }
            while (num4 > 0);
        }
        return num;
    }

    /// <summary>
    /// Sum of all entries; an empty array gives 0.
    /// </summary>
    public static double ArraySumm(double[] Value)
    {
        int num = Value.GetUpperBound(0) + 1;
        double num2 = 0.0;
        int num3 = num - 1;
        if (0 <= num3)
        {
            int num4 = 0;
            do
            {
                num2 = Value[num4] + num2;
                num4 = checked(num4 + 1);
            }
            while (num4 <= num3);
        }
        return num2;
    }

    /// <summary>
    /// An empty array gives 0.0/0.0, which is NaN rather than an exception, since checked affects
    /// only integer arithmetic.
    /// </summary>
    public static double ArrayMeanValue(double[] Value)
    {
        checked
        {
            int num = Value.GetUpperBound(0) + 1;
            double num2 = num;
            double num3 = 0.0;
            int num4 = num - 1;
            if (0 <= num4)
            {
                int num5 = 0;
                do
                {
                    num3 = Value[num5] + num3;
                    num5++;
                }
                while (num5 <= num4);
            }
            return num3 / num2;
        }
    }

    /// <summary>
    /// Unweighted least squares with A of size Lenght×Find and L of size Lenght×1: X = (AᵀA)⁻¹·Aᵀ·L
    /// and V = A·X − L. Q, X and V are returned through the refs. The return value holds the mean
    /// error of each unknown, μ·√Q_ii.
    /// </summary>
    public static double[] Adjustment(double[] MatA, double[] L, int Lenght, int Find, ref double[] X, ref double[] Q, ref double[] V)
    {
        double[] array = FuncComputeTranspMatrix(MatA, Lenght, Find);
        double[] array2 = FuncComputeMultMatrix(array, Find, Lenght, MatA, Lenght, Find);
        double[] array4 = FuncComputeMultMatrix(array, Find, Lenght, L, Lenght, 1);
        // The inverse overwrites array2, so Q and the normal matrix are the same array.
        double[] array5 = FuncComputeInverseMatrix(array2, Find);
        Q = array5;
        double[] array6 = FuncComputeMultMatrix(array5, Find, Find, array4, Find, 1);
        X = array6;
        double[] array7 = FuncComputeDiffMatrix(FuncComputeMultMatrix(MatA, Lenght, Find, array6, Find, 1), L, Lenght, 1);
        V = array7;
        // VᵀV, the sum of squared residuals, as a 1×1 matrix.
        double[] array8 = FuncComputeMultMatrix(FuncComputeTranspMatrix(array7, Lenght, 1), 1, Lenght, V, Lenght, 1);
        double[] array9 = new double[Find];
        // With Lenght ≤ Find there is no redundancy and the mean errors stay 0; otherwise μ =
        // √(VᵀV/(Lenght − Find)), so 3 observations and 2 unknowns divide by 1.
        if (Lenght > Find)
        {
            double num = Math.Sqrt(array8[0] / (Lenght - Find));
            checked
            {
                if (0 <= Find - 1)
                {
                    int num2 = 0;
                    int num3 = 0;
                    // Stepping by Find + 1 reads the diagonal entries Q_ii.
                    int num4 = Find + 1;
                    do
                    {
                        array9[num2] = Math.Sqrt(Q[num3]) * num;
                        num2++;
                        num3 = num4 + num3;
                    }
                    while (num2 <= Find - 1);
                }
            }
        }
        return array9;
    }

    /// <summary>
    /// Σ P_ii·V_i², reading only the diagonal of the rows×rows weight matrix P; V = [1, 2] with P =
    /// diag(2, 3) gives 2 + 12 = 14.
    /// </summary>
    public static double funcCompPV2(double[] V, double[] P, int rows)
    {
        double num = 0.0;
        int num2 = 0;
        if (0 <= rows - 1)
        {
            int num3 = 0;
            int num4 = rows + 1;
            double num5;
            do
            {
                num5 = V[num2];
                num = P[num3] * (num5 * num5) + num;
                num2 = checked(num2 + 1);
                num3 = num4 + num3;
            }
            while (num2 <= rows - 1);
        }
        return num;
    }
}
