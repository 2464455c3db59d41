/*
 * Builds a wind tile: a background image, the strength text, a caption with its unit, the value,
 * and an arrow turned by the heading. ViewBase's shared sizes style it.
 */
using System;
using Xamarin.Forms;

namespace Ixdatec.Viva.Controls
{
	public partial class WindView : Grid
	{
		public WindView(
			Color backgroundColor,
			ImageSource background,
			string strength,
			string title,
			string value,
			int heading,
			string unit,
			DateTime updated)
		{
			InitializeComponent();
			BackgroundColor = backgroundColor;
			Background.Source = background;
			Strength.Text = strength;
			SensorName.Text = $"{title} [{unit}]";
			Value.Text = value;
			// Degrees clockwise, as on StreamView and WaveView.
			Arrow.Rotation = heading;

			// In this tile Strength, not Value, gets the large value font; Value is only made
			// bold.
			Strength.FontSize = ViewBase.ValueFontSize;
			Value.FontAttributes = FontAttributes.Bold;

			SensorName.FontAttributes = FontAttributes.Bold;
			SensorName.FontSize = ViewBase.SensorNameFontSize;

			Time.Text = updated.ToString("HH:mm:ss");
			Time.FontAttributes = FontAttributes.Bold;
			Time.FontSize = ViewBase.TimeFontSize;
		}
	}
}
