/*
 * Supplies the light palette the same way DarkTheme does. App.SetTheme installs an instance of it
 * as application resources when the operating system reports Theme.Light.
 */
using Xamarin.Forms;

namespace Ixdatec.Viva
{
    public class LightTheme : BaseTheme
    {
        #region Variables
        const string _primaryColor = "#00aeef";
        const string _overviewBackgroundColor = "#053F55";
        /// <summary>
        /// In this theme the bar background equals the primary color, while DarkTheme gives the bar
        /// its own color.
        /// </summary>
        const string _applicationbarBackgroundColor = "#00aeef";
        const string _applicationbarTextColor = "#ffffff";
        const string _menuBackgroundColor = "#EEEEEE";
        const string _listViewGroupHeaderBackgroundColor = "#ffffff";
        const string _defaultBackgroundColor = "#ffffff";
        /// <summary>
        /// Near-black text on the white default background.
        /// </summary>
        const string _defaultTextColor = "#1A1A1A";
        #endregion

        public override Color PrimaryColor { get; } = Color.FromHex(_primaryColor);

        public override Color OverviewBackgroundColor { get; } = Color.FromHex(_overviewBackgroundColor);

        public override Color ApplicationbarBackgroundColor { get; } = Color.FromHex(_applicationbarBackgroundColor);

        public override Color ApplicationbarTextColor { get; } = Color.FromHex(_applicationbarTextColor);

        public override Color MenuBackgroundColor { get; } = Color.FromHex(_menuBackgroundColor);

        public override Color ListViewGroupHeaderBackgroundColor { get; } = Color.FromHex(_listViewGroupHeaderBackgroundColor);

        public override Color DefaultBackgroundColor { get; } = Color.FromHex(_defaultBackgroundColor);

        public override Color DefaultTextColor { get; } = Color.FromHex(_defaultTextColor);
    }
}
