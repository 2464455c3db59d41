// Stand-in for the NuGet package MightyLittleGeodesy (not served here).
// WGS84 -> SWEREF 99 TM by the GRS80 transverse Mercator projection (Gauss-Krüger series as published
// by Lantmäteriet): a = 6378137, f = 1/298.257222101, central meridian 15°, scale 0.9996,
// false northing 0, false easting 500000. The math is in MightyLittleGeodesy.Classes.GaussKreuger.
using System;
using MightyLittleGeodesy.Classes;

namespace MightyLittleGeodesy.Classes
{
    /// <summary>The SWEREF 99 TM projection: GRS80, central meridian 15°, scale 0.9996, FN 0, FE 500000.</summary>
    public static class GaussKreuger
    {
        /// <summary>
        /// The parameters are fixed constants here; in the package GaussKreuger is an instance
        /// whose parameters swedish_params sets before geodetic_to_grid runs.
        /// </summary>
        const double Axis = 6378137.0;
        const double Flattening = 1.0 / 298.257222101;
        const double CentralMeridian = 15.0;
        const double Scale = 0.9996;
        const double FalseNorthing = 0.0;
        const double FalseEasting = 500000.0;

        /// <summary>Geodetic latitude/longitude (degrees) to grid; returns { northing (x), easting (y) } in metres.</summary>
        public static double[] geodetic_to_grid(double latitude, double longitude)
        {
            double e2 = Flattening * (2.0 - Flattening);
            double n = Flattening / (2.0 - Flattening);
            double aRoof = Axis / (1.0 + n) * (1.0 + n * n / 4.0 + n * n * n * n / 64.0);

            double A = e2;
            double B = (5.0 * e2 * e2 - e2 * e2 * e2) / 6.0;
            double C = (104.0 * e2 * e2 * e2 - 45.0 * e2 * e2 * e2 * e2) / 120.0;
            double D = (1237.0 * e2 * e2 * e2 * e2) / 1260.0;

            double beta1 = n / 2.0 - 2.0 * n * n / 3.0 + 5.0 * n * n * n / 16.0 + 41.0 * n * n * n * n / 180.0;
            double beta2 = 13.0 * n * n / 48.0 - 3.0 * n * n * n / 5.0 + 557.0 * n * n * n * n / 1440.0;
            double beta3 = 61.0 * n * n * n / 240.0 - 103.0 * n * n * n * n / 140.0;
            double beta4 = 49561.0 * n * n * n * n / 161280.0;

            double degToRad = Math.PI / 180.0;
            double phi = latitude * degToRad;
            double lambda = longitude * degToRad;
            double lambdaZero = CentralMeridian * degToRad;

            double sinPhi = Math.Sin(phi);
            double sin2 = sinPhi * sinPhi;
            double phiStar = phi - sinPhi * Math.Cos(phi) * (A + B * sin2 + C * sin2 * sin2 + D * sin2 * sin2 * sin2);
            double deltaLambda = lambda - lambdaZero;
            double xiPrim = Math.Atan(Math.Tan(phiStar) / Math.Cos(deltaLambda));
            double etaPrim = Math.Atanh(Math.Cos(phiStar) * Math.Sin(deltaLambda));

            double x = Scale * aRoof * (xiPrim
                + beta1 * Math.Sin(2.0 * xiPrim) * Math.Cosh(2.0 * etaPrim)
                + beta2 * Math.Sin(4.0 * xiPrim) * Math.Cosh(4.0 * etaPrim)
                + beta3 * Math.Sin(6.0 * xiPrim) * Math.Cosh(6.0 * etaPrim)
                + beta4 * Math.Sin(8.0 * xiPrim) * Math.Cosh(8.0 * etaPrim)) + FalseNorthing;
            double y = Scale * aRoof * (etaPrim
                + beta1 * Math.Cos(2.0 * xiPrim) * Math.Sinh(2.0 * etaPrim)
                + beta2 * Math.Cos(4.0 * xiPrim) * Math.Sinh(4.0 * etaPrim)
                + beta3 * Math.Cos(6.0 * xiPrim) * Math.Sinh(6.0 * etaPrim)
                + beta4 * Math.Cos(8.0 * xiPrim) * Math.Sinh(8.0 * etaPrim)) + FalseEasting;

            // Both values are returned unrounded; the package rounds them to the millimetre.
            return new[] { x, y };
        }
    }
}

namespace MightyLittleGeodesy.Positions
{
    public class WGS84Position
    {
        public WGS84Position(double latitude, double longitude)
        {
            Latitude = latitude;
            Longitude = longitude;
        }

        public double Latitude { get; }
        public double Longitude { get; }
    }

    public class SWEREF99Position
    {
        public enum SWEREFProjection
        {
            sweref_99_tm,
        }

        public SWEREF99Position(WGS84Position position, SWEREFProjection projection)
        {
            // The projection argument is ignored and the enum has only sweref_99_tm, so every
            // position comes out in SWEREF 99 TM; the package also lists the local zone
            // projections and picks its parameters from this argument.
            double[] grid = GaussKreuger.geodetic_to_grid(position.Latitude, position.Longitude);
            Latitude = grid[0];
            Longitude = grid[1];
        }

        /// <summary>Northing in metres.</summary>
        public double Latitude { get; }

        /// <summary>Easting in metres.</summary>
        public double Longitude { get; }
    }
}
