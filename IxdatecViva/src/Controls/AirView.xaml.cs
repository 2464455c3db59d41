/*
 * Builds a general air-reading tile. The caller supplies the caption, whereas AirPressureView
 * keeps the caption from its XAML.
 */
using System;
using Xamarin.Forms;

namespace Ixdatec.Viva.Controls
{
	public partial class AirView : Grid
	{
		public AirView(
			Color backgroundColor,
			string title,
			string value,
			string unit,
			DateTime updated)
		{
			InitializeComponent();
			BackgroundColor = backgroundColor;
			Value.Text = value;
			// With title "Humidity" and unit "%", the caption reads "Humidity [%]".
			SensorName.Text = $"{title} [{unit}]";

			Value.FontSize = ViewBase.ValueFontSize;
			Value.FontAttributes = FontAttributes.Bold;

			SensorName.FontAttributes = FontAttributes.Bold;
			SensorName.FontSize = ViewBase.SensorNameFontSize;

			Time.Text = updated.ToString("HH:mm:ss");
			Time.FontAttributes = FontAttributes.Bold;
			Time.FontSize = ViewBase.TimeFontSize;
		}
	}
}
