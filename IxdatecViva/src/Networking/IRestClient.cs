using System;
using System.Threading.Tasks;

namespace Ixdatec.Viva.Networking
{
    public interface IRestClient
    {
        /// <summary>
        /// Raised when a request for station data fails.
        /// </summary>
        event EventHandler ConnectionFailed;

        /// <summary>
        /// Raised when the sea-weather report cannot be fetched.
        /// </summary>
        event EventHandler SeaWeatherResponseFailed;

        Task<T> Get<T>(string url);

        Task<string> GetSeaWeather(string url);
    }
}
