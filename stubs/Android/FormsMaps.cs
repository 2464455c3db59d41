// Stand-in for the Android part of the NuGet package Xamarin.Forms.Maps (Xamarin.Forms.Maps.Android): FormsMaps.Init
// and MapRenderer, which puts the Map on a (stand-in) Google MapView and follows the Map's region with the camera.
using System;
using System.ComponentModel;
using Android.Content;
using Android.Gms.Maps;
using Android.Gms.Maps.Model;
using Android.OS;
using Xamarin.Forms.Platform.Android;

namespace Xamarin.Forms.Maps.Android
{
    public static class FormsMaps
    {
        public static void Init(Context context, Bundle bundle)
        {
        }
    }

    public class MapRenderer : ViewRenderer<Map, MapView>, IOnMapReadyCallback
    {
        protected GoogleMap NativeMap;

        public MapRenderer(Context context) : base(context) { }

        void IOnMapReadyCallback.OnMapReady(GoogleMap map)
        {
            NativeMap = map;
            OnMapReady(map);
        }

        protected virtual void OnMapReady(GoogleMap map)
        {
            MoveToRegion(Element?.VisibleRegion);
        }

        protected override void OnElementChanged(ElementChangedEventArgs<Map> e)
        {
            base.OnElementChanged(e);
            if (e.NewElement != null)
                Control.GetMapAsync(this);
        }

        protected override void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            base.OnElementPropertyChanged(sender, e);
            if (e.PropertyName == nameof(Map.VisibleRegion))
                MoveToRegion(Element.VisibleRegion);
        }

        void MoveToRegion(MapSpan span)
        {
            if (NativeMap == null || span == null)
                return;
            // Zoom at which the span's width fills about one 256-pixel tile width of a 540 dp wide screen.
            var zoom = Math.Log(360.0 * 2 / Math.Max(span.LongitudeDegrees, 1e-6), 2);
            zoom = Math.Max(2, Math.Min(21, zoom));
            NativeMap.MoveCamera(CameraUpdateFactory.NewLatLngZoom(new LatLng(span.Center.Latitude, span.Center.Longitude), (float)zoom));
        }
    }
}
