using System;

namespace Ixdatec.Viva.Models
{
    /// <summary>
    /// One sample as sent by the station service, in both the overlay and the station replies.
    /// </summary>
    public class Parameter
    {
        public int StationID { get; set; }

        public string Type { get; set; }

        public string Name { get; set; }

        public string Value { get; set; }

        public string Unit { get; set; }

        public int Heading { get; set; }

        public string Quality { get; set; }

        public DateTime Updated { get; set; }

        public string WaterLevelReference { get; set; }
    }
}
