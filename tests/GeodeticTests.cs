/*
 * Checks the static Geodetic routines against hand-worked values and round trips. These cover
 * Cartesian and grid conversions, chord lengths, azimuth and zenith angles, angle text in both
 * directions, angle reduction and a normal-error generator. Every test reads the ellipsoid from
 * Geodetic's static state, which the constructor resets before each test.
 */
using System;
using Xunit;

public class GeodeticTests
{
    const double Deg = Math.PI / 180.0;

    public GeodeticTests()
    {
        Geodetic.EllNameparameters = "WGS84";
        Geodetic.Ellparameters = new double[] { 6378137.0, 298.257223563 };
    }

    [Fact]
    public void EllipsoidIsReadBack()
    {
        string name = null;
        double a = 0, alf = 0;
        Geodetic.EllParams(ref name, ref a, ref alf);
        Assert.Equal("WGS84", name);
        Assert.Equal(6378137.0, a);
        Assert.Equal(298.257223563, alf);
    }

    [Fact]
    public void RadiiOfCurvature()
    {
        double a = 6378137.0, f = 1 / 298.257223563, e2 = f * (2 - f);
        // With e² = f(2 − f), and the inverse flattening as the last argument, N equals a at the
        // equator and M equals a(1 − e²). At the pole both equal a/√(1 − e²).
        Assert.Equal(a, Geodetic.Na(0, a, 298.257223563), 6);
        Assert.Equal(a * (1 - e2), Geodetic.Ma(0, a, 298.257223563), 6);
        Assert.Equal(a / Math.Sqrt(1 - e2), Geodetic.Na(Math.PI / 2, a, 298.257223563), 6);
        Assert.Equal(a / Math.Sqrt(1 - e2), Geodetic.Ma(Math.PI / 2, a, 298.257223563), 6);
    }

    [Fact]
    public void GeodeticToCartesianAndBack()
    {
        // At B = L = 0 the X axis runs through the point, so X is 6378137 + 100.
        Assert.Equal(6378237.0, Geodetic.ConvertBLHToXYZ(0, 0, 100)[0], 6);
        double[] xyz = Geodetic.ConvertBLHToXYZ(0.9, -1.2, 250);
        double[] blh = Geodetic.ConvertXYZToBLH(xyz[0], xyz[1], xyz[2]);
        Assert.Equal(0.9, blh[0], 10);
        // A negative longitude is expected back shifted by 2π, so −1.2 returns as 2π − 1.2.
        Assert.Equal(2 * Math.PI - 1.2, blh[1], 10);
        Assert.Equal(250, blh[2], 3);
        // A point on the negative X axis lies on the meridian 180°.
        Assert.Equal(Math.PI, Geodetic.ConvertXYZToBLH(-6378237.0, 0, 0)[1], 12);
    }

    [Fact]
    public void GridOnCentralMeridianIsMeridianArc()
    {
        // Because L equals the central meridian, the easting is just the last argument, 500000.
        // The northing is the meridian arc to 45° at scale 1.
        double[] xy = Geodetic.ConvertBLToXY(45 * Deg, 33 * Deg, 33 * Deg, 1.0, 0, 500000);
        Assert.Equal(4984944.378, xy[0], 2);
        Assert.Equal(500000, xy[1], 6);
    }

    [Fact]
    public void GridToGeodeticRoundTrips()
    {
        // Zone 7 (central meridian 39°), its number in front of the easting.
        double[] xy = Geodetic.ConvertBLToXY(55.75 * Deg, 37.62 * Deg, 39 * Deg, 1.0, 0, 7500000);
        double[] bl = Geodetic.ConvertXYToBL(xy[0].ToString(), xy[1].ToString(), 1.0, 0, 0, 0, false);
        Assert.Equal(55.75 * Deg, bl[0], 9);
        Assert.Equal(37.62 * Deg, bl[1], 9);
        // Local mode: Lo in degrees, dX and dY removed again.
        xy = Geodetic.ConvertBLToXY(55.75 * Deg, 37.62 * Deg, 37.5 * Deg, 1.0, -6000000, 1250);
        bl = Geodetic.ConvertXYToBL(xy[0].ToString(), xy[1].ToString(), 1.0, 37.5, -6000000, 1250, true);
        Assert.Equal(55.75 * Deg, bl[0], 9);
        Assert.Equal(37.62 * Deg, bl[1], 9);
    }

    [Theory]
    [InlineData("4500000", 21.0)]
    [InlineData("12500000", 69.0)]
    [InlineData("500000", 33.0)]
    [InlineData("123500000", 0.0)]
    public void GridToGeodeticZonePrefixDecidesCentralMeridian(string easting, double meridian)
    {
        // Every easting ends in 500000, so L lands exactly on the central meridian. Prefix 4 gives
        // 4·6 − 3 = 21° and 12 gives 69°. With no prefix, the Lo argument of 33° is kept, and the
        // prefix 123 is expected to give 0.
        Assert.Equal(meridian * Deg, Geodetic.ConvertXYToBL("5000000", easting, 1.0, 33.0, 0, 0, false)[1], 12);
    }

    [Fact]
    public void ChordFromEllipsoidalDistance()
    {
        // Two points on one meridian; 63749.8914 m is their meridian arc.
        double[] p1 = Geodetic.ConvertBLHToXYZ(0.9, 0.5, 100);
        double[] p2 = Geodetic.ConvertBLHToXYZ(0.91, 0.5, 300);
        double chord = Geodetic.ComputeDistance(p1[0], p1[1], p1[2], p2[0], p2[1], p2[2]);
        // Given both heights, B1 and the meridian arc, FuncDistFromEllDist must match the
        // Cartesian chord to 1 mm. FuncComputeDistFromElls, given both latitudes, is held only to
        // 5 m, and a zero arc gives 0.
        Assert.Equal(chord, Geodetic.FuncDistFromEllDist(100, 300, 0.9, 63749.8914, 0), 0.001);
        Assert.Equal(chord, Geodetic.FuncComputeDistFromElls(100, 300, 0.9, 0.91, 63749.8914), 5.0);
        Assert.Equal(0.0, Geodetic.FuncComputeDistFromElls(100, 300, 0.9, 0.91, 0));
    }

    [Fact]
    public void SpatialDistance()
    {
        Assert.Equal(13.0, Geodetic.ComputeDistance(1, 2, 3, 4, 6, 15), 12);
    }

    [Fact]
    public void AzimuthAndZenithRoundTrip()
    {
        // One azimuth in each quadrant.
        foreach (double azimuth in new[] { 45.0, 135.0, 225.0, 315.0 })
        {
            // ComputeDXYZ turns a distance, azimuth and zenith angle at a station into Cartesian
            // differences. The loop checks that the length is kept and that both angles come back.
            double[] d = Geodetic.ComputeDXYZ(0.9, 0.5, 1000, azimuth * Deg, 80 * Deg);
            Assert.Equal(1000, Geodetic.ComputeDistance(0, 0, 0, d[0], d[1], d[2]), 9);
            Assert.Equal(azimuth * Deg, Geodetic.ComputeAzimut(0.9, 0.5, d[0], d[1], d[2]), 12);
            Assert.Equal(80 * Deg, Geodetic.ComputeZenit(0.9, 0.5, d[0], d[1], d[2]), 12);
        }
        // At B = L = 0 north is +Z, east is +Y and up is +X.
        Assert.Equal(Math.PI / 4, Geodetic.ComputeAzimut(0, 0, 5, 1, 1), 12);
        // Lines due east, south and west.
        Assert.Equal(Math.PI / 2, Geodetic.ComputeAzimut(0, 0, 0, 1, 0), 12);
        Assert.Equal(Math.PI, Geodetic.ComputeAzimut(0, 0, 0, 0, -1), 12);
        Assert.Equal(1.5 * Math.PI, Geodetic.ComputeAzimut(0, 0, 0, -1, 0), 12);
    }

    [Fact]
    public void AngleToText()
    {
        // 12.51° is 12° plus 0.51·60 = 30.6′, that is 30′ 36″. The degree form gives five decimals
        // on the seconds, while the hour form pads the whole part to two digits and keeps one
        // decimal.
        Assert.Equal("12 30 36.00000", Geodetic.FuncConvertDegAngleToStrAngle(12.51));
        Assert.Equal("05 30 36.0", Geodetic.FuncConvertHourVualueToString(5.51f));
    }

    [Fact]
    public void AngleToTextSignLimitsAndCarry()
    {
        // The sign is written even when the whole part is 0. NaN and 400 or −400 come back as zero
        // text.
        Assert.Equal("-0 30 00.00000", Geodetic.FuncConvertDegAngleToStrAngle(-0.5));
        Assert.Equal("0 00 00.00000", Geodetic.FuncConvertDegAngleToStrAngle(0));
        Assert.Equal("0.00000", Geodetic.FuncConvertDegAngleToStrAngle(double.NaN));
        Assert.Equal("0 00 00.00000", Geodetic.FuncConvertDegAngleToStrAngle(400));
        Assert.Equal("00 00 00.0", Geodetic.FuncConvertHourVualueToString(-400f));
        // 10.999999999° has 59′ 59.9999964″, which rounds to 60.00000″ and carries into both
        // minutes and degrees.
        Assert.Equal("11 00 00.00000", Geodetic.FuncConvertDegAngleToStrAngle(10.999999999));
    }

    [Fact]
    public void TextToDegrees()
    {
        Assert.Equal(12.0, Geodetic.ConvertTxtStrToDblAngleDegrees("12"), 12);
        Assert.Equal(12.5, Geodetic.ConvertTxtStrToDblAngleDegrees("12 30"), 12);
        // The tokens are degrees, minutes and seconds: 12 + 30/60 + 36/3600 = 12.51. A leading
        // minus applies to the whole angle, so "-0 30" is −0.5.
        Assert.Equal(12.51, Geodetic.ConvertTxtStrToDblAngleDegrees("12 30 36"), 12);
        // The formatter's text for a negative angle reads back to that angle.
        Assert.Equal(-12.51, Geodetic.ConvertTxtStrToDblAngleDegrees(Geodetic.FuncConvertDegAngleToStrAngle(-12.51)), 9);
        Assert.Equal(-0.5, Geodetic.ConvertTxtStrToDblAngleDegrees("-0 30"), 12);
    }

    [Fact]
    public void TextToDegreesSeparatorsAndTokenCounts()
    {
        // Comma and point both mark decimal seconds, and 36.36″ adds 0.0101°. A leading letter
        // token is skipped, and five tokens yield 0.
        Assert.Equal(12.5101, Geodetic.ConvertTxtStrToDblAngleDegrees("12 30 36,36"), 12);
        Assert.Equal(12.5101, Geodetic.ConvertTxtStrToDblAngleDegrees("12 30 36.36"), 12);
        Assert.Equal(12.5101, Geodetic.ConvertTxtStrToDblAngleDegrees("N 12 30 36.36"), 12);
        Assert.Equal(0.0, Geodetic.ConvertTxtStrToDblAngleDegrees("N 12 30 36 1"));
    }

    [Fact]
    public void AngleReductionAndModule()
    {
        // In these cases FuncRemouveHalfPeriod shifts by π into [0, π), and FuncRemouvePeriod
        // shifts by 2π into [0, 2π).
        Assert.Equal(Math.PI / 2, Geodetic.FuncRemouveHalfPeriod(1.5 * Math.PI), 12);
        Assert.Equal(Math.PI / 2, Geodetic.FuncRemouveHalfPeriod(-0.5 * Math.PI), 12);
        Assert.Equal(Math.PI / 2, Geodetic.FuncRemouvePeriod(2.5 * Math.PI), 12);
        Assert.Equal(1.5 * Math.PI, Geodetic.FuncRemouvePeriod(-0.5 * Math.PI), 12);
        Assert.Equal(3.0, Geodetic.Module(-3.0));
    }

    [Fact]
    public void LawOfSines()
    {
        // Angles are in degrees: 5 · sin 90° / sin 30° = 10.
        Assert.Equal(10.0, Geodetic.FuncDistInTheoremaSin(90, 30, 5), 12);
    }

    [Fact]
    public void NormalDensityAndSimulatedErrors()
    {
        // With the two 3s equal and the 1 as σ, the expected value is the peak of a unit normal
        // density, 1/√(2π).
        Assert.Equal(1 / Math.Sqrt(2 * Math.PI), Geodetic.FuncNormalRaspred(1, 3, 3), 12);
        // 100000 samples with σ 1 must average near 0 and have an RMS near 1. Fewer than 100 of
        // them may be exactly 0.
        double[] values = Geodetic.GenerateRandomValues(1f, 100000);
        Assert.Equal(100000, values.Length);
        double sum = 0, squares = 0;
        int zeros = 0;
        foreach (double v in values)
        {
            sum += v;
            squares += v * v;
            if (v == 0.0)
                zeros++;
        }
        Assert.Equal(0.0, sum / values.Length, 0.02);
        Assert.Equal(1.0, Math.Sqrt(squares / values.Length), 0.1);
        Assert.True(zeros < 100, zeros + " exact zeros");
    }
}
