/*
 * Android entry activity: it initializes Xamarin.Forms, the maps and current-activity tracking,
 * installs the Android bootstrapper, wires orientation messages from pages, then loads the shared
 * App.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using Ixdatec.Viva.Views;
using Plugin.CurrentActivity;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

namespace Ixdatec.Viva.Droid
{
    /// <summary>
    /// Listing ScreenSize and Orientation in ConfigurationChanges keeps the activity alive on
    /// rotation instead of being recreated.
    /// </summary>
    [Activity(Label = "ViVa", Theme = "@style/MainTheme", Name = "viva.main", MainLauncher = false,
        ConfigurationChanges = ConfigChanges.ScreenSize | ConfigChanges.Orientation)]
    public class MainActivity : FormsAppCompatActivity
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            // Forms.Init has to run before FormsMaps.Init and LoadApplication, which rely on the
            // Forms platform being set up.
            Forms.Init(this, savedInstanceState);
            Xamarin.Forms.Maps.Android.FormsMaps.Init(this, savedInstanceState);
            CrossCurrentActivity.Current.Init(this, savedInstanceState);
            Bootstrapper.Platform = new DroidBootstrapper();

            // The history chart may turn with the phone; every other page stays in portrait.
            MessagingCenter.Subscribe<HistoryView>(this, "AllowLandscape", sender => RequestedOrientation = ScreenOrientation.Sensor);
            MessagingCenter.Subscribe<HistoryView>(this, "PreventLandscape", sender => RequestedOrientation = ScreenOrientation.Portrait);
            // Only the history view can switch to Sensor; messages from the map can only force
            // portrait back.
            MessagingCenter.Subscribe<MapView>(this, "PreventLandscape", sender => RequestedOrientation = ScreenOrientation.Portrait);

            LoadApplication(new App());
        }
    }
}
