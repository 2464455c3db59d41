using System;

namespace Ixdatec.Viva.Models
{
    /// <summary>
    /// One point of a sensor's history.
    /// </summary>
    public class History
    {
        public DateTime Time { get; set; }

        public double Value { get; set; }

        public string TimeString => Time.ToString("yyyy-MM-dd HH:mm");
    }
}
