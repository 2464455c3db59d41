using System;

namespace Ixdatec.Viva.Converters
{
    public class WeatherSymbolConverter
    {
        private static readonly string[] _directions = { "N", "NO", "O", "SO", "S", "SV", "V", "NV" };

        /// <summary>
        /// Turns a wind direction in degrees into the nearest of eight compass points, e.g. 100
        /// gives "O".
        /// </summary>
        public string ConvertDirectionToText(double direction)
        {
            var index = (int)Math.Round(direction / 45.0) % 8;
            return _directions[(index + 8) % 8];
        }
    }
}
