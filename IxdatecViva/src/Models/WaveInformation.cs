/*
 * Holds a station's wave readings, each with heading and strength.
 */
using System.Collections.Generic;

namespace Ixdatec.Viva.Models
{
    public class WaveInformation
    {
        public List<WaveDetails> WaveDetails { get; set; }
    }
}
