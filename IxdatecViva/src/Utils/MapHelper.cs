/*
 * Builds the image URLs for 256-pixel map tiles from two WMS chart services, given a tile's x, y
 * and zoom. Each builder first turns the tile into a latitude/longitude box with TileXYZoomToBBox,
 * then formats the box into a GetMap query: one service receives the corners reprojected to SWEREF
 * 99 TM, the other plain WGS84 degrees.
 */
using MightyLittleGeodesy.Classes;
using MightyLittleGeodesy.Positions;
using System;
using System.Globalization;

namespace Ixdatec.Viva.Utils
{
    public static class MapHelper
    {
        public static string CreateChartUrl(int x, int y, int z)
        {
            double north, south, east, west;
            TileXYZoomToBBox(x, y, z, out north, out south, out east, out west);

            // Only the north-east and south-west corners are reprojected, so the box sent is the
            // one spanned by those two projected points.
            SWEREF99Position sweNorthEast = new SWEREF99Position(new WGS84Position(north, east), SWEREF99Position.SWEREFProjection.sweref_99_tm);
            SWEREF99Position sweSouthWest = new SWEREF99Position(new WGS84Position(south, west), SWEREF99Position.SWEREFProjection.sweref_99_tm);

            // Written with the invariant culture: the URL needs a dot and an ASCII minus sign.
            var swerefNorth = sweNorthEast.Latitude.ToString(CultureInfo.InvariantCulture);
            var swerefSouth = sweSouthWest.Latitude.ToString(CultureInfo.InvariantCulture);
            var swerefEast = sweNorthEast.Longitude.ToString(CultureInfo.InvariantCulture);
            var swerefWest = sweSouthWest.Longitude.ToString(CultureInfo.InvariantCulture);

            return $"https://charts.example/MapService/wms.axd/SjkbasFastRasterViewEnkel?SERVICE=WMS&VERSION=1.3.0&REQUEST=GetMap&FORMAT=image%2Fpng&TRANSPARENT=true&Layers=SjkbasFastEnkel&WIDTH=256&HEIGHT=256&CRS=EPSG%3A32633&STYLES=&BBOX={swerefWest},{swerefSouth},{swerefEast},{swerefNorth}&WIDTH=256&HEIGHT=256";
        }

        public static string CreateChartSellerUrl(int x, int y, int z)
        {
            double north, south, east, west;
            TileXYZoomToBBox(x, y, z, out north, out south, out east, out west);

            var wgsNorth = north.ToString(CultureInfo.InvariantCulture);
            var wgsSouth = south.ToString(CultureInfo.InvariantCulture);
            var wgsEast = east.ToString(CultureInfo.InvariantCulture);
            var wgsWest = west.ToString(CultureInfo.InvariantCulture);

            // Under WMS 1.1.1 an EPSG:4326 box is ordered west, south, east, north, that is,
            // longitude before latitude.
            return $"https://chartcatalog.example/MapService/wms.axd/Sjokort_forsaljare?LAYERS=LOLayerForsaljare&FORMAT=image%2Fpng&TRANSPARENT=true&ISBASELAYER=true&SERVICE=WMS&VERSION=1.1.1&REQUEST=GetMap&STYLES=&SRS=EPSG%3A4326&BBOX={wgsWest},{wgsSouth},{wgsEast},{wgsNorth}&WIDTH=256&HEIGHT=256";
        }

        /// <summary>
        /// Inverts the Web Mercator tile grid: n = 2^zoom tiles per axis, longitude is linear in x,
        /// and latitude is asin(tanh(t)) with t = (0.5 - y/n)·2π. For zoom 1, x 0, y 0: n = 2, west
        /// is -180, east is 0, north is about 85.05, and south is 0 because y + 1 = 1 gives ex = 1.
        /// </summary>
        static void TileXYZoomToBBox(double x, double y, int zoom, out double north, out double south, out double east, out double west)
        {
            var tilesPerAxis = Math.Pow(2.0, zoom);
            west = x * 360.0 / tilesPerAxis - 180.0;
            east = (x + 1) * 360.0 / tilesPerAxis - 180.0;
            var ex = Math.Exp((0.5 - y / tilesPerAxis) * 4 * Math.PI);
            north = Math.Asin((ex - 1) / (ex + 1)) * 360.0 / (2 * Math.PI);
            ex = Math.Exp((0.5 - (y + 1) / tilesPerAxis) * 4 * Math.PI);
            south = Math.Asin((ex - 1) / (ex + 1)) * 360.0 / (2 * Math.PI);
        }
    }
}
