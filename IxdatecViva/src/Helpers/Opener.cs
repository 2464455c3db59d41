using System;
using Xamarin.Essentials;

namespace Ixdatec.Viva.Helpers
{
    public static class Opener
    {
        /// <summary>
        /// Opens the address in the phone's browser.
        /// </summary>
        public static void OpenUri(Uri uri)
        {
            Launcher.OpenAsync(uri);
        }
    }
}
