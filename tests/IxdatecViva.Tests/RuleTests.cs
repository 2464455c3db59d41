/*
 * Drives the app's view models and services through scripted cases, with the global state they
 * read (ApplicationData.Instance.Stations and ViVaSettings) set at the start of each test. Cases
 * that need real data use a RestClient against the shared server fixture. The others swap the
 * network for private stubs: one that fails, one that answers at once with nothing, and one that
 * returns a chosen forecast. Tests in the "server" collection run one at a time, so the shared
 * settings written by one test do not reach another while it runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Ixdatec.Viva.Helpers;
using Ixdatec.Viva.Models;
using Ixdatec.Viva.Networking;
using Ixdatec.Viva.Resources;
using Ixdatec.Viva.Services;
using Ixdatec.Viva.Storage;
using Ixdatec.Viva.ViewModels;
using Xunit;

namespace IxdatecViva.Tests
{
    /// <summary>
    /// The rules the jobs rest on, through the app's own classes.
    /// </summary>
    [Collection("server")]
    public class RuleTests
    {
        /// <summary>
        /// xUnit builds a new instance of the class for each test, so each test gets its own
        /// client.
        /// </summary>
        private readonly RestClient _restClient = new RestClient();

        [Fact]
        public void StationsAreGroupedByUpperCasedFirstLetter()
        {
            // The expected order has "anholt" before "Arkösund". An ordinal sort would put 'A'
            // (65) before 'a' (97), so this checks that the sort within a group ignores case.
            ApplicationData.Instance.Stations = new List<ViVaStation>
            {
                new ViVaStation { ID = 1, Name = "Forsmark" },
                new ViVaStation { ID = 2, Name = "anholt" },
                new ViVaStation { ID = 3, Name = "Falsterbo" },
                new ViVaStation { ID = 4, Name = "Arkösund" },
            };

            // The service is null here, so the grouping has to come from the cached list set
            // above.
            var groups = new StationsViewModel(null).Stations;

            Assert.Equal(new[] { "A", "F" }, groups.Select(x => x.Title));
            Assert.Equal(new[] { "anholt", "Arkösund" }, groups[0].Select(x => x.Name));
            Assert.Equal(new[] { "Falsterbo", "Forsmark" }, groups[1].Select(x => x.Name));
        }

        /// <summary>
        /// Stations is null, so GetFavorites has to get the station list from the server before it
        /// can match the stored ids.
        /// </summary>
        [Fact]
        public async Task FavouritesAreStoredByIdAndListedFromTheStations()
        {
            ApplicationData.Instance.Stations = null;
            ViVaSettings.Favorites = string.Empty;
            var service = new StationService(_restClient);

            Assert.False(service.IsFavorite(5));
            service.AddFavorite(5);
            service.AddFavorite(2);
            service.AddFavorite(5);
            // Adding 5, then 2, then 5 again keeps the duplicate in the stored string, yet the
            // list that GetFavorites returns holds each station once.
            Assert.Equal("5;2;5", ViVaSettings.Favorites);
            Assert.Equal(new[] { 2, 5 }, (await service.GetFavorites()).Select(x => x.ID).OrderBy(x => x));

            // One remove drops every stored 5. A second remove of an id that is no longer stored
            // leaves the string unchanged.
            service.RemoveFavorite(5);
            Assert.False(service.IsFavorite(5));
            Assert.Equal("2", ViVaSettings.Favorites);
            service.RemoveFavorite(5);
            Assert.Equal("2", ViVaSettings.Favorites);
        }

        [Fact]
        public async Task ForecastIsThinnedToStepsThreeHoursApart()
        {
            // Thinning trace: 0 is kept; 2 is dropped because it is only 2 h after 0; 4 is kept; 6
            // is dropped; 8 is kept; 11 is kept because it is 3 h after 8. The result is 0, 4, 8,
            // 11.
            var hours = new[] { 0, 2, 4, 6, 8, 11 };
            var client = new ForecastClient(hours.Select(h => new DateTime(2026, 12, 14, h, 0, 0)));

            var forecast = await new WeatherService(client).GetForecast(58.5, 16.1);

            Assert.Equal(new[] { 0, 4, 8, 11 }, forecast.Select(x => x.Time.Hour));
            Assert.Equal(WeatherSymbol.HalfclearSky, forecast[0].Symbol);
            // The coordinates go in as latitude 58.5 and longitude 16.1, but the URL must put lon
            // before lat.
            Assert.Contains("lon/16.1/lat/58.5/", client.Url);
        }

        /// <summary>
        /// Only "MVY" comes with isMvy set. An empty reference leaves the bare title with no "ref:"
        /// suffix.
        /// </summary>
        [Theory]
        [InlineData("MVY", true, "Vattenstånd ref: MVY")]
        [InlineData("Sjökortsnivå", false, "Vattenstånd ref: Sjökortsnivå")]
        [InlineData("RH2000", false, "Vattenstånd ref: RH2000")]
        [InlineData("", false, "Vattenstånd")]
        public async Task WaterLevelChartTitleNamesTheReference(string reference, bool isMvy, string title)
        {
            var viewModel = new HistoryViewModel(new StationService(_restClient));

            await viewModel.Initialize(5, "Vattenstånd", "Vattenstånd", "cm", reference, isMvy);

            // For the chart-datum case the expected title uses the localized
            // Strings.LakeWaterLevel in place of the raw name.
            Assert.Equal(title.Replace("Sjökortsnivå", Strings.LakeWaterLevel), viewModel.ChartTitle);
            Assert.Equal("[cm]", viewModel.Unit);
            Assert.True(viewModel.ShouldCrossZero);
            Assert.Empty(viewModel.HeadingValues);
        }

        /// <summary>
        /// Uses station 5 on the server. The wind series comes with a heading series of the same
        /// length, while water level gets none.
        /// </summary>
        [Fact]
        public async Task WindHistoryGetsItsHeadingSeries()
        {
            var viewModel = new HistoryViewModel(new StationService(_restClient));

            await viewModel.Initialize(5, "Medelvind", "Medelvind", "m/s", string.Empty);

            Assert.Equal(24, viewModel.HistoryValues.Count);
            Assert.Equal(24, viewModel.HeadingValues.Count);
            Assert.False(viewModel.ShouldCrossZero);
        }

        /// <summary>
        /// Each stored type comes back unchanged, except WindDirection, which comes back as
        /// AverageWind.
        /// </summary>
        [Theory]
        [InlineData(ParameterType.WaterTemperature, ParameterType.WaterTemperature)]
        [InlineData(ParameterType.WaterLevel, ParameterType.WaterLevel)]
        [InlineData(ParameterType.WindDirection, ParameterType.AverageWind)]
        public void StoredParameterTypeIsRestored(ParameterType stored, ParameterType restored)
        {
            ViVaSettings.SelectedParameterType = (int)stored;

            var viewModel = new MapViewModel(new StationService(_restClient), new WeatherService(_restClient), new DialogService());

            Assert.Equal(restored, viewModel.SelectedParameterType);
        }

        /// <summary>
        /// Checks the order of steps inside the IsMVY setter: the setting must already be stored
        /// when ShowPins runs. InstantClient finishes its fetch at once, so ShowPins runs inside
        /// the setter and the check can follow right after it.
        /// </summary>
        [Fact]
        public void PinsDrawnAtOnceAfterAReferenceChangeAreStyledForIt()
        {
            ViVaSettings.SelectedParameterType = (int)ParameterType.WaterLevel;
            ViVaSettings.IsMVY = false;
            // RemovePins gets a no-op delegate so the map can call it without a view.
            var map = new MapViewModel(new StationService(new InstantClient()), new WeatherService(_restClient), new DialogService()) { RemovePins = () => { } };
            bool? storedWhenDrawn = null;
            map.ShowPins = stations => storedWhenDrawn = ViVaSettings.IsMVY;

            map.IsMVY = true;

            Assert.True(storedWhenDrawn);
        }

        /// <summary>
        /// Each page is fed a service whose fetches throw. The test expects busy flags to be
        /// cleared and the Update command to stay executable afterwards.
        /// </summary>
        [Fact]
        public async Task AFailedFetchLeavesThePagesUsable()
        {
            var service = new FailingStationService();

            ApplicationData.Instance.Stations = null;
            Assert.False(new StationsViewModel(service).IsBusy);

            ViVaSettings.SelectedParameterType = (int)ParameterType.WaterLevel;
            ViVaSettings.IsMVY = false;
            var map = new MapViewModel(service, new WeatherService(_restClient), new DialogService()) { RemovePins = () => { } };
            map.IsMVY = true;
            Assert.False(map.IsBusy);

            // The first Get succeeds, so Initialize loads. Update then fetches again and that
            // fetch throws.
            var station = new StationOverviewViewModel(service, null);
            await station.Initialize(5);
            station.Update.Execute(null);
            Assert.True(station.Update.CanExecute(null));
        }

        /// <summary>A station service whose fetches fail, but for the first station page.</summary>
        private sealed class FailingStationService : IStationService
        {
            /// <summary>
            /// Set by the first Get, so every later Get throws.
            /// </summary>
            private bool _answered;

            public Task<StationDetails> Get(int id, bool isMVY = false)
            {
                if (_answered) throw new InvalidOperationException("fetch failed");
                _answered = true;
                return Task.FromResult(new StationDetails { Id = id, StationName = "Landsort" });
            }

            public Task<List<ViVaStation>> GetAll() => throw new InvalidOperationException("fetch failed");
            public Task<List<Station>> GetAllOfTypeForMapOverlay(ParameterType parameterType, bool isMVY) => throw new InvalidOperationException("fetch failed");
            public bool IsFavorite(int id) => false;
            public void AddFavorite(int id) => throw new NotSupportedException();
            public void RemoveFavorite(int id) => throw new NotSupportedException();
            public Task<List<WindStation>> GetAllWithWind(WindType windType = WindType.AverageWind) => throw new NotSupportedException();
            public Task<List<ViVaStation>> GetFavorites() => throw new NotSupportedException();
            public Task<List<History>> GetHistory(int id, string sensorName, bool isMVY = false) => throw new NotSupportedException();
        }

        /// <summary>A service that answers at once, with no data.</summary>
        private sealed class InstantClient : IRestClient
        {
            /// <summary>
            /// The accessors discard handlers, so these events are never raised.
            /// </summary>
            public event EventHandler ConnectionFailed { add { } remove { } }
            public event EventHandler SeaWeatherResponseFailed { add { } remove { } }

            /// <summary>
            /// For reference types default(T) is null, so every fetch yields no data.
            /// </summary>
            public Task<T> Get<T>(string url) => Task.FromResult(default(T));

            public Task<string> GetSeaWeather(string url) => Task.FromResult<string>(null);
        }

        /// <summary>
        /// Records the last requested URL and answers every Get with a forecast that has one step
        /// per given time.
        /// </summary>
        private sealed class ForecastClient : IRestClient
        {
            private readonly IEnumerable<DateTime> _times;

            public ForecastClient(IEnumerable<DateTime> times) => _times = times;

            public string Url { get; private set; }

            public event EventHandler ConnectionFailed { add { } remove { } }
            public event EventHandler SeaWeatherResponseFailed { add { } remove { } }

            /// <summary>
            /// Each step carries the same four parameters. The test expects the Wsymb2 value of 4
            /// to show as HalfclearSky.
            /// </summary>
            public Task<T> Get<T>(string url)
            {
                Url = url;
                object result = new WeatherForecastResult
                {
                    TimeSeries = _times.Select(t => new WeatherForecastResult.TimeStep
                    {
                        ValidTime = t.ToString("s"),
                        Parameters = new[] { ("t", 3.0), ("wd", 200.0), ("ws", 5.0), ("Wsymb2", 4.0) }
                            .Select(p => new WeatherForecastResult.ForecastParameter { Name = p.Item1, Values = new[] { p.Item2 } })
                    })
                };
                // The cast through object succeeds only when T is WeatherForecastResult; any other
                // T throws InvalidCastException.
                return Task.FromResult((T)result);
            }

            public Task<string> GetSeaWeather(string url) => Task.FromResult<string>(null);
        }
    }
}
