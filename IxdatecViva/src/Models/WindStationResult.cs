/*
 * Wraps one parameter's samples across many stations, under GetManyStationsOneParameterResult.
 */
using System.Collections.Generic;

namespace Ixdatec.Viva.Models
{
    public class WindStationResult
    {
        public Samples GetManyStationsOneParameterResult { get; set; }

        public class Samples
        {
            public IEnumerable<Parameter> SampleList { get; set; }
        }
    }
}
