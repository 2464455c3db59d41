/*
 * Drives the map screen: it restores display choices from ViVaSettings, loads the stations for the
 * selected parameter type and the sea-weather reports, and hands them to the map through the
 * delegate properties ShowPins, RemovePins, ShowWeatherPins, RemoveWeatherPins and GoTo. Those
 * delegates must be assigned before Initialize or ReloadStations runs, because both call them
 * directly. Station and weather lists are kept in ApplicationData.Instance so later loads can
 * reuse them. Initialize is the full reload and is also what the Update command runs, while
 * ReloadStations is a lighter redraw started when IsMVY changes during water-level display. IsBusy
 * and Working together decide whether Update can execute, and several setters ignore changes while
 * IsBusy is set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.NetworkInformation;
using System.Threading.Tasks;
using AsyncAwaitBestPractices;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using GalaSoft.MvvmLight.Views;
using MightyLittleGeodesy.Positions;
using Plugin.Geolocator;
using Plugin.Geolocator.Abstractions;
using Ixdatec.Viva.Helpers;
using Ixdatec.Viva.Models;
using Ixdatec.Viva.Resources;
using Ixdatec.Viva.Services;
using Ixdatec.Viva.Storage;
using Xamarin.Essentials;
using Xamarin.Forms.Maps;
using Position = Plugin.Geolocator.Abstractions.Position;

namespace Ixdatec.Viva.ViewModels
{
    public class MapViewModel : ViewModel
    {
        private readonly IDialogService _dialogService;
        private readonly IStationService _stationService;
        private readonly IWeatherService _weatherService;
        /// <summary>
        /// Stations from the last Initialize; ReloadStations works on its own local list and does
        /// not update this field.
        /// </summary>
        private List<Station> _stations;
        private bool _isLeavingView;
        private bool _showWaterLevel;
        private bool _hasSeaWeather;

        /// <summary>
        /// True while the Update or ShowWeather command body runs; IsIdle combines it with IsBusy.
        /// </summary>
        private bool _working;
        private RelayCommand _update;
        private bool _isOptionsVisible;
        private bool _isMVY;
        private string _waterLevelRef;
        private bool _showChart;
        private bool _showChartSeller;
        private bool _showWeatherOnMap;

        /// <summary>
        /// ShowOverview sets this before navigating, which disables ShowOverview so a second tap
        /// cannot open the overview twice; nothing in this class sets it back to false.
        /// </summary>
        public bool IsLeavingView
        {
            get => _isLeavingView;
            set
            {
                if (_isLeavingView == value) return;
                _isLeavingView = value;
                RaisePropertyChanged();
                ShowOverview.RaiseCanExecuteChanged();
            }
        }

        public MapViewModel(IStationService stationService, IWeatherService weatherService, IDialogService dialogService)
        {
            _dialogService = dialogService;
            _stationService = stationService;
            _weatherService = weatherService;
            // Stored index to parameter type: 0, 1, 2 and 5 map as listed, and any other value,
            // such as 3 or 4, falls back to AverageWind.
            var paramType = ViVaSettings.SelectedParameterType;
            this._showWeatherOnMap = ViVaSettings.ShowWeather;
            // The returned task is not awaited; Initialize does its own fetch when the cached
            // weather list is null or empty.
            _weatherService.GetSeaWeatherFromApi();
            SelectedParameterType = paramType switch {
                0 => ParameterType.AverageWind,
                1 => ParameterType.WindGusts,
                2 => ParameterType.WaterLevel,
                5 => ParameterType.WaterTemperature,
                _ => ParameterType.AverageWind
            };

            // The can-execute test reads IsLeavingView, whose setter raises CanExecuteChanged so
            // bindings query it again.
            ShowOverview = new RelayCommand<int>(id => {
                IsLeavingView = true;

                Navigation.NavigateTo(VivaViews.StationOverview, id);
            }, x => !IsLeavingView);

            // Working is true only for the duration of the NavigateTo call, and the finally block
            // resets it even when navigation throws.
            ShowWeather = new RelayCommand<int>(id =>
            {
                try
                {
                    Working = true;
                    Navigation.NavigateTo(VivaViews.SeaWeather, id);
                }
                finally
                {
                    Working = false;
                }
            });
        }

        /// <summary>
        /// Full reload: resets the option panel and the flags kept in settings, clears pins, sets
        /// the water-level reference label, fills the shared station cache if it is null or empty,
        /// draws the overlay stations, then makes sure sea weather is cached and draws it when
        /// enabled. An exception ends the load without a message, and the finally block still
        /// clears IsBusy.
        /// </summary>
        public async Task Initialize()
        {
            try
            {
                // IsBusy goes up first so that the IsMVY assignment below does not start a second
                // load through ReloadStations.
                IsBusy = true;
                IsMVY = ViVaSettings.IsMVY;

                RemovePins();
                ShowChart = ViVaSettings.ShowChart;
                ShowChartSeller = ViVaSettings.ShowChartSeller;
                // Assigned to the field rather than the property, so this line loads no weather,
                // removes no pins, writes no setting and raises no change event.
                _showWeatherOnMap = ViVaSettings.ShowWeather;
                IsOptionsVisible = false;
                // Weather pins are cleared only when weather display is on, since they are redrawn
                // below only in that case.
                if (_showWeatherOnMap)
                {
                    RemoveWeatherPins();
                }

                if (SelectedParameterType == ParameterType.WaterLevel)
                {
                    // With IsMVY the label uses the localized mean-sea-level text; otherwise it
                    // uses the fixed RH2000 reference.
                    WaterLevelRef = IsMVY ? $"Ref: {Strings.MeanSeaLevel}" : "Ref: RH2000";
                    ShowWaterLevel = true;
                }
                else
                {
                    WaterLevelRef = string.Empty;
                    ShowWaterLevel = false;
                }

                // The full station list is fetched once and reused on later loads until the cache
                // is null or empty again.
                if (ApplicationData.Instance.Stations == null || ApplicationData.Instance.Stations.Count() == 0)
                    ApplicationData.Instance.Stations = await _stationService.GetAll();

                // The overlay list depends on both the parameter type and IsMVY, so it is fetched
                // again on every Initialize.
                _stations = await _stationService.GetAllOfTypeForMapOverlay(SelectedParameterType, IsMVY);
                ShowPins(_stations);

                // Weather is fetched only when nothing is cached; a null or empty response leaves
                // HasSeaWeather false and the cache unchanged.
                if (ApplicationData.Instance.SeaWeatherList == null || ApplicationData.Instance.SeaWeatherList.Count == 0)
                {
                    HasSeaWeather = false;
                    var response = await _weatherService.GetSeaWeatherFromApi();
                    if (response != null && response.Count > 0)
                    {
                        ApplicationData.Instance.SeaWeatherList = response;
                        HasSeaWeather = true;
                    }
                }
                else
                {
                    HasSeaWeather = true;
                }
                if (HasSeaWeather && _showWeatherOnMap)
                {
                    ShowWeatherPins(ApplicationData.Instance.SeaWeatherList);
                }
            }
            catch (Exception)
            {
            }
            finally
            {
                IsBusy = false;
            }
        }

        public bool ShowWaterLevel
        {
            get { return _showWaterLevel; }
            private set
            {
                if (value == _showWaterLevel) return;
                _showWaterLevel = value;
                RaisePropertyChanged();
            }
        }

        public bool HasSeaWeather
        {
            get => _hasSeaWeather;
            set
            {
                if (value == _hasSeaWeather) return;

                _hasSeaWeather = value;
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// Reads through GetSeaWeather rather than the API fetch; the ShowWeatherOnMap setter
        /// starts it without awaiting.
        /// </summary>
        async Task LoadWeatherInfo()
        {
            var weather = await _weatherService.GetSeaWeather();
            ShowWeatherPins(weather);
        }

        /// <summary>
        /// Lighter variant of Initialize used after IsMVY changes: it fetches the overlay stations
        /// again, updates the reference label and redraws the station pins, but leaves the caches
        /// and ShowWaterLevel untouched. Weather pins are redrawn only when weather is known, shown
        /// on the map and the cached list is non-empty. Exceptions propagate to the caller, and the
        /// IsMVY setter discards them.
        /// </summary>
        async Task ReloadStations()
        {
            try
            {
                IsBusy = true;
                var stations = await _stationService.GetAllOfTypeForMapOverlay(SelectedParameterType, IsMVY);

                if (SelectedParameterType == ParameterType.WaterLevel)
                {
                    WaterLevelRef = IsMVY ? $"Ref: {Strings.MeanSeaLevel}" : "Ref: RH2000";
                }
                else
                {
                    WaterLevelRef = string.Empty;
                }
                ShowPins(stations);
                if (HasSeaWeather && ShowWeatherOnMap && ApplicationData.Instance.SeaWeatherList != null && ApplicationData.Instance.SeaWeatherList.Count > 0)
                {
                    ShowWeatherPins(ApplicationData.Instance.SeaWeatherList);
                }
            }
            finally
            {
                IsBusy = false;
            }
        }

        public RelayCommand<int> ShowOverview { get; }
        public RelayCommand<int> ShowWeather { get; }
        /// <summary>
        /// Each read returns a new command instance that flips IsOptionsVisible.
        /// </summary>
        public RelayCommand ShowOptions => new RelayCommand(() => { IsOptionsVisible = !IsOptionsVisible; });

        /// <summary>
        /// Raises a change for Update as well and asks Update to query CanExecute again, because
        /// IsIdle reads this flag.
        /// </summary>
        private bool Working
        {
            get => _working;
            set
            {
                if (_working == value) return;
                _working = value;
                RaisePropertyChanged(nameof(Update));
                RaisePropertyChanged();
                _update.RaiseCanExecuteChanged();
            }
        }

        /// <summary>
        /// Applies the same rule as Initialize, but always fetches: the cache is replaced only on a
        /// non-empty response, an empty one leaves HasSeaWeather as it was, and no pins are redrawn
        /// here.
        /// </summary>
        public async Task RefreshWeatherData()
        {
            var response = await _weatherService.GetSeaWeatherFromApi();
            if (response != null && response.Count > 0)
            {
                ApplicationData.Instance.SeaWeatherList = response;
                HasSeaWeather = true;
            }
        }

        /// <summary>
        /// Created once and kept in _update so the Working setter can raise CanExecuteChanged on
        /// that same instance. IsIdle decides whether it can execute, Working brackets the awaited
        /// Initialize, and exceptions are discarded.
        /// </summary>
        public RelayCommand Update
        {
            get
            {
                if (_update != null)
                    return _update;

                _update = new RelayCommand(async () =>
                {
                    try
                    {
                        Working = true;
                        await Initialize();
                    }
                    catch (Exception)
                    {
                    }
                    finally
                    {
                        Working = false;
                    }
                }, IsIdle);

                return _update;
            }
        }

        /// <summary>
        /// True only when neither the Update command nor a load that sets IsBusy is running.
        /// </summary>
        private bool IsIdle()
        {
            return !Working && !IsBusy;
        }

        /// <summary>
        /// When a position is found, calls GoTo with its latitude, longitude and 10 as the third
        /// value; if no position is found, or the geolocator plugin is unsupported, it shows the
        /// same failure message.
        /// </summary>
        public RelayCommand GoToMyPosition
        {
            get
            {
                return new RelayCommand(async () =>
                {
                    if (CrossGeolocator.IsSupported)
                    {
                        var position = await GetCurrentPosition();
                        if (position != null)
                        {
                            GoTo(position.Latitude, position.Longitude, 10);
                        }
                        else
                        {
                            await _dialogService.ShowMessage(Strings.MyPositionFailedMessage, Strings.MyPosition);
                        }
                    }
                    else
                    {
                        await _dialogService.ShowMessage(Strings.MyPositionFailedMessage, Strings.MyPosition);
                    }

                });
            }

        }

        /// <summary>
        /// Prefers the last known location. Only when none is cached, and geolocation is both
        /// available and enabled, does it request a fresh fix with a 30-second timeout. Any
        /// exception returns null, which GoToMyPosition treats as failure.
        /// </summary>
        async Task<Position> GetCurrentPosition()
        {
            Position position = null;
            try
            {
                var locator = CrossGeolocator.Current;
                locator.DesiredAccuracy = 200;

                position = await locator.GetLastKnownLocationAsync();

                if (position != null)
                {
                    //got a cached position, so let's use it.
                    return position;
                }

                if (!locator.IsGeolocationAvailable || !locator.IsGeolocationEnabled)
                {
                    //not available or enabled
                    return null;
                }

                position = await locator.GetPositionAsync(TimeSpan.FromSeconds(30), null, false);

            }
            catch (Exception)
            {
            }

            return position;
        }

        /// <summary>
        /// Also raises a change for ShowOptions, so bindings read that property again and receive a
        /// new command instance.
        /// </summary>
        public bool IsOptionsVisible
        {
            get => _isOptionsVisible;
            set
            {
                if (_isOptionsVisible == value) return;
                _isOptionsVisible = value;
                RaisePropertyChanged(nameof(ShowOptions));
                RaisePropertyChanged();
            }
        }

        public bool IsMVY
        {
            get => _isMVY;
            set
            {
                if (value == _isMVY) return;
                //only reload if another value then current
                _isMVY = value;
                // Stored before the reload, because ShowPins styles the pins from the stored value.
                ViVaSettings.IsMVY = value;
                // Only water-level stations depend on this flag; while IsBusy a load is already
                // running, so no second one is started.
                if (!IsBusy && SelectedParameterType == ParameterType.WaterLevel)
                {
                    RemovePins();
                    // Fire-and-forget: the setter usually returns before the pins are redrawn, and
                    // reload errors are dropped.
                    ReloadStations().SafeFireAndForget((ex) => { });
                }
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// The comparison ignores case under the current culture, so a value differing only in
        /// letter case is neither stored nor announced.
        /// </summary>
        public string WaterLevelRef
        {
            get => _waterLevelRef;
            set
            {
                if (string.Equals(_waterLevelRef, value, StringComparison.CurrentCultureIgnoreCase)) return;

                _waterLevelRef = value;
                RaisePropertyChanged(nameof(WaterLevelRef));
            }
        }

        /// <summary>
        /// Each change is written back to ViVaSettings, which Initialize reads to restore it.
        /// </summary>
        public bool ShowChart
        {
            get => _showChart;
            set
            {
                if (_showChart == value) return;
                _showChart = value;
                RaisePropertyChanged();
                ViVaSettings.ShowChart = value;
            }
        }

        public bool ShowChartSeller
        {
            get => _showChartSeller;
            set
            {
                if (value == _showChartSeller) return;
                _showChartSeller = value;

                RaisePropertyChanged();
                ViVaSettings.ShowChartSeller = value;
            }
        }

        /// <summary>
        /// Changes made while IsBusy are dropped, not queued. Turning it on starts LoadWeatherInfo
        /// without awaiting, turning it off removes the weather pins, and either choice is stored
        /// in ViVaSettings.
        /// </summary>
        public bool ShowWeatherOnMap
        {
            get => _showWeatherOnMap;
            set
            {
                //only reload if another value then current
                if (value == _showWeatherOnMap || IsBusy) return;
                if (value)
                {
                    _ = LoadWeatherInfo();
                }
                else
                {
                    RemoveWeatherPins();
                }
                _showWeatherOnMap = value;
                RaisePropertyChanged();
                ViVaSettings.ShowWeather = value;
            }
        }


        /// <summary>
        /// Called with latitude, longitude and a third value; GoToMyPosition passes 10.
        /// </summary>
        private Action<double, double, double> goTo;

        public Action<double, double, double> GoTo
        {
            get => goTo;
            set
            {
                if (Equals(goTo, value)) return;
                goTo = value;
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// Receives the station list to draw; Initialize and ReloadStations call it after fetching.
        /// </summary>
        private Action<List<Station>> showPins;

        public Action<List<Station>> ShowPins
        {
            get => showPins;
            set
            {
                if (Equals(showPins, value)) return;
                showPins = value;
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// Called at the start of Initialize and by the IsMVY setter before ReloadStations.
        /// </summary>
        private Action removePins;

        public Action RemovePins
        {
            get => removePins;
            set
            {
                if (Equals(removePins, value)) return;
                removePins = value;
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// Receives the cached sea-weather list to draw as pins.
        /// </summary>
        private Action<List<WeatherInfo>> showWeatherPins;

        public Action<List<WeatherInfo>> ShowWeatherPins
        {
            get => showWeatherPins;
            set
            {
                if (Equals(showWeatherPins, value)) return;
                showWeatherPins = value;
                RaisePropertyChanged();
            }
        }

        private Action removeWeatherPins;

        public Action RemoveWeatherPins
        {
            get => removeWeatherPins;
            set
            {
                if (Equals(removeWeatherPins, value)) return;
                removeWeatherPins = value;
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// Setting this only raises a change and loads nothing; Initialize or ReloadStations must
        /// run before the map reflects it.
        /// </summary>
        private ParameterType selectedParameterType;

        public ParameterType SelectedParameterType
        {
            get => selectedParameterType;
            set
            {
                if (selectedParameterType == value) return;
                selectedParameterType = value;
                RaisePropertyChanged();
            }
        }

    }
}
