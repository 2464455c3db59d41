/*
 * Builds one image reference per icon for the platform the app is running on, so UI code can use a
 * single named field instead of choosing file names itself. Every public field calls
 * GetImageForDevice with three names, and that helper reads Device.RuntimePlatform to decide which
 * name becomes the FileImageSource's File. The fields are static readonly, so each is created once
 * during type initialization and the same instance is handed to every consumer. The nested
 * Forecast class groups the forecast condition icons and fills its fields through its own type
 * initializer.
 */
using Xamarin.Forms;

namespace Ixdatec.Viva.Resources
{
    /// <summary>
    /// Contains icons used in ImageSource
    /// Set file name for iOS, Andriod, UWP
    /// </summary>
    public static class Icons
    {
        /// <summary>
        /// Takes the iOS, Android and UWP names in that fixed order. Swapping two arguments at a
        /// call site compiles fine but shows the wrong file on one platform, so new icons must keep
        /// the ios, droid, win order.
        /// </summary>
        private static FileImageSource GetImageForDevice(string ios, string droid, string win)
        {
            var source = new FileImageSource();
            // RuntimePlatform is matched against the three platform constants only. On any other
            // platform no case matches, and the source is returned with File never assigned rather
            // than an exception being thrown.
            switch (Device.RuntimePlatform)
            {
                case Device.iOS:
                    source.File = ios;
                    break;
                case Device.Android:
                    source.File = droid;
                    break;
                case Device.UWP:
                    source.File = win;
                    break;
            }
            return source;
        }
        
        
        /// <summary>
        /// Menu icons set the pattern most fields below follow: iOS names are bare, Android names
        /// carry an ic_ prefix, and UWP names are paths under the package's Assets folder, here
        /// Assets/MenuIcons. Adding an icon therefore means supplying the image under each of the
        /// three names.
        /// </summary>
        public static readonly FileImageSource Favorite = GetImageForDevice("favorite.png", "ic_favorite.png", "Assets/MenuIcons/favorite.png");
        public static readonly FileImageSource Information = GetImageForDevice("information.png", "ic_information.png", "Assets/MenuIcons/information.png");
        public static readonly FileImageSource Position = GetImageForDevice("position.png", "ic_position.png", "Assets/MenuIcons/position.png");
        public static readonly FileImageSource Ixdatec = GetImageForDevice("ixdatec.png", "ic_ixdatec.png", "Assets/MenuIcons/ixdatec.png");
        public static readonly FileImageSource Stations = GetImageForDevice("stations.png", "ic_stations.png", "Assets/MenuIcons/stations.png");
        public static readonly FileImageSource StationMarker = GetImageForDevice("station_marker.png", "ic_station_marker.png", "ms-appx:///Assets/MapIcons/station_marker.png");


        /// <summary>
        /// A series of wind map icons whose file names carry the same number as the field suffix,
        /// from 2 up to 50, with WindMore as the final step. On UWP all of them sit under
        /// Assets/MapIcons.
        /// </summary>
        public static readonly FileImageSource Wind2 = GetImageForDevice("wind_2.png", "ic_wind_2.png", "ms-appx:///Assets/MapIcons/wind_2.png");
        public static readonly FileImageSource Wind5 = GetImageForDevice("wind_5.png", "ic_wind_5.png", "ms-appx:///Assets/MapIcons/wind_5.png");
        public static readonly FileImageSource Wind10 = GetImageForDevice("wind_10.png", "ic_wind_10.png", "ms-appx:///Assets/MapIcons/wind_10.png");
        public static readonly FileImageSource Wind15 = GetImageForDevice("wind_15.png", "ic_wind_15.png", "ms-appx:///Assets/MapIcons/wind_15.png");
        public static readonly FileImageSource Wind20 = GetImageForDevice("wind_20.png", "ic_wind_20.png", "ms-appx:///Assets/MapIcons/wind_20.png");
        public static readonly FileImageSource Wind25 = GetImageForDevice("wind_25.png", "ic_wind_25.png", "ms-appx:///Assets/MapIcons/wind_25.png");
        public static readonly FileImageSource Wind30 = GetImageForDevice("wind_30.png", "ic_wind_30.png", "ms-appx:///Assets/MapIcons/wind_30.png");
        public static readonly FileImageSource Wind35 = GetImageForDevice("wind_35.png", "ic_wind_35.png", "ms-appx:///Assets/MapIcons/wind_35.png");
        public static readonly FileImageSource Wind40 = GetImageForDevice("wind_40.png", "ic_wind_40.png", "ms-appx:///Assets/MapIcons/wind_40.png");
        public static readonly FileImageSource Wind45 = GetImageForDevice("wind_45.png", "ic_wind_45.png", "ms-appx:///Assets/MapIcons/wind_45.png");
        public static readonly FileImageSource Wind50 = GetImageForDevice("wind_50.png", "ic_wind_50.png", "ms-appx:///Assets/MapIcons/wind_50.png");
        public static readonly FileImageSource WindMore = GetImageForDevice("wind_more.png", "ic_wind_more.png", "ms-appx:///Assets/MapIcons/wind_more.png");
        
        public static readonly FileImageSource Weather = GetImageForDevice("weather.png", "ic_weather.png", "ms-appx:///Assets/weather.png");
        public static readonly FileImageSource WeatherWarning = GetImageForDevice("weatherWarning.png", "ic_weather_warning.png", "");

        /// <summary>
        /// iOS and Android use the identical file name here, without the ic_ prefix, so the image
        /// must exist under that exact name on both platforms.
        /// </summary>
        public static readonly FileImageSource WaterTempIcon = GetImageForDevice("ic_menu_vattentemp.png", "ic_menu_vattentemp.png", "Assets/ic_menu_vattentemp.png");
        public static readonly FileImageSource WaterLevelIcon = GetImageForDevice("ic_menu_vattenstand.png", "ic_menu_vattenstand.png", "Assets/ic_menu_vattenstand.png");
        public static readonly FileImageSource WindGusts = GetImageForDevice("byvind.png", "ic_byvind.png", "Assets/byvind.png");
        public static readonly FileImageSource AverageWind = GetImageForDevice("medelvind.png", "ic_medelvind.png", "Assets/medelvind.png");
        public static readonly FileImageSource WindArrow = GetImageForDevice("vindpil.png", "ic_vindpil.png", "Assets/vindpil.png");

        public static readonly FileImageSource WaterLevelOver = GetImageForDevice("vattenstand_over.png", "ic_vattenstand_over.png", "Assets/vattenstand_over.png");
        public static readonly FileImageSource WaterLevelUnder = GetImageForDevice("vattenstand_under.png", "ic_vattenstand_under.png", "Assets/vattenstand_under.png");
        public static readonly FileImageSource Visibility = GetImageForDevice("sikt.png", "ic_sikt.png", "Assets/sikt.png");
        public static readonly FileImageSource AirTempPlus = GetImageForDevice("lufttemp_plusgrader.png", "ic_lufttemp_plusgrader.png", "Assets/lufttemp_plusgrader.png");
        public static readonly FileImageSource AirTempMinus = GetImageForDevice("lufttemp_minusgrader.png", "ic_lufttemp_minusgrader.png", "Assets/lufttemp_minusgrader.png");
        public static readonly FileImageSource WaterTempPlus = GetImageForDevice("vattentemp_plusgrader.png", "ic_vattentemp_plusgrader.png", "Assets/vattentemp_plusgrader.png");
        public static readonly FileImageSource WaterTempMinus = GetImageForDevice("vattentemp_minusgrader.png", "ic_vattentemp_minusgrader.png", "Assets/vattentemp_minusgrader.png");
        public static readonly FileImageSource AirPressure = GetImageForDevice("lufttryck.png", "ic_lufttryck.png", "Assets/lufttryck.png");

        public static readonly FileImageSource Water = GetImageForDevice("block_vatten@2x", "ic_water.png", "Assets/water.png");
        public static readonly FileImageSource Stream = GetImageForDevice("block_strom@2x.png", "block_strom.png", "Assets/block_strom.png");
        public static readonly FileImageSource StreamArrow = GetImageForDevice("block_strompil@2x.png", "block_strompil.png", "Assets/block_strompil.png");
        public static readonly FileImageSource Wave = GetImageForDevice("block_vag@2x.png", "block_vag.png", "Assets/block_vag.png");
        public static readonly FileImageSource WaveArrow = GetImageForDevice("block_vagpil@2x.png", "block_vagpil.png", "Assets/block_vagpil.png");
        public static readonly FileImageSource Ekolv = GetImageForDevice("block_ekolv@2x.png", "block_ekolv.png", "Assets/block_ekolv.png");
        /// <summary>
        /// The dewpoint pair keeps the ic_ prefix on both Android and UWP, unlike the block icons
        /// just above it.
        /// </summary>
        public static readonly FileImageSource DewpointTempPlus = GetImageForDevice("daggpunkttemp_plusgrader@2x.png", "ic_daggpunkttemp_plusgrader.png", "Assets/ic_daggpunkttemp_plusgrader.png");
        public static readonly FileImageSource DewpointTempMinus = GetImageForDevice("daggpunkttemp_minusgrader@2x.png", "ic_daggpunkttemp_minusgrader.png", "Assets/ic_daggpunkttemp_minusgrader.png");

        public static readonly FileImageSource Refresh = GetImageForDevice("refresh.png", "ic_refresh.png", "Assets/refresh.png");
        public static readonly FileImageSource AddAsFavorite = GetImageForDevice("addfavorite.png", "ic_addfavorite.png", "Assets/addfavorite.png");
        public static readonly FileImageSource RemoveFavorite = GetImageForDevice("removefavorite.png", "ic_removefavorite.png", "Assets/removefavorite.png");
        public static readonly FileImageSource Settings = GetImageForDevice("settings.png", "ic_settings.png", "Assets/settings.png");
        /// <summary>
        /// MyPosition shares its iOS file with Position but uses its own Android file and a UWP
        /// path outside MenuIcons. Replacing position.png on iOS therefore changes both fields.
        /// </summary>
        public static readonly FileImageSource MyPosition = GetImageForDevice("position.png", "ic_position_white.png", "Assets/position.png");
        public static readonly FileImageSource Close = GetImageForDevice("close.png", "ic_close.png", "Assets/close.png");

        public static class Forecast
        {
            /// <summary>
            /// Forecast condition icons follow the common bare, ic_-prefixed and Assets/ pattern on
            /// all three platforms.
            /// </summary>
            public static readonly FileImageSource Clear = GetImageForDevice("clear.png", "ic_clear.png", "Assets/clear.png");
            public static readonly FileImageSource Cloud = GetImageForDevice("cloud.png", "ic_cloud.png", "Assets/cloud.png");
            public static readonly FileImageSource HalfClear = GetImageForDevice("halfclear.png", "ic_halfclear.png", "Assets/halfclear.png");
            public static readonly FileImageSource Rain = GetImageForDevice("rain.png", "ic_rain.png", "Assets/rain.png");
            public static readonly FileImageSource RainShowers = GetImageForDevice("rainshowers.png", "ic_rainshowers.png", "Assets/rainshowers.png");
            public static readonly FileImageSource Snow = GetImageForDevice("snow.png", "ic_snow.png", "Assets/snow.png");
            public static readonly FileImageSource Thunder = GetImageForDevice("thunder.png", "ic_thunder.png", "Assets/thunder.png");
        }
    }
}
