/*
 * Starts MainActivity as soon as it is created, while showing the Theme.Splash style. NoHistory
 * keeps it off the back stack, and the empty OnBackPressed ignores Back meanwhile.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using AndroidX.AppCompat.App;

namespace Ixdatec.Viva.Droid
{
    [Activity(Theme = "@style/Theme.Splash", Name = "viva.splash", NoHistory = true, MainLauncher = false)]
    public class SplashActivity : AppCompatActivity
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            StartActivity(typeof(MainActivity));
        }

        public override void OnBackPressed() { }
    }
}
