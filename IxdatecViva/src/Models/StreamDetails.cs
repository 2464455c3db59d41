/*
 * One current reading, with heading and strength added to the base reading.
 */
namespace Ixdatec.Viva.Models
{
    public class StreamDetails : Information<string>
    {
        public int Heading { get; set; }

        public double StreamStrength { get; set; }
    }
}
