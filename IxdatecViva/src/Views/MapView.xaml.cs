/*
 * Hosts a custom map control, centers it from the app-wide map center or from saved settings, and
 * lets the view model drive it through delegates assigned in the constructor. Station and weather
 * lists from the view model become Pin and CustomPin pairs in the map's CustomPins collection; on
 * iOS the plain pins are also added to the map's Pins. Removal hands lists of positions to the
 * map's Remove callback, and a "Remove" property change raised by the map makes the view model
 * reload while the page has not yet disappeared. A picker maps localized display names to a
 * ParameterType; changing it stores the choice and reinitializes the view model.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using AsyncAwaitBestPractices;
using CommonServiceLocator;
using Ixdatec.Viva.Controls;
using Ixdatec.Viva.Helpers;
using Ixdatec.Viva.Models;
using Ixdatec.Viva.Resources;
using Ixdatec.Viva.Services;
using Ixdatec.Viva.Storage;
using Ixdatec.Viva.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Maps;
using Xamarin.Forms.PlatformConfiguration;
using Xamarin.Forms.PlatformConfiguration.iOSSpecific;
using Application = Xamarin.Forms.Application;
using Distance = Xamarin.Forms.Maps.Distance;
using NavigationPage = Xamarin.Forms.NavigationPage;
using Picker = Xamarin.Forms.Picker;
using Position = Plugin.Geolocator.Abstractions.Position;

namespace Ixdatec.Viva.Views
{
    public partial class MapView : ContentPage
    {
        /// <summary>
        /// Created once in the constructor; the view model reaches it only through the delegates
        /// assigned there.
        /// </summary>
        private readonly ExtendedMap _extendedMap;
        /// <summary>
        /// Keys are localized display names, so a lookup only succeeds with the exact text added to
        /// the picker. The picker receives the keys in insertion order, and the constructor sets
        /// its SelectedIndex from the enum's integer value, so that value is read as an index into
        /// this order.
        /// </summary>
        private readonly Dictionary<string, ParameterType> _overlayParameters;
        /// <summary>
        /// True until the first OnOverlayChange call, which only clears it, so the initial picker
        /// selection does not trigger a reload.
        /// </summary>
        private bool _firstTime;
        /// <summary>
        /// Set on the first disappearance and never set back to false here, so from then on the
        /// map's "Remove" notification no longer reinitializes the view model.
        /// </summary>
        private bool _hasDisappeared;
        /// <summary>
        /// Holds only the most recent list passed to ShowWeatherPins; RemoveSeaWeather builds its
        /// positions from this list, not from every weather pin ever added.
        /// </summary>
        private List<WeatherInfo> _weatherList;

        /// <summary>
        /// Null whenever BindingContext is not a MapViewModel; the constructor sets it near its
        /// end.
        /// </summary>
        private MapViewModel _viewModel => BindingContext as MapViewModel;

        protected override void OnDisappearing()
        {
            _hasDisappeared = true;
            SetMapThemeEnum( _extendedMap );
            base.OnDisappearing();
            MessagingCenter.Send( this, "PreventLandscape" );
            // Flips the flag rather than setting it, so every disappearance changes its value.
            _extendedMap.IsSaving = !_extendedMap.IsSaving;
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();

            // The theme is read again on each appearance, so an operating system theme change made
            // while the page was hidden takes effect.
            SetMapThemeEnum( _extendedMap );
            _viewModel.IsLeavingView = false;
            MessagingCenter.Send( this, "PreventLandscape" );

            // Assumes MainPage is a FlyoutPage; the `as` cast yields null otherwise and the
            // property access would throw.
            if ( Device.RuntimePlatform == Device.iOS )
            {
                ( Application.Current.MainPage as Xamarin.Forms.FlyoutPage ).IsGestureEnabled = true;
            }
        }

        public MapView()
        {
            _firstTime = true;
            _hasDisappeared = false;

            InitializeComponent();
            On<iOS>().SetUseSafeArea( true );

            NavigationPage.SetBackButtonTitle( this , string.Empty );

            // Initialize the map.
            if ( App.MapCenter != null )
            {
                // App.MapZoomLevel is used as a radius in kilometres around the app-wide center,
                // not as a zoom factor.
                _extendedMap = new ExtendedMap( MapSpan.FromCenterAndRadius(
                        new Xamarin.Forms.Maps.Position( App.MapCenter.Latitude , App.MapCenter.Longitude ) ,
                        Distance.FromKilometers( App.MapZoomLevel ) )
                )
                {
                    HorizontalOptions = LayoutOptions.Fill ,
                    VerticalOptions = LayoutOptions.Fill
                };
            }
            else
            {
                // Get last saved position and zoom level from settings.
                var cachedCoordinate = new Position(
                    ViVaSettings.LastCoordinateLat ,
                    ViVaSettings.LastCoordinateLon
                );

                var cachedZoomLevel = ViVaSettings.MapZoomLevel;

                if ( cachedCoordinate is null )
                {
                    // Cached position not found, lets go to Horsfjärden.
                    _extendedMap = new ExtendedMap( MapSpan.FromCenterAndRadius(
                            new Xamarin.Forms.Maps.Position( 58.59472 , 16.18363 ) ,
                            Distance.FromKilometers( 50 ) )
                    )
                    {
                        HorizontalOptions = LayoutOptions.Fill ,
                        VerticalOptions = LayoutOptions.Fill
                    };
                }
                else
                {
                    // The saved zoom level is likewise treated as a radius in kilometres around
                    // the saved coordinate.
                    _extendedMap = new ExtendedMap( MapSpan.FromCenterAndRadius(
                            new Xamarin.Forms.Maps.Position( cachedCoordinate.Latitude , cachedCoordinate.Longitude ) ,
                            Distance.FromKilometers( cachedZoomLevel ) )
                    )
                    {
                        HorizontalOptions = LayoutOptions.Fill ,
                        VerticalOptions = LayoutOptions.Fill
                    };
                }
            }

            // Locate the viewmodel and bind it to this page.
            var viewModel = ServiceLocator.Current.GetInstance<MapViewModel>();
            // These delegates give the view model its only way to move the map and add or remove
            // pins, so they must be set before it loads any data.
            viewModel.GoTo = GoTo;
            viewModel.RemovePins = RemovePins;
            viewModel.ShowPins = ShowPins;
            viewModel.ShowWeatherPins = ShowWeatherPins;
            viewModel.RemoveWeatherPins = RemoveSeaWeather;

            // Starts with an empty collection; ShowPins and ShowWeatherPins add to it, and
            // RemovePins reads from it.
            _extendedMap.CustomPins = new ObservableCollection<CustomPin>();
            // The paths resolve against the page's BindingContext, which is assigned a few steps
            // later.
            _extendedMap.SetBinding( ExtendedMap.ShowChartProperty , "ShowChart" );
            _extendedMap.SetBinding( ExtendedMap.ShowChartSellerProperty , "ShowChartSeller" );

            _extendedMap.MoveToLastRegionOnLayoutChange = true;

            // Add the map to the content.
            MapContent.Content = _extendedMap;

            // Create a dictionary with display name and parameter type so we can create a new enum value from
            // selected item in picker (Name) using TryParse.
            _overlayParameters = new Dictionary<string , ParameterType>
            {
                { Strings.StationAverageWind, ParameterType.AverageWind },
                { Strings.StationWindGusts, ParameterType.WindGusts },
                { Strings.StationWaterLevel, ParameterType.WaterLevel },
                { Strings.StationWaterTemp, ParameterType.WaterTemperature }
            };

            // Add the display names to the picker.
            foreach ( var parameter in _overlayParameters )
            {
                overlayPicker.Items.Add( parameter.Key );
            }

            BindingContext = viewModel;

            // Runs whenever the map raises a "Remove" property change. Because _hasDisappeared is
            // never reset, a reload from here only happens during the page's first visit.
            _extendedMap.PropertyChanged += async ( sender , e ) =>
            {
                if ( e.PropertyName == "Remove" && !_hasDisappeared )
                {
                    await _viewModel.Initialize();
                }
            };

            MapSettingsHeader.Text = Strings.Settings;
            ShowMvyHeader.Text = Strings.ShowMvy;

            // Repeats the center choice made at construction and moves the map there explicitly
            // through GoTo.
            MoveToStartRegion();

            // Set initial selection.
            overlayPicker.SelectedIndex = (int)viewModel.SelectedParameterType;

            // Refreshes weather data whenever the app sends "onResume". The lambda uses the local
            // viewModel, not the BindingContext.
            MessagingCenter.Subscribe<App>( this , "onResume" , async ( sender ) =>
              {
                  await viewModel.RefreshWeatherData();
              } );
        }

        private void SetMapThemeEnum( ExtendedMap map )
        {
            // Light and Dark map to their matching map styles; any other theme value gives None.
            map.MapTheme = DependencyService.Get<IEnvironment>().GetOperatingSystemTheme() switch
            {
                Theme.Light => ExtendedMap.MapThemeStyle.Light ,
                Theme.Dark => ExtendedMap.MapThemeStyle.Dark ,
                _ => ExtendedMap.MapThemeStyle.None ,
            };
        }

        private void RemovePins()
        {
            // Collects the positions of every custom pin, station and weather alike. Nothing
            // happens when the collection is empty or the map's Remove callback is null, and
            // CustomPins itself is not cleared here.
            if ( ( _extendedMap.CustomPins != null ) && ( _extendedMap.CustomPins.Count > 0 ) )
            {
                var positionList = _extendedMap.CustomPins.Select(
                    x => new Xamarin.Forms.Maps.Position( x.Pin.Position.Latitude , x.Pin.Position.Longitude )
                ).ToList();

                if ( ( positionList != null ) && ( positionList.Count > 0 ) )
                {
                    _extendedMap.Remove?.Invoke( positionList );
                }
            }
        }

        private void RemoveSeaWeather()
        {
            // Needs both a non-empty CustomPins collection and a non-empty last weather list; if
            // either is missing nothing is removed.
            if ( ( _extendedMap.CustomPins != null ) && ( _extendedMap.CustomPins.Count > 0 ) && ( _weatherList != null ) && ( _weatherList.Count > 0 ) )
            {
                var positionList = _weatherList.Select(
                    x => new Xamarin.Forms.Maps.Position( x.Latitude , x.Longitude )
                ).ToList();

                if ( ( positionList != null ) && ( positionList.Count > 0 ) )
                {
                    _extendedMap.Remove?.Invoke( positionList );
                }
            }
        }

        // Helper method to calculate the bounding coordinates for the region.
        private static void CalculateBoundingCoordinates( MapSpan region )
        {
            var center = region.Center;

            var halfHeightDegreesLat = region.LatitudeDegrees / 2;
            var halfWidthDegreesLong = region.LongitudeDegrees / 2;

            var left = center.Longitude - halfWidthDegreesLong;
            var right = center.Longitude + halfWidthDegreesLong;
            var top = center.Latitude + halfHeightDegreesLat;
            var bottom = center.Latitude - halfHeightDegreesLat;

            if ( left < -180 )
                left += 360;
            if ( right > 180 )
                right -= 360;
        }

        private void MoveToStartRegion()
        {
            //Get zoomlevel and latitude,longitude from SearchService
            if ( App.MapCenter != null )
            {
                // Center and radius come from the app-wide values when a center is set; otherwise
                // the saved coordinate and zoom level are used.
                GoTo( App.MapCenter.Latitude , App.MapCenter.Longitude , App.MapZoomLevel );
            }
            else
            {
                // Get last saved position from settings.
                var cachedCoordinate = new Position(
                    ViVaSettings.LastCoordinateLat , ViVaSettings.LastCoordinateLon
                );

                var cachedZoomLevel = ViVaSettings.MapZoomLevel;

                if ( cachedCoordinate != null )
                {
                    GoTo( cachedCoordinate.Latitude , cachedCoordinate.Longitude , cachedZoomLevel );
                }
            }
        }

        private void GoTo( double lat , double lon , double radius )
        {
            // The radius is in kilometres around the center; for example, GoTo(58.6, 16.2, 50)
            // shows about 50 km in each direction from that point.
            _extendedMap.MoveToRegion(
                MapSpan.FromCenterAndRadius(
                    new Xamarin.Forms.Maps.Position( lat , lon ) ,
                    Distance.FromKilometers( radius )
                )
            );
        }

        // Inserts pins on map for weather stuff and seasurface temp as custompins.
        // Xamarin doesn't do good solution where pin action doesn't start another view.
        private void ShowWeatherPins( List<WeatherInfo> weatherList )
        {
            // Replaces the previous list, so a later RemoveSeaWeather call only reaches the
            // positions of this batch.
            _weatherList = weatherList;

            foreach ( var item in weatherList )
            {
                var pin = new Pin
                {
                    Label = item.Title ,
                    Position = new Xamarin.Forms.Maps.Position( item.Latitude , item.Longitude )
                };

                var customPin = new CustomPin
                {
                    Id = item.Id.ToString() ,
                    Pin = pin ,
                    Url = string.IsNullOrEmpty( item.AlertMessage ) ? Icons.Weather : Icons.WeatherWarning ,
                    ImageAngle = 0 ,
                    Text = string.Empty ,
                    Command = _viewModel.ShowWeather ,
                    ParameterType = ParameterType.None ,
                    Style = CustomPinStyle.normal
                };

                // Only iOS receives the plain Pin as well; on other platforms the map shows only
                // the custom pin entries.
                if ( Device.RuntimePlatform == Device.iOS )
                    _extendedMap.Pins.Add( pin );

                // A weather pin with the same Id is removed first, so calling this again with the
                // same items replaces entries instead of doubling them.
                if ( _extendedMap.CustomPins.Any( p => p.Id == customPin.Id ) )
                    _extendedMap.CustomPins.Remove( _extendedMap.CustomPins.First( p => p.Id == customPin.Id ) );

                _extendedMap.CustomPins.Add( customPin );
            }
        }

        private void ShowPins( List<Station> stations )
        {
            // Ensure that selected parameter is rendered last (on top of the others).
            stations = stations.OrderByDescending( x => x.ParameterType != _viewModel.SelectedParameterType ).ToList();

            // Unlike ShowWeatherPins, existing entries with the same Id are not replaced here, so
            // repeated calls add duplicates unless pins are removed first.
            foreach ( var station in stations )
            {
                // Create a new pin and store it in the CustomPin object for later access when a user taps a pin.
                var newPin = new Pin
                {
                    Label = station.StationName ,
                    Address = station.Value ,
                    Position = new Xamarin.Forms.Maps.Position( station.Latitude , station.Longitude )
                };

                // Set pin add-on enum value depending on reference level.
                var pinStyle = CustomPinStyle.normal;

                // RH2000 is styled as a warning only when the MVY setting is on, MVY only when it
                // is off, and the lake water level reference always. Each case also appends its
                // reference name to the pin's Address.
                if ( station.WaterLevelRef == WaterlevelReference.RH2000 )
                {
                    pinStyle = ViVaSettings.IsMVY
                        ? CustomPinStyle.warning
                        : CustomPinStyle.normal;
                    newPin.Address += " (RH2000)";
                }
                else if ( station.WaterLevelRef == WaterlevelReference.MVY )
                {
                    pinStyle = ViVaSettings.IsMVY
                        ? CustomPinStyle.normal
                        : CustomPinStyle.warning;
                    newPin.Address += " (" + Strings.MeanSeaLevel + ")";
                }
                else if ( station.WaterLevelRef == WaterlevelReference.Sjökortsnivå )
                {
                    pinStyle = CustomPinStyle.warning;
                    newPin.Address += " (" + Strings.LakeWaterLevel + ")";
                }

                var customPin = new CustomPin
                {
                    Id = station.Id.ToString() ,
                    Pin = newPin ,
                    Url = GetPinImageUrl( station ) ,
                    Command = _viewModel.ShowOverview ,
                    Text = station.Value ,
                    ParameterType = station.ParameterType ,
                    Style = pinStyle
                };

                // The cast requires every station whose IsWind is true to be a WindStation; any
                // other type would throw here.
                if ( station.IsWind )
                {
                    // Add heading (custom pin rotation).
                    customPin.ImageAngle = ( (WindStation)station ).Heading;
                }

                if ( Device.RuntimePlatform == Device.iOS )
                    _extendedMap.Pins.Add( newPin );

                _extendedMap.CustomPins.Add( customPin );
            }
        }

        // Helper method for getting the correct imagepath for the pin.
        private string GetPinImageUrl( Station station )
        {
            // A station that is not OK always gets the generic marker, whatever its parameter
            // type.
            if ( !station.IsOk )
            {
                return Icons.StationMarker;
            }

            // If this is a wind station, get the correct image.
            if ( station.IsWind )
            {
                var windStation = (WindStation)station;
                // The doubled value is written back to the station object, so the station keeps
                // the doubled strength after this call.
                windStation.WindStrength = windStation.WindStrength * 2;

                // Rounds to the nearest multiple of 5 using Math.Round's default
                // round-half-to-even mode. For example, a strength of 6.3 becomes 12.6, and 12.6 /
                // 5 = 2.52 rounds to 3, giving 15 and Wind15; a strength of 6.25 becomes 12.5, and
                // 2.5 rounds to 2, giving 10 and Wind10.
                var windStrength = 5.0 * Math.Round( windStation.WindStrength / 5 );
                FileImageSource image;

                switch ( (int)windStrength )
                {
                    // A rounded strength of 0 uses the Wind2 icon.
                    case 0:
                        image = Icons.Wind2;
                        break;
                    case 5:
                        image = Icons.Wind5;
                        break;
                    case 10:
                        image = Icons.Wind10;
                        break;
                    case 15:
                        image = Icons.Wind15;
                        break;
                    case 20:
                        image = Icons.Wind20;
                        break;
                    case 25:
                        image = Icons.Wind25;
                        break;
                    case 30:
                        image = Icons.Wind30;
                        break;
                    case 35:
                        image = Icons.Wind35;
                        break;
                    case 40:
                        image = Icons.Wind40;
                        break;
                    case 45:
                        image = Icons.Wind45;
                        break;
                    case 50:
                        image = Icons.Wind50;
                        break;
                    // Rounded values above 50, and any negative values, fall through to WindMore.
                    default:
                        image = Icons.WindMore;
                        break;
                }

                return image;
            }

            // Stations that are neither wind, water temperature nor water level get the generic
            // marker.
            if ( station.ParameterType == ParameterType.WaterTemperature )
            {
                return Icons.WaterTempIcon;
            }

            if ( station.ParameterType == ParameterType.WaterLevel )
            {
                return Icons.WaterLevelIcon;
            }

            return Icons.StationMarker;
        }

        private void OnOverlayChange( object sender , EventArgs e )
        {
            try
            {
                // The first call only clears the flag, so the selection made during construction
                // does not save or reload anything.
                if ( !_firstTime )
                {
                    var picker = (Picker)sender;
                    var selectedItem = picker.Items[picker.SelectedIndex];

                    // Looks up the enum by the selected display name and saves its integer value
                    // to settings, so the choice persists.
                    _viewModel.SelectedParameterType = _overlayParameters[selectedItem];
                    ViVaSettings.SelectedParameterType = (int)_viewModel.SelectedParameterType;

                    // While the view model is busy, only the selection is stored and no reload is
                    // started; the started reload runs unawaited, and its exceptions are
                    // discarded.
                    if ( !_viewModel.IsBusy )
                    {
                        _viewModel.Initialize().SafeFireAndForget( onException: ( ex ) =>
                        {
                        } );
                    }
                }
                else
                    _firstTime = false;
            }
            catch ( Exception )
            {
            }
        }
    }
}
