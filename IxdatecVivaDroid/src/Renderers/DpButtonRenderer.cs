/*
 * Button renderer that runs after the base renderer configures the native button. It resets the
 * text size in Dip units from the element's font and turns off all-caps.
 */
using Android.Content;
using Android.Graphics.Drawables;
using Ixdatec.Viva;
using Xamarin.Forms.Platform.Android;

namespace Ixdatec.Viva.Droid.Renderers
{
    public class DpButtonRenderer : ButtonRenderer
    {
        public DpButtonRenderer(Context context) : base(context)
        {
        }

        protected void SetFontSizeAgain()
        {
            var button = Control;
            var element = Element;

            if (button != null && element != null)
            {
                // Dip units scale with screen density but not with the user's font-size setting.
                button.SetTextSize(global::Android.Util.ComplexUnitType.Dip, element.Font.ToScaledPixel());
                button.SetAllCaps(false);
            }
        }

        protected override void OnElementChanged(ElementChangedEventArgs<Xamarin.Forms.Button> e)
        {
            base.OnElementChanged(e);
            SetFontSizeAgain();
        }
    }
}
