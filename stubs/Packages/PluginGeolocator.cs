// Stand-in for the NuGet package Xam.Plugin.Geolocator (Plugin.Geolocator, Plugin.Geolocator.Abstractions; not served here).
// This is the phone's GPS: the fix comes from the environment variable PHONE_GPS, "lat,lon" with invariant
// decimal dots (e.g. "58.5947,16.1836"), read on every call. Unset or empty: no fix (null) and
// IsGeolocationAvailable / IsGeolocationEnabled are false.
using System;
using System.Globalization;
using System.Threading;
using System.Threading.Tasks;
using Plugin.Geolocator.Abstractions;

namespace Plugin.Geolocator.Abstractions
{
    public class Position
    {
        public Position()
        {
        }

        public Position(double latitude, double longitude)
        {
            Latitude = latitude;
            Longitude = longitude;
        }

        public double Latitude { get; set; }
        public double Longitude { get; set; }
    }

    public interface IGeolocator
    {
        double DesiredAccuracy { get; set; }
        bool IsGeolocationAvailable { get; }
        bool IsGeolocationEnabled { get; }
        Task<Position> GetLastKnownLocationAsync();
        Task<Position> GetPositionAsync(TimeSpan? timeout = null, CancellationToken? token = null, bool includeHeading = false);
    }
}

namespace Plugin.Geolocator
{
    public static class CrossGeolocator
    {
        static readonly Lazy<IGeolocator> Implementation =
            new Lazy<IGeolocator>(() => new EnvironmentGeolocator(), LazyThreadSafetyMode.ExecutionAndPublication);

        /// <summary>
        /// Fixed to true here; the package reports false where it has no platform implementation.
        /// </summary>
        public static bool IsSupported => true;

        public static IGeolocator Current => Implementation.Value;
    }

    internal sealed class EnvironmentGeolocator : IGeolocator
    {
        public const string PositionVariable = "PHONE_GPS";

        public double DesiredAccuracy { get; set; } = 100;

        public bool IsGeolocationAvailable => ReadFix() != null;

        public bool IsGeolocationEnabled => ReadFix() != null;

        public Task<Position> GetLastKnownLocationAsync() => Task.FromResult(ReadFix());

        public Task<Position> GetPositionAsync(TimeSpan? timeout = null, CancellationToken? token = null, bool includeHeading = false)
        {
            // Timeout and includeHeading are ignored, and the current fix or null comes back at
            // once; the package instead waits for a new fix, up to the timeout.
            if (token.HasValue && token.Value.IsCancellationRequested)
                return Task.FromCanceled<Position>(token.Value);
            return Task.FromResult(ReadFix());
        }

        static Position ReadFix()
        {
            var text = Environment.GetEnvironmentVariable(PositionVariable);
            if (string.IsNullOrWhiteSpace(text))
                return null;
            var parts = text.Split(',');
            if (parts.Length != 2
                || !double.TryParse(parts[0].Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out var lat)
                || !double.TryParse(parts[1].Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out var lon))
                return null;
            return new Position(lat, lon);
        }
    }
}
