/*
 * Loads the embedded appsettings.json into a JObject when Settings is first read. It then answers
 * string lookups by top-level key.
 */
using System.IO;
using Newtonsoft.Json.Linq;

namespace Ixdatec.Viva.Helpers
{
    /// <summary>
    /// Reads the embedded appsettings.json once, on first use.
    /// </summary>
    public class AppSettingsManager
    {
        private static AppSettingsManager _instance;
        private readonly JObject _settings;

        private AppSettingsManager()
        {
            // The resource must be embedded under exactly this name, with no namespace prefix.
            using (var stream = typeof(AppSettingsManager).Assembly.GetManifestResourceStream("appsettings.json"))
            using (var reader = new StreamReader(stream))
            {
                _settings = JObject.Parse(reader.ReadToEnd());
            }
        }

        public static AppSettingsManager Settings => _instance ?? (_instance = new AppSettingsManager());

        /// <summary>
        /// Looks up a top-level property and converts it to a string.
        /// </summary>
        public string this[string name] => _settings.Value<string>(name);
    }
}
