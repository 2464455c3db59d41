/*
 * Fills a visibility tile with a colour, the value, a unit and an update time. The sensor name
 * keeps its existing text and gets the unit added to it.
 */
using System;
using Xamarin.Forms;

namespace Ixdatec.Viva.Controls
{
	public partial class VisibilityView : Grid
	{
		public VisibilityView(
			Color backgroundColor,
			string value,
			string unit,
			DateTime updated)
		{
			InitializeComponent();
			BackgroundColor = backgroundColor;
			Value.Text = value;
			// The += keeps the label text already set by InitializeComponent and appends, for
			// example, " [km]".
			SensorName.Text += $" [{unit}]";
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
