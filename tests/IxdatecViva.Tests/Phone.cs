using System;
using System.IO;
using System.Reflection;
using System.Runtime.Loader;

namespace IxdatecViva.Tests
{
    /// <summary>
    /// One start of the app on the host, as a new process would be: the host and the app are loaded
    /// afresh into their own load context, so nothing static carries over from an earlier start.
    /// Only the settings file (and the server) outlive it.
    /// </summary>
    public sealed class Phone
    {
        private readonly object _host;

        public Phone(string settingsFile)
        {
            Environment.SetEnvironmentVariable("PLUGIN_SETTINGS_FILE", settingsFile);
            var assembly = new PhoneContext().LoadFromAssemblyPath(Path.Combine(AppContext.BaseDirectory, "AndroidHost.dll"));
            _host = Activator.CreateInstance(assembly.GetType("AndroidHost.PhoneHost"));
            Call("Start");
            Screen = (string)Call("Screen");
        }

        public string Screen { get; private set; }

        /// <summary>A fresh install, past the intro page, showing the map.</summary>
        public static Phone OnMap(out string settingsFile)
        {
            settingsFile = NewSettingsFile();
            var phone = new Phone(settingsFile);
            phone.Do("tap OK");
            return phone;
        }

        /// <summary>A settings file of its own, as a fresh install has.</summary>
        public static string NewSettingsFile() => Path.Combine(Path.GetTempPath(), $"viva-phone-{Guid.NewGuid()}.json");

        public string Do(params string[] lines)
        {
            foreach (var line in lines)
                Call("Input", line);
            return Screen = (string)Call("Screen");
        }

        public void Close() => Call("Stop");

        private object Call(string method, params object[] args) =>
            _host.GetType().GetMethod(method).Invoke(_host, args);

        private sealed class PhoneContext : AssemblyLoadContext
        {
            protected override Assembly Load(AssemblyName name)
            {
                var path = Path.Combine(AppContext.BaseDirectory, name.Name + ".dll");
                return File.Exists(path) ? LoadFromAssemblyPath(path) : null;
            }
        }
    }
}
