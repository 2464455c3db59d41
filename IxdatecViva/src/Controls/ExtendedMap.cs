using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Xamarin.Forms;
using Xamarin.Forms.Maps;

namespace Ixdatec.Viva.Controls
{
    /// <summary>
    /// Map with the app's own pins and overlays. The platform renderer draws CustomPins, the chart
    /// overlays and the theme, and hands back Remove, which takes pins off the map by position.
    /// </summary>
    public class ExtendedMap : Map
    {
        public enum MapThemeStyle
        {
            None,
            Light,
            Dark
        }

        public static readonly BindableProperty ShowChartProperty =
            BindableProperty.Create(nameof(ShowChart), typeof(bool), typeof(ExtendedMap), false);

        public static readonly BindableProperty ShowChartSellerProperty =
            BindableProperty.Create(nameof(ShowChartSeller), typeof(bool), typeof(ExtendedMap), false);

        public static readonly BindableProperty IsSavingProperty =
            BindableProperty.Create(nameof(IsSaving), typeof(bool), typeof(ExtendedMap), false);

        public static readonly BindableProperty MapThemeProperty =
            BindableProperty.Create(nameof(MapTheme), typeof(MapThemeStyle), typeof(ExtendedMap), MapThemeStyle.None);

        private Action<List<Position>> _remove;

        public ExtendedMap(MapSpan region) : base(region)
        {
        }

        public ObservableCollection<CustomPin> CustomPins { get; set; }

        public bool ShowChart
        {
            get { return (bool)GetValue(ShowChartProperty); }
            set { SetValue(ShowChartProperty, value); }
        }

        public bool ShowChartSeller
        {
            get { return (bool)GetValue(ShowChartSellerProperty); }
            set { SetValue(ShowChartSellerProperty, value); }
        }

        public bool IsSaving
        {
            get { return (bool)GetValue(IsSavingProperty); }
            set { SetValue(IsSavingProperty, value); }
        }

        public MapThemeStyle MapTheme
        {
            get { return (MapThemeStyle)GetValue(MapThemeProperty); }
            set { SetValue(MapThemeProperty, value); }
        }

        /// <summary>
        /// Set by the renderer once it can draw; the change notification starts the first load of
        /// the map's data.
        /// </summary>
        public Action<List<Position>> Remove
        {
            get { return _remove; }
            set
            {
                _remove = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Called by the renderer when the native map is ready.
        /// </summary>
        public void MapLoaded()
        {
            OnPropertyChanged(nameof(MapLoaded));
        }
    }
}
