/*
 * Fetches weather data through an injected REST client and reshapes it into app models. Point
 * forecasts are thinned to steps at least three hours apart, and sea-area reports are flattened
 * into one WeatherInfo per district. The sea-area list is stored in the shared
 * ApplicationData.Instance.SeaWeatherList. GetSeaWeather returns that stored list when it is
 * present and fetches only when it is null, and the lookup by id builds on that path. Fetched
 * district ids are shifted by 10000, so callers looking up a single area must use the shifted id.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Ixdatec.Viva.Helpers;
using Ixdatec.Viva.Models;
using Ixdatec.Viva.Networking;
using Ixdatec.Viva.Resources;
using Strings = Ixdatec.Viva.Resources.Strings;

namespace Ixdatec.Viva.Services
{
    /// <summary>
    /// Service to get the weather from api webb
    /// </summary>
    public class WeatherService : IWeatherService
    {
        /// <summary>
        /// Supplies both the typed Get used for forecasts and the raw-string GetSeaWeather used for
        /// sea reports.
        /// </summary>
        private readonly IRestClient _restClient;
        private readonly bool _ismock = false;
        /// <summary>
        /// Set dependency with servicelocator
        /// </summary>        
        /// <param name="restClient"></param>
        public WeatherService(IRestClient restClient)
        {
            _restClient = restClient;
        }

        /// <summary>
        /// get forecast from api
        /// </summary>
        /// <param name="latitude"></param>
        /// <param name="longitude"></param>
        /// <returns></returns>
        public async Task<List<WeatherForecast>> GetForecast(double latitude, double longitude)
        {
            // The SMHI point URL takes longitude before latitude, so the arguments appear in the
            // reverse order of the method's parameters.
            var url = string.Format("https://opendata-download-metfcst.smhi.se/api/category/pmp3g/version/2/geotype/point/lon/{0}/lat/{1}/data.json", longitude, latitude);
            // string.Format uses the current culture, so under a decimal-comma culture 57.7 is
            // written as "57,7". Replacing every comma restores "57.7". The template has no commas
            // of its own, so only the numbers are affected.
            url = url.Replace(',', '.');
            var forecast = await _restClient.Get<WeatherForecastResult>(url);
            // Each time step must hold exactly one parameter for each of the names t, wd, ws and
            // Wsymb2, otherwise Single throws, and only the first value of each is used. The
            // symbol value is truncated to an int before the enum cast.
            var result = forecast.TimeSeries.Select(x => new WeatherForecast
            {
                Time = System.DateTime.Parse(x.ValidTime),
                Temperature = x.Parameters.Single(y => y.Name == "t").Values.First(),
                WindDirection = x.Parameters.Single(y => y.Name == "wd").Values.First(),
                WindSpeed = x.Parameters.Single(y => y.Name == "ws").Values.First(),
                Symbol = (WeatherSymbol)(int)x.Parameters.Single(y => y.Name == "Wsymb2").Values.First()
            }).ToList();
            // Keeps the first step, then only steps at least three hours after the last kept one.
            // For steps at 00, 01, 02, 03, 04, 06 and 07 the result is 00, 03 and 06. A step
            // earlier than the last kept time is dropped.
            var filteredResult = new List<WeatherForecast>();
            foreach (var item in result)
            {
                if (!filteredResult.Any())
                {
                    filteredResult.Add(item);
                    continue;
                }
                if (item.Time >= filteredResult.Last().Time.AddHours(3))
                {
                    filteredResult.Add(item);
                }
            }
            return filteredResult;
        }

        /// <summary>
        /// Get weather info from api
        /// </summary>
        /// <returns></returns>
        public async Task<List<WeatherInfo>> GetSeaWeatherFromApi()
        {
            // The base address comes from app settings. English output is requested only when a
            // culture is set and its name is not sv-SE, so a null culture gets the default
            // response.
            var url = AppSettingsManager.Settings["ViVaOutputWebApi"];
            if (Strings.Culture != null)
            {
                if (Strings.Culture.CompareInfo.Name != "sv-SE")
                {
                    url += "?english=true";
                }                
            }
            var rawjson = await _restClient.GetSeaWeather(url);
            var result = new List<WeatherInfo>();
            // A null or empty body returns an empty list and leaves the shared store unset, so the
            // next GetSeaWeather call goes to the API again.
            if (!string.IsNullOrEmpty(rawjson))
            {
                var report = JsonConvert.DeserializeObject<SeaReportResult>(rawjson);
                foreach (var district in report.Districts)
                {
                    // The district id is shifted by 10000, so district 7 becomes 10007, which is
                    // the id GetSeaWeather(int) must be given. The report-wide fields are copied
                    // onto every district entry.
                    result.Add(new WeatherInfo
                    {
                        Id = district.Id + 10000,
                        Title = district.Title,
                        Text = district.Text,
                        AlertMessage = district.AlertMessage,
                        Latitude = district.Latitude,
                        Longitude = district.Longitude,
                        Updated = report.Updated,
                        ReportedBy = report.MetName,
                        Overview = report.Overview 
                    });
                }
                // Any parsed report is stored, even one with no districts. GetSeaWeather then
                // keeps returning that list without calling the API.
                ApplicationData.Instance.SeaWeatherList = result;
            }
            return result;
        }

        /// <summary>
        /// Get weather info
        /// </summary>
        /// <returns></returns>
        public async Task<List<WeatherInfo>> GetSeaWeather()
        {            
            // Returns the list already stored in ApplicationData when there is one. Only a null
            // store triggers GetSeaWeatherFromApi.
            if (!_ismock)
                return ApplicationData.Instance.SeaWeatherList ?? await GetSeaWeatherFromApi();
            var mock = new List<WeatherInfo>
            {
                new WeatherInfo(){Id = 1,Title = "Bottenviken",Text = "Syd eller sydväst 4-8. God sikt, vid kusterna åskskurar under dagarna och kvällarna.", Latitude = 64.93359,Longitude = 22.73385},
                new WeatherInfo(){Id = 2,Title = "Norra kvarken",Text = "Syd eller sydväst 4-8. God sikt, vid kusterna åskskurar under dagarna och kvällarna.", Latitude = 64.01499,Longitude = 21.80845},
                new WeatherInfo(){Id = 3,Title = "Bottenhavet",Text = "Syd eller sydväst 4-8. God sikt, vid kusterna åskskurar under dagarna och kvällarna.", Latitude = 62.22172,Longitude = 19.70140},
                new WeatherInfo(){Id = 4,Title = "Ålands hav och skärgårdshavet",Text = "Väst eller sydväst 5-9. Mest god sikt.", Latitude = 60.19284,Longitude = 19.85831},
                new WeatherInfo(){Id = 7,Title = "Norra Östersjön",Text = "Väst eller sydväst 5-10, i morgon något avtagande. God sikt.", Latitude = 58.92098,Longitude = 19.72382},
                new WeatherInfo(){Id = 9,Title = "Mellersta Östersjön",Text = "Väst eller sydväst 5-10, i morgon något avtagande. God sikt.", Latitude = 57.49467,Longitude = 18.47445},
                new WeatherInfo(){Id = 10,Title = "Sydöstra Östersjön",Text = "Väst eller sydväst 5-10. På de södra farvattnen växlande 1-5. I natt allmänt nord långsamt ökande, sent i morgon eftermiddag 12-kuling 17 God sikt, i morgon eftermiddag regn med måttlig eller dålig sikt.", Latitude = 55.75171,Longitude = 19.22448},
                new WeatherInfo(){Id = 11,Title = "Södra Östersjön",Text = "Väst eller sydväst 5-10. Vid tyska kusten växlande 1-5. I natt allmänt nord ökande, på eftermiddagen 9-13. God sikt, i morgon eftermiddag regn med måttlig sikt.", Latitude = 55.13179,Longitude = 14.89753},
                new WeatherInfo(){Id = 12,Title = "Sydvästra Östersjön",Text = "Väst eller nordväst 4-7. Långsamt ökande, i morgon eftermiddag 8-12. Mest god sikt, någon skur.", Latitude = 54.55386,Longitude = 12.19876},
                new WeatherInfo(){Id = 13,Title = "Öresund",Text = "Väst eller nordväst 4-7. Långsamt ökande, i morgon eftermiddag 8-12. Mest god sikt, någon skur.", Latitude = 55.54414,Longitude = 12.67074},
                new WeatherInfo(){Id = 14,Title = "Bälten",Text = "Väst eller nordväst 4-7. Långsamt ökande, i morgon eftermiddag 8-12. Mest god sikt, någon skur.", Latitude = 55.40413,Longitude = 10.94723},
                new WeatherInfo(){Id = 15,Title = "Kategatt",Text = "Sydväst 7-12. Fram på torsdagen avtagande 4-8 Mest god sikt, någon skur.", Latitude = 56.77419,Longitude = 11.43844},
                new WeatherInfo(){Id = 16,Title = "Skagerrack",Text = "Sydväst 7-12. I eftermiddag och i kväll kuling 15 på västra Skagerack. Från torsdag förmiddag växlande 0-5. Mest god sikt, lokala skurar med risk för åska.", Latitude = 58.25429,Longitude = 10.07397},
                new WeatherInfo(){Id = 17,Title = "Vänern",Text = "Sydväst 7-12. Fram på torsdagen avtagande 4-8 Mest god sikt, någon skur.", Latitude = 58.82398,Longitude = 13.45786},                
            };
            mock.Where(x=>x.Id < 100).ToList().ForEach(i=> i.Id += 1000);
            return mock;                      
        }

        /// <summary>
        /// Get weather info by id
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public async Task<WeatherInfo> GetSeaWeather(int id)
        {
            // Goes through the same store-or-fetch path. Single throws if no area has this id or
            // if two share it, so pass the shifted id, such as 10007.
            var all = await GetSeaWeather();            
            return all.Single(x => x.Id == id);
        }
    }
}
