// Stand-in for the NuGet package Xam.Plugins.Settings (Plugin.Settings, Plugin.Settings.Abstractions; not served here).
// A working key/value store kept in a JSON file (System.Text.Json), read at first use and written on
// every AddOrUpdateValue, so values last from one start of the app to the next.
// File: environment variable PLUGIN_SETTINGS_FILE if set (read when the store is first used), else
// LocalApplicationData/IxdatecViva/settings.json. The fileName parameter (v3) is accepted and ignored.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.Json;
using Plugin.Settings.Abstractions;

namespace Plugin.Settings.Abstractions
{
    public interface ISettings
    {
        string GetValueOrDefault(string key, string defaultValue, string fileName = null);
        bool GetValueOrDefault(string key, bool defaultValue, string fileName = null);
        int GetValueOrDefault(string key, int defaultValue, string fileName = null);
        double GetValueOrDefault(string key, double defaultValue, string fileName = null);

        bool AddOrUpdateValue(string key, string value, string fileName = null);
        bool AddOrUpdateValue(string key, bool value, string fileName = null);
        bool AddOrUpdateValue(string key, int value, string fileName = null);
        bool AddOrUpdateValue(string key, double value, string fileName = null);
    }
}

namespace Plugin.Settings
{
    public static class CrossSettings
    {
        static readonly Lazy<ISettings> Implementation =
            new Lazy<ISettings>(() => new JsonFileSettings(), System.Threading.LazyThreadSafetyMode.ExecutionAndPublication);

        public static ISettings Current => Implementation.Value;
    }

    internal sealed class JsonFileSettings : ISettings
    {
        public const string FileVariable = "PLUGIN_SETTINGS_FILE";

        static readonly JsonSerializerOptions WriteOptions = new JsonSerializerOptions { WriteIndented = true };

        readonly object _gate = new object();
        readonly string _path = ResolvePath();
        readonly Dictionary<string, JsonElement> _values = new Dictionary<string, JsonElement>(StringComparer.Ordinal);

        static string ResolvePath()
        {
            var fromEnv = Environment.GetEnvironmentVariable(FileVariable);
            if (!string.IsNullOrEmpty(fromEnv))
                return fromEnv;
            var folder = Path.Combine(
                Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create),
                "IxdatecViva");
            return Path.Combine(folder, "settings.json");
        }

        /// <summary>Made by CrossSettings on first use, so the file is read then.</summary>
        public JsonFileSettings()
        {
            try
            {
                if (File.Exists(_path))
                {
                    var text = File.ReadAllText(_path);
                    if (!string.IsNullOrWhiteSpace(text))
                    {
                        using var doc = JsonDocument.Parse(text);
                        if (doc.RootElement.ValueKind == JsonValueKind.Object)
                        {
                            foreach (var p in doc.RootElement.EnumerateObject())
                                _values[p.Name] = p.Value.Clone();
                        }
                    }
                }
            }
            catch (Exception ex) when (ex is IOException || ex is JsonException || ex is UnauthorizedAccessException)
            {
                // an unreadable or broken file counts as empty; the next write replaces it
            }
        }

        bool TryGet(string key, out JsonElement value) => _values.TryGetValue(key, out value);

        /// <summary>
        /// Every call rewrites the whole file through a .tmp file and a move. A failed write gives
        /// false, while the new value stays in memory for this run. The public plugin keeps each
        /// value in the platform's preference store (SharedPreferences on Android, NSUserDefaults
        /// on iOS) instead of a file.
        /// </summary>
        bool Set<T>(string key, T value)
        {
            _values[key] = JsonSerializer.SerializeToElement(value);
            try
            {
                var dir = Path.GetDirectoryName(Path.GetFullPath(_path));
                if (!string.IsNullOrEmpty(dir))
                    Directory.CreateDirectory(dir);
                var json = JsonSerializer.Serialize(_values, WriteOptions);
                var tmp = _path + ".tmp";
                File.WriteAllText(tmp, json);
                File.Move(tmp, _path, overwrite: true);
                return true;
            }
            catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException)
            {
                return false;
            }
        }

        public string GetValueOrDefault(string key, string defaultValue, string fileName = null)
        {
            lock (_gate)
            {
                if (!TryGet(key, out var e))
                    return defaultValue;
                return e.ValueKind switch
                {
                    JsonValueKind.String => e.GetString(),
                    JsonValueKind.Null => null,
                    _ => e.GetRawText(),
                };
            }
        }

        public bool GetValueOrDefault(string key, bool defaultValue, string fileName = null)
        {
            lock (_gate)
            {
                if (!TryGet(key, out var e))
                    return defaultValue;
                switch (e.ValueKind)
                {
                    case JsonValueKind.True: return true;
                    case JsonValueKind.False: return false;
                    case JsonValueKind.String when bool.TryParse(e.GetString(), out var b): return b;
                    default: return defaultValue;
                }
            }
        }

        public int GetValueOrDefault(string key, int defaultValue, string fileName = null)
        {
            lock (_gate)
            {
                if (!TryGet(key, out var e))
                    return defaultValue;
                if (e.ValueKind == JsonValueKind.Number && e.TryGetInt32(out var i))
                    return i;
                if (e.ValueKind == JsonValueKind.String && int.TryParse(e.GetString(), NumberStyles.Integer, CultureInfo.InvariantCulture, out i))
                    return i;
                return defaultValue;
            }
        }

        public double GetValueOrDefault(string key, double defaultValue, string fileName = null)
        {
            lock (_gate)
            {
                if (!TryGet(key, out var e))
                    return defaultValue;
                if (e.ValueKind == JsonValueKind.Number && e.TryGetDouble(out var d))
                    return d;
                if (e.ValueKind == JsonValueKind.String && double.TryParse(e.GetString(), NumberStyles.Float, CultureInfo.InvariantCulture, out d))
                    return d;
                return defaultValue;
            }
        }

        public bool AddOrUpdateValue(string key, string value, string fileName = null)
        {
            lock (_gate) return Set(key, value);
        }

        public bool AddOrUpdateValue(string key, bool value, string fileName = null)
        {
            lock (_gate) return Set(key, value);
        }

        public bool AddOrUpdateValue(string key, int value, string fileName = null)
        {
            lock (_gate) return Set(key, value);
        }

        public bool AddOrUpdateValue(string key, double value, string fileName = null)
        {
            // JSON has no NaN/Infinity: keep those as invariant strings, which GetValueOrDefault(double) reads back
            lock (_gate)
                return double.IsFinite(value) ? Set(key, value) : Set(key, value.ToString("R", CultureInfo.InvariantCulture));
        }
    }
}
