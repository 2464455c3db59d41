/*
 * A station map reading that also carries wind strength and heading.
 */
namespace Ixdatec.Viva.Models
{
    public class WindStation : Station
    {
        public double WindStrength { get; set; }

        public int Heading { get; set; }
    }
}
