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
            double Lat1, Lat2, Lon1, Lon2;
            TileXYZoomToBBox(x, y, z, out Lat1, out Lat2, out Lon1, out Lon2);

            // Lat1/Lon1 are the tile's north and east edges and Lat2/Lon2 its south and west
            // edges. This is the north-east corner; the next line is the south-west corner.
            SWEREF99Position swePositionLat1 = new SWEREF99Position(new WGS84Position(Lat1, Lon1), SWEREF99Position.SWEREFProjection.sweref_99_tm);
            SWEREF99Position swePositionLat2 = new SWEREF99Position(new WGS84Position(Lat2, Lon2), SWEREF99Position.SWEREFProjection.sweref_99_tm);

            // Written with the invariant culture: the URL needs a dot and an ASCII minus sign.
            var swerefLat1 = swePositionLat1.Latitude.ToString(CultureInfo.InvariantCulture);
            var swerefLat2 = swePositionLat2.Latitude.ToString(CultureInfo.InvariantCulture);
            var swerefLon1 = swePositionLat1.Longitude.ToString(CultureInfo.InvariantCulture);
            var swerefLon2 = swePositionLat2.Longitude.ToString(CultureInfo.InvariantCulture);

            // BBOX order is west, south, east, north.
            return $"https://charts.example/MapService/wms.axd/SjkbasFastRasterViewEnkel?SERVICE=WMS&VERSION=1.3.0&REQUEST=GetMap&FORMAT=image%2Fpng&TRANSPARENT=true&Layers=SjkbasFastEnkel&WIDTH=256&HEIGHT=256&CRS=EPSG%3A32633&STYLES=&BBOX={swerefLon2},{swerefLat2},{swerefLon1},{swerefLat1}&WIDTH=256&HEIGHT=256";
        }

        public static string CreateChartSellerUrl(int x, int y, int z)
        {
            double Lat1, Lat2, Lon1, Lon2;
            TileXYZoomToBBox(x, y, z, out Lat1, out Lat2, out Lon1, out Lon2);

            var wgsLat1 = Lat1.ToString(CultureInfo.InvariantCulture);
            var wgsLat2 = Lat2.ToString(CultureInfo.InvariantCulture);
            var wgsLon1 = Lon1.ToString(CultureInfo.InvariantCulture);
            var wgsLon2 = Lon2.ToString(CultureInfo.InvariantCulture);

            return $"https://chartcatalog.example/MapService/wms.axd/Sjokort_forsaljare?LAYERS=LOLayerForsaljare&FORMAT=image%2Fpng&TRANSPARENT=true&ISBASELAYER=true&SERVICE=WMS&VERSION=1.1.1&REQUEST=GetMap&STYLES=&SRS=EPSG%3A4326&BBOX={wgsLon2},{wgsLat2},{wgsLon1},{wgsLat1}&WIDTH=256&HEIGHT=256";
        }

        /// <summary>
        /// Converts a slippy-map tile to its WGS84 edges in degrees. Example: zoom 1, x 0, y 0
        /// gives west -180, east 0, north about 85.05 and south 0.
        /// </summary>
        static void TileXYZoomToBBox(double x, double y, int zoom, out double north, out double south, out double east, out double west)
        {
            // Holds 2^zoom, the number of tiles along each axis.
            var degrees_per_tile = Math.Pow(2.0, zoom);
            west = x * 360.0 / degrees_per_tile - 180.0;
            east = (x + 1) * 360.0 / degrees_per_tile - 180.0;
            // (ex-1)/(ex+1) is tanh(2π(0.5 - y/2^zoom)), and asin of it inverts the Mercator
            // projection. Tile y grows southwards.
            var ex = Math.Exp((0.5 - y / degrees_per_tile) * 4 * Math.PI);
            north = Math.Asin((ex - 1) / (ex + 1)) * 360.0 / (2 * Math.PI);
            ex = Math.Exp((0.5 - (y + 1) / degrees_per_tile) * 4 * Math.PI);
            south = Math.Asin((ex - 1) / (ex + 1)) * 360.0 / (2 * Math.PI);
        }
    }
}
