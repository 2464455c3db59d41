using System;
using System.Globalization;
using Ixdatec.Viva.Resources;
using Xamarin.Forms;

namespace Ixdatec.Viva.Controls
{
	public partial class AirTemperatureView : Grid
	{
		public AirTemperatureView(
			Color backgroundColor,
			string value,
			string unit,
			DateTime updated)
			: this(backgroundColor, value, unit, updated, Strings.StationAirTemp, Icons.AirTempMinus, Icons.AirTempPlus)
		{
		}

		// The dew point tile differs only in its caption and icons.
		protected AirTemperatureView(
			Color backgroundColor,
			string value,
			string unit,
			DateTime updated,
			string sensorName,
			ImageSource minusIcon,
			ImageSource plusIcon)
		{
			InitializeComponent();
			BackgroundColor = backgroundColor;
			Value.Text = value;
			SensorName.Text = $"{sensorName} [{unit}]";
			// As on WaterTemperatureView: below zero gets the minus icon; zero and an unparsable
			// value get the plus icon.
			Icon.Source = double.TryParse(
				value,
				NumberStyles.Float | NumberStyles.AllowThousands,
				CultureInfo.InvariantCulture,
				out var localValue) && localValue < 0 ? minusIcon : plusIcon;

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
