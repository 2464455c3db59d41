/*
 * Fills a rain tile: the background colour, the value, the sensor name with its unit in brackets,
 * and an update time, using the shared font sizes.
 */
using System;
using Xamarin.Forms;

namespace Ixdatec.Viva.Controls
{
	public partial class RainView : Grid
	{
		public RainView(
			Color backgroundColor,
			string sensorName,
			string value,
			string unit,
			DateTime updated)
		{
			InitializeComponent();
			BackgroundColor = backgroundColor;
			Value.Text = value;
			SensorName.Text = $"{sensorName} [{unit}]";

			Value.FontSize = ViewBase.ValueFontSize;
			Value.FontAttributes = FontAttributes.Bold;

			SensorName.FontAttributes = FontAttributes.Bold;
			SensorName.FontSize = ViewBase.SensorNameFontSize;

			// The seconds are shown too, for example 14:05:09.
			Time.Text = updated.ToString("HH:mm:ss");
			Time.FontAttributes = FontAttributes.Bold;
			Time.FontSize = ViewBase.TimeFontSize;
		}
	}
}
