using System;
using System.Globalization;
using Ixdatec.Viva.Resources;
using Xamarin.Forms;

namespace Ixdatec.Viva.Controls
{
	public partial class DewpointTemperatureView : Grid
	{
		public DewpointTemperatureView(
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
			// As on WaterTemperatureView: below zero gets the minus icon, an unparsable value keeps
			// the icon set by InitializeComponent.
			if (double.TryParse(
				value,
				NumberStyles.Float | NumberStyles.AllowThousands,
				CultureInfo.InvariantCulture,
				out var localValue))
			{
				Icon.Source = localValue < 0 ? Icons.DewpointTempMinus : Icons.DewpointTempPlus;
			}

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
