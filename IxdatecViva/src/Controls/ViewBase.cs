using Xamarin.Forms;

namespace Ixdatec.Viva.Controls
{
	/// <summary>
	/// Contains device specific font sizes.
	/// </summary>
	public static class ViewBase
	{
		/// <summary>
		/// Gets the device specific value font size.
		/// </summary>
		public static double ValueFontSize = Device.RuntimePlatform == Device.iOS ?
			40 : 22;

		/// <summary>
		/// Gets the device specific sensor name font size.
		/// </summary>
		public static double SensorNameFontSize = Device.RuntimePlatform == Device.iOS ?
			Device.GetNamedSize(NamedSize.Small, typeof(Label)) : 14;

		/// <summary>
		/// Gets the device specific heading font size.
		/// </summary>
		public static double HeadingFontSize = Device.RuntimePlatform == Device.iOS ?
			Device.GetNamedSize(NamedSize.Medium, typeof(Label)) : 18;

		/// <summary>
		/// Gets the device specific time font size.
		/// </summary>
		public static double TimeFontSize = Device.RuntimePlatform == Device.iOS ?
			Device.GetNamedSize(NamedSize.Micro, typeof(Label)) : 10;
	}
}
