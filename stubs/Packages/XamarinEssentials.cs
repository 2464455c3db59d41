// Stand-in for two members of Xamarin.Essentials (namespace Xamarin.Essentials).
// The served Xamarin.Essentials 1.8.1 has only its reference assembly for net10.0 (netstandard), where
// MainThread.IsMainThread and Launcher.OpenAsync throw NotImplementedInReferenceAssemblyException,
// so these two are taken over here: the main-thread test and the launcher go through Xamarin.Forms' Device.
using System;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace Xamarin.Essentials
{
    public static class MainThread
    {
        public static bool IsMainThread => !Device.IsInvokeRequired;
    }

    public static class Launcher
    {
        public static Task OpenAsync(Uri uri)
        {
#pragma warning disable CS0618 // Device.OpenUri is what the Xamarin.Forms platform offers here
            Device.OpenUri(uri);
#pragma warning restore CS0618
            return Task.CompletedTask;
        }
    }
}
