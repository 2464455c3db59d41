/*
 * Holds a station's water temperature readings, possibly several, as a list.
 */
using System.Collections.Generic;

namespace Ixdatec.Viva.Models
{
    public class WaterTemperatureInformation
    {
        public List<Information<string>> WaterTemperatures { get; set; }
    }
}
