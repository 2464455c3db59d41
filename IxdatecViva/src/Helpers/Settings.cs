using Plugin.Settings;
using Plugin.Settings.Abstractions;

namespace Ixdatec.Viva.Helpers
{
    /// <summary>
    /// General app settings. GeneralSettings holds "yes" until the intro page has been shown.
    /// </summary>
    public static class Settings
    {
        private const string SettingsKey = "settings_key";
        private static readonly string SettingsDefault = "yes";

        private static ISettings AppSettings => CrossSettings.Current;

        public static string GeneralSettings
        {
            get { return AppSettings.GetValueOrDefault(SettingsKey, SettingsDefault); }
            set { AppSettings.AddOrUpdateValue(SettingsKey, value); }
        }
    }
}
