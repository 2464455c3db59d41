namespace Ixdatec.Viva
{
    /// <summary>
    /// Constants for views. Used in the NavigationService.
    /// The name of the view is used as the key.
    /// </summary>
    public static class VivaViews
    {
        // Statical variables Views
        public static readonly string Map = "Map";
        /// <summary>
        /// The values are the navigation keys. Each must match a Configure call in Bootstrapper and
        /// the string sent with "PageChanged". InfoBraveTo's value differs from its name.
        /// </summary>
        public static readonly string Stations = "Stations";
        public static readonly string StationOverview = "StationOverview";
        public static readonly string History = "History";
        public static readonly string Favorites = "Favorites";
        public static readonly string SeaWeather = "SeaWeather";
        public static readonly string InfoViVa = "MenuInfoViVa";
        public static readonly string InfoBraveTo = "MenuInfoIxdatec";
        public static readonly string NewsViVa = "MenuNewsViVa";
    }
}
