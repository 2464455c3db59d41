/*
 * Restyles a Picker's native Android control after the base renderer has set it up: text centred
 * by both gravity and alignment, a fixed width and a transparent background.
 */
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Views;
using Android.Widget;
using Xamarin.Forms.Platform.Android.AppCompat;
using Xamarin.Forms.Platform.Android;

namespace Ixdatec.Viva.Droid.Renderers
{
    public class CustomPickerRenderer : Xamarin.Forms.Platform.Android.AppCompat.PickerRenderer
    {
        public CustomPickerRenderer(Context context) : base(context)
        {
        }

        protected override void OnElementChanged(ElementChangedEventArgs<Xamarin.Forms.Picker> e)
        {
            base.OnElementChanged(e);
            // Styling is skipped while Control is null.
            if (Control != null)
            {
                Control.Gravity = GravityFlags.Center;
                // SetWidth takes pixels, so 400 is not scaled for screen density.
                Control.SetWidth(400);
                Control.TextAlignment = TextAlignment.Center;
                Control.SetBackgroundColor(Android.Graphics.Color.Transparent);

            }
        }
    }
}
