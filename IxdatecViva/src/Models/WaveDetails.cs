/*
 * One wave reading, with heading and strength added to the base reading.
 */
namespace Ixdatec.Viva.Models
{
    public class WaveDetails : Information<string>
    {
        public int Heading { get; set; }

        public double WaveStrength { get; set; }
    }
}
