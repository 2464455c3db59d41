/*
 * Supplies the dark palette. Each color is parsed from a hex string constant in an auto-property
 * initializer, which has already run when the BaseTheme constructor reads the properties to fill
 * the dictionary.
 */
using Xamarin.Forms;

namespace Ixdatec.Viva
{
    public class DarkTheme : BaseTheme
    {
        #region Variables
        /// <summary>
        /// The primary and overview colors are the same as LightTheme's; the bar, menu, header,
        /// background and text colors differ.
        /// </summary>
        const string _primaryColor = "#00aeef";
        const string _overviewBackgroundColor = "#053F55";
        const string _applicationbarBackgroundColor = "#191970";
        const string _applicationbarTextColor = "#ffffff";
        const string _menuBackgroundColor = "#000000";
        const string _listViewGroupHeaderBackgroundColor = "#2C2B2B";
        const string _defaultBackgroundColor = "#151515";
        /// <summary>
        /// Eight digits put the alpha channel first, here fully opaque. The six-digit constants are
        /// opaque by default.
        /// </summary>
        const string _defaultTextColor = "#FFD3D3D3";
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
