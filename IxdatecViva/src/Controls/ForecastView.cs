/*
 * Builds one forecast tile from its constructor values: the icon, the wind speed in m/s, the wind
 * direction as text from WeatherSymbolConverter, and a 24-hour time.
 */
using System;
using Ixdatec.Viva.Converters;
using Xamarin.Forms;

namespace Ixdatec.Viva.Controls
{
	public partial class ForecastView : Grid
	{
		public ForecastView(
			DateTime time,
			double speed,
			double direction,
			ImageSource icon)
		{
			InitializeComponent();
			Icon.Source = icon;
			WindSpeed.Text = $"{speed} m/s";
			var converter = new WeatherSymbolConverter();
			WindDirection.Text = converter.ConvertDirectionToText(direction);
			Time.Text = time.ToString("HH:mm");
		}
	}
}
