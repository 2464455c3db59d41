/*
 * Shows the Forms map control on Android with Google Maps. OnElementChanged runs first: it stores
 * the ExtendedMap, asks for the native map and installs the control's Remove delegate. OnMapReady
 * then applies a JSON style from assets, registers the marker, camera and info-window listeners,
 * and draws the custom pins as markers with their value drawn into the icon. It also adds the
 * optional chart tile overlays and moves the camera to the center and zoom held on App. Later
 * property changes toggle overlays, restyle the map or save the view. A camera idle after a user
 * gesture writes the center and zoom back to App.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Input;
using Android.App;
using Android.Content;
using Android.Gms.Maps;
using Android.Gms.Maps.Model;
using Android.Graphics;
using Java.Net;
using Plugin.Geolocator.Abstractions;
using Ixdatec.Viva.Controls;
using Ixdatec.Viva.Services;
using Ixdatec.Viva.Utils;
using Xamarin.Forms.Maps.Android;
using Xamarin.Forms.Platform.Android;

namespace Ixdatec.Viva.Droid.Renderers {
    /// <summary>
    /// The renderer is its own map-ready, marker-click, camera-idle and camera-move-started
    /// listener, so every native callback lands on this instance.
    /// </summary>
    public class ExtendedMapRenderer : MapRenderer, IOnMapReadyCallback, GoogleMap.IOnMarkerClickListener, GoogleMap.IOnCameraIdleListener, GoogleMap.IOnCameraMoveStartedListener {
        private GoogleMap _nativeMap;
        private ExtendedMap _customMap;
        private readonly Context _context;
        /// <summary>
        /// Native markers keyed by pin position, so the Remove delegate can find and delete them;
        /// every pin position must be unique.
        /// </summary>
        private readonly Dictionary<Xamarin.Forms.Maps.Position, Marker> _pins = new Dictionary<Xamarin.Forms.Maps.Position, Marker>();
        private TileOverlay _tileOverlay;
        private TileOverlay _sellerTileOverlay;
        /// <summary>
        /// Set at the end of OnMapReady, so a second ready callback returns at once instead of
        /// adding listeners, markers and overlays again.
        /// </summary>
        private bool _mapDrawn = false;
        /// <summary>
        /// Reason for the last camera move; it stays -1 until the first move, so an idle callback
        /// before any move saves nothing.
        /// </summary>
        private int _reason = -1;

        public ExtendedMapRenderer(Android.Content.Context context) : base(context) {
            _context = context;
        }

        /// <summary>
        /// Needs _customMap, which OnElementChanged sets before it calls GetMapAsync.
        /// </summary>
        protected override void OnMapReady(GoogleMap googleMap) {
            if (_mapDrawn) {
                return;
            }
            _nativeMap = googleMap;

            // The style follows the control's MapTheme, chosen in GetMapStyleOptions.
            _nativeMap.SetMapStyle(GetMapStyleOptions());
            _nativeMap.SetOnMarkerClickListener(this);
            _nativeMap.SetOnCameraMoveStartedListener(this);
            _nativeMap.SetOnCameraIdleListener(this);
            _nativeMap.UiSettings.RotateGesturesEnabled = false;
            _nativeMap.InfoWindowClick += OnInfoWindowClick;
            // The handler reacts only to new items in the collection, so pins added before the map
            // was ready are handed to it here.
            _customMap.CustomPins.CollectionChanged += CustomPins_CollectionChanged;
            if (_customMap.CustomPins.Count > 0) {
                CustomPins_CollectionChanged(_customMap.CustomPins, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Add, _customMap.CustomPins.ToList()));
            }

            // The initial overlays follow the current flags; later changes to them go through
            // OnElementPropertyChanged.
            if (_customMap.ShowChart) {
                var chartTiles = new TileOverlayOptions();
                chartTiles.InvokeTileProvider(new CustomTileProvider());
                _tileOverlay = _nativeMap.AddTileOverlay(chartTiles);
            }          
            if (_customMap.ShowChartSeller) {
                _sellerTileOverlay = _nativeMap.AddTileOverlay(new TileOverlayOptions().InvokeTileProvider(new CustomTileProvider(true)));
            }

            // The listeners are already set, but this move is not a gesture, so the idle callback
            // after it does not overwrite the stored view.
            _nativeMap.MoveCamera(CameraUpdateFactory.NewLatLngZoom(new LatLng(App.MapCenter.Latitude, App.MapCenter.Longitude), (float)App.MapZoomLevel));

            // Tells the control that the map is ready and its pins are drawn.
            _customMap.MapLoaded();

            _mapDrawn = true;
        }

        // we can use this to save the posiiton of the map when the user stops dragging
        void GoogleMap.IOnCameraMoveStartedListener.OnCameraMoveStarted(int reason) {
            // Kept for the idle callback that follows, which reads it to tell user drags from
            // code-driven moves.
            _reason = reason;
        }

        // we can use this to save the posiiton of the map when the user stops dragging
        void GoogleMap.IOnCameraIdleListener.OnCameraIdle() {
            // Only camera moves begun by a gesture save the view, so programmatic moves such as the
            // initial MoveCamera do not overwrite it.
            if (_reason == GoogleMap.OnCameraMoveStartedListener.ReasonGesture) {
                SavePosition();
            }
        }

        /// <summary>
        /// Stores the camera target and zoom in App, where the next OnMapReady reads them back. It
        /// does nothing until the map is drawn and has a visible region.
        /// </summary>
        private void SavePosition() {
            if (_customMap != null && _nativeMap != null && _mapDrawn) {
                if (_nativeMap.Projection != null && _nativeMap.Projection.VisibleRegion != null) {
                    var position = new Plugin.Geolocator.Abstractions.Position {
                        Latitude = _nativeMap.CameraPosition.Target.Latitude,
                        Longitude = _nativeMap.CameraPosition.Target.Longitude
                    };

                    App.MapZoomLevel = _nativeMap.CameraPosition.Zoom;
                    App.MapCenter = position;
                }
            }
        }



        /// <summary>
        /// The Dark theme reads darkMap.json from assets and any other theme reads lightMap.json;
        /// the reader is disposed after the whole file is read.
        /// </summary>
        private MapStyleOptions GetMapStyleOptions() {
            MapStyleOptions styleMap;
            if (_customMap.MapTheme == ExtendedMap.MapThemeStyle.Dark) {
                using (var sr = new StreamReader(_context.Assets.Open("darkMap.json"))) {
                    var jsonStyle = sr.ReadToEnd();
                    styleMap = new MapStyleOptions(jsonStyle);
                }
            }
            else {
                using (var sr = new StreamReader(_context.Assets.Open("lightMap.json"))) {
                    var jsonStyle = sr.ReadToEnd();
                    styleMap = new MapStyleOptions(jsonStyle);
                }
            }

            return styleMap;
        }

        /// <summary>
        /// Handles only added items: removals and resets carry no NewItems and return here, and the
        /// Remove delegate deletes markers itself.
        /// </summary>
        private void CustomPins_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e) {

            if (e.NewItems == null || e.NewItems.Count == 0) {
                return;
            }

            foreach (CustomPin pin in e.NewItems) {
                // The text before the first dot of Url names the drawable, e.g. "wind.png" gives
                // the resource name "wind".
                var splits = pin.Url.Split('.');

                int id = Application.Context.Resources.GetIdentifier(splits[0], "drawable", Application.Context.PackageName);
                var bitmapOrig = BitmapFactory.DecodeResource(Application.Context.Resources, id);
                var bitmapDescriptor = BitmapDescriptorFactory.FromBitmap(bitmapOrig);

                var markerOption = new MarkerOptions();
                markerOption.SetPosition(new LatLng(pin.Pin.Position.Latitude, pin.Pin.Position.Longitude));

                // Direction pins show their icon laid flat on the map and turned by ImageAngle,
                // with no text drawn on it.
                if (pin.ParameterType == ParameterType.WindDirection || pin.ParameterType == ParameterType.WaveDirection) {
                    markerOption.Flat(true);
                    markerOption.SetRotation((float)pin.ImageAngle);
                }
                else {
                    var val = 0;
                    double parseVal;
                    // The text is parsed with the invariant culture, then rounded half to even:
                    // "12.5" gives 12, "13.5" gives 14, "1,234" gives 1234.
                    if(double.TryParse(pin.Text, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out parseVal)) {
                        val = (int)Math.Round(parseVal, 0, MidpointRounding.ToEven);
                    }

                    // Only a positive rounded value replaces the text; zero, negative or
                    // unparsable text such as "0", "-3.2" or "n/a" is drawn as given.
                    bitmapDescriptor = GetCustomBitmapDescriptor(bitmapOrig, val > 0 ? val.ToString() : pin.Text, pin.Style);
                }

                markerOption.SetIcon(bitmapDescriptor);
                // Anchors the marker near the bottom middle of the icon; OnMarkerClick uses the
                // same 0.8 height for wind info windows.
                markerOption.Anchor(0.5f, 0.8f);
                markerOption.SetTitle(pin.Pin.Label);

                if (!string.IsNullOrWhiteSpace(pin.Pin.Address)) {
                    markerOption.SetSnippet(pin.Pin.Address);
                }

                var marker = _nativeMap.AddMarker(markerOption);
                // Registered by position so the Remove delegate can find the marker later.
                _pins.Add(pin.Pin.Position, marker);
            }
        }

        /// <summary>
        /// Draws the text twice in the same place: first as a thick stroked outline (orange-red for
        /// warning pins, black otherwise), then filled in white on top, giving outlined white text
        /// on a copy of the icon.
        /// </summary>
        private BitmapDescriptor GetCustomBitmapDescriptor(Bitmap bitmapOrig, string text, CustomPinStyle style) {
            using (Paint paint = new Paint(PaintFlags.AntiAlias)) {
                using (Rect bounds = new Rect()) {

                    // The text size is 15 density-independent pixels, e.g. 30 px at a density of
                    // 2.
                    float scale = 15 * Resources.DisplayMetrics.Density;

                    // A mutable ARGB copy is needed because a Canvas can only draw into a mutable
                    // bitmap, and it also leaves the decoded resource unchanged.
                    Bitmap bitmapCopy = bitmapOrig.Copy(Bitmap.Config.Argb8888, true);

                    paint.GetTextBounds(text, 0, text.Length, bounds);

                    paint.Color = style == CustomPinStyle.warning ? Android.Graphics.Color.OrangeRed : Android.Graphics.Color.Black;
                    paint.StrokeWidth = 8;
                    paint.TextSize = scale;
                    paint.FakeBoldText = true;
                    paint.SetStyle(Paint.Style.Stroke);

                    using (Canvas canvas = new Canvas(bitmapCopy)) {
                        float textWidth = paint.MeasureText(text);

                        // Find the real height of the bitmap.
                        int bitmapHeight = bitmapCopy.Height;
                        int bitmapWidth = bitmapCopy.Width;

                        // Calculate starting position for centering.
                        int startX = (int)(bitmapWidth - Math.Round(textWidth)) / 2;
                        // This simplifies to (int)scale * 2 / 3 + 40, so the baseline does not
                        // depend on the icon height, e.g. a scale of 30 gives 20 + 40 = 60.
                        int startY = bitmapHeight - (bitmapHeight - ((int)scale * 2 / 3)) + 40;

                        canvas.DrawText(text, startX, startY, paint);

                        using (Paint paint2 = new Paint()) {
                            paint2.SetStyle(Paint.Style.Fill);
                            paint2.Color = Android.Graphics.Color.White;
                            paint2.TextSize = scale;
                            canvas.DrawText(text, startX, startY, paint2);
                        }
                    }

                    return BitmapDescriptorFactory.FromBitmap(bitmapCopy);
                }
            }
        }

        /// <summary>
        /// Moves the subscriptions from the old control to the new one and asks for the native map,
        /// which later arrives in OnMapReady.
        /// </summary>
        protected override void OnElementChanged(Xamarin.Forms.Platform.Android.ElementChangedEventArgs<Xamarin.Forms.Maps.Map> e) {
            base.OnElementChanged(e);

            if (e.OldElement != null) {
                _nativeMap.InfoWindowClick -= OnInfoWindowClick;
                ((ExtendedMap)e.OldElement).CustomPins.CollectionChanged -= CustomPins_CollectionChanged;
            }
            if (e.NewElement != null) {
                _customMap = (ExtendedMap)e.NewElement;
                Control.GetMapAsync(this);

                // Removes each matching marker from the map and from _pins, then the matching
                // CustomPin from the control; positions must be exactly equal and unmatched
                // positions are skipped. Removing from CustomPins raises CollectionChanged with no
                // new items, so the pin handler ignores it.
                _customMap.Remove = (List<Xamarin.Forms.Maps.Position> pins) => {
                    if (pins != null && pins.Count() > 0) {
                        foreach (var pin in pins) {
                            if (_pins != null && _pins.Count() > 0) {
                                var markerEntry = _pins.FirstOrDefault(x => x.Key.Latitude == pin.Latitude && x.Key.Longitude == pin.Longitude);
                                if (!markerEntry.Equals(default(KeyValuePair<Xamarin.Forms.Maps.Position, Marker>))) {
                                    markerEntry.Value.Remove();
                                    _pins.Remove(markerEntry.Key);
                                    var customPin = _customMap.CustomPins.FirstOrDefault(x => x.Pin.Position.Latitude == pin.Latitude && x.Pin.Position.Longitude == pin.Longitude);
                                    _customMap.CustomPins.Remove(customPin);
                                }
                            }
                        }
                    }
                };
            }
        }

        /// <summary>
        /// Finds the pin whose position exactly matches the marker and runs its command with the
        /// pin Id parsed as an integer, so Id must hold an integer string.
        /// </summary>
        private void OnInfoWindowClick(object sender, GoogleMap.InfoWindowClickEventArgs e) {
            if (_customMap.CustomPins != null && _customMap.CustomPins.Count() > 0) {
                var marker = e.Marker;
                var pos = marker.Position;
                var pin = _customMap.CustomPins.First(x => x.Pin.Position.Latitude == pos.Latitude && x.Pin.Position.Longitude == pos.Longitude);
                if (pin.Command != null && pin.Command.CanExecute(int.Parse(pin.Id))) {
                    pin.Command.Execute(int.Parse(pin.Id));
                }
            }
        }

        protected override void OnElementPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e) {
            base.OnElementPropertyChanged(sender, e);
            // Until OnMapReady there is no native map; it then applies the current values itself.
            if (_nativeMap == null) {
                return;
            }

            // Turning the chart on adds a new overlay; turning it off removes the current one and
            // clears the field.
            if (e.PropertyName == ExtendedMap.ShowChartProperty.PropertyName) {
                if (_customMap.ShowChart) {
                    var chartTiles = new TileOverlayOptions();
                    chartTiles.InvokeTileProvider(new CustomTileProvider());
                    _tileOverlay = _nativeMap.AddTileOverlay(chartTiles);
                }
                else {
                    if (_tileOverlay != null) {
                        _tileOverlay.Remove();
                        _tileOverlay = null;
                    }
                }
            }

            if (e.PropertyName == ExtendedMap.ShowChartSellerProperty.PropertyName) {
                if (_customMap.ShowChartSeller) {
                    _sellerTileOverlay = _nativeMap.AddTileOverlay(new TileOverlayOptions().InvokeTileProvider(new CustomTileProvider(true)));
                }
                else {
                    _sellerTileOverlay?.Remove();
                    _sellerTileOverlay = null;
                }
            }

            // A change of VisibleRegion or IsSaving stores the current view, the same as a camera
            // idle after a gesture.
            if (e.PropertyName == "VisibleRegion" || e.PropertyName == ExtendedMap.IsSavingProperty.PropertyName) {
                SavePosition();
            }

            // A theme change restyles the live map without rebuilding it.
            if (e.PropertyName == ExtendedMap.MapThemeProperty.PropertyName) {
                _nativeMap.SetMapStyle(GetMapStyleOptions());
            }
        }

        /// <summary>
        /// Returning true takes over the click, so Google Maps neither centers on the marker nor
        /// opens its info window itself; the window is opened here with a custom anchor. With no
        /// pins it returns false and the default behavior runs.
        /// </summary>
        public bool OnMarkerClick(Marker marker) {

            if (_customMap != null && _customMap.CustomPins != null && _customMap.CustomPins.Count() > 0) {
                var pin = _customMap.CustomPins.First(x => x.Pin.Position.Latitude == marker.Position.Latitude && x.Pin.Position.Longitude == marker.Position.Longitude);
                // Pins whose Url contains "wind" anchor the info window at 0.8, level with the
                // icon anchor; all others anchor it higher, at 0.3.
                if (pin.Url.ToLower().Contains("wind")) {
                    marker.SetInfoWindowAnchor(0.5f, 0.8f);
                }
                else {
                    marker.SetInfoWindowAnchor(0.5f, 0.3f);
                }

                marker.ShowInfoWindow();
                return true;
            }

            return false;
        }
    }

    /// <summary>
    /// Serves 256 x 256 pixel chart tiles from URLs built by MapHelper; the seller flag chooses the
    /// seller chart URLs instead of the plain chart URLs.
    /// </summary>
    public class CustomTileProvider : UrlTileProvider {
        private readonly bool _seller;

        public CustomTileProvider(bool seller = false) : base(256, 256) { _seller = seller; }

        /// <summary>
        /// Called by Google Maps for each tile it needs, with that tile's x and y and the zoom
        /// level, to build its URL.
        /// </summary>
        public override URL GetTileUrl(int x, int y, int zoom) {
            var url = _seller ? MapHelper.CreateChartSellerUrl(x, y, zoom) : MapHelper.CreateChartUrl(x, y, zoom);
            return new URL(url);
        }
    }
}
