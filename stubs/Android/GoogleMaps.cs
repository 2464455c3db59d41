// Stand-in for Google Play Services Maps (Android.Gms.Maps, Android.Gms.Maps.Model). Nothing is drawn: the GoogleMap
// keeps its markers, tile overlays, style and camera, and raises marker, info-window and camera events when the
// host drives it.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Gms.Maps.Model;
using Android.Graphics;

namespace Android.Gms.Maps
{
    public interface IOnMapReadyCallback
    {
        void OnMapReady(GoogleMap googleMap);
    }

    public sealed class UiSettings : Java.Lang.Object
    {
        public bool RotateGesturesEnabled { get; set; } = true;
    }

    public sealed class CameraUpdate : Java.Lang.Object
    {
        internal CameraUpdate(LatLng target, float zoom)
        {
            Target = target;
            Zoom = zoom;
        }

        internal LatLng Target { get; }
        internal float Zoom { get; }
    }

    public static class CameraUpdateFactory
    {
        public static CameraUpdate NewLatLngZoom(LatLng latLng, float zoom) => new CameraUpdate(latLng, zoom);
    }

    public sealed class Projection : Java.Lang.Object
    {
        internal Projection(VisibleRegion region)
        {
            VisibleRegion = region;
        }

        public VisibleRegion VisibleRegion { get; }
    }

    public sealed class GoogleMap : Java.Lang.Object
    {
        public interface IOnMarkerClickListener
        {
            bool OnMarkerClick(Marker marker);
        }

        public interface IOnCameraIdleListener
        {
            void OnCameraIdle();
        }

        public interface IOnCameraMoveStartedListener
        {
            void OnCameraMoveStarted(int reason);
        }

        public class InfoWindowClickEventArgs : EventArgs
        {
            public InfoWindowClickEventArgs(Marker marker)
            {
                Marker = marker;
            }

            public Marker Marker { get; }
        }

        public abstract class OnCameraMoveStartedListener
        {
            public const int ReasonGesture = 1;
            public const int ReasonDeveloperAnimation = 3;
        }

        IOnMarkerClickListener _markerClick;
        IOnCameraIdleListener _cameraIdle;
        IOnCameraMoveStartedListener _cameraMoveStarted;

        public UiSettings UiSettings { get; } = new UiSettings();

        public event EventHandler<InfoWindowClickEventArgs> InfoWindowClick;

        public List<Marker> Markers { get; } = new List<Marker>();

        public List<TileOverlay> TileOverlays { get; } = new List<TileOverlay>();

        public MapStyleOptions Style { get; private set; }

        public CameraPosition CameraPosition { get; private set; } = new CameraPosition(new LatLng(0, 0), 2);

        public Projection Projection => new Projection(new VisibleRegion(CameraPosition));

        public bool SetMapStyle(MapStyleOptions style)
        {
            Style = style;
            return true;
        }

        public void SetOnMarkerClickListener(IOnMarkerClickListener listener) => _markerClick = listener;
        public void SetOnCameraMoveStartedListener(IOnCameraMoveStartedListener listener) => _cameraMoveStarted = listener;
        public void SetOnCameraIdleListener(IOnCameraIdleListener listener) => _cameraIdle = listener;

        public Marker AddMarker(MarkerOptions options)
        {
            var marker = new Marker(this, options);
            Markers.Add(marker);
            return marker;
        }

        public TileOverlay AddTileOverlay(TileOverlayOptions options)
        {
            var overlay = new TileOverlay(this, options.TileProvider);
            TileOverlays.Add(overlay);
            return overlay;
        }

        public void MoveCamera(CameraUpdate update) => Move(update, OnCameraMoveStartedListener.ReasonDeveloperAnimation);

        void Move(CameraUpdate update, int reason)
        {
            _cameraMoveStarted?.OnCameraMoveStarted(reason);
            CameraPosition = new CameraPosition(update.Target, update.Zoom);
            _cameraIdle?.OnCameraIdle();
        }

        /// <summary>The user taps a marker: its listener, else the default (show the info window).</summary>
        public void ClickMarker(Marker marker)
        {
            if (_markerClick == null || !_markerClick.OnMarkerClick(marker))
                marker.ShowInfoWindow();
        }

        /// <summary>The user taps the marker's info window.</summary>
        public void ClickInfoWindow(Marker marker) => InfoWindowClick?.Invoke(this, new InfoWindowClickEventArgs(marker));
    }

    public class MapView : Android.Widget.FrameLayout
    {
        public MapView(Context context) : base(context) { }

        public GoogleMap Map { get; } = new GoogleMap();

        public void GetMapAsync(IOnMapReadyCallback callback) =>
            Android.OS.Looper.MainLooper.Post(() => callback.OnMapReady(Map));
    }
}

namespace Android.Gms.Maps.Model
{
    public sealed class LatLng : Java.Lang.Object
    {
        public LatLng(double latitude, double longitude)
        {
            Latitude = latitude;
            Longitude = longitude;
        }

        public double Latitude { get; }
        public double Longitude { get; }
    }

    public sealed class CameraPosition : Java.Lang.Object
    {
        public CameraPosition(LatLng target, float zoom)
        {
            Target = target;
            Zoom = zoom;
        }

        public LatLng Target { get; }
        public float Zoom { get; }
    }

    public sealed class VisibleRegion : Java.Lang.Object
    {
        internal VisibleRegion(CameraPosition camera)
        {
            Camera = camera;
        }

        internal CameraPosition Camera { get; }
    }

    public sealed class BitmapDescriptor : Java.Lang.Object
    {
        internal BitmapDescriptor(Bitmap bitmap)
        {
            Bitmap = bitmap;
        }

        public Bitmap Bitmap { get; }
    }

    public static class BitmapDescriptorFactory
    {
        public static BitmapDescriptor FromBitmap(Bitmap image)
        {
            if (image == null)
                throw new ArgumentNullException(nameof(image), "Failed to decode image. The provided image must be a Bitmap.");
            return new BitmapDescriptor(image);
        }
    }

    public sealed class MapStyleOptions : Java.Lang.Object
    {
        public MapStyleOptions(string json)
        {
            Json = json;
        }

        public string Json { get; }
    }

    public sealed class MarkerOptions : Java.Lang.Object
    {
        internal LatLng Position;
        internal bool IsFlat;
        internal float Rotation;
        internal BitmapDescriptor Icon;
        internal string Title;
        internal string Snippet;

        public MarkerOptions SetPosition(LatLng position) { Position = position; return this; }
        public MarkerOptions Flat(bool flat) { IsFlat = flat; return this; }
        public MarkerOptions SetRotation(float rotation) { Rotation = rotation; return this; }
        public MarkerOptions SetIcon(BitmapDescriptor icon) { Icon = icon; return this; }
        public MarkerOptions Anchor(float u, float v) { return this; }
        public MarkerOptions SetTitle(string title) { Title = title; return this; }
        public MarkerOptions SetSnippet(string snippet) { Snippet = snippet; return this; }
    }

    public sealed class Marker : Java.Lang.Object
    {
        readonly Android.Gms.Maps.GoogleMap _map;

        internal Marker(Android.Gms.Maps.GoogleMap map, MarkerOptions options)
        {
            _map = map;
            Position = options.Position;
            Title = options.Title;
            Snippet = options.Snippet;
            Icon = options.Icon;
            Rotation = options.Rotation;
            IsFlat = options.IsFlat;
        }

        public LatLng Position { get; }
        public string Title { get; }
        public string Snippet { get; }
        public BitmapDescriptor Icon { get; }
        public float Rotation { get; }
        public bool IsFlat { get; }
        public bool IsInfoWindowShown { get; private set; }

        public void SetInfoWindowAnchor(float anchorU, float anchorV) { }

        public void ShowInfoWindow()
        {
            foreach (var other in _map.Markers)
                other.IsInfoWindowShown = false;
            IsInfoWindowShown = true;
        }

        public void Remove() => _map.Markers.Remove(this);
    }

    public interface ITileProvider
    {
    }

    public abstract class UrlTileProvider : Java.Lang.Object, ITileProvider
    {
        protected UrlTileProvider(int width, int height)
        {
            Width = width;
            Height = height;
        }

        public int Width { get; }
        public int Height { get; }

        public abstract Java.Net.URL GetTileUrl(int x, int y, int zoom);
    }

    public sealed class TileOverlayOptions : Java.Lang.Object
    {
        internal ITileProvider TileProvider;

        public TileOverlayOptions InvokeTileProvider(ITileProvider tileProvider)
        {
            TileProvider = tileProvider;
            return this;
        }
    }

    public sealed class TileOverlay : Java.Lang.Object
    {
        readonly Android.Gms.Maps.GoogleMap _map;

        internal TileOverlay(Android.Gms.Maps.GoogleMap map, ITileProvider provider)
        {
            _map = map;
            TileProvider = provider;
        }

        public ITileProvider TileProvider { get; }

        public void Remove() => _map.TileOverlays.Remove(this);
    }
}
