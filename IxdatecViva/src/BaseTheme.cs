/*
 * Defines the eight named colors every theme must supply and publishes them as resources under
 * their property names. Swapping a whole theme in as the application's resources then recolors
 * every element bound to those keys.
 */
using Xamarin.Forms;

namespace Ixdatec.Viva
{
    public abstract class BaseTheme : ResourceDictionary
    {
        public abstract Color PrimaryColor { get; }

        public abstract Color ApplicationbarBackgroundColor { get; }

        public abstract Color ApplicationbarTextColor { get; }

        public abstract Color MenuBackgroundColor { get; }

        public abstract Color OverviewBackgroundColor { get; }

        public abstract Color ListViewGroupHeaderBackgroundColor { get; }

        public abstract Color DefaultBackgroundColor { get; }

        public abstract Color DefaultTextColor { get; }

        /// <summary>
        /// This runs after a subclass's auto-property initializers but before its constructor body.
        /// That is why the subclasses assign their colors through initializers; a color set later
        /// would be read here as a default value.
        /// </summary>
        protected BaseTheme()
        {
            Add("PrimaryColor", PrimaryColor);
            Add("ApplicationbarBackgroundColor", ApplicationbarBackgroundColor);
            Add("ApplicationbarTextColor", ApplicationbarTextColor);
            Add("MenuBackgroundColor", MenuBackgroundColor);
            Add("OverviewBackgroundColor", OverviewBackgroundColor);
            Add("ListViewGroupHeaderBackgroundColor", ListViewGroupHeaderBackgroundColor);
            Add("DefaultBackgroundColor", DefaultBackgroundColor);
            Add("DefaultTextColor", DefaultTextColor);

        }
    }
}
