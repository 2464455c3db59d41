/*
 * Wraps one station's Parameter samples one level deep, under GetSingleStationResult.
 */
using System.Collections.Generic;

namespace Ixdatec.Viva.Models
{
    public class SingleStationResult
    {
        public StationSamples GetSingleStationResult { get; set; }

        public class StationSamples
        {
            public IEnumerable<Parameter> Samples { get; set; }
        }
    }
}
