using System.Collections.Generic;
using Ixdatec.Viva.Models;

namespace Ixdatec.Viva.Helpers
{
    /// <summary>
    /// App-wide cache of the station list and the sea-weather reports. Both are null until
    /// first fetched.
    /// </summary>
    public class ApplicationData
    {
        public static ApplicationData Instance { get; } = new ApplicationData();

        public List<ViVaStation> Stations { get; set; }

        public List<WeatherInfo> SeaWeatherList { get; set; }
    }
}
