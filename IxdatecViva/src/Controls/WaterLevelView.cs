/*
 * Fills a water-level tile. When the level parses as a number, its sign picks an over or under
 * background image and swaps the rows of the level and name labels. It then labels the level's
 * reference, and colours that label orange-red when the reference does not match the requested
 * one.
 */
using System;
using System.Globalization;
using Xamarin.Forms;
using Ixdatec.Viva.Resources;

namespace Ixdatec.Viva.Controls
{
	public partial class WaterLevelView : Grid
	{
		public WaterLevelView(
			 Color bg,
			 string level,
			 string unit,
			 DateTime updated,
			 string waterLevelRef,
			 bool mvyRequested = true)
		{
			InitializeComponent();
			// Exactly one of the two references counts as requested; by default that is MVY.
			var rh2000Requested = !mvyRequested;
			BackgroundColor = bg;
			// Parsing uses the invariant culture, so "1,234.5" parses as 1234.5. Text that does
			// not parse leaves the markup's image and rows as they are.
			if (double.TryParse(
				level,
				NumberStyles.Float |
				NumberStyles.AllowThousands,
				CultureInfo.InvariantCulture,
				out double localLevel))
			{
				// Zero counts as over, so "0.0" uses the over image with the level in row 1 and
				// the name in row 3.
				if (localLevel >= 0)
				{
					Background.Source = Icons.WaterLevelOver;
					Grid.SetRow(Level, 1);
					Grid.SetRow(SensorName, 3);
					SensorName.VerticalOptions = LayoutOptions.Start;
					Level.VerticalOptions = LayoutOptions.End;
				}
				else
				{
					Background.Source = Icons.WaterLevelUnder;
					Grid.SetRow(Level, 3);
					Grid.SetRow(SensorName, 1);
				}
			}

			SensorName.Text = Strings.StationWaterLevel + Environment.NewLine + " [" + unit + "]";
			Level.Text = level;
			Level.FontSize = ViewBase.ValueFontSize;
			Level.FontAttributes = FontAttributes.Bold;

			SensorName.FontAttributes = FontAttributes.Bold;
			SensorName.FontSize = ViewBase.SensorNameFontSize;

			Time.Text = updated.ToString("HH:mm:ss");
			Time.FontAttributes = FontAttributes.Bold;
			Time.FontSize = ViewBase.TimeFontSize;

			// Two known reference codes map to localized texts. Any other non-empty code is shown
			// as it stands, and an empty one shows the missing-reference text.
			if (string.IsNullOrEmpty(waterLevelRef))
			{
				WaterLevelRef.Text += Strings.MissingWaterLevelRef;
			}
			else if (waterLevelRef == "Sjökortsnivå")
			{
				WaterLevelRef.Text += Strings.LakeWaterLevel;
			}
			else if (waterLevelRef == "MVY")
			{
				WaterLevelRef.Text += Strings.MeanSeaLevel;
			}
			else
			{
				WaterLevelRef.Text += waterLevelRef;
			}

			// Example: with mvyRequested false, a reference of "MVY" is not "RH2000", so the label
			// turns orange-red.
			if ((mvyRequested && waterLevelRef != "MVY")
				|| (rh2000Requested && waterLevelRef != "RH2000"))
			{
				WaterLevelRef.TextColor = Color.OrangeRed;
			}
		}
	}
}
