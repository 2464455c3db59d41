/*
 * Fills a current tile with a background image, a strength text, the value, and the sensor and
 * unit labels. An arrow is turned to the heading, and an update time is added. The font sizes come
 * from ViewBase.
 */
using System;
using Xamarin.Forms;

namespace Ixdatec.Viva.Controls
{
	public partial class StreamView : Grid
	{
		public StreamView(
			Color backgroundColor,
			ImageSource background,
			string strength,
			string sensorName,
			string value,
			int heading,
			string unitName,
			DateTime updated)
		{
			InitializeComponent();
			BackgroundColor = backgroundColor;
			Background.Source = background;
			Strength.Text = strength;
			SensorName.Text = sensorName;
			// The unit has its own label, so it is bracketed here rather than added to the sensor
			// name.
			UnitName.Text = $"[{unitName}]";
			Value.Text = value;
			// Rotation is in degrees, so a heading of 90 turns the arrow a quarter turn clockwise.
			Arrow.Rotation = heading;

			Strength.FontSize = ViewBase.ValueFontSize;
			Value.FontAttributes = FontAttributes.Bold;

			SensorName.FontAttributes = FontAttributes.Bold;
			SensorName.FontSize = ViewBase.SensorNameFontSize;
			UnitName.FontAttributes = FontAttributes.Bold;
			UnitName.FontSize = ViewBase.SensorNameFontSize;

			Time.Text = updated.ToString("HH:mm:ss");
			Time.FontAttributes = FontAttributes.Bold;
			Time.FontSize = ViewBase.TimeFontSize;
		}
	}
}
