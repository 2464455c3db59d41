/*
 * Persists the app's user preferences and last map view as key-value settings through a swappable
 * ISettings store. Every property reads and writes the store directly, with no caching, under a
 * key formed from a StorageKey enum member's name, so renaming a member orphans its saved value.
 * Reads fall back to a fixed default when nothing is stored yet.
 */
using Plugin.Settings;
using Plugin.Settings.Abstractions;
using Ixdatec.Viva.Models;
using System.Collections.Generic;

namespace Ixdatec.Viva.Storage
{
    public static class ViVaSettings
    {
        /// <summary>
        /// Null until AppSettings is first read or assigned; the Lazy defers touching the platform
        /// settings store until a value is needed.
        /// </summary>
        static System.Lazy<ISettings> _appSettings;

        public static ISettings AppSettings
        {
            get
            {
                if (_appSettings == null)
                {
                    // PublicationOnly lets racing threads each run the factory but publishes just
                    // one result, and a throwing factory is retried on the next read rather than
                    // cached.
                    _appSettings = new System.Lazy<ISettings>(() => CrossSettings.Current, System.Threading.LazyThreadSafetyMode.PublicationOnly);
                }
                return _appSettings.Value;
            }
            // Assigning replaces the store for all later reads and writes; values saved in the
            // previous store are not carried over.
            set
            {
                _appSettings = new System.Lazy<ISettings>(() => value, System.Threading.LazyThreadSafetyMode.PublicationOnly);
            }
        }

        public static string Favorites
        {
            get { return AppSettings.GetValueOrDefault(StorageKey.Favorites.ToString(), string.Empty); }
            set { AppSettings.AddOrUpdateValue(StorageKey.Favorites.ToString(), value); }
        }

        public static bool ShowChart
        {
            get { return AppSettings.GetValueOrDefault(StorageKey.ShowChart.ToString(), false); }
            set { AppSettings.AddOrUpdateValue(StorageKey.ShowChart.ToString(), value); }
        }

        public static bool ShowChartSeller
        {
            get { return AppSettings.GetValueOrDefault(StorageKey.ShowChartSeller.ToString(), false); }
            set { AppSettings.AddOrUpdateValue(StorageKey.ShowChartSeller.ToString(), value); }
        }

        public static bool ShowWeather
        {
            get { return AppSettings.GetValueOrDefault(StorageKey.ShowWeather.ToString(), false); }
            set { AppSettings.AddOrUpdateValue(StorageKey.ShowWeather.ToString(), value); }
        }

        public static bool IsInitialized
        {
            get { return AppSettings.GetValueOrDefault(StorageKey.IsInitialized.ToString(), false); }
            set { AppSettings.AddOrUpdateValue(StorageKey.IsInitialized.ToString(), value); }
        }

        /// <summary>
        /// Returns 65 until a latitude has been saved; LastCoordinateLon likewise returns 15 and
        /// MapZoomLevel returns 10.
        /// </summary>
        public static double LastCoordinateLat
        {
            get { return AppSettings.GetValueOrDefault(StorageKey.LastCoordinateLat.ToString(), 65d); }
            set { AppSettings.AddOrUpdateValue(StorageKey.LastCoordinateLat.ToString(), value); }
        }

        public static double LastCoordinateLon
        {
            get { return AppSettings.GetValueOrDefault(StorageKey.LastCoordinateLon.ToString(), 15d); }
            set { AppSettings.AddOrUpdateValue(StorageKey.LastCoordinateLon.ToString(), value); }
        }

        public static double MapZoomLevel
        {
            get { return AppSettings.GetValueOrDefault(StorageKey.MapZoomLevel.ToString(), 10d); }
            set { AppSettings.AddOrUpdateValue(StorageKey.MapZoomLevel.ToString(), value); }
        }

        public static bool IsMVY
        {
            get { return AppSettings.GetValueOrDefault(StorageKey.IsMVY.ToString(), false); }
            set { AppSettings.AddOrUpdateValue(StorageKey.IsMVY.ToString(), value); }
        }

        /// <summary>
        /// Stored under the ParameterTypeId key, not a key named after this property, and reads 0
        /// when unset.
        /// </summary>
        public static int SelectedParameterType
        {
            get { return AppSettings.GetValueOrDefault(StorageKey.ParameterTypeId.ToString(), 0); }
            set { AppSettings.AddOrUpdateValue(StorageKey.ParameterTypeId.ToString(), value); }
        }
    }
}
