/*
 * Holds a station's rain readings as string-valued Information entries.
 */
using System.Collections.Generic;

namespace Ixdatec.Viva.Models
{
    public class RainInformation
    {
        public List<Information<string>> RainDetails { get; set; }
    }
}
