/*
 * Builds the dew point tile. It reuses the air temperature layout and its sign-based icon choice,
 * passing its own caption and minus and plus icons to the protected base constructor.
 */
using System;
using Ixdatec.Viva.Resources;
using Xamarin.Forms;

namespace Ixdatec.Viva.Controls
{
	public class DewpointTemperatureView : AirTemperatureView
	{
		public DewpointTemperatureView(
			Color backgroundColor,
			string value,
			string unit,
			DateTime updated)
			: base(backgroundColor, value, unit, updated, Strings.StationDewpointTemp, Icons.DewpointTempMinus, Icons.DewpointTempPlus)
		{
		}
	}
}
