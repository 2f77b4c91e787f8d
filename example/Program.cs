/*
 * Latitude and longitude stay in radians for every Geodetic call and become degrees only for
 * printing. The first point's XYZ is the station for the azimuth, zenith angle and distance to a
 * second point.
 */
using System;

// Sets the WGS84 ellipsoid, converts one point and fits a straight line to four points.
Geodetic.EllNameparameters = "WGS84";
Geodetic.Ellparameters = new double[] { 6378137.0, 298.257223563 };

double B = 55.75 / 180.0 * Math.PI, L = 37.62 / 180.0 * Math.PI, H = 150.0;
double[] xyz = Geodetic.ConvertBLHToXYZ(B, L, H);
double[] blh = Geodetic.ConvertXYZToBLH(xyz[0], xyz[1], xyz[2]);
Console.WriteLine($"X Y Z: {xyz[0]:F3} {xyz[1]:F3} {xyz[2]:F3}");
Console.WriteLine($"back to B L H: {blh[0] * 180.0 / Math.PI:F9} {blh[1] * 180.0 / Math.PI:F9} {blh[2]:F3}");

// 6° zone 7 has its central meridian at 39°; the zone number goes in front of the easting.
int zone = 7;
// The central meridian is 7·6 − 3 = 39°, and the easting offset is 7·1000000 + 500000 = 7500000.
double[] grid = Geodetic.ConvertBLToXY(B, L, (zone * 6 - 3) / 180.0 * Math.PI, 1.0, 0.0, zone * 1000000.0 + 500000.0);
Console.WriteLine($"grid x y: {grid[0]:F3} {grid[1]:F3}");
// With the local flag false and Lo 0, the central meridian is taken from the zone prefix of the
// easting text.
double[] bl = Geodetic.ConvertXYToBL(grid[0].ToString(), grid[1].ToString(), 1.0, 0.0, 0.0, 0.0, false);
Console.WriteLine("grid back to B: " + Geodetic.FuncConvertDegAngleToStrAngle(bl[0] * 180.0 / Math.PI));
Console.WriteLine("grid back to L: " + Geodetic.FuncConvertDegAngleToStrAngle(bl[1] * 180.0 / Math.PI));

double[] xyz2 = Geodetic.ConvertBLHToXYZ(B + 0.001, L + 0.002, H + 50.0);
// These are the Cartesian differences from the first point to the second, which are read at the
// first point's B and L.
double dx = xyz2[0] - xyz[0], dy = xyz2[1] - xyz[1], dz = xyz2[2] - xyz[2];
Console.WriteLine("azimuth to second point: " + Geodetic.FuncConvertDegAngleToStrAngle(Geodetic.ComputeAzimut(B, L, dx, dy, dz) * 180.0 / Math.PI));
Console.WriteLine("zenith angle: " + Geodetic.FuncConvertDegAngleToStrAngle(Geodetic.ComputeZenit(B, L, dx, dy, dz) * 180.0 / Math.PI));
Console.WriteLine($"distance: {Geodetic.ComputeDistance(xyz[0], xyz[1], xyz[2], xyz2[0], xyz2[1], xyz2[2]):F3}");

// y = a + b·x through (1, 3.1), (2, 4.9), (3, 7.05), (4, 9.0).
double[] A = { 1, 1, 1, 2, 1, 3, 1, 4 };
double[] obs = { 3.1, 4.9, 7.05, 9.0 };
double[] X = null, Q = null, V = null;
// Adjustment fills X, Q and V through ref, and m holds the mean errors of a and b.
double[] m = Matrixes.Adjustment(A, obs, 4, 2, ref X, ref Q, ref V);
Console.WriteLine($"unknowns a b: {X[0]:F5} {X[1]:F5}");
Console.WriteLine("residuals: " + string.Join(" ", Array.ConvertAll(V, v => v.ToString("F5"))));
Console.WriteLine($"mean errors: {m[0]:F5} {m[1]:F5}");
