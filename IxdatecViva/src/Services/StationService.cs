/*
 * Fetches station data from a REST output service and turns it into the app's map, list and detail
 * models, and keeps a favorites list of station ids in a settings string. Station names and
 * positions come from ApplicationData.Instance.Stations when that is set, otherwise from GetAll;
 * the fetched list is not written back here. GetAllOfTypeForMapOverlay and Get clear that cache
 * when the stations or the measurements come back empty, so the next call fetches the list again.
 * Measurement values have decimal commas turned into dots, and numeric strengths are parsed from
 * the first number in the value text.
 */
using Ixdatec.Viva.Models;
using Ixdatec.Viva.Networking;
using Ixdatec.Viva.Storage;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Ixdatec.Viva.Helpers;

namespace Ixdatec.Viva.Services
{
    public class StationService : IStationService
    {
        #region fields

        /// <summary>
        /// Client that every network call goes through; each method awaits one or two GETs on it
        /// and handles a null result.
        /// </summary>
        private readonly IRestClient _restClient;
        /// <summary>
        /// Read from app settings when the instance is created; every URL is this value with a path
        /// appended directly, with no separator inserted.
        /// </summary>
        private readonly string baseUrl = AppSettingsManager.Settings["ViVaOutputService"];

        #endregion

        #region constructor

        /// <summary>
        /// The injected client is the only dependency; settings and the station cache are reached
        /// through static members.
        /// </summary>
        public StationService(IRestClient restClient)
        {
            _restClient = restClient;
        }

        #endregion

        #region public methods

        /// <summary>
        /// Add to favorites
        /// </summary>
        public void AddFavorite(int id)
        {
            // Favorites are read fresh from settings on every call, so there is no in-memory copy
            // to keep in sync.
            var favorites = FavoritesStringToList(ViVaSettings.Favorites);
            if (favorites == null) favorites = new List<int>();
            // No duplicate check: adding an id already present stores it twice, e.g. "3;7" plus 7
            // becomes "3;7;7".
            favorites.Add(id);
            ViVaSettings.Favorites = FavoritesListToString(favorites);
        }

        /// <summary>
        /// Get all stations
        /// </summary>
        public async Task<List<ViVaStation>> GetAll()
        {
            // Station metadata endpoint; the other methods join their measurement samples to this
            // list by station id.
            var url = baseUrl + "vivastation/";
            var stations = await _restClient.Get<StationResult>(url);
            // Returns the service's list only when it is non-null and non-empty; every other
            // outcome gives a new empty list, so callers never receive null from here.
            if (stations != null && stations.GetStationsResult?.Stations != null &&
                stations.GetStationsResult.Stations.Count() > 0) return stations.GetStationsResult.Stations;

            return new List<ViVaStation>();
        }

        /// <summary>
        /// Get all stations with specific parameter type
        /// </summary>
        public async Task<List<Station>> GetAllOfTypeForMapOverlay(ParameterType parameterType, bool isMVY)
        {
            // Parameter types not handled by the switch leave this empty, so the URL gets an empty
            // path segment before the query string.
            var type = string.Empty;
            switch (parameterType)

            {
                case ParameterType.AverageWind:
                    type = "medelvind";
                    break;
                case ParameterType.WindGusts:
                    type = "byvind";
                    break;
                case ParameterType.WaterLevel:
                    type = "vattenstånd";
                    break;
                case ParameterType.WaterTemperature:
                    type = "vattentemp";
                    break;
            }

            // isMVY is formatted as "True" or "False" in the query string.
            var url = string.Format(this.baseUrl + "GetManyStationsOneParameter/{0}?isMVY={1}", type, isMVY);
            var windstations = await _restClient.Get<WindStationResult>(url);
            // Uses the cached station list when set; a freshly fetched list is not stored back
            // into the cache here.
            var stations = ApplicationData.Instance.Stations ?? await this.GetAll();
            var result = new List<Station>();
            // Both the station list and the sample result must be present; otherwise the result
            // stays empty and the cache is cleared so the next call refetches it.
            if (stations?.Count() > 0 && windstations?.GetManyStationsOneParameterResult != null)
            {
                foreach (var stationInfo in stations)
                {
                    // Joins a sample to the station by id; FirstOrDefault takes the first match if
                    // several exist, and null means the station has no sample for this parameter.
                    var parameter = windstations.GetManyStationsOneParameterResult.SampleList.FirstOrDefault(x => x.StationID == stationInfo.ID);
                    var item = new Models.Station();
                    // Only the two wind types produce the WindStation subtype carrying a parsed
                    // strength and heading; other types keep the plain Station created above.
                    if (parameterType == ParameterType.AverageWind || parameterType == ParameterType.WindGusts)
                        item = new WindStation()
                        {
                            WindStrength = parameter != null && !string.IsNullOrEmpty(parameter.Value) ? this.ParseWindStrength(parameter.Value) : 0,
                            Heading = parameter != null ? parameter.Heading : 0
                        };

                    item.Id = stationInfo.ID;
                    // A missing sample or quality text gives false; the comparison ignores case,
                    // so "OK" and "ok" both count.
                    item.IsOk = parameter?.Quality?.ToLower() == "ok";
                    item.Latitude = stationInfo.Lat;
                    item.Longitude = stationInfo.Lon;
                    item.StationName = stationInfo.Name;
                    // Decimal commas become dots, e.g. "3,4" gives "3.4"; a missing value gives an
                    // empty string.
                    item.Value = parameter?.Value?.Replace(',', '.') ?? String.Empty;
                    // DateTime.MinValue marks a station with no sample.
                    item.Updated = parameter?.Updated ?? DateTime.MinValue;
                    item.ParameterType = parameterType;
                    WaterlevelReference waterLevelRef;
                    // Case-insensitive parse of the sample's reference name; a null or
                    // unrecognised name fails and leaves the enum's default value.
                    bool parsed = Enum.TryParse<WaterlevelReference>(parameter?.WaterLevelReference, true, out waterLevelRef);
                    item.WaterLevelRef = parsed ? waterLevelRef : default(WaterlevelReference);

                    result.Add(item);
                }
            }
            else
            {
                ApplicationData.Instance.Stations = null;
            }

            return result;
        }

        /// <summary>
        /// Get all stations with wind parameter
        /// </summary>
        public async Task<List<WindStation>> GetAllWithWind(WindType windType = WindType.AverageWind)
        {
            // Wind types not handled by the switch leave the URL segment empty.
            var typeOfWind = string.Empty;
            switch (windType)
            {
                case WindType.AverageWind:
                    typeOfWind = "medelvind";
                    break;
                case WindType.WindGusts:
                    typeOfWind = "byvind";
                    break;
            }

            // Unlike the map overlay request, this URL sends no isMVY query.
            var url = string.Format(this.baseUrl + "GetManyStationsOneParameter/{0}", typeOfWind);
            var windstations = await _restClient.Get<WindStationResult>(url);
            var stations = ApplicationData.Instance.Stations ?? await this.GetAll();
            var result = new List<WindStation>();
            // Every known station yields an item, whether or not it has a sample.
            foreach (var stationInfo in stations)
            {
                // SingleOrDefault throws InvalidOperationException if a station id appears in more
                // than one sample; a null response gives a null parameter and the defaults below.
                var parameter = windstations?.GetManyStationsOneParameterResult.SampleList.SingleOrDefault(x => x.StationID == stationInfo.ID);
                // Value is kept exactly as returned here, without the comma-to-dot replacement
                // used elsewhere.
                var item = new Models.WindStation
                {
                    Id = stationInfo.ID,
                    IsOk = parameter?.Quality?.ToLower() == "ok",
                    Latitude = stationInfo.Lat,
                    Longitude = stationInfo.Lon,
                    StationName = stationInfo.Name,
                    WindStrength = parameter != null && !string.IsNullOrEmpty(parameter.Value) ? this.ParseWindStrength(parameter.Value) : 0,
                    Heading = parameter != null ? parameter.Heading : 0,
                    Value = parameter != null ? parameter.Value : string.Empty,
                    Updated = parameter != null ? parameter.Updated : DateTime.MinValue,
                };

                result.Add(item);
            }

            return result;
        }

        /// <summary>
        /// Gets specific station
        /// </summary>
        public async Task<StationDetails> Get(int id, bool isMVY = false)
        {
            // Detail request for one station; measurements come from this response and name and
            // position come from the station list.
            var url = string.Format(this.baseUrl + "vivastation/{0}?isMVY={1}", id, isMVY);
            var singleStation = await _restClient.Get<SingleStationResult>(url);
            var stations = ApplicationData.Instance.Stations ?? await this.GetAll();
            // Id is set up front, so even when the data cannot be fetched the caller gets an
            // object carrying the requested id.
            var result = new StationDetails { Id = id };
            if (stations?.Count() > 0 && singleStation != null)
            {
                var thisStation = stations.FirstOrDefault(x => x.ID == id);
                result.StationName = thisStation.Name;
                result.Latitude = thisStation.Lat;
                result.Longitude = thisStation.Lon;
                // Samples are picked by their Type text; the two wind kinds are told apart by a
                // case-insensitive substring of their Name, and SingleOrDefault throws if more
                // than one sample matches.
                var avgWind = singleStation.GetSingleStationResult.Samples.SingleOrDefault(x => x.Type == "wind" && x.Name.ToLower().Contains("medel"));
                if (avgWind != null)
                {
                    result.AverageWind = new WindInformation()
                    {
                        Heading = avgWind.Heading,
                        IsOk = avgWind.Quality?.ToLower() == "ok",
                        Value = avgWind.Value,
                        WindStrength = !string.IsNullOrEmpty(avgWind.Value) ? this.ParseWindStrength(avgWind.Value) : 0,
                        Updated = avgWind.Updated,
                        Unit = "m/s",
                        SensorName = "Medelvind"
                    };
                }

                var gustWind = singleStation.GetSingleStationResult.Samples.SingleOrDefault(x => x.Type == "wind" && x.Name.ToLower().Contains("byvind"));
                if (gustWind != null)
                {
                    result.WindGusts = new WindInformation()
                    {
                        Heading = gustWind.Heading,
                        IsOk = gustWind.Quality?.ToLower() == "ok",
                        Value = gustWind.Value,
                        WindStrength = !string.IsNullOrEmpty(gustWind.Value) ? this.ParseWindStrength(gustWind.Value) : 0,
                        Updated = gustWind.Updated,
                        Unit = "m/s",
                        SensorName = "Byvind"
                    };
                }

                // Sample kinds that can occur several times are collected into lists; the single
                // ones below use SingleOrDefault.
                var waterlevels = singleStation.GetSingleStationResult.Samples.Where(x => x.Type == "level").ToList();
                if (waterlevels != null && waterlevels.Count > 0)
                {
                    result.WaterLevel = new WaterLevelInformation()
                    {
                        WaterLevelDetails = new List<Information<string>>()
                    };
                    foreach (var waterlevel in waterlevels)
                    {
                        // These two are overwritten on each pass, so the reference of the last
                        // level sample is the one kept.
                        result.WaterLevel.IsMVY = isMVY;
                        result.WaterLevel.WaterLevelRef = waterlevel.WaterLevelReference;
                        result.WaterLevel.WaterLevelDetails.Add(this.CreateParameterDetails(waterlevel));
                    }
                }

                // Each single-valued kind is only set when its sample exists, so absent sensors
                // leave their property null.
                var visibility = singleStation.GetSingleStationResult.Samples.SingleOrDefault(x => x.Type == "sight");
                if (visibility != null)
                {
                    result.Visibility = this.CreateParameterDetails(visibility);
                }

                var waterTemps = singleStation.GetSingleStationResult.Samples.Where(x => x.Type == "watertemp").ToList();
                if (waterTemps != null && waterTemps.Count > 0)
                {
                    result.WaterTemperature = new WaterTemperatureInformation
                    {
                        WaterTemperatures = new List<Information<string>>()
                    };
                    foreach (var waterTemp in waterTemps)
                    {
                        result.WaterTemperature.WaterTemperatures.Add(this.CreateParameterDetails(waterTemp));
                    }
                }

                var airTemp = singleStation.GetSingleStationResult.Samples.SingleOrDefault(x => x.Type == "airtemp");

                if (airTemp != null)
                {
                    result.AirTemperature = this.CreateParameterDetails(airTemp);
                }

                var dewpointTemp = singleStation.GetSingleStationResult.Samples.SingleOrDefault(x => x.Type == "dewpointtemp");
                if (dewpointTemp != null)
                {
                    result.DewpointTemperature = this.CreateParameterDetails(dewpointTemp);
                }

                var airPressure = singleStation.GetSingleStationResult.Samples.SingleOrDefault(x => x.Type == "pressure");
                if (airPressure != null)
                {
                    result.AirPressure = this.CreateParameterDetails(airPressure);
                }

                var waters = singleStation.GetSingleStationResult.Samples.Where(x => x.Type == "water").ToList();
                if (waters?.Count() > 0)
                {
                    result.Water = new WaterInformation
                    {
                        WaterTypes = new List<Information<string>>()
                    };
                    foreach (var water in waters)
                    {
                        result.Water.WaterTypes.Add(this.CreateParameterDetails(water));
                    }
                }

                // Stream and wave samples get their own detail types with heading and a numeric
                // strength parsed by the same routine as wind.
                var stream = singleStation.GetSingleStationResult.Samples.Where(x => x.Type == "stream").ToList();
                if (stream != null && stream.Count > 0)
                {
                    result.Stream = new StreamInformation()
                    {
                        StreamDetails = new List<StreamDetails>()
                    };
                    foreach (var sample in stream)
                    {
                        var details = new StreamDetails
                        {
                            Heading = sample != null ? sample.Heading : 0,
                            IsOk = sample?.Quality?.ToLower() == "ok",
                            SensorName = sample.Name,
                            Unit = sample.Unit,
                            Updated = sample != null ? sample.Updated : DateTime.MinValue,
                            StreamStrength = sample != null && !string.IsNullOrEmpty(sample.Value) ? this.ParseWindStrength(sample.Value) : 0,
                            Value = sample?.Value?.Replace(',', '.') ?? string.Empty
                        };

                        result.Stream.StreamDetails.Add(details);
                    }
                }

                var wave = singleStation.GetSingleStationResult.Samples.Where(x => x.Type == "wave").ToList();
                if (wave != null && wave.Count > 0)
                {
                    result.Wave = new WaveInformation()
                    {
                        WaveDetails = new List<WaveDetails>()
                    };
                    foreach (var sample in wave)
                    {
                        var details = new WaveDetails
                        {
                            Heading = sample != null ? sample.Heading : 0,
                            IsOk = sample?.Quality?.ToLower() == "ok",
                            SensorName = sample.Name,
                            Unit = sample.Unit,
                            Updated = sample != null ? sample.Updated : DateTime.MinValue,
                            WaveStrength = sample != null && !string.IsNullOrEmpty(sample.Value) ? this.ParseWindStrength(sample.Value) : 0,
                            Value = sample?.Value?.Replace(',', '.') ?? string.Empty
                        };

                        result.Wave.WaveDetails.Add(details);
                    }
                }

                var rain = singleStation.GetSingleStationResult.Samples.Where(x => x.Type == "rain").ToList();
                if (rain?.Count > 0)
                {
                    result.Rain = new RainInformation()
                    {
                        RainDetails = new List<Information<string>>()
                    };
                    foreach (var sample in rain)
                    {
                        result.Rain.RainDetails.Add(this.CreateParameterDetails(sample));
                    }
                }

                var air = singleStation.GetSingleStationResult.Samples.Where(x => x.Type == "air").ToList();
                if (air?.Count > 0)
                {
                    result.Air = new AirInformation()
                    {
                        AirDetails = new List<Information<string>>()
                    };
                    foreach (var sample in air)
                    {
                        result.Air.AirDetails.Add(this.CreateParameterDetails(sample));
                    }
                }
            }
            else
            {
                // A missing station list or detail response clears the cache, so the next call
                // refetches it.
                ApplicationData.Instance.Stations = null;
            }

            return result;
        }

        /// <summary>
        /// Get favorites
        /// </summary>
        public async Task<List<ViVaStation>> GetFavorites()
        {
            // The result follows the order of the station list, not the order in which favorites
            // were added.
            var allStations = ApplicationData.Instance.Stations ?? await this.GetAll();
            var favorites = FavoritesStringToList(ViVaSettings.Favorites);
            var stations = new List<ViVaStation>();
            // With no saved favorites an empty list is returned without filtering.
            if (favorites?.Count() > 0)
            {
                stations = allStations.Where(x => favorites.Contains(x.ID)).ToList();
            }

            return stations;
        }

        /// <summary>
        /// Gets the history for a specific sensor for a station
        /// </summary>
        public async Task<List<History>> GetHistory(int id, string sensorName, bool isMVY = false)
        {
            // The path puts the sensor name before the station id.
            var url = string.Format(this.baseUrl + "ViVaStationHistory/{0}/{1}?isMVY={2}", sensorName, id, isMVY);
            var result = await _restClient.Get<StationHistoryResult>(url);
            // A null response gives null, not an empty list.
            return result?.GetHistoryResult.StationHistory;
        }

        /// <summary>
        /// Creates a detail object
        /// </summary>
        private Information<string> CreateParameterDetails(Models.Parameter parameter)
        {
            // Shared mapping for the list and single sample kinds in Get; quality is compared
            // ignoring case and decimal commas become dots.
            return new Information<string>
            {
                IsOk = parameter?.Quality?.ToLower() == "ok",
                Value = parameter.Value?.Replace(',', '.') ?? string.Empty,
                Unit = parameter.Unit,
                SensorName = parameter.Name,
                Updated = parameter.Updated
            };
        }

        /// <summary>
        /// Returns true or false if station exists in favorites
        /// </summary>
        public bool IsFavorite(int id)
        {
            var favorites = FavoritesStringToList(ViVaSettings.Favorites);
            // With nothing saved the parsed list is empty, so the answer is false.
            return favorites?.Contains(id) ?? false;
        }

        /// <summary>
        /// Removes from favorites
        /// </summary>
        public void RemoveFavorite(int id)
        {
            var favorites = FavoritesStringToList(ViVaSettings.Favorites);
            // Returns without rewriting the setting when the id is not saved.
            if (favorites?.Contains(id) != true) return;
            // RemoveAll drops every copy, so an id that AddFavorite stored twice is removed fully.
            favorites.RemoveAll(x => x == id);
            ViVaSettings.Favorites = FavoritesListToString(favorites);
        }

        #endregion

        #region private helpers

        /// <summary>
        /// Parses a wind string to a double value
        /// </summary>
        private double ParseWindStrength(string value)
        {
            // Matches the first number that starts at a word boundary, with an optional comma or
            // dot fraction; a leading minus is not part of the match, so "-2,5" gives 2.5.
            var match = Regex.Match(value, @"\b\d+([\.,]\d+)?");
            // No number in the text gives an empty match, which is returned as 0.
            if (string.IsNullOrWhiteSpace(match.Value))
            {
                return 0;
            }

            // The comma becomes a dot and the text is parsed with the invariant culture, so the
            // result does not depend on the device locale, e.g. "12,5" gives 12.5.
            return Double.Parse(match.Value.Replace(',', '.'), CultureInfo.InvariantCulture);
        }

        private string FavoritesListToString(List<int> input)
        {
            if (input == null) return string.Empty;
            // Ids are joined with semicolons, e.g. [3, 17] gives "3;17"; an empty list gives an
            // empty string.
            return string.Join(";", input);
        }

        private List<int> FavoritesStringToList(string input)
        {
            if (string.IsNullOrEmpty(input)) return new List<int>();
            // Each semicolon-separated piece must be an integer; int.Parse throws FormatException
            // on anything else, including the empty piece a trailing semicolon would leave.
            return input.Split(';').Select(x => int.Parse(x)).ToList();
        }

        #endregion
    }
}
