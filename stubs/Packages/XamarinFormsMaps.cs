// Stand-in for the NuGet package Xamarin.Forms.Maps (not served here).
// Only the members the app uses: Map, Pin, Position, MapSpan, Distance. Nothing is drawn.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Xamarin.Forms.Maps
{
    public struct Position : IEquatable<Position>
    {
        public Position(double latitude, double longitude)
        {
            Latitude = latitude;
            Longitude = longitude;
        }

        public double Latitude { get; }
        public double Longitude { get; }

        public bool Equals(Position other) => Latitude.Equals(other.Latitude) && Longitude.Equals(other.Longitude);
        public override bool Equals(object obj) => obj is Position other && Equals(other);
        public override int GetHashCode() => HashCode.Combine(Latitude, Longitude);
        public static bool operator ==(Position left, Position right) => left.Equals(right);
        public static bool operator !=(Position left, Position right) => !left.Equals(right);
        public override string ToString() => FormattableString.Invariant($"{Latitude},{Longitude}");
    }

    public struct Distance : IEquatable<Distance>
    {
        const double MetersPerKilometer = 1000.0;

        public Distance(double meters)
        {
            Meters = meters;
        }

        public double Meters { get; }
        public double Kilometers => Meters / MetersPerKilometer;

        public static Distance FromMeters(double meters) => new Distance(meters);
        public static Distance FromKilometers(double kilometers) => new Distance(kilometers * MetersPerKilometer);

        public bool Equals(Distance other) => Meters.Equals(other.Meters);
        public override bool Equals(object obj) => obj is Distance other && Equals(other);
        public override int GetHashCode() => Meters.GetHashCode();
        public static bool operator ==(Distance left, Distance right) => left.Equals(right);
        public static bool operator !=(Distance left, Distance right) => !left.Equals(right);
    }

    public sealed class MapSpan
    {
        const double KilometersPerDegreeLatitude = 111.32;

        public MapSpan(Position center, double latitudeDegrees, double longitudeDegrees)
        {
            Center = center;
            LatitudeDegrees = latitudeDegrees;
            LongitudeDegrees = longitudeDegrees;
        }

        public Position Center { get; }
        public double LatitudeDegrees { get; }
        public double LongitudeDegrees { get; }

        public static MapSpan FromCenterAndRadius(Position center, Distance radius)
        {
            double latitudeDegrees = 2 * radius.Kilometers / KilometersPerDegreeLatitude;
            double longitudeDegrees = latitudeDegrees / Math.Cos(center.Latitude * Math.PI / 180.0);
            return new MapSpan(center, latitudeDegrees, longitudeDegrees);
        }

        public override bool Equals(object obj) =>
            obj is MapSpan other
            && Center.Equals(other.Center)
            && LatitudeDegrees.Equals(other.LatitudeDegrees)
            && LongitudeDegrees.Equals(other.LongitudeDegrees);

        public override int GetHashCode() => HashCode.Combine(Center, LatitudeDegrees, LongitudeDegrees);
    }

    public class Pin
    {
        public string Label { get; set; }
        public string Address { get; set; }
        public Position Position { get; set; }
    }

    public class Map : View
    {
        public static readonly BindableProperty MoveToLastRegionOnLayoutChangeProperty =
            BindableProperty.Create(nameof(MoveToLastRegionOnLayoutChange), typeof(bool), typeof(Map), true);

        readonly ObservableCollection<Pin> _pins = new ObservableCollection<Pin>();

        public Map()
        {
        }

        public Map(MapSpan region)
        {
            VisibleRegion = region;
        }

        public IList<Pin> Pins => _pins;

        public bool MoveToLastRegionOnLayoutChange
        {
            get => (bool)GetValue(MoveToLastRegionOnLayoutChangeProperty);
            set => SetValue(MoveToLastRegionOnLayoutChangeProperty, value);
        }

        public MapSpan VisibleRegion { get; private set; }

        public void MoveToRegion(MapSpan mapSpan)
        {
            VisibleRegion = mapSpan;
            OnPropertyChanged(nameof(VisibleRegion));
        }
    }
}
