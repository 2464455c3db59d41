using System;
using System.Collections.Generic;
using AsyncAwaitBestPractices;
using Plugin.Geolocator.Abstractions;
using Ixdatec.Viva.Helpers;
using Ixdatec.Viva.Models;
using Ixdatec.Viva.Storage;
using Syncfusion.Licensing;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Ixdatec.Viva
{
    public partial class App : Application
    {
        // Events:
        readonly WeakEventManager<Theme> _themeChangedEventManager = new WeakEventManager<Theme>();
        /// <summary>
        /// Handlers are held weakly through WeakEventManager, so subscribing does not keep a page
        /// alive. The event is raised only from SetTheme, and only when the theme type actually
        /// changes.
        /// </summary>
        public event EventHandler<Theme> ThemeChanged
        {
            add => _themeChangedEventManager.AddEventHandler(value);
            remove => _themeChangedEventManager.RemoveEventHandler(value);
        }
          
        // Lists of stations and weatherinfo
        public static List<ViVaStation> StationList { get; set; }
        public static List<WeatherInfo> SeaWeatherList { get; set; }

        // Static variables related to the map where user has been last time
        private static Position _mapCenter;
        private static double _mapZoomLevel;

        /// <summary>
        /// Setting either map property writes to ViVaSettings at once; LoadMapState reads the
        /// values back on start and on resume.
        /// </summary>
        public static Position MapCenter
        {
            get { return _mapCenter; }
            set
            {
                _mapCenter = value;
                SaveMapState();
            }
        }

        public static double MapZoomLevel
        {
            get { return _mapZoomLevel; }
            set
            {
                _mapZoomLevel = value;
                SaveZoomLevel();
            }
        }

        // First time used - Show information about the app
        private static string _firstTime;
        /// <summary>
        /// The getter also refreshes _firstTime, which the static FirstTime reads. FirstTime
        /// therefore reflects the value from the last getter call, not the stored setting.
        /// </summary>
        public string IsFirstTime
        {
            // Only run the first time app is used
            get
            {
                _firstTime = Helpers.Settings.GeneralSettings;
                return Helpers.Settings.GeneralSettings;
            }
            set
            {
                if (string.Equals(IsFirstTime, value)) return;
                if (Helpers.Settings.GeneralSettings == value) return;
                Helpers.Settings.GeneralSettings = value;
                OnPropertyChanged(nameof(IsFirstTime));
            }
        }

        public static bool FirstTime
        {
            // Compares the cached value, so this is false until IsFirstTime has been read at least
            // once.
            get { return _firstTime == "yes"; }
        }

        public App()
        {
            // Syncfusion Main app license added to License provider
            SyncfusionLicenseProvider.RegisterLicense("YOUR_SYNCFUSION_LICENSE_KEY");
            Ixdatec.Viva.Resources.Strings.Culture = DependencyService.Get<ILocalize>().GetCurrentCultureInfo();
            InitializeComponent();
            
            // Check if the app is running at the first time
            if (IsFirstTime == "yes")
            {
                // Stored as "no" before the intro page shows, so later launches skip it whether or
                // not OK is pressed. Bootstrapper is not started here; the intro page's OK button
                // starts it.
                IsFirstTime = "no";
                MainPage = new Views.FirstTimeInfoView();
            }
            else
            {
                // Initialize builds pages, so it has to run on the UI thread; from any other
                // thread it is marshalled there first.
                if (MainThread.IsMainThread)
                {
                    Bootstrapper.Initialize(this)
                        .SafeFireAndForget();
                }
                else
                {
                    Device.BeginInvokeOnMainThread(async () => { await Bootstrapper.Initialize(this); });
                }
            }
        }

        // On App start - Load map state
        protected override void OnStart()
        {
            // Handle when your app starts
            base.OnStart();
            LoadMapState();
            SetTheme();
        }
        
        // On app resume - Load map state
        protected override void OnResume()
        {
            base.OnResume();
            // MessagingCenter.Send runs the "onResume" subscribers before LoadMapState and
            // SetTheme, so they still see the theme from before resuming.
            MessagingCenter.Send<App>(this, "onResume");
            LoadMapState();
            SetTheme();
        }

        // If user changed theme while app off
        void SetTheme()
        {
            var currentOperatingSystemTheme = DependencyService.Get<IEnvironment>().GetOperatingSystemTheme();

            // Any theme other than Light or Dark throws NotSupportedException.
            BaseTheme selectedTheme = currentOperatingSystemTheme switch
            {
                Theme.Light => new LightTheme(),
                Theme.Dark => new DarkTheme(),
                _ => throw new NotSupportedException()
            };

            // Replaces the dictionary and raises ThemeChanged only when the theme type differs, so
            // resuming in the same theme does nothing. On first start Resources holds no theme, so
            // a theme is always applied then.
            if (Resources.GetType() != selectedTheme.GetType())
            {
                Resources = selectedTheme;
                OnThemeChanged(currentOperatingSystemTheme);
            }
        }

        void OnThemeChanged(Theme newTheme)
        {
            _themeChangedEventManager.HandleEvent(this, newTheme, nameof(ThemeChanged));
        }

        // Method used to save zoomlevel in map
        private static void SaveZoomLevel()
        {
            ViVaSettings.MapZoomLevel = _mapZoomLevel;
        }

        // Method used to save map center
        private static void SaveMapState()
        {
            ViVaSettings.LastCoordinateLat = _mapCenter.Latitude;
            ViVaSettings.LastCoordinateLon = _mapCenter.Longitude;
        }
        // Method used to load zoomlevel and center in map when app opens
        // If no zoomlevel or center is saved a default value will be set.
        private static void LoadMapState()
        {
            // A saved (0, 0) counts as nothing saved. The default centre is then stored, so later
            // loads take the else branch.
            if (ViVaSettings.LastCoordinateLat == 0 && ViVaSettings.LastCoordinateLon == 0)
            {
                _mapCenter = new Position();
                _mapCenter.Latitude = 58.59472;
                _mapCenter.Longitude = 16.18363;
                ViVaSettings.LastCoordinateLat = _mapCenter.Latitude;
                ViVaSettings.LastCoordinateLon = _mapCenter.Longitude;
            }
            else
            {
                _mapCenter = new Position(ViVaSettings.LastCoordinateLat, ViVaSettings.LastCoordinateLon);
            }

            // A zoom of zero or below means nothing saved. Only iOS and Android get a default; on
            // other platforms _mapZoomLevel keeps its current value, initially 0, and that is
            // stored.
            if (ViVaSettings.MapZoomLevel > 0)
                _mapZoomLevel = ViVaSettings.MapZoomLevel;
            else
            {
                if (Device.RuntimePlatform == Device.iOS)
                {
                    _mapZoomLevel = 100;
                }
                else if (Device.RuntimePlatform == Device.Android)
                {
                    _mapZoomLevel = 14;
                }

                ViVaSettings.MapZoomLevel = _mapZoomLevel;
            }
        }
    }
}
