/*
 * Holds a station's air readings as string-valued Information entries.
 */
using System.Collections.Generic;

namespace Ixdatec.Viva.Models
{
    public class AirInformation
    {
        public List<Information<string>> AirDetails { get; set; }
    }
}
