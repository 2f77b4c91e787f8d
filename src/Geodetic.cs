/*
 * Geodetic computations on a shared reference ellipsoid: conversions between geocentric XYZ,
 * latitude/longitude/height and transverse Mercator plane coordinates, reduction of ellipsoid arc
 * lengths to spatial chords, local azimuth and zenith angles, angle wrapping, degree-minute-second
 * text conversion and a normal-distribution sample generator. The conversions and distance
 * reductions all read the static Ellparameters array, which the static constructor leaves as two
 * zeros, so a caller must fill it before using them. Latitudes and longitudes are radians, except
 * the central meridian Lo of ConvertXYToBL, which is in degrees. The text helpers and the sine-law
 * helper work in degrees. QuaterOfAngle supplies the full-circle direction for both the XYZ-to-BLH
 * longitude and the azimuth.
 */
using System;
using System.Globalization;

public class Geodetic
{
    public static double LongOfInitialMeridian;

    public static double Shift_X;

    public static double Shift_Y;

    public static double Scalefactor;

    public static string EllNameparameters;

    /// <summary>
    /// Index 0 is the semi-major axis a and index 1 the inverse flattening α; each method derives f
    /// = 1/α and e² = 2/α − 1/α² from them.
    /// </summary>
    public static double[] Ellparameters;

    public static string SystDigit;

    /// <summary>
    /// Decimal separator of the culture in effect when the class is first used; ConvertXYToBL
    /// splits Y on it to count the integer digits.
    /// </summary>
    public static char SystDigitchar;

    static Geodetic()
    {
        LongOfInitialMeridian = 0.0;
        Shift_X = 0.0;
        Shift_Y = 0.0;
        Scalefactor = 0.5;
        Ellparameters = new double[2];
        SystDigit = CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;
        // Convert.ToChar throws FormatException unless the separator string is exactly one
        // character long.
        SystDigitchar = Convert.ToChar(SystDigit);
    }

    /// <summary>
    /// Turns an ellipsoid arc S_ell between latitudes Lat_start and Lat_end into the straight-line
    /// distance between the two points raised by H_start and H_end. Each end gets the Gaussian mean
    /// radius √(M·N), the arc subtends S_ell/√(R_start·R_end) at the centre, and the law of cosines
    /// on the raised radii gives the chord. A zero S_ell returns 0 without reading Ellparameters.
    /// </summary>
    public static double FuncComputeDistFromElls(double H_start, double H_end, double Lat_start, double Lat_end, double S_ell)
    {
        double ellAlf, num, num2, r, num3, num4, num5;
        double result = 0.0;
        if (S_ell != 0.0)
        {
            num = Ellparameters[0];
            ellAlf = Ellparameters[1];
            num4 = Math.Sqrt(Ma(Lat_start, num, ellAlf) * Na(Lat_start, num, ellAlf));
            num3 = Math.Sqrt(Ma(Lat_end, num, ellAlf) * Na(Lat_end, num, ellAlf));
            double angle = S_ell / Math.Sqrt(num3 * num4);
            num2 = num4 + H_start;
            r = num3 + H_end;
            num5 = Math.Pow(r, 2.0) + Math.Pow(num2, 2.0);
            // d² = r1² + r2² − 2·r1·r2·cos θ.
            result = Math.Sqrt(num5 - Math.Cos(angle) * (num2 * 2.0 * r));
        }
        return result;
    }

    /// <summary>
    /// Returns the chord √((h2 − h1)² + 4R²(1 + h1/R)(1 + h2/R)·sin²(S/2R)), where R is the radius
    /// of curvature in the line's azimuth.
    /// </summary>
    public static double FuncDistFromEllDist(double Hg_start, double Hg_end, double Lat_start, double S_ell, double Line_Azimut)
    {
        double num = Ellparameters[0];
        double ellAlf = Ellparameters[1];
        double flattening = 1.0 / ellAlf;
        // Second eccentricity squared, e′² = 1/(1 − f)² − 1.
        double num2 = 1.0 / Math.Pow(1.0 - flattening, 2.0) - 1.0;
        // First eccentricity e, so num4 is the prime-vertical radius N at Lat_start.
        double num3 = Math.Sqrt(2.0 / ellAlf - Math.Pow(flattening, 2.0));
        double num4 = num / Math.Sqrt(1.0 - Math.Pow(Math.Sin(Lat_start), 2.0) * (num3 * num3));
        // Radius of curvature along the azimuth, N/(1 + e′²·cos²B·cos²A); heading north on the
        // equator it is N/(1 + e′²), the meridian radius there, and heading east it equals N.
        double num5 = num4 / (Math.Pow(Math.Cos(Lat_start) * Math.Cos(Line_Azimut), 2.0) * num2 + 1.0);
        double num6 = Math.Pow(Math.Sin(S_ell / num5 * 0.5), 2.0) * ((Hg_end / num5 + 1.0) * (num5 * 4.0 * num5) * (Hg_start / num5 + 1.0));
        return Math.Sqrt(Math.Pow(Hg_end - Hg_start, 2.0) + num6);
    }

    /// <summary>
    /// Law of sines with degrees: the side opposite AngleInDeg, given CurrentDistance opposite
    /// CurrentAngleInDeg; 30°, 90° and 10 give 5.
    /// </summary>
    public static double FuncDistInTheoremaSin(double AngleInDeg, double CurrentAngleInDeg, double CurrentDistance)
    {
        double num = Math.Sin(AngleInDeg / 180.0 * System.Math.PI) * CurrentDistance;
        return num / Math.Sin(CurrentAngleInDeg / 180.0 * System.Math.PI);
    }

    /// <summary>
    /// Folds an angle in radians into [0, π] with one 2π correction each way, so inputs in [−2π,
    /// 4π] land there: 3π/2 gives π/2, and −π/2 becomes 3π/2 and then π/2.
    /// </summary>
    public static double FuncRemouveHalfPeriod(double AngleValue)
    {
        double num = AngleValue;
        if (AngleValue > 2.0 * System.Math.PI)
        {
            num = AngleValue - 2.0 * System.Math.PI;
        }
        if (num < 0.0)
        {
            num += 2.0 * System.Math.PI;
        }
        if (num > System.Math.PI)
        {
            num -= System.Math.PI;
        }
        return num;
    }

    /// <summary>
    /// The same single-step wrap without the half-period fold, giving [0, 2π] for inputs in [−2π,
    /// 4π]; exactly 2π stays 2π because only larger values are reduced.
    /// </summary>
    public static double FuncRemouvePeriod(double AngleValue)
    {
        double num = AngleValue;
        if (AngleValue > 2.0 * System.Math.PI)
        {
            num = AngleValue - 2.0 * System.Math.PI;
        }
        if (num < 0.0)
        {
            num += 2.0 * System.Math.PI;
        }
        return num;
    }

    /// <summary>
    /// Formats decimal degrees as "D MM SS.SSSSS" with a leading "-" for negatives: 12.51 gives "12
    /// 30 36.00000". Values beyond ±360 give "0 00 00.00000" and NaN gives "0.00000". Zero leaves
    /// val null, which the concatenation treats as empty.
    /// </summary>
    public static string FuncConvertDegAngleToStrAngle(double AngleValue)
    {
        string val = null;
        string decimalSeparator = CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;
        if (!(AngleValue > 360.0) && !(AngleValue < -360.0))
        {
            if (AngleValue < 0.0)
            {
                AngleValue *= -1.0;
                val = "-";
            }
            else if (AngleValue > 0.0)
            {
                val = "";
            }
            else if (AngleValue.ToString() == double.NaN.ToString())
            {
                return "0.00000";
            }
            int num = Convert.ToInt16(Math.Truncate(AngleValue));
            double num2 = (AngleValue - num) * 60.0;
            int num3 = Convert.ToInt16(Math.Truncate(num2));
            float num4 = Convert.ToSingle((num2 - num3) * 60.0);
            // Seconds that round to 60.00000 carry into the minutes; the expected text is built
            // with the culture separator because ToString uses it.
            if (num4.ToString("#0.00000") == "60" + decimalSeparator + "00000")
            {
                num3++;
                num4 = 0f;
            }
            // A carried minute of 60 then carries into the degrees, so 0.99999999999 ends as "1 00
            // 00.00000".
            if (num3.ToString("#0") == "60")
            {
                num++;
                num3 = 0;
            }
            val = val + num.ToString("#0") + " " + num3.ToString("00") + " " + num4.ToString("00.00000");
        }
        else
        {
            val = "0 00 00.00000";
        }
        return val;
    }

    /// <summary>
    /// Straight-line distance between two points in the same Cartesian frame.
    /// </summary>
    public static double ComputeDistance(double X1, double Y1, double Z1, double X2, double Y2, double Z2)
    {
        double num = Math.Pow(X2 - X1, 2.0) + Math.Pow(Y2 - Y1, 2.0);
        return Math.Sqrt(Math.Pow(Z2 - Z1, 2.0) + num);
    }

    /// <summary>
    /// "12 30 36" gives 12 + 0.5 + 0.01 = 12.51, and a minus on the degrees applies to the minutes
    /// and seconds too, so "-0 30" gives −0.5. Only the seconds token has '.' and ',' mapped to
    /// the culture separator. With four tokens the first is skipped, other counts return 0, and
    /// doubled spaces add empty tokens to the count.
    /// </summary>
    public static double ConvertTxtStrToDblAngleDegrees(string TxtStr)
    {
        string decimalSeparator = CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;
        string[] array = TxtStr.Split(' ');
        double result = 0.0;
        switch (array.Length)
        {
            case 1:
                result = Convert.ToDouble(array[0]);
                break;
            case 2:
            {
                double num2 = Convert.ToDouble(array[1]) / 60.0;
                result = Convert.ToDouble(array[0]) + (array[0].StartsWith('-') ? -num2 : num2);
                break;
            }
            case 3:
            {
                double num2 = Convert.ToDouble(array[2].Replace(".", decimalSeparator).Replace(",", decimalSeparator)) / 3600.0;
                double num4 = Convert.ToDouble(array[1]) / 60.0;
                result = Convert.ToDouble(array[0]) + (array[0].StartsWith('-') ? -(num4 + num2) : num4 + num2);
                break;
            }
            case 4:
            {
                double num2 = Convert.ToDouble(array[3].Replace(".", decimalSeparator).Replace(",", decimalSeparator)) / 3600.0;
                double num3 = Convert.ToDouble(array[2]) / 60.0;
                result = Convert.ToDouble(array[1]) + (array[1].StartsWith('-') ? -(num3 + num2) : num3 + num2);
                break;
            }
        }
        return result;
    }

    /// <summary>
    /// Hands back the shared ellipsoid name, semi-major axis and inverse flattening through the
    /// refs.
    /// </summary>
    public static void EllParams(ref string EllName, ref double EllA, ref double EllAlf)
    {
        EllName = EllNameparameters;
        EllA = Ellparameters[0];
        EllAlf = Ellparameters[1];
    }

    /// <summary>
    /// Prime-vertical radius N = a/√(1 − e²·sin²B), with B in radians, a = EllAxis and e² =
    /// 2/EllAlf − 1/EllAlf²; at the equator N = a.
    /// </summary>
    public static double Na(double Latitude, double EllAxis, double EllAlf)
    {
        double num = Math.Sqrt(2.0 / EllAlf - Math.Pow(1.0 / EllAlf, 2.0));
        double num2 = EllAxis / Math.Sqrt(1.0 - Math.Pow(Math.Sin(Latitude), 2.0) * (num * num));
        return num2;
    }

    /// <summary>
    /// Meridian radius M = a(1 − e²)/(1 − e²·sin²B)^1.5; at the equator it is a(1 − e²), its
    /// smallest value, and it grows toward the poles.
    /// </summary>
    public static double Ma(double Latitude, double EllAxis, double EllAlf)
    {
        double num = Math.Sqrt(2.0 / EllAlf - Math.Pow(1.0 / EllAlf, 2.0));
        double num2 = num * num;
        double num3 = (1.0 - num2) * EllAxis / Math.Pow(1.0 - Math.Pow(Math.Sin(Latitude), 2.0) * num2, 1.5);
        return num3;
    }

    /// <summary>
    /// Geocentric X, Y, Z to latitude, longitude (radians) and ellipsoid height in one closed-form
    /// pass, with no iteration.
    /// </summary>
    public static double[] ConvertXYZToBLH(double X, double Y, double Z)
    {
        double[] array = null;
        Array.Resize(ref array, 3);
        double num = Ellparameters[0];
        double ellAlf = Ellparameters[1];
        double num2 = Math.Sqrt(X * X + Y * Y);
        double num3 = 2.0 / ellAlf;
        double flattening = 1.0 / ellAlf;
        double num4 = Math.Sqrt(num3 - Math.Pow(flattening, 2.0));
        double num5 = 1.0 - flattening;
        double num6 = Math.Sqrt(1.0 / Math.Pow(num5, 2.0) - 1.0);
        // Auxiliary angle θ = atan(Z/((1 − f)·p)), with p the distance from the Z axis; it feeds
        // the sin³θ and cos³θ corrections below.
        double num7 = Math.Atan(Z / num5 / num2);
        // num6·num4·num is e′·e·a = e²a/(1 − f), which equals e′²·b.
        double num8 = Math.Pow(Math.Sin(num7), 3.0) * (num6 * num4 * num) + Z;
        array[0] = Math.Atan(num8 / (num2 - Math.Pow(Math.Cos(num7), 3.0) * (num4 * num4 * num)));
        // Longitude from QuaterOfAngle lies in [0, 2π), so a point at 10° west comes back as about
        // 350° in radians.
        array[1] = QuaterOfAngle(Y, X);
        double num10 = num / Math.Sqrt(1.0 - Math.Pow(Math.Sin(array[0]), 2.0) * (num4 * num4));
        // Height is p/cos B − N, measured along the ellipsoid normal.
        array[2] = num2 / Math.Cos(array[0]) - num10;
        return array;
    }

    /// <summary>
    /// Latitude B and longitude L in radians plus height H to geocentric XYZ: X and Y scale (N +
    /// H)·cos B, and Z is ((1 − e²)N + H)·sin B. B = L = H = 0 gives (a, 0, 0).
    /// </summary>
    public static double[] ConvertBLHToXYZ(double B, double L, double H)
    {
        double[] array = null;
        Array.Resize(ref array, 3);
        double num = Ellparameters[0];
        double ellAlf = Ellparameters[1];
        double num2 = 2.0 / ellAlf;
        double flattening = 1.0 / ellAlf;
        double num3 = Math.Sqrt(num2 - Math.Pow(flattening, 2.0));
        double num5 = num / Math.Sqrt(1.0 - Math.Pow(Math.Sin(B), 2.0) * (num3 * num3));
        double num6 = num5 + H;
        double num7 = Math.Cos(B) * num6;
        array[0] = Math.Cos(L) * num7;
        array[1] = Math.Sin(L) * num7;
        array[2] = Math.Sin(B) * ((1.0 - num3 * num3) * num5 + H);
        return array;
    }

    /// <summary>
    /// Plane northing X and easting Y, both strings parsed with the current culture, to latitude
    /// and longitude in radians by the inverse transverse Mercator series. Without MSK, a
    /// non-negative Y with 7 or 8 integer digits carries the zone in its first 1 or 2 digits: the
    /// central meridian is zone·6 − 3 degrees and 500000 is taken from the rest. A shorter or
    /// negative Y uses Lo instead. With MSK, Lo is used and dX, dY are taken from X and Y.
    /// </summary>
    public static double[] ConvertXYToBL(string X, string Y_WithNZone, double k0, double Lo, double dX, double dY, bool MSK)
    {
        double[] array = new double[2];
        double num = Ellparameters[0];
        double ellAlf = Ellparameters[1];
        double num2 = 2.0 / ellAlf;
        double flattening = 1.0 / ellAlf;
        double num3 = Math.Sqrt(num2 - Math.Pow(flattening, 2.0));
        double num4 = 1.0 - num3 * num3;
        double num5 = num3 / Math.Sqrt(num4);
        double num6 = 0.0;
        double num7 = 0.0;
        double num8 = Convert.ToDouble(X);
        if (!MSK)
        {
            // An empty Y makes Substring throw ArgumentOutOfRangeException.
            if (!(Y_WithNZone.Substring(0, 1) == "-"))
            {
                char[] separator = new char[1] { Geodetic.SystDigitchar };
                if (Y_WithNZone.Split(separator)[0].Length >= 7)
                {
                    char[] separator2 = new char[1] { Geodetic.SystDigitchar };
                    if (Y_WithNZone.Split(separator2)[0].Length == 7)
                    {
                        // "4500000" has 7 integer digits: zone 4, central meridian 21°, easting
                        // 500000 − 500000 = 0.
                        num6 = Convert.ToDouble(Y_WithNZone.Substring(0, 1)) * 6.0 - 3.0;
                        num7 = Convert.ToDouble(Y_WithNZone.Substring(1)) - 500000.0;
                    }
                    else
                    {
                        char[] separator3 = new char[1] { Geodetic.SystDigitchar };
                        if (Y_WithNZone.Split(separator3)[0].Length == 8)
                        {
                            num6 = Convert.ToDouble(Y_WithNZone.Substring(0, 2)) * 6.0 - 3.0;
                            num7 = Convert.ToDouble(Y_WithNZone.Substring(2)) - 500000.0;
                        }
                    }
                }
                else
                {
                    num6 = Lo;
                    num7 = Convert.ToDouble(Y_WithNZone) - 500000.0;
                }
            }
            else
            {
                num6 = Lo;
                num7 = Convert.ToDouble(Y_WithNZone) - 500000.0;
            }
        }
        else
        {
            num6 = Lo;
            num7 = Convert.ToDouble(Y_WithNZone) - dY;
            num8 -= dX;
        }
        // x below is the rectifying latitude μ: northing over k0·a times the series 1 − e²/4 −
        // 3e⁴/64 − 5e⁶/256.
        double num9 = 1.0 - Math.Pow(num3, 2.0) * 0.25;
        double num10 = num9 - Math.Pow(num3, 4.0) * 3.0 * 0.015625;
        double x = num8 / k0 / ((num10 - Math.Pow(num3, 6.0) * 5.0 * 0.00390625) * num);
        // e1 = (1 − √(1 − e²))/(1 + √(1 − e²)), the parameter of the series in sin 2μ to sin 8μ
        // that gives the footpoint latitude x2.
        double num11 = 1.0 - Math.Sqrt(num4);
        double num12 = num11 / (Math.Sqrt(num4) + 1.0);
        double num13 = Math.Pow(num12, 2.0) * 1.3125;
        double num14 = num13 - Math.Pow(num12, 4.0) * 1.71875;
        double num15 = Math.Sin(x * 4.0) * num14;
        double num16 = num12 * 1.5 - Math.Pow(num12, 3.0) * 0.84375;
        double num17 = Math.Sin(x * 2.0) * num16;
        double num18 = num17 + x + num15;
        double num19 = Math.Sin(x * 6.0) * (Math.Pow(num12, 3.0) * 151.0 / 96.0) + num18;
        double x2 = Math.Sin(x * 8.0) * (Math.Pow(num12, 4.0) * 1097.0 * 0.001953125) + num19;
        // num21 is C = e′²cos²φ1, num22 is T = tan²φ1, num24 and num25 are N and M at the
        // footpoint, and num26 is D = easting/(N·k0).
        double num20 = Math.Cos(x2) * (num5 * num5);
        double num21 = Math.Cos(x2) * num20;
        double num22 = Math.Tan(x2) * Math.Tan(x2);
        double num24 = num / Math.Sqrt(1.0 - Math.Pow(Math.Sin(x2), 2.0) * (num3 * num3));
        double num25 = Ma(x2, num, ellAlf);
        double num26 = num7 / num24 / k0;
        double num27 = num26 * num26 * 0.5 - Math.Pow(num26, 4.0) * (num22 * 3.0 + 5.0 + num21 * 10.0 - num21 * 4.0 * num21 - num5 * 9.0 * num5) / 24.0;
        double num28 = num21 * 3.0 * num21;
        double num29 = num27 + Math.Pow(num26, 6.0) * (num22 * 90.0 + 61.0 + num21 * 298.0 + num22 * 45.0 * num22 - num5 * 252.0 * num5 - num28) / 720.0;
        // Latitude is φ1 minus (N·tan φ1/M) times the D², D⁴ and D⁶ series.
        array[0] = x2 - Math.Tan(x2) * num24 / num25 * num29;
        double num30 = num26 - Math.Pow(num26, 3.0) * (num22 * 2.0 + 1.0 + num21) / 6.0;
        double num31 = num30 + Math.Pow(num26, 5.0) * (5.0 - num21 * 2.0 + num22 * 28.0 - num28 + num5 * 8.0 * num5 + num22 * 24.0 * num22) / 120.0;
        // Longitude is the D, D³, D⁵ series over cos φ1, plus the central meridian converted from
        // degrees. X "0" with Y "4500000" zeroes every term, giving B = 0 and L = 21° ≈ 0.3665
        // rad.
        array[1] = num31 / Math.Cos(x2) + num6 / 180.0 * System.Math.PI;
        return array;
    }

    /// <summary>
    /// Forward transverse Mercator from Lat and Long in radians to northing array[0] and easting
    /// array[1]. Lo is taken from Long directly, so here it must be in radians. No false easting or
    /// zone prefix is added: dX and dY carry them, so output meant for the zoned form of
    /// ConvertXYToBL needs dY = zone·1000000 + 500000.
    /// </summary>
    public static double[] ConvertBLToXY(double Lat, double Long, double Lo, double k0, double dX, double dY)
    {
        double[] array = new double[2];
        double num = Ellparameters[0];
        double ellAlf = Ellparameters[1];
        double num2 = 2.0 / ellAlf;
        double flattening = 1.0 / ellAlf;
        double eccentricity = Math.Sqrt(num2 - Math.Pow(flattening, 2.0));
        double num3 = eccentricity / Math.Sqrt(1.0 - eccentricity * eccentricity);
        double num5 = num / Math.Sqrt(1.0 - Math.Pow(Math.Sin(Lat), 2.0) * (eccentricity * eccentricity));
        double num6 = Math.Tan(Lat) * Math.Tan(Lat);
        double num7 = Math.Cos(Lat) * (num3 * num3);
        double num8 = Math.Cos(Lat) * num7;
        // A = cos φ·(λ − λ0); num8 is C = e′²cos²φ and num6 is T = tan²φ.
        double num9 = Math.Cos(Lat) * (Long - Lo);
        double num10 = Math.Sin(Lat * 2.0);
        double num11 = Math.Sin(Lat * 4.0);
        double num12 = Math.Sin(Lat * 6.0);
        double num13 = Math.Pow(eccentricity, 2.0);
        double num14 = Math.Pow(eccentricity, 4.0);
        double num15 = Math.Pow(eccentricity, 6.0);
        double num16 = num6 * num6;
        double num17 = Math.Pow(num9, 6.0) * (61.0 - num6 * 58.0 + num16 + num8 * 600.0 - num3 * 330.0 * num3) / 720.0;
        double num18 = num17 + (Math.Pow(num9, 4.0) * (5.0 - num6 + num8 * 9.0 + num8 * 4.0 * num8) / 24.0 + num9 * num9 * 0.5);
        double num19 = num14 * 3.0;
        double num20 = num15 * 45.0 * 0.0009765625;
        // Northing is k0 times the meridian arc (the φ, sin 2φ, sin 4φ, sin 6φ bracket times a)
        // plus N·tan φ times the A², A⁴, A⁶ series, then dX. Lat = 0 with Long = Lo gives exactly
        // dX and dY.
        array[0] = (Math.Tan(Lat) * num5 * num18 + ((1.0 - num13 * 0.25 - num19 * 0.015625 - num15 * 5.0 * 0.00390625) * Lat - (num13 * 3.0 * 0.125 + num19 * 0.03125 + num20) * num10 + (num14 * 15.0 * 0.00390625 + num20) * num11 - num15 * 35.0 / 3072.0 * num12) * num) * k0 + dX;
        double num21 = Math.Pow(num9, 5.0) * (5.0 - num6 * 18.0 + num16 + num8 * 72.0 - num3 * 58.0 * num3) / 120.0 + ((1.0 - num6 + num8) * num9 * num9 * num9 / 6.0 + num9);
        array[1] = num21 * (num5 * k0) + dY;
        return array;
    }

    /// <summary>
    /// Rotates a geocentric difference into the local frame at (Lat, Long): east = −sinL·dx +
    /// cosL·dy, north = cosB·dz − sinB(cosL·dx + sinL·dy). The azimuth runs clockwise from north in
    /// [0, 2π); at Lat = Long = 0, a positive dy points east and returns π/2.
    /// </summary>
    public static double ComputeAzimut(double Lat, double Long, double dx, double dy, double dz)
    {
        double num = Math.Cos(Long) * dy;
        double y = num - Math.Sin(Long) * dx;
        double num2 = Math.Cos(Lat) * dz;
        double num3 = Math.Cos(Long) * dx;
        double num4 = num3 + Math.Sin(Long) * dy;
        double x = num2 - Math.Sin(Lat) * num4;
        return QuaterOfAngle(y, x);
    }

    /// <summary>
    /// Zenith angle in [0, π]: acos of the local up component cosB(cosL·dx + sinL·dy) + sinB·dz
    /// over the vector length. A zero vector gives 0/0 and so NaN.
    /// </summary>
    public static double ComputeZenit(double Lat, double Long, double dx, double dy, double dz)
    {
        double num = Math.Cos(Long) * dx;
        double num2 = num + Math.Sin(Long) * dy;
        double num3 = Math.Cos(Lat) * num2;
        double num4 = Math.Sin(Lat) * dz + num3;
        double distance = Math.Sqrt(dx * dx + dy * dy + dz * dz);
        return Math.Acos(num4 / distance);
    }

    /// <summary>
    /// Inverse of ComputeAzimut and ComputeZenit: the local north, east and up parts D·sinZ·cosA,
    /// D·sinZ·sinA and D·cosZ are rotated back to geocentric dx, dy, dz. Zenit = 0 gives D times
    /// (cosB·cosL, cosB·sinL, sinB).
    /// </summary>
    public static double[] ComputeDXYZ(double Lat, double Long, double Distance, double Azimut, double Zenit)
    {
        double[] array = null;
        double num = Math.Sin(Lat);
        double num2 = Math.Cos(Lat);
        double num3 = Math.Sin(Long);
        double num4 = Math.Cos(Long);
        double num5 = Math.Sin(Zenit) * Distance;
        double num6 = Math.Cos(Azimut) * num5;
        double num8 = Math.Sin(Azimut) * num5;
        double num9 = Math.Cos(Zenit) * Distance;
        Array.Resize(ref array, 3);
        array[0] = (0.0 - num4 * num) * num6 + (0.0 - num3) * num8 + num4 * num2 * num9;
        array[1] = (0.0 - num3 * num) * num6 + num8 * num4 + num3 * num2 * num9;
        array[2] = num6 * num2 + num8 * 0.0 + num9 * num;
        return array;
    }

    /// <summary>
    /// Direction of the vector (B, A) in [0, 2π), measured from the B axis toward the A axis.
    /// A vector along an axis gives 0, π/2, π or 3π/2, and the zero vector gives 0.
    /// </summary>
    public static double QuaterOfAngle(double A, double B)
    {
        // Each quadrant takes atan|A/B| and places it, so A = −1, B = 1 gives 2π − π/4 = 7π/4.
        double result = 0.0;
        if (A > 0.0)
        {
            if (B > 0.0)
            {
                double num = A / B;
                if (num < 0.0)
                {
                    num = -num;
                }
                result = Math.Atan(num);
            }
            else
            {
                if (B < 0.0)
                {
                    double num2 = A / B;
                    if (num2 < 0.0)
                    {
                        num2 = -num2;
                    }
                    result = System.Math.PI - Math.Atan(num2);
                }
                else
                {
                    result = System.Math.PI / 2.0;
                }
            }
        }
        else
        {
            if (A < 0.0)
            {
                if (B < 0.0)
                {
                    double num3 = A / B;
                    if (num3 < 0.0)
                    {
                        num3 = -num3;
                    }
                    result = Math.Atan(num3) + System.Math.PI;
                }
                else
                {
                    if (B > 0.0)
                    {
                        double num4 = A / B;
                        if (num4 < 0.0)
                        {
                            num4 = -num4;
                        }
                        result = 2.0 * System.Math.PI - Math.Atan(num4);
                    }
                    else
                    {
                        result = 1.5 * System.Math.PI;
                    }
                }
            }
            else if (B < 0.0)
            {
                result = System.Math.PI;
            }
        }
        return result;
    }

    /// <summary>
    /// Absolute value; −0.0 and NaN come back unchanged because neither compares below 0.
    /// </summary>
    public static double Module(double Value)
    {
        if (Value < 0.0)
        {
            Value = -Value;
        }
        return Value;
    }

    /// <summary>
    /// Hours to "HH MM SS.S" with two-digit hours, one decimal on the seconds and a carry when they
    /// round to 60.0, so 1.5 gives "01 30 00.0". Values beyond ±360 give "00 00 00.0".
    /// </summary>
    public static string FuncConvertHourVualueToString(float HourVualue)
    {
        string val;
        string decimalSeparator = CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;
        if (!(HourVualue > 360f) && !(HourVualue < -360f))
        {
            val = "";
            int num = Convert.ToInt16(Math.Truncate(HourVualue));
            double num2 = ((double)HourVualue - num) * 60.0;
            int num3 = Convert.ToInt16(Math.Truncate(num2));
            float num4 = Convert.ToSingle((num2 - num3) * 60.0);
            if (num4.ToString("00.0") == "60" + decimalSeparator + "0")
            {
                num3++;
                num4 = 0f;
            }
            if (num3.ToString("#0") == "60")
            {
                num++;
                num3 = 0;
            }
            val = val + num.ToString("00") + " " + num3.ToString("00") + " " + num4.ToString("00.0");
        }
        else
        {
            val = "00 00 00.0";
        }
        return val;
    }

    /// <summary>
    /// Normal density exp(−(X − Mx)²/(2σ²))/(σ√(2π)) with σ = RmsValue; at X = Mx and σ = 1 it is
    /// about 0.3989.
    /// </summary>
    public static double FuncNormalRaspred(double RmsValue, double X, double Mx)
    {
        double num = Math.Pow(X - Mx, 2.0) * 0.5;
        return 1.0 / (Math.Pow(Math.E, num / Math.Pow(RmsValue, 2.0)) * (Math.Sqrt(System.Math.PI * 2.0) * RmsValue));
    }

    /// <summary>
    /// Uses 21 bins of width 6·RmsValue/21; RmsValue 1 gives 0.2857, so the bin offsets span ±2.857
    /// and the bins ±3. Bin counts follow the density at the bin offsets, and values are drawn
    /// uniformly inside each bin, centred on its offset.
    /// </summary>
    public static double[] GenerateRandomValues(float RmsValue, int HowMatchValuesNeed)
    {
        double[] array = null;
        int[] array2 = null;
        double[] array3 = null;
        double[] array4 = null;
        double num = Math.Sqrt(System.Math.PI * 2.0);
        double num8 = 0.0;
        Random random = new Random();
        float num9 = (float)(RmsValue * 6.0 / 21.0);
        Array.Resize(ref array, 21);
        Array.Resize(ref array2, 21);
        Array.Resize(ref array3, HowMatchValuesNeed);
        // Density at each bin offset (k − 10)·w for k = 0 to 20; num8 collects their sum.
        for (int num10 = 0; num10 <= 20; num10++)
        {
            double num11 = Math.Pow((num10 - 10) * (double)num9, 2.0) * 0.5;
            double num12 = 1.0 / (Math.Pow(Math.E, num11 / Math.Pow(RmsValue, 2.0)) * (num * RmsValue));
            array[num10] = num12;
            num8 += array[num10];
        }
        // Scaling makes the expected bin counts sum to HowMatchValuesNeed.
        double num13 = HowMatchValuesNeed / num8;
        num8 = 0.0;
        for (int num14 = 0; num14 <= 20; num14++)
        {
            array[num14] *= num13;
            array2[num14] = Convert.ToInt32(array[num14]);
            num8 += array2[num14];
        }
        int num15 = Convert.ToInt32(num8);
        if (num15 != HowMatchValuesNeed)
        {
            // Convert.ToInt32 rounds half to even, so the rounded counts can miss the total; the
            // centre bin absorbs the difference.
            array2[10] = HowMatchValuesNeed - num15 + array2[10];
        }
        int num16 = 0;
        for (int num17 = 0; num17 <= 20; num17++)
        {
            int num18 = 0;
            if (0 < array2[num17])
            {
                // Bin k covers [(k − 10.5)·w, (k − 9.5)·w) in thousandths, so random.Next draws
                // integers and every value is a multiple of 0.001. When both bounds round to the
                // same integer, Next returns that lower bound.
                int num19 = num17 - 9;
                float num20 = (float)((num19 - 1.5) * num9 * 1000.0);
                float num21 = (float)((num19 - 0.5) * num9 * 1000.0);
                do
                {
                    int minValue = Convert.ToInt32(num20);
                    int maxValue = Convert.ToInt32(num21);
                    array3[num16] = Convert.ToDouble(random.Next(minValue, maxValue)) / 1000.0;
                    num16++;
                    num18++;
                }
                while (num18 < array2[num17]);
            }
        }
        Array.Resize(ref array4, HowMatchValuesNeed);
        int num22 = 0;
        if (0 < HowMatchValuesNeed)
        {
            // Draws HowMatchValuesNeed indexes at random with replacement, so the order is mixed
            // but some generated values can repeat and others drop out.
            do
            {
                array4[num22] = array3[random.Next(HowMatchValuesNeed)];
                num22++;
            }
            while (num22 < HowMatchValuesNeed);
        }
        return array4;
    }
}
