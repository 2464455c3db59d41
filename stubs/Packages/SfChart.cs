// Stand-in for the NuGet package Syncfusion.Xamarin.SfChart (namespace Syncfusion.SfChart.XForms; not served here).
// The chart types Views/HistoryView.xaml.cs uses and what a XAML page needs to declare a chart.
// They hold what is set on them and draw nothing. SfChart passes its BindingContext on to its title,
// legend, axes (and their titles and label styles) and series, also to those set or added later.
using System;
using System.Collections;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using Xamarin.Forms;

namespace Syncfusion.SfChart.XForms
{
    public enum LegendPlacement { Top, Bottom, Left, Right }

    public enum ChartOrientation { Horizontal, Vertical }

    public enum ChartLegendOverflowMode { Wrap, Scroll, None }

    /// <summary>Passes a parent's binding context on to the bindable objects it holds.</summary>
    internal static class ChartContext
    {
        public static void Pass(BindableObject parent, BindableObject child)
        {
            if (parent != null && child != null)
                BindableObject.SetInheritedBindingContext(child, parent.BindingContext);
        }

        /// <summary>propertyChanged callback for a child-holding bindable property.</summary>
        public static void OnChildChanged(BindableObject parent, object oldValue, object newValue) =>
            Pass(parent, newValue as BindableObject);
    }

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

    public class ChartAxisTitle : BindableObject
    {
        public static readonly BindableProperty TextProperty =
            BindableProperty.Create(nameof(Text), typeof(string), typeof(ChartAxisTitle), null);

        public static readonly BindableProperty FontSizeProperty =
            BindableProperty.Create(nameof(FontSize), typeof(double), typeof(ChartAxisTitle), 12.0);

        public static readonly BindableProperty FontFamilyProperty =
            BindableProperty.Create(nameof(FontFamily), typeof(string), typeof(ChartAxisTitle), null);

        public string Text
        {
            get => (string)GetValue(TextProperty);
            set => SetValue(TextProperty, value);
        }

        public double FontSize
        {
            get => (double)GetValue(FontSizeProperty);
            set => SetValue(FontSizeProperty, value);
        }

        public string FontFamily
        {
            get => (string)GetValue(FontFamilyProperty);
            set => SetValue(FontFamilyProperty, value);
        }
    }

    public class ChartAxisLabelStyle : BindableObject
    {
        public static readonly BindableProperty FontSizeProperty =
            BindableProperty.Create(nameof(FontSize), typeof(double), typeof(ChartAxisLabelStyle), 12.0);

        public double FontSize
        {
            get => (double)GetValue(FontSizeProperty);
            set => SetValue(FontSizeProperty, value);
        }
    }

    public abstract class ChartAxis : BindableObject
    {
        public static readonly BindableProperty CrossesAtProperty =
            BindableProperty.Create(nameof(CrossesAt), typeof(double), typeof(ChartAxis), double.NaN);

        public static readonly BindableProperty TitleProperty =
            BindableProperty.Create(nameof(Title), typeof(ChartAxisTitle), typeof(ChartAxis), null,
                propertyChanged: ChartContext.OnChildChanged);

        public static readonly BindableProperty LabelStyleProperty =
            BindableProperty.Create(nameof(LabelStyle), typeof(ChartAxisLabelStyle), typeof(ChartAxis), null,
                propertyChanged: ChartContext.OnChildChanged);

        public static readonly BindableProperty OpposedPositionProperty =
            BindableProperty.Create(nameof(OpposedPosition), typeof(bool), typeof(ChartAxis), false);

        public double CrossesAt
        {
            get => (double)GetValue(CrossesAtProperty);
            set => SetValue(CrossesAtProperty, value);
        }

        public ChartAxisTitle Title
        {
            get => (ChartAxisTitle)GetValue(TitleProperty);
            set => SetValue(TitleProperty, value);
        }

        public ChartAxisLabelStyle LabelStyle
        {
            get => (ChartAxisLabelStyle)GetValue(LabelStyleProperty);
            set => SetValue(LabelStyleProperty, value);
        }

        public bool OpposedPosition
        {
            get => (bool)GetValue(OpposedPositionProperty);
            set => SetValue(OpposedPositionProperty, value);
        }

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();
            ChartContext.Pass(this, Title);
            ChartContext.Pass(this, LabelStyle);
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
        public event EventHandler<ActualRangeChangedEventArgs> ActualRangeChanged;

        /// <summary>Nothing is laid out here, so nothing calls this; it is there for the event's sake.</summary>
        protected virtual void OnActualRangeChanged(ActualRangeChangedEventArgs e) =>
            ActualRangeChanged?.Invoke(this, e);
    }

    public class NumericalAxis : RangeAxisBase
    {
    }

    public abstract class ChartSeries : BindableObject
    {
        public static readonly BindableProperty ItemsSourceProperty =
            BindableProperty.Create(nameof(ItemsSource), typeof(IEnumerable), typeof(ChartSeries), null);

        public static readonly BindableProperty LabelProperty =
            BindableProperty.Create(nameof(Label), typeof(string), typeof(ChartSeries), null);

        public static readonly BindableProperty IsVisibleProperty =
            BindableProperty.Create(nameof(IsVisible), typeof(bool), typeof(ChartSeries), true);

        public static readonly BindableProperty EnableTooltipProperty =
            BindableProperty.Create(nameof(EnableTooltip), typeof(bool), typeof(ChartSeries), false);

        public static readonly BindableProperty TooltipTemplateProperty =
            BindableProperty.Create(nameof(TooltipTemplate), typeof(DataTemplate), typeof(ChartSeries), null);

        public static readonly BindableProperty ColorProperty =
            BindableProperty.Create(nameof(Color), typeof(Color), typeof(ChartSeries), Color.Default);

        public IEnumerable ItemsSource
        {
            get => (IEnumerable)GetValue(ItemsSourceProperty);
            set => SetValue(ItemsSourceProperty, value);
        }

        public string Label
        {
            get => (string)GetValue(LabelProperty);
            set => SetValue(LabelProperty, value);
        }

        public bool IsVisible
        {
            get => (bool)GetValue(IsVisibleProperty);
            set => SetValue(IsVisibleProperty, value);
        }

        public bool EnableTooltip
        {
            get => (bool)GetValue(EnableTooltipProperty);
            set => SetValue(EnableTooltipProperty, value);
        }

        public DataTemplate TooltipTemplate
        {
            get => (DataTemplate)GetValue(TooltipTemplateProperty);
            set => SetValue(TooltipTemplateProperty, value);
        }

        public Color Color
        {
            get => (Color)GetValue(ColorProperty);
            set => SetValue(ColorProperty, value);
        }
    }

    public abstract class XyDataSeries : ChartSeries
    {
        public static readonly BindableProperty XBindingPathProperty =
            BindableProperty.Create(nameof(XBindingPath), typeof(string), typeof(XyDataSeries), null);

        public static readonly BindableProperty YBindingPathProperty =
            BindableProperty.Create(nameof(YBindingPath), typeof(string), typeof(XyDataSeries), null);

        public string XBindingPath
        {
            get => (string)GetValue(XBindingPathProperty);
            set => SetValue(XBindingPathProperty, value);
        }

        public string YBindingPath
        {
            get => (string)GetValue(YBindingPathProperty);
            set => SetValue(YBindingPathProperty, value);
        }
    }

    public class LineSeries : XyDataSeries
    {
        public static readonly BindableProperty YAxisProperty =
            BindableProperty.Create(nameof(YAxis), typeof(RangeAxisBase), typeof(LineSeries), null,
                propertyChanged: ChartContext.OnChildChanged);

        public RangeAxisBase YAxis
        {
            get => (RangeAxisBase)GetValue(YAxisProperty);
            set => SetValue(YAxisProperty, value);
        }

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();
            ChartContext.Pass(this, YAxis);
        }
    }

    public class ChartSeriesCollection : ObservableCollection<ChartSeries>
    {
    }

    public class ChartLegend : BindableObject
    {
        public static readonly BindableProperty DockPositionProperty =
            BindableProperty.Create(nameof(DockPosition), typeof(LegendPlacement), typeof(ChartLegend), LegendPlacement.Bottom);

        public static readonly BindableProperty OrientationProperty =
            BindableProperty.Create(nameof(Orientation), typeof(ChartOrientation), typeof(ChartLegend), ChartOrientation.Horizontal);

        public static readonly BindableProperty OverflowModeProperty =
            BindableProperty.Create(nameof(OverflowMode), typeof(ChartLegendOverflowMode), typeof(ChartLegend), ChartLegendOverflowMode.Wrap);

        public static readonly BindableProperty ToggleSeriesVisibilityProperty =
            BindableProperty.Create(nameof(ToggleSeriesVisibility), typeof(bool), typeof(ChartLegend), false);

        public LegendPlacement DockPosition
        {
            get => (LegendPlacement)GetValue(DockPositionProperty);
            set => SetValue(DockPositionProperty, value);
        }

        public ChartOrientation Orientation
        {
            get => (ChartOrientation)GetValue(OrientationProperty);
            set => SetValue(OrientationProperty, value);
        }

        public ChartLegendOverflowMode OverflowMode
        {
            get => (ChartLegendOverflowMode)GetValue(OverflowModeProperty);
            set => SetValue(OverflowModeProperty, value);
        }

        public bool ToggleSeriesVisibility
        {
            get => (bool)GetValue(ToggleSeriesVisibilityProperty);
            set => SetValue(ToggleSeriesVisibilityProperty, value);
        }
    }

    public class SfChart : View
    {
        public static readonly BindableProperty PrimaryAxisProperty =
            BindableProperty.Create(nameof(PrimaryAxis), typeof(ChartAxis), typeof(SfChart), null,
                propertyChanged: ChartContext.OnChildChanged);

        public static readonly BindableProperty SecondaryAxisProperty =
            BindableProperty.Create(nameof(SecondaryAxis), typeof(RangeAxisBase), typeof(SfChart), null,
                propertyChanged: ChartContext.OnChildChanged);

        public static readonly BindableProperty TitleProperty =
            BindableProperty.Create(nameof(Title), typeof(ChartTitle), typeof(SfChart), null,
                propertyChanged: ChartContext.OnChildChanged);

        public static readonly BindableProperty LegendProperty =
            BindableProperty.Create(nameof(Legend), typeof(ChartLegend), typeof(SfChart), null,
                propertyChanged: ChartContext.OnChildChanged);

        public SfChart()
        {
            Series = new ChartSeriesCollection();
            Series.CollectionChanged += OnSeriesCollectionChanged;
        }

        public ChartAxis PrimaryAxis
        {
            get => (ChartAxis)GetValue(PrimaryAxisProperty);
            set => SetValue(PrimaryAxisProperty, value);
        }

        public RangeAxisBase SecondaryAxis
        {
            get => (RangeAxisBase)GetValue(SecondaryAxisProperty);
            set => SetValue(SecondaryAxisProperty, value);
        }

        public ChartSeriesCollection Series { get; }

        public ChartTitle Title
        {
            get => (ChartTitle)GetValue(TitleProperty);
            set => SetValue(TitleProperty, value);
        }

        public ChartLegend Legend
        {
            get => (ChartLegend)GetValue(LegendProperty);
            set => SetValue(LegendProperty, value);
        }

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();
            ChartContext.Pass(this, PrimaryAxis);
            ChartContext.Pass(this, SecondaryAxis);
            ChartContext.Pass(this, Title);
            ChartContext.Pass(this, Legend);
            foreach (var series in Series)
                ChartContext.Pass(this, series);
        }

        void OnSeriesCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.NewItems == null)
                return;
            foreach (var item in e.NewItems)
                ChartContext.Pass(this, item as BindableObject);
        }
    }
}
