/*
 * Fills a wave tile with a background image and a strength text. The sensor text is joined to the
 * unit in brackets, and the value and an update time are added. The arrow is rotated to the
 * heading.
 */
using System;
using Xamarin.Forms;

namespace Ixdatec.Viva.Controls
{
	public partial class WaveView : Grid
	{
		public WaveView(
			Color backgroundColor,
			ImageSource background,
			string strength,
			string text,
			string value,
			int heading,
			string unit,
			DateTime updated)
		{
			InitializeComponent();
			BackgroundColor = backgroundColor;
			Background.Source = background;
			Strength.Text = strength;
			SensorName.Text = $"{text} [{unit}]";
			Value.Text = value;
			// The heading is used directly as a rotation in degrees, where 0 leaves the arrow as
			// it is drawn.
			Arrow.Rotation = heading;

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
