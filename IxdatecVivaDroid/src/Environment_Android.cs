/*
 * Reports whether the device is in light or dark mode by masking the night bits out of the
 * application context's UI mode configuration. The async variant returns that same synchronous
 * result wrapped in an already-completed ValueTask.
 */
using System;
using Android.Content.Res;
using Android.OS;
using Android.Webkit;
using AndroidX.Core.Content.Resources;
using Plugin.CurrentActivity;

namespace Ixdatec.Viva.Droid
{
    public class Environment_Android : IEnvironment
    {
        public Theme GetOperatingSystemTheme()
        {
            switch (Build.VERSION.SdkInt) 
            {
                // Froyo and later take this branch. Masking with NightMask keeps only the night
                // bits, so other UiMode flags never change the result.
                case >= BuildVersionCodes.Froyo:
                    switch (CrossCurrentActivity.Current.AppContext.Resources.Configuration.UiMode &
                        UiMode.NightMask)
                    {
                        case UiMode.NightNo:
                            return Theme.Light;
                        case UiMode.NightYes:
                            return Theme.Dark;
                        default:
                            // Any night value other than NightNo or NightYes, such as
                            // NightUndefined, throws instead of falling back to Light.
                            throw new NotSupportedException(
                                $"UiMode {(CrossCurrentActivity.Current.AppContext.Resources.Configuration.UiMode & UiMode.NightMask)} not supported");
                    }
                default:
                    return Theme.Light;
            }
        }

        public System.Threading.Tasks.ValueTask<Theme> GetOperatingSystemThemeAsync()
        {
            return new System.Threading.Tasks.ValueTask<Theme>(GetOperatingSystemTheme());
        }
    }
}
