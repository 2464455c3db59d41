/*
 * Holds a station's current readings, each with heading and strength.
 */
using System.Collections.Generic;

namespace Ixdatec.Viva.Models
{
    public class StreamInformation
    {
        public List<StreamDetails> StreamDetails { get; set; }
    }
}
