/*
 * Contract for forecasts by coordinates and for sea-weather reports, fetched from the API, as a
 * list, or one by id.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Ixdatec.Viva.Models;

namespace Ixdatec.Viva.Services
{
    public interface IWeatherService
    {
        Task<List<WeatherForecast>> GetForecast(double latitude, double longitude);

        Task<List<WeatherInfo>> GetSeaWeatherFromApi();

        Task<List<WeatherInfo>> GetSeaWeather();

        Task<WeatherInfo> GetSeaWeather(int id);
    }
}
