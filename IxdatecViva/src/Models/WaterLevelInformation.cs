using System.Collections.Generic;

namespace Ixdatec.Viva.Models
{
    public class WaterLevelInformation
    {
        public List<Information<string>> WaterLevelDetails { get; set; }

        public bool IsMVY { get; set; }

        /// <summary>
        /// The reference as sent by the server: "MVY", "RH2000" or "Sjökortsnivå".
        /// </summary>
        public string WaterLevelRef { get; set; }
    }
}
