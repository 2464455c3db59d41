/*
 * Gathers every sensor group of one station. Single readings use Information<string>, grouped
 * sensors use their own list-holding types, and wind has one reading each for average and gusts.
 */
namespace Ixdatec.Viva.Models
{
    /// <summary>
    /// All sensors of one station; a sensor the station lacks stays null.
    /// </summary>
    public class StationDetails
    {
        public int Id { get; set; }

        public string StationName { get; set; }

        public double Latitude { get; set; }

        public double Longitude { get; set; }

        /// <summary>
        /// Average wind and gusts share WindInformation, which adds heading and strength to the
        /// reading.
        /// </summary>
        public WindInformation AverageWind { get; set; }

        public WindInformation WindGusts { get; set; }

        public WaterLevelInformation WaterLevel { get; set; }

        public Information<string> Visibility { get; set; }

        public WaterTemperatureInformation WaterTemperature { get; set; }

        public Information<string> AirTemperature { get; set; }

        public Information<string> DewpointTemperature { get; set; }

        public Information<string> AirPressure { get; set; }

        public WaterInformation Water { get; set; }

        public StreamInformation Stream { get; set; }

        public WaveInformation Wave { get; set; }

        public RainInformation Rain { get; set; }

        public AirInformation Air { get; set; }
    }
}
