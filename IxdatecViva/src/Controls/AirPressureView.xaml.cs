/*
 * Builds one air-pressure tile. The constructor fills the labels declared in the XAML and applies
 * the shared font sizes from ViewBase.
 */
using System;
using Xamarin.Forms;

namespace Ixdatec.Viva.Controls
{
	public partial class AirPressureView : Grid
	{
		public AirPressureView(
			Color backgroundColor,
			string value,
			string unit,
			DateTime updated)
		{
			InitializeComponent();
			BackgroundColor = backgroundColor;
			Value.Text = value;
			// The caption comes from the XAML; the unit is appended to it.
			SensorName.Text += $" [{unit}]";

			Value.FontSize = ViewBase.ValueFontSize;
			Value.FontAttributes = FontAttributes.Bold;

			SensorName.FontAttributes = FontAttributes.Bold;
			SensorName.FontSize = ViewBase.SensorNameFontSize;

			// Shows only the time of day on a 24-hour clock, without the date, e.g. 14:05:09.
			Time.Text = updated.ToString("HH:mm:ss");
			Time.FontAttributes = FontAttributes.Bold;
			Time.FontSize = ViewBase.TimeFontSize;
		}
	}
}
