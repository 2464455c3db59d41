/*
 * Fills a plain water-measurement tile: the colour, the value, the sensor name with its unit in
 * brackets, and a bold update time, all sized from ViewBase.
 */
using System;
using Xamarin.Forms;

namespace Ixdatec.Viva.Controls
{
	public partial class WaterView : Grid
	{
		public WaterView(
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

			// The time is formatted on a 24-hour clock, for example 23:59:30.
			Time.Text = updated.ToString("HH:mm:ss");
			Time.FontAttributes = FontAttributes.Bold;
			Time.FontSize = ViewBase.TimeFontSize;
		}
	}
}
