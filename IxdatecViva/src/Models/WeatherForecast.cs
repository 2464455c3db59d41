/*
 * One forecast time step reduced to temperature, wind direction, wind speed and a weather symbol.
 */
using System;

namespace Ixdatec.Viva.Models
{
    public class WeatherForecast
    {
        public DateTime Time { get; set; }

        public double Temperature { get; set; }

        public double WindDirection { get; set; }

        public double WindSpeed { get; set; }

        public WeatherSymbol Symbol { get; set; }
    }
}
