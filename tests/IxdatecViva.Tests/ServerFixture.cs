using System;
using System.IO;
using Microsoft.AspNetCore.Builder;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace IxdatecViva.Tests
{
    /// <summary>
    /// The station data service's stand-in, in-process on the address appsettings.json names, and a
    /// scratch settings file in place of the phone's.
    /// </summary>
    public sealed class ServerFixture : IDisposable
    {
        private WebApplication _server;

        public ServerFixture()
        {
            Environment.SetEnvironmentVariable("PLUGIN_SETTINGS_FILE", Path.Combine(Path.GetTempPath(), $"viva-tests-{Guid.NewGuid()}.json"));
            // The Android platform stand-in as MainActivity starts it: the main loop and Forms.
            Android.OS.Looper.MainLooper.Start();
            Xamarin.Forms.Platform.Android.Forms.Init(Android.App.Application.Context, null);
            Start();
        }

        public void Start()
        {
            _server = ViVaServerApp.Build(new[] { "--urls", "http://127.0.0.1:5080" });
            _server.StartAsync().Wait();
        }

        public void Stop()
        {
            _server.StopAsync().Wait();
            _server.DisposeAsync().AsTask().Wait();
        }

        public void Dispose() => Stop();
    }

    [CollectionDefinition("server")]
    public class ServerCollection : ICollectionFixture<ServerFixture>
    {
    }
}
