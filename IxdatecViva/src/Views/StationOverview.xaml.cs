/*
 * Builds a station detail page from a view model resolved through the service locator. On
 * appearing it subscribes to the view model's property changes, awaits Initialize with the station
 * id, adds one favorite toolbar item and sets the title. UpdateLayout clears MainContent and
 * rebuilds it as a single WrapLayout of sensor tiles, either when the view model reports a Station
 * change or when the page size changes once a named station is loaded. Each sensor that reports
 * IsOk gets a tile with a tap recognizer that passes the sensor object to ShowHistory, after its
 * SensorChartTitle is set to the tile title; a failing sensor gets an ErrorView with no tap. The
 * header shows the coordinates in degrees, minutes and seconds.
 */
using System;
using System.ComponentModel;
using Ixdatec.Viva.Controls;
using Ixdatec.Viva.Models;
using Ixdatec.Viva.Resources;
using Ixdatec.Viva.ViewModels;
using Xamarin.Forms;

namespace Ixdatec.Viva.Views
{
    public partial class StationOverview
    {
        /// <summary>
        /// Station id handed to the view model's Initialize on every OnAppearing, not only the
        /// first.
        /// </summary>
        private readonly int _id;

        /// <summary>
        /// The same object is set as BindingContext, so XAML bindings and the toolbar item's
        /// Favorite command binding resolve against the instance the code-behind reads.
        /// </summary>
        private readonly StationOverviewViewModel _viewModel;
        /// <summary>
        /// Keeps repeated OnAppearing calls from adding a second favorite item; nothing in this
        /// class sets it back to false.
        /// </summary>
        private bool _toolbarItemsAdded;
        /// <summary>
        /// Last size seen by OnSizeAllocated; starting at 0 makes the first real allocation count
        /// as a change.
        /// </summary>
        private double _height = 0;
        private double _width = 0;

        /// <summary>
        /// Tile palette of six colors. Single-sensor sections use fixed slots: visibility and wind
        /// gusts 0, average wind 1, water level 2, water temperature 3, air and dewpoint
        /// temperature 4, air pressure 5. List sections cycle through it with i % 6 from their own
        /// start index.
        /// </summary>
        private readonly Color[] _backColors =
        {
            Color.FromRgb(0, 118, 162),
            Color.FromRgb(0, 146, 201),
            Color.FromRgb(0, 128, 175),
            Color.FromRgb(71, 150, 201),
            Color.FromRgb(0, 137, 188),
            Color.FromRgb(0, 143, 197),
        };

        public StationOverview(int id)
        {
            InitializeComponent();
            _id = id;

            _viewModel = CommonServiceLocator.ServiceLocator.Current.GetInstance<StationOverviewViewModel>();
            BindingContext = _viewModel;

            NavigationPage.SetBackButtonTitle(this, string.Empty);
            // The position label takes the shared sensor-name font size from ViewBase rather than
            // a size set in XAML.
            StationPosition.FontSize = ViewBase.SensorNameFontSize;
        }

        private void AddToolbarItems()
        {
            // Runs after Initialize in OnAppearing, so IsFavorite reflects the loaded station when
            // the starting icon and text are chosen.
            if (!_toolbarItemsAdded)
            {
                ToolbarItem item;
                // This only picks the starting state; after this Item_Clicked flips the icon and
                // text on each tap.
                if (!_viewModel.IsFavorite)
                {
                    item = new ToolbarItem
                    {
                        Text = Strings.ToolbarAddAsFavorite,
                        IconImageSource = Icons.AddAsFavorite
                    };
                }
                else
                {
                    item = new ToolbarItem
                    {
                        Text = Strings.ToolbarRemoveAsFavorite,
                        IconImageSource = Icons.RemoveFavorite
                    };
                }

                // Tapping runs the view model's Favorite command; Clicked below swaps the icon and
                // the text.
                item.SetBinding(Xamarin.Forms.MenuItem.CommandProperty, "Favorite");
                item.Clicked += Item_Clicked;

                ToolbarItems.Add(item);
                _toolbarItemsAdded = true;
            }
        }

        private string GetPositionText()
        {
            // The N and E prefixes are fixed and do not depend on the sign of latitude or
            // longitude; each value goes through DegDecToDegMin.
            return "N " + DegDecToDegMin(_viewModel.Station.Latitude) + " E " + DegDecToDegMin(_viewModel.Station.Longitude);
        }

        /// <summary>
        /// Splits decimal degrees into whole degrees, minutes and rounded seconds. Example: 57.7089
        /// gives deg 57, 60 * 0.7089 = 42.534 so min 42, 60 * 0.534 = 32.04 so sec 32, giving
        /// "57°42'32". Seconds that round up to 60 carry into the minutes, and 60 minutes into the
        /// degrees.
        /// </summary>
        private string DegDecToDegMin(double f)
        {
            // Math.Floor rounds toward negative infinity, so negative input still leaves a
            // positive remainder: -1.5 gives deg -2, remainder 0.5, min 30, sec 0, printed
            // "-2°30'0".
            var deg = (int)Math.Floor(f);
            var min = (int)Math.Floor(60 * (f - deg));
            var sec = (int)Math.Round(60 * (60 * (f - deg) - min));
            // Carry example: 10.99999 gives 60 * 0.99999 = 59.9994 so min 59, then 60 * 0.9994 =
            // 59.964 rounds to 60; sec becomes 0 and min 60, which then becomes 0 with deg 11,
            // giving "11°0'0".
            if (sec == 60) { sec = 0; min++; }
            if (min == 60) { min = 0; deg++; }
            // Parts are not zero-padded, so 5 minutes prints as "5" and not "05", and no mark
            // follows the seconds.
            return deg.ToString() + "°" + min.ToString() + "'" + sec.ToString();
        }

        private void Item_Clicked(object sender, EventArgs e)
        {
            // This changes only the item's label; the stored favorite state changes through the
            // bound Favorite command.
            var item = (ToolbarItem)sender;
            // A reference comparison: it matches only when the icon is the same instance held by
            // Icons.AddAsFavorite.
            var added = item.IconImageSource == Icons.AddAsFavorite;
            item.IconImageSource = added ? Icons.RemoveFavorite : Icons.AddAsFavorite;
            item.Text = added ? Strings.ToolbarRemoveAsFavorite : Strings.ToolbarAddAsFavorite;
        }

        protected override void OnSizeAllocated(double width, double height)
        {
            // An allocation at an unchanged size skips the rebuild, and so does one that arrives
            // before Initialize has loaded a named station. In that case the Station
            // property-change handler does the build.
            if (_width != width || _height != height)
            {
                _width = width;
                _height = height;
                if (!_viewModel.IsBusy && _viewModel.Station != null && !string.IsNullOrEmpty(_viewModel.Station.StationName))
                {
                    UpdateLayout();
                }
            }
            // The base call runs on every allocation, whether or not the size changed.
            base.OnSizeAllocated(width, height);
        }

        protected async override void OnAppearing()
        {
            // Subscribing before the await lets a Station change raised during Initialize reach
            // UpdateLayout.
            _viewModel.PropertyChanged += ViewModel_PropertyChanged;
            await _viewModel.Initialize(_id, false);

            AddToolbarItems();

            // Taken from the view model's StationName after Initialize; UpdateLayout sets Title
            // again from Station.StationName.
            Title = _viewModel.StationName;

            // Because the method is async void, base.OnAppearing runs only after Initialize
            // completes.
            base.OnAppearing();
        }

        protected override void OnDisappearing()
        {
            // Removes the handler added in OnAppearing, so each appearance has one handler
            // attached. Without this, every return to the page would add another handler and
            // rebuild the tiles once more per Station change.
            _viewModel.PropertyChanged -= ViewModel_PropertyChanged;

            base.OnDisappearing();
        }
        protected override bool OnBackButtonPressed()
        {
            // Drops the favorite item when back is pressed; the base result decides whether
            // navigation goes ahead.
            ToolbarItems.Clear();
            return base.OnBackButtonPressed();
        }

        private void ViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only Station changes trigger a rebuild; changes to other properties, such as
            // IsFavorite, leave the tiles as they are.
            if (e.PropertyName == nameof(StationOverviewViewModel.Station))
            {
                UpdateLayout();
            }
        }

        private void UpdateLayout()
        {
            // Clearing rows, columns and children first makes each call replace the earlier tiles
            // rather than append to them. Station is read below without a null check, so it must
            // already be loaded.
            MainContent.RowDefinitions.Clear();
            MainContent.ColumnDefinitions.Clear();
            MainContent.Children.Clear();

            //Header
            Title = _viewModel.Station.StationName;

            StationPosition.Text = GetPositionText();

            StationPosition.BackgroundColor = Color.FromHex("00aeef");
            StationPositionLayout.BackgroundColor = Color.FromHex("00aeef");

            // Every tile goes into this one WrapLayout; tile order follows the section order
            // below.
            WrapLayout wrapLayout = new WrapLayout();

            //Wind Gusts
            var wg = _viewModel.Station.WindGusts;
            // A null sensor adds no tile; a non-null one adds either a live tile or an ErrorView
            // with the same palette color.
            if (wg != null)
            {
                if (wg.IsOk)
                {
                    string title = Strings.StationWindGusts;
                    // Strength is formatted with one decimal under InvariantCulture, so 7 shows as
                    // "7.0" with a dot in any locale. At strength 0 the direction line is empty;
                    // otherwise it is the first space-separated word of Value plus the heading,
                    // e.g. Value "A 5" and Heading 90 give "A 90°".
                    var windGustLayout = new WindView(_backColors[0], Icons.WindGusts, wg.WindStrength.ToString("F1", System.Globalization.CultureInfo.InvariantCulture),
                        title,
                        wg.WindStrength == 0 ? string.Empty : $"{wg.Value.Split(' ')[0]} {wg.Heading}°",
                        wg.Heading,
                        wg.Unit, wg.Updated);
                    // Writing the title onto the sensor object means the object passed to
                    // ShowHistory carries the same title as its tile.
                    wg.SensorChartTitle = title;
                    windGustLayout.GestureRecognizers.Add(new TapGestureRecognizer
                    {
                        Command = _viewModel.ShowHistory,
                        CommandParameter = wg
                    });
                    wrapLayout.Add(windGustLayout);
                }
                else
                {
                    var windGustLayout = new ErrorView(_backColors[0], Icons.WindGusts, Strings.StationWindGusts);
                    wrapLayout.Add(windGustLayout);
                }
            }

            //Average Wind
            var aw = _viewModel.Station.AverageWind;
            if (aw != null)
            {
                if (aw.IsOk)
                {
                    string title = Strings.StationAverageWind;
                    var avgWindLayout = new WindView(_backColors[1], Icons.AverageWind, aw.WindStrength.ToString("F1", System.Globalization.CultureInfo.InvariantCulture),
                        title,
                        aw.WindStrength == 0 ? string.Empty : $"{aw.Value.Split(' ')[0]} {aw.Heading}°",
                        aw.Heading,
                        aw.Unit, aw.Updated);
                    aw.SensorChartTitle = title;
                    avgWindLayout.GestureRecognizers.Add(new TapGestureRecognizer
                    {
                        Command = _viewModel.ShowHistory,
                        CommandParameter = aw
                    });
                    wrapLayout.Add(avgWindLayout);
                }
                else
                {
                    var avgWindLayout = new ErrorView(_backColors[1], Icons.AverageWind, Strings.StationAverageWind);
                    wrapLayout.Add(avgWindLayout);
                }
            }

            ////Water Level
            var wl = _viewModel.Station.WaterLevel;
            // Adds one tile per WaterLevelDetails entry, all in palette color 2. Each OK entry
            // copies WaterLevelRef and IsMVY from the parent object before it is passed to
            // ShowHistory.
            if (wl != null && wl.WaterLevelDetails.Count > 0)
            {
                string title = Strings.StationWaterLevel;
                foreach (var item in wl.WaterLevelDetails)
                {
                    if (item.IsOk)
                    {
                        var waterLevelView = new WaterLevelView(_backColors[2], item.Value, item.Unit, item.Updated,
                            wl.WaterLevelRef, wl.IsMVY);
                        item.WaterLevelRef = wl.WaterLevelRef;
                        item.SensorChartTitle = title;
                        item.IsMVY = wl.IsMVY;
                        waterLevelView.GestureRecognizers.Add(new TapGestureRecognizer
                        {
                            Command = _viewModel.ShowHistory,
                            CommandParameter = item
                        });
                        wrapLayout.Add(waterLevelView);
                    }
                    else
                    {
                        var waterLevelView = new ErrorView(_backColors[2], Icons.WaterLevelOver, Strings.StationWaterLevel);
                        wrapLayout.Add(waterLevelView);
                    }
                }
            }

            //Water Temperature
            var wt = _viewModel.Station.WaterTemperature;
            // Adds one tile per entry. The title is StationWaterTemp plus a suffix from the second
            // space-separated word of SensorName, compared case-insensitively: "botten" adds
            // Strings.Bottom, "yta" adds Strings.Surface, and any other word is added as it
            // stands. Failing entries show the plain StationWaterTemp title.
            if (wt != null && wt.WaterTemperatures != null && wt.WaterTemperatures.Count > 0)
            {
                foreach (var item in wt.WaterTemperatures)
                {
                    string title = Strings.StationWaterTemp;
                    if (item.IsOk)
                    {
                        // Split on single spaces: a name with two spaces in a row yields an empty
                        // second word, which the IsNullOrEmpty check skips, leaving the title
                        // without a suffix.
                        string[] sensorNameArray = item.SensorName.Split(' ');
                        if (sensorNameArray.Length > 1 && !string.IsNullOrEmpty(sensorNameArray[1]))
                        {
                            switch (sensorNameArray[1].ToLower())
                            {
                                case "botten":
                                    title += $" {Strings.Bottom}";
                                    break;

                                case "yta":
                                    title += $" {Strings.Surface}";
                                    break;

                                default:
                                    title += $" {sensorNameArray[1]}";
                                    title = title.Trim();
                                    break;
                            }
                        }
                        var waterTempView = new WaterTemperatureView(_backColors[3], item.Value, item.Unit, title, item.Updated);
                        item.SensorChartTitle = title;
                        waterTempView.GestureRecognizers.Add(new TapGestureRecognizer
                        {
                            Command = _viewModel.ShowHistory,
                            CommandParameter = item
                        });
                        wrapLayout.Add(waterTempView);
                    }
                    else
                    {
                        var waterTempView = new ErrorView(_backColors[3], Icons.WaterTempPlus, Strings.StationWaterTemp);
                        wrapLayout.Add(waterTempView);
                    }
                }
            }

            //Air Temperature
            var at = _viewModel.Station.AirTemperature;
            // Air temperature, air pressure and visibility follow the wind-gust pattern, each with
            // its own fixed palette slot.
            if (at != null)
            {
                if (at.IsOk)
                {
                    string title = Strings.StationAirTemp;
                    var airTemp = new AirTemperatureView(_backColors[4], at.Value, at.Unit, at.Updated);
                    at.SensorChartTitle = title;
                    airTemp.GestureRecognizers.Add(new TapGestureRecognizer
                    {
                        Command = _viewModel.ShowHistory,
                        CommandParameter = at
                    });
                    wrapLayout.Add(airTemp);
                }
                else
                {
                    var airTemp = new ErrorView(_backColors[4], Icons.AirTempPlus, Strings.StationAirTemp);
                    wrapLayout.Add(airTemp);
                }
            }

            //Dewpoint Temperature
            AddDewpointTemperatureLayout(wrapLayout, _backColors);

            //Air Pressure
            var ap = _viewModel.Station.AirPressure;
            if (ap != null)
            {
                if (ap.IsOk)
                {
                    string title = Strings.StationAirPressure;
                    var airPressure = new AirPressureView(_backColors[5], ap.Value, ap.Unit, ap.Updated);
                    ap.SensorChartTitle = title;
                    airPressure.GestureRecognizers.Add(new TapGestureRecognizer
                    {
                        Command = _viewModel.ShowHistory,
                        CommandParameter = ap
                    });
                    wrapLayout.Add(airPressure);
                }
                else
                {
                    var airPressure = new ErrorView(_backColors[5], Icons.AirPressure, Strings.StationAirPressure);
                    wrapLayout.Add(airPressure);
                }
            }

            //Visibility
            var v = _viewModel.Station.Visibility;
            if (v != null)
            {
                if (v.IsOk)
                {
                    string title = Strings.StationVisibility;
                    var visibility = new VisibilityView(_backColors[0], v.Value, v.Unit, v.Updated);
                    v.SensorChartTitle = title;
                    visibility.GestureRecognizers.Add(new TapGestureRecognizer
                    {
                        Command = _viewModel.ShowHistory,
                        CommandParameter = v
                    });
                    wrapLayout.Add(visibility);
                }
                else
                {
                    var visibility = new ErrorView(_backColors[0], Icons.Visibility, Strings.StationVisibility);
                    wrapLayout.Add(visibility);
                }
            }

            //Stream
            var s = _viewModel.Station.Stream;
            // i starts at 1 and advances for failing entries too, so stream tiles take colors 1,
            // 2, 3, 4, 5, 0 and onward. The title is built before the IsOk check, so ErrorViews
            // also show the suffixed title.
            if (s != null && s.StreamDetails != null && s.StreamDetails.Count > 0)
            {
                int i = 1;
                foreach (var item in s.StreamDetails)
                {
                    var sensorNameArray = item.SensorName.Split(' ');
                    string title = Strings.StationStream;
                    if (sensorNameArray.Length > 1 && !string.IsNullOrEmpty(sensorNameArray[1]))
                    {
                        switch (sensorNameArray[1].ToLower())
                        {
                            case "botten":
                                title += $" {Strings.Bottom}";
                                break;

                            case "yta":
                                title += $" {Strings.Surface}";
                                break;

                            default:
                                title += $" {sensorNameArray[1]}";
                                title = title.Trim();
                                break;
                        }
                    }
                    // A unit of "knop", in any case, is shown as Strings.UnitKnot, and for OK
                    // entries it is written back into item.Unit so the history view gets the
                    // mapped unit.
                    string unit = item.Unit.ToLower() == "knop" ? Strings.UnitKnot : item.Unit;
                    if (item.IsOk)
                    {
                        var stream = new StreamView(_backColors[i % _backColors.Length], Icons.Stream, item.StreamStrength.ToString("F1", System.Globalization.CultureInfo.InvariantCulture),
                            title,
                            item.StreamStrength == 0 ? string.Empty : $"{item.Value.Split(' ')[0]} {item.Heading}°",
                            item.Heading,
                            unit,
                            item.Updated);
                        item.SensorChartTitle = title;
                        item.Unit = unit;
                        stream.GestureRecognizers.Add(new TapGestureRecognizer
                        {
                            Command = _viewModel.ShowHistory,
                            CommandParameter = item
                        });
                        wrapLayout.Add(stream);
                    }
                    else
                    {
                        var stream = new ErrorView(_backColors[i % _backColors.Length], Icons.Stream, title);
                        wrapLayout.Add(stream);
                    }
                    i++;
                }
            }

            //Wave
            var waves = _viewModel.Station.Wave;
            // i starts at 2, so the first wave tile uses palette color 2. A SensorName containing
            // "höjd" gets the wave-height title, and every other name gets the wave-period title.
            if (waves != null && waves.WaveDetails != null && waves.WaveDetails.Count > 0)
            {
                int i = 2;
                foreach (var item in waves.WaveDetails)
                {
                    string title = item.SensorName.ToLower().Contains("höjd") ? Strings.StationWaveHeight : Strings.StationWavePeriod;
                    if (item.IsOk)
                    {
                        var wave = new WaveView(_backColors[i % _backColors.Length], Icons.Wave, item.WaveStrength.ToString("F1", System.Globalization.CultureInfo.InvariantCulture),
                            title,
                            item.WaveStrength == 0 ? string.Empty : $"{item.Value.Split(' ')[0]} {item.Heading}°",
                            item.Heading,
                            item.Unit,
                            item.Updated);
                        item.SensorChartTitle = title;
                        wave.GestureRecognizers.Add(new TapGestureRecognizer
                        {
                            Command = _viewModel.ShowHistory,
                            CommandParameter = item
                        });
                        wrapLayout.Add(wave);
                    }
                    else
                    {
                        var wave = new ErrorView(_backColors[i % _backColors.Length], Icons.Wave, title);
                        wrapLayout.Add(wave);
                    }
                    i++;
                }
            }

            //Water
            var water = _viewModel.Station.Water;
            // i starts at 3. The first word of SensorName picks one of four base titles; a first
            // word not listed leaves the title empty. The default suffix branch then trims, so "Q
            // Z" becomes "Z".
            if (water != null && water.WaterTypes != null && water.WaterTypes.Count > 0)
            {
                int i = 3;
                foreach (var item in water.WaterTypes)
                {
                    var sensorType = item.SensorName.Split(' ');
                    string title = "";
                    switch (sensorType[0].ToLower())
                    {
                        case "salthalt":
                            title = Strings.StationSalthalt;
                            break;

                        case "densitet":
                            title = Strings.StationDensitet;
                            break;

                        case "vattenflöde":
                            title = Strings.StationVattenflöde;
                            break;

                        case "syrehalt":
                            title = Strings.StationSyrehalt;
                            break;
                    }

                    // The same second-word suffix rules as water temperature and stream apply
                    // here.
                    if (sensorType.Length > 1 && !string.IsNullOrEmpty(sensorType[1]))
                    {
                        switch (sensorType[1].ToLower())
                        {
                            case "botten":
                                title += $" {Strings.Bottom}";
                                break;

                            case "yta":
                                title += $" {Strings.Surface}";
                                break;

                            default:
                                title += $" {sensorType[1]}";
                                title = title.Trim();
                                break;
                        }
                    }
                    if (item.IsOk)
                    {
                        var waterType = new WaterView(_backColors[i % _backColors.Length], title, item.Value, item.Unit, item.Updated);
                        item.SensorChartTitle = title;
                        waterType.GestureRecognizers.Add(new TapGestureRecognizer
                        {
                            Command = _viewModel.ShowHistory,
                            CommandParameter = item
                        });
                        wrapLayout.Add(waterType);
                    }
                    else 
                    {
                        var waterType = new ErrorView(_backColors[i % _backColors.Length], Icons.Water, title);
                        wrapLayout.Add(waterType);
                    }
                    i++;
                }
            }

            //Rain
            var rain = _viewModel.Station.Rain;
            // i starts at 0. A name containing "hagel" selects the hail-intensity title; any other
            // name selects rain intensity. Failing entries use the Ekolv icon.
            if (rain != null && rain.RainDetails != null && rain.RainDetails.Count > 0)
            {
                int i = 0;
                foreach (var item in rain.RainDetails)
                {
                    string title = item.SensorName.ToLower().Contains("hagel") ? Strings.StationHailIntensity : Strings.StationRainIntensity;
                    if (item.IsOk)
                    {
                        var rainView = new RainView(_backColors[i % _backColors.Length], title, item.Value, item.Unit, item.Updated);
                        item.SensorChartTitle = title;
                        rainView.GestureRecognizers.Add(new TapGestureRecognizer
                        {
                            Command = _viewModel.ShowHistory,
                            CommandParameter = item
                        });
                        wrapLayout.Add(rainView);
                    }
                    else
                    {
                        var rainView = new ErrorView(_backColors[i % _backColors.Length], Icons.Ekolv, title);
                        wrapLayout.Add(rainView);
                    }
                    i++;
                }
            }

            //Air
            var air = _viewModel.Station.Air;
            // i starts at 0, and every entry, live or failing, gets the same StationAir title.
            if (air != null && air.AirDetails != null && air.AirDetails.Count > 0)
            {
                int i = 0;
                foreach (var item in air.AirDetails)
                {
                    if(item.IsOk)
                    {
                        string title = Strings.StationAir;
                        var airView = new AirView(_backColors[i % _backColors.Length], title, item.Value, item.Unit, item.Updated);
                        item.SensorChartTitle = title;
                        airView.GestureRecognizers.Add(new TapGestureRecognizer
                        {
                            Command = _viewModel.ShowHistory,
                            CommandParameter = item
                        });
                        wrapLayout.Add(airView);
                    }
                    else
                    {
                        string title = Strings.StationAir;
                        var airView = new ErrorView(_backColors[i % _backColors.Length], Icons.Ekolv, title);
                        wrapLayout.Add(airView);
                    }
                    i++;
                }
            }

            // The WrapLayout becomes MainContent's only child; the row and column definitions
            // cleared above stay empty.
            MainContent.Children.Add(wrapLayout);
        }

        private void AddDewpointTemperatureLayout(WrapLayout wrapLayout, Color[] backColors)
        {
            // Palette slot 4 is read from the passed array, the same color as air temperature. A
            // null sensor adds no tile.
            var dt = _viewModel.Station.DewpointTemperature;
            if(dt != null)
            {
                if(dt.IsOk)
                {
                    string title = Strings.StationDewpointTemp;
                    var dewTemp = new DewpointTemperatureView(backColors[4], dt.Value, dt.Unit, dt.Updated);
                    dt.SensorChartTitle = title;
                    dewTemp.GestureRecognizers.Add(new TapGestureRecognizer
                    {
                        Command = _viewModel.ShowHistory,
                        CommandParameter = dt
                    });
                    wrapLayout.Add(dewTemp);
                }
                else
                {
                    var dewTemp = new ErrorView(backColors[4], Icons.DewpointTempPlus, Strings.StationDewpointTemp);
                    wrapLayout.Add(dewTemp);
                }
            }
        }
    }
}
