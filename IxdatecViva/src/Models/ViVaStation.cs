namespace Ixdatec.Viva.Models
{
    /// <summary>
    /// A station as listed by the station service.
    /// </summary>
    public class ViVaStation
    {
        public int ID { get; set; }

        public string Name { get; set; }

        public double Lat { get; set; }

        public double Lon { get; set; }
    }
}
