using System;
using System.Net.Http;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Xamarin.Forms;

namespace Ixdatec.Viva.Networking
{
    /// <summary>
    /// Plain HTTP GET with JSON deserialisation. A failed request returns null and raises its
    /// failure event on the main thread, where the handlers show alerts.
    /// </summary>
    public class RestClient : IRestClient
    {
        private static readonly HttpClient _httpClient = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };

        // Dates are left as the server wrote them when they land in string properties.
        private static readonly JsonSerializerSettings _jsonSettings = new JsonSerializerSettings { DateParseHandling = DateParseHandling.None };

        public event EventHandler ConnectionFailed;
        public event EventHandler SeaWeatherResponseFailed;

        public async Task<T> Get<T>(string url)
        {
            try
            {
                var json = await _httpClient.GetStringAsync(url);
                return JsonConvert.DeserializeObject<T>(json, _jsonSettings);
            }
            catch (Exception)
            {
                RaiseOnMainThread(ConnectionFailed);
                return default(T);
            }
        }

        public async Task<string> GetSeaWeather(string url)
        {
            try
            {
                return await _httpClient.GetStringAsync(url);
            }
            catch (Exception)
            {
                RaiseOnMainThread(SeaWeatherResponseFailed);
                return null;
            }
        }

        private void RaiseOnMainThread(EventHandler handler)
        {
            if (handler != null)
                Device.BeginInvokeOnMainThread(() => handler(this, EventArgs.Empty));
        }
    }
}
