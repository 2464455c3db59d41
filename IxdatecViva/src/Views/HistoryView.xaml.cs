/*
 * Shows a sensor's history chart for one station. The data comes from a view model resolved
 * through the service locator and is loaded the first time the page appears. While the page is
 * visible it sends messages allowing landscape orientation, and on iOS it turns off the flyout
 * swipe gesture. Initialize hands the constructor's tuple to the view model, binds the result and
 * adjusts the chart. For some sensors with heading data, BuildLineSeries adds a second, initially
 * hidden heading series on its own right-hand axis, with a legend that can toggle it and a tooltip
 * built by CreateTemplate.
 */
using System;
using System.Linq;
using Xamarin.Essentials;
using Ixdatec.Viva.Models;
using Syncfusion.SfChart.XForms;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Ixdatec.Viva.ViewModels;
using CommonServiceLocator;
using Ixdatec.Viva.Resources;

namespace Ixdatec.Viva.Views
{
    public partial class HistoryView : ContentPage
    {
        private readonly HistoryViewModel _viewModel = ServiceLocator.Current.GetInstance<HistoryViewModel>();
        /// <summary>
        /// Item1 is passed straight to the view model as its first argument, and Item2 supplies the
        /// sensor fields used by Initialize.
        /// </summary>
        private readonly Tuple<int, Information<string>> _parameters;

        /// <summary>
        /// Set at the end of Initialize so that later appearances, such as returning from a page
        /// pushed on top, don't reload or rebuild the chart series.
        /// </summary>
        private bool _hasLoaded = false;

        public HistoryView(Tuple<int, Information<string>> parameters)
        {
            InitializeComponent();

            _parameters = parameters;
        }

        protected override async void OnAppearing()
        {
            // Paired with the "PreventLandscape" message sent from OnDisappearing, so landscape is
            // only allowed while this page is shown.
            MessagingCenter.Send(this, "AllowLandscape");

            if (!_hasLoaded)
            {
                await Initialize();
            }

            base.OnAppearing();

            if (Device.RuntimePlatform == Device.iOS)
            {
                (Application.Current.MainPage as FlyoutPage).IsGestureEnabled = false;
            }
        }

        protected override void OnDisappearing()
        {
            MessagingCenter.Send(this, "PreventLandscape");

            base.OnDisappearing();
        }

        public async System.Threading.Tasks.Task Initialize()
        {
            // IsMVY is nullable; when it has no value, an empty water level reference and false
            // are passed instead of the sensor's values.
            if (_parameters.Item2.IsMVY != null)
            {
                await _viewModel.Initialize(_parameters.Item1, _parameters.Item2.SensorName, _parameters.Item2.SensorChartTitle, _parameters.Item2.Unit, _parameters.Item2.WaterLevelRef, _parameters.Item2.IsMVY.Value);
            }
            else
            {
                await _viewModel.Initialize(_parameters.Item1, _parameters.Item2.SensorName, _parameters.Item2.SensorChartTitle, _parameters.Item2.Unit, string.Empty, false);
            }

            BindingContext = _viewModel;

            // Setting CrossesAt to 0 draws the primary axis at zero on the value axis rather than
            // at the bottom of the plot.
            if (_viewModel.ShouldCrossZero)
            {
                Chart.PrimaryAxis.CrossesAt = 0;
            }

            Title = _viewModel.StationName;

            // The heading series is added only when heading values exist and the lower-cased
            // sensor name contains one of these three substrings.
            if (_viewModel.HeadingValues != null && _viewModel.HeadingValues.Count() > 0 && (_parameters.Item2.SensorName.ToLower().Contains("vind") || _parameters.Item2.SensorName.ToLower().Contains("ström") || _parameters.Item2.SensorName.ToLower().Contains("våg")))
            {
                BuildLineSeries();
            }

            _hasLoaded = true;

            // An empty back button title means pages pushed from this one show no text next to
            // their back arrow.
            NavigationPage.SetBackButtonTitle(this, String.Empty);
        }

        void BuildLineSeries()
        {
            // The existing first series is kept before clearing so it can be re-added ahead of the
            // heading series; this needs the chart to already contain at least one series.
            var chartSeries = Chart.Series[0];
            Chart.Series.Clear();

            var lineSeries = new LineSeries()
            {
                ItemsSource = _viewModel.HeadingValues,
                XBindingPath = "Time",
                YBindingPath = "Value",
                EnableTooltip = true,
                Color = Color.LightSkyBlue,
                Label = Strings.StationHeading,
                TooltipTemplate = CreateTemplate(_viewModel),
                YAxis = new NumericalAxis()
                {
                    OpposedPosition = true,
                    LabelStyle = new ChartAxisLabelStyle()
                    {
                        FontSize = 14,
                    },
                    Title = new ChartAxisTitle
                    {
                        Text = "[°]",
                        FontSize = 16,
                        FontFamily = "Bold",
                    }
                }
            };

            // The chart title moves into the main series' label so the legend shows it, and it is
            // removed from the top of the chart.
            if (Chart.Title != null)
            {
                chartSeries.Label = Chart.Title.Text;
                Chart.Title = null;
            }

            Chart.Series.Add(chartSeries);
            Chart.Series.Add(lineSeries);
            // The last series is the heading series just added, so it starts hidden;
            // ToggleSeriesVisibility on the legend lets the user show it.
            Chart.Series.LastOrDefault().IsVisible = false;

            Chart.Legend = new ChartLegend()
            {
                DockPosition = LegendPlacement.Top,
                Orientation = ChartOrientation.Horizontal,
                OverflowMode = ChartLegendOverflowMode.None,
                ToggleSeriesVisibility  = true
            };
        }

        private DataTemplate CreateTemplate(HistoryViewModel viewModel)
        {
            // The factory runs for each tooltip it builds. Time and value come from each data
            // point's TimeString and Value properties.
            return new DataTemplate(() =>
            {
                StackLayout parentLayout = new StackLayout()
                {
                    Orientation = StackOrientation.Vertical,
                };

                StackLayout xAxisLayout = new StackLayout()
                {
                    Orientation = StackOrientation.Horizontal
                };

                Label xLabel = new Label { Text = Strings.GraphXLabel + ": ", TextColor = Color.White  };
                Label xAxisLabel = new Label { TextColor = Color.White };

                xAxisLabel.SetBinding(Label.TextProperty, new Binding("TimeString"));

                xAxisLayout.Children.Add(xLabel);
                xAxisLayout.Children.Add(xAxisLabel);

                StackLayout yAxisLayout = new StackLayout()
                {
                    Orientation = StackOrientation.Horizontal,
                };

                Label yLabel = new Label { Text = "Value:", TextColor = Color.White  };
                Label yAxisLabel = new Label { TextColor = Color.White  };
                Label yAxisValueLabel = new Label { TextColor = Color.White   };

                yAxisLabel.SetBinding(Label.TextProperty, "Value");
                // The unit text is copied from the view model when the tooltip is created, not
                // bound, so it doesn't follow later changes to Unit.
                yAxisValueLabel.Text = viewModel.Unit;

                yAxisLayout.Children.Add(yLabel);
                yAxisLayout.Children.Add(yAxisLabel);
                yAxisLayout.Children.Add(yAxisValueLabel);

                parentLayout.Children.Add(xAxisLayout);
                parentLayout.Children.Add(yAxisLayout);

                return parentLayout;
            });
        }

        private void SecondaryAxis_ActualRangeChanged(object sender, ActualRangeChangedEventArgs e)
        {
        }
    }
}
