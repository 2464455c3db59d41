/*
 * Deserialised point forecast: a series of time steps, each holding named parameters with their
 * lists of values.
 */
using System.Collections.Generic;

namespace Ixdatec.Viva.Models
{
    /// <summary>
    /// SMHI's point forecast reply.
    /// </summary>
    public class WeatherForecastResult
    {
        public IEnumerable<TimeStep> TimeSeries { get; set; }

        public class TimeStep
        {
            /// <summary>
            /// Kept as text rather than DateTime.
            /// </summary>
            public string ValidTime { get; set; }

            public IEnumerable<ForecastParameter> Parameters { get; set; }
        }

        public class ForecastParameter
        {
            public string Name { get; set; }

            public IEnumerable<double> Values { get; set; }
        }
    }
}
