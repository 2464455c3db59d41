/*
 * Wraps a station sensor's history points under GetHistoryResult.
 */
using System.Collections.Generic;

namespace Ixdatec.Viva.Models
{
    public class StationHistoryResult
    {
        public HistoryList GetHistoryResult { get; set; }

        public class HistoryList
        {
            public List<History> StationHistory { get; set; }
        }
    }
}
