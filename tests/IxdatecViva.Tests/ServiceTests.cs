/*
 * Runs StationService and WeatherService over the real RestClient against the in-process server
 * from the shared fixture, and checks what they build from its answers. The server data the tests
 * expect includes six stations, with Landsort as id 5. The constructor clears the shared station
 * cache, so each test starts by fetching. The last test stops the server to make fetches fail and
 * starts it again in a finally block, so later tests still have it.
 */
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Ixdatec.Viva.Helpers;
using Ixdatec.Viva.Models;
using Ixdatec.Viva.Networking;
using Ixdatec.Viva.Resources;
using Ixdatec.Viva.Services;
using Xunit;

namespace IxdatecViva.Tests
{
    /// <summary>
    /// The app's StationService and WeatherService with the real RestClient against the server.
    /// </summary>
    [Collection("server")]
    public class ServiceTests
    {
        /// <summary>
        /// Kept so that a test can stop and restart the server.
        /// </summary>
        private readonly ServerFixture _server;
        private readonly RestClient _restClient = new RestClient();

        public ServiceTests(ServerFixture server)
        {
            _server = server;
            // ApplicationData.Instance is shared by all tests, so a list cached by an earlier test
            // would otherwise answer in place of the server.
            ApplicationData.Instance.Stations = null;
        }

        [Fact]
        public async Task StationListComesFromTheServer()
        {
            var stations = await new StationService(_restClient).GetAll();

            Assert.Equal(6, stations.Count);
            var landsort = stations.Single(x => x.ID == 5);
            Assert.Equal("Landsort", landsort.Name);
            Assert.Equal(58.742, landsort.Lat);
        }

        [Theory]
        [InlineData(ParameterType.AverageWind, "5.3")]
        [InlineData(ParameterType.WindGusts, "8.1")]
        [InlineData(ParameterType.WaterTemperature, "12.4")]
        public async Task OverlayGivesEachStationItsReading(ParameterType type, string landsortValue)
        {
            // Readings come back as strings. IsWind holds only for the two wind types.
            var stations = await new StationService(_restClient).GetAllOfTypeForMapOverlay(type, false);

            Assert.Equal(6, stations.Count);
            var landsort = stations.Single(x => x.Id == 5);
            Assert.True(landsort.IsOk);
            Assert.Equal(landsortValue, landsort.Value);
            Assert.Equal(type, landsort.ParameterType);
            Assert.Equal(type == ParameterType.AverageWind || type == ParameterType.WindGusts, landsort.IsWind);
            // The station without samples still gets an entry, not OK.
            Assert.False(stations.Single(x => x.Id == 13).IsOk);
        }

        [Fact]
        public async Task WaterLevelOverlayFollowsTheChosenReference()
        {
            var service = new StationService(_restClient);

            var rh2000 = await service.GetAllOfTypeForMapOverlay(ParameterType.WaterLevel, false);
            var mvy = await service.GetAllOfTypeForMapOverlay(ParameterType.WaterLevel, true);

            // The same station reads 6 against RH2000 and -8 against MVY. Station 11 reports
            // Sjökortsnivå even when MVY is asked for, and station 7 has no reference.
            Assert.Equal(("6", WaterlevelReference.RH2000), (rh2000.Single(x => x.Id == 5).Value, rh2000.Single(x => x.Id == 5).WaterLevelRef));
            Assert.Equal(("-8", WaterlevelReference.MVY), (mvy.Single(x => x.Id == 5).Value, mvy.Single(x => x.Id == 5).WaterLevelRef));
            Assert.Equal(WaterlevelReference.Sjökortsnivå, mvy.Single(x => x.Id == 11).WaterLevelRef);
            Assert.Equal(WaterlevelReference.None, mvy.Single(x => x.Id == 7).WaterLevelRef);
        }

        [Fact]
        public async Task StationDetailsHoldEverySensor()
        {
            // Asked with MVY set, so the water level reference and its value follow MVY.
            var station = await new StationService(_restClient).Get(5, true);

            Assert.Equal("Landsort", station.StationName);
            Assert.Equal(5.3, station.AverageWind.WindStrength);
            Assert.Equal(200, station.AverageWind.Heading);
            Assert.Equal("Medelvind", station.AverageWind.SensorName);
            Assert.Equal("MVY", station.WaterLevel.WaterLevelRef);
            Assert.Equal("-8", station.WaterLevel.WaterLevelDetails.Single().Value);
            Assert.Equal(new[] { "Vattentemp yta", "Vattentemp botten" }, station.WaterTemperature.WaterTemperatures.Select(x => x.SensorName));
            Assert.Equal("1013.4", station.AirPressure.Value);
            Assert.Equal(0.8, station.Stream.StreamDetails.Single().StreamStrength);
            Assert.Equal(2, station.Wave.WaveDetails.Count);
            Assert.Equal(2, station.Rain.RainDetails.Count);
            // A sensor group the station lacks is null. A sensor without a reading is present but
            // not OK, as station 7's visibility shows.
            Assert.Null(station.Air);
            Assert.False((await new StationService(_restClient).Get(7)).Visibility.IsOk);
        }

        [Fact]
        public async Task HistoryIsThatSensorsSeries()
        {
            var service = new StationService(_restClient);

            // The heading series is asked for under the lower-case name "vindriktning" with MVY
            // set.
            var wind = await service.GetHistory(5, "Medelvind");
            var heading = await service.GetHistory(5, "vindriktning", true);

            Assert.Equal(24, wind.Count);
            Assert.Equal(5.3, wind.Last().Value, 1);
            // Checks that the points come in strictly rising time order, each one compared with
            // the next.
            Assert.True(wind.Zip(wind.Skip(1), (a, b) => a.Time < b.Time).All(x => x));
            Assert.Equal(200, heading.Last().Value, 0);
        }

        [Theory]
        [InlineData("sv-SE", "Bottenhavet")]
        [InlineData("en-US", "Sea of Bothnia")]
        [InlineData("sv-FI", "Sea of Bothnia")]
        public async Task SeaReportIsSwedishOnlyForSwedenSwedish(string culture, string title)
        {
            // Strings.Culture is global, so it stays set after the test. sv-FI counts as not
            // Swedish-in-Sweden and gets the English title.
            Strings.Culture = new CultureInfo(culture);

            var report = await new WeatherService(_restClient).GetSeaWeatherFromApi();

            Assert.Equal(title, report.Single(x => x.Id == 10003).Title);
            Assert.False(string.IsNullOrEmpty(report.Single(x => x.Id == 10003).AlertMessage));
        }

        [Fact]
        public async Task ServiceDownRaisesConnectionFailedAndGivesEmptyResults()
        {
            // Counts ConnectionFailed raises. WaitAsync(5000) below waits up to five seconds for
            // at least one.
            var failed = new SemaphoreSlim(0);
            _restClient.ConnectionFailed += (s, e) => failed.Release();
            var service = new StationService(_restClient);
            ApplicationData.Instance.Stations = await service.GetAll();
            _server.Stop();
            try
            {
                // With the station list cached, each station is there but not OK.
                Assert.Equal(6, (await service.GetAllWithWind()).Count(x => !x.IsOk));
                // With the list cached, Get returns a details object that holds only the asked-for
                // id.
                var empty = await service.Get(5);
                Assert.Equal((5, (string)null), (empty.Id, empty.StationName));
                // The failure dropped the cached list, so this one fetches it again, and fails too.
                Assert.Null((await service.Get(5)).StationName);
                Assert.Empty(await service.GetAll());
                Assert.Empty(await service.GetAllOfTypeForMapOverlay(ParameterType.AverageWind, false));
                Assert.True(await failed.WaitAsync(5000));
            }
            finally
            {
                // Runs even when an assert fails, so the server is back for the next test.
                _server.Start();
            }

            // Once the service is back, the station is found again.
            Assert.Equal("Landsort", (await service.Get(5)).StationName);
        }
    }
}
