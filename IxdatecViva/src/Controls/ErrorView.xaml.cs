/*
 * Builds a tile shown in place of a sensor reading. It uses the caller's icon and caption;
 * ErrorText is never given text here, only styled.
 */
using Xamarin.Forms;

namespace Ixdatec.Viva.Controls
{
	public partial class ErrorView : Grid
	{
		public ErrorView(
			Color backgroundColor,
			ImageSource icon,
			string title)
		{
			InitializeComponent();
			BackgroundColor = backgroundColor;
			Icon.Source = icon;
			SensorName.Text = title;

			SensorName.FontAttributes = FontAttributes.Bold;
			SensorName.FontSize = ViewBase.SensorNameFontSize;

			ErrorText.FontAttributes = FontAttributes.Bold;
			ErrorText.FontSize = ViewBase.SensorNameFontSize;
		}
	}
}
