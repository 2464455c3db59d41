/*
 * Holds a station's water readings as string-valued Information entries.
 */
using System.Collections.Generic;

namespace Ixdatec.Viva.Models
{
    public class WaterInformation
    {
        public List<Information<string>> WaterTypes { get; set; }
    }
}
