// Stand-in for the NuGet package Syncfusion.Xamarin.SfChart (namespace Syncfusion.SfChart.XForms; not served here).
// The chart types Views/HistoryView.xaml.cs uses and what a XAML page needs to declare a chart.
// They hold what is set on them and draw nothing. Only what the page binds is bindable (the titles'
// Text and a series' ItemsSource); SfChart passes its BindingContext on to its title, axes and series.
using System;
using System.Collections;
using System.Collections.ObjectModel;
using System.Linq;
using Xamarin.Forms;

namespace Syncfusion.SfChart.XForms
{
    public enum LegendPlacement { Top, Bottom, Left, Right }

    public enum ChartOrientation { Horizontal, Vertical }

    public enum ChartLegendOverflowMode { Wrap, Scroll, None }

    public class ChartTitle : BindableObject
    {
        public static readonly BindableProperty TextProperty =
            BindableProperty.Create(nameof(Text), typeof(string), typeof(ChartTitle), null);

        public string Text
        {
            get => (string)GetValue(TextProperty);
            set => SetValue(TextProperty, value);
        }
    }

    public class ChartAxisTitle : ChartTitle
    {
        public double FontSize { get; set; } = 12.0;

        public string FontFamily { get; set; }
    }

    public class ChartAxisLabelStyle
    {
        public double FontSize { get; set; } = 12.0;
    }

    public abstract class ChartAxis : BindableObject
    {
        public double CrossesAt { get; set; } = double.NaN;

        public ChartAxisTitle Title { get; set; }

        public ChartAxisLabelStyle LabelStyle { get; set; }

        public bool OpposedPosition { get; set; }

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();
            if (Title != null)
                SetInheritedBindingContext(Title, BindingContext);
        }
    }

    public class DateTimeAxis : ChartAxis
    {
    }

    public class ActualRangeChangedEventArgs : EventArgs
    {
    }

    public abstract class RangeAxisBase : ChartAxis
    {
        /// <summary>Nothing is laid out here, so the range never changes and this is never raised.</summary>
        public event EventHandler<ActualRangeChangedEventArgs> ActualRangeChanged { add { } remove { } }
    }

    public class NumericalAxis : RangeAxisBase
    {
    }

    public abstract class ChartSeries : BindableObject
    {
        public static readonly BindableProperty ItemsSourceProperty =
            BindableProperty.Create(nameof(ItemsSource), typeof(IEnumerable), typeof(ChartSeries), null);

        public IEnumerable ItemsSource
        {
            get => (IEnumerable)GetValue(ItemsSourceProperty);
            set => SetValue(ItemsSourceProperty, value);
        }

        /// <summary>
        /// Label, Color and the binding paths are plain properties here and cannot take a XAML
        /// binding; in the package they are bindable.
        /// </summary>
        public string Label { get; set; }

        public bool IsVisible { get; set; } = true;

        public bool EnableTooltip { get; set; }

        public DataTemplate TooltipTemplate { get; set; }

        public Color Color { get; set; } = Color.Default;
    }

    public abstract class XyDataSeries : ChartSeries
    {
        public string XBindingPath { get; set; }

        public string YBindingPath { get; set; }
    }

    public class LineSeries : XyDataSeries
    {
        public RangeAxisBase YAxis { get; set; }
    }

    public class ChartSeriesCollection : ObservableCollection<ChartSeries>
    {
    }

    public class ChartLegend
    {
        public LegendPlacement DockPosition { get; set; } = LegendPlacement.Bottom;

        public ChartOrientation Orientation { get; set; } = ChartOrientation.Horizontal;

        public ChartLegendOverflowMode OverflowMode { get; set; } = ChartLegendOverflowMode.Wrap;

        public bool ToggleSeriesVisibility { get; set; }
    }

    public class SfChart : View
    {
        public ChartAxis PrimaryAxis { get; set; }

        public RangeAxisBase SecondaryAxis { get; set; }

        public ChartSeriesCollection Series { get; } = new ChartSeriesCollection();

        public ChartTitle Title { get; set; }

        public ChartLegend Legend { get; set; }

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();
            foreach (var child in new BindableObject[] { PrimaryAxis, SecondaryAxis, Title }.Concat(Series))
            {
                if (child != null)
                    SetInheritedBindingContext(child, BindingContext);
            }
        }
    }
}
