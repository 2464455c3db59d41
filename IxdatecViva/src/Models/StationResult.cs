/*
 * Wraps the station list, nested under GetStationsResult and its Stations.
 */
using System.Collections.Generic;

namespace Ixdatec.Viva.Models
{
    public class StationResult
    {
        public StationList GetStationsResult { get; set; }

        public class StationList
        {
            public List<ViVaStation> Stations { get; set; }
        }
    }
}
