/*
 * A wind reading with its heading and numeric strength added.
 */
namespace Ixdatec.Viva.Models
{
    public class WindInformation : Information<string>
    {
        public int Heading { get; set; }

        public double WindStrength { get; set; }
    }
}
