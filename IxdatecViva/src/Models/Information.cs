using System;

namespace Ixdatec.Viva.Models
{
    /// <summary>
    /// One sensor reading. SensorChartTitle, WaterLevelRef and IsMVY are filled by the station
    /// page for the history chart; IsMVY stays null for sensors without a water-level reference.
    /// </summary>
    public class Information<T>
    {
        public bool IsOk { get; set; }

        public T Value { get; set; }

        public string Unit { get; set; }

        public string SensorName { get; set; }

        public DateTime Updated { get; set; }

        public string SensorChartTitle { get; set; }

        public string WaterLevelRef { get; set; }

        public bool? IsMVY { get; set; }
    }
}
