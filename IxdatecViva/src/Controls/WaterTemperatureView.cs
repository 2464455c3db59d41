/*
 * Fills a water-temperature tile with a value, a name and unit, and an update time. The sign of
 * the parsed value picks a minus or plus thermometer icon.
 */
using System;
using Xamarin.Forms;
using System.Globalization;

namespace Ixdatec.Viva.Controls
{
	public partial class WaterTemperatureView : Grid
	{
		public WaterTemperatureView(
			Color bgColor,
			string value,
			string unit,
			string sensorName,
			DateTime updated)
		{
			InitializeComponent();
			BackgroundColor = bgColor;
			Value.Text = value;
			SensorName.Text = $"{sensorName} [{unit}]";
			// Uses the invariant culture. If the value does not parse, for example "n/a", neither
			// icon is set and the markup's icon stays.
			if (double.TryParse(
				value,
				NumberStyles.Float | NumberStyles.AllowThousands,
				CultureInfo.InvariantCulture,
				out var localValue))
			{
				// Zero is not below zero, so 0 gets the plus icon and -0.5 gets the minus icon.
				if (localValue < 0)
				{
					Icon.Source = Ixdatec.Viva.Resources.Icons.WaterTempMinus;
				}
				else
				{
					Icon.Source = Ixdatec.Viva.Resources.Icons.WaterTempPlus;
				}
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
