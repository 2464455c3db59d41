/*
 * Label renderer that overrides the text size the base renderer set. It applies the element's
 * FontSize in Dip units, so labels ignore the system font-scale setting.
 */
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Text;
using Android.Views;
using Android.Widget;
using Ixdatec.Viva;
using Xamarin.Forms.Platform.Android;
using TextAlignment = Xamarin.Forms.TextAlignment;

namespace Ixdatec.Viva.Droid.Renderers
{
    public class DpLabelRenderer : LabelRenderer
    {
        public DpLabelRenderer(Context context) : base(context)
        {
        }

        protected void SetFontSizeAgain()
        {
            var label = Control;
            var element = Element;

            if (label != null && element != null)
            {
                // FontSize is a double narrowed to float, so 14.0 becomes 14 dip.
                label.SetTextSize(global::Android.Util.ComplexUnitType.Dip, (float)element.FontSize);
            }
        }

        protected override void OnElementChanged(ElementChangedEventArgs<Xamarin.Forms.Label> e)
        {
            // The base call comes first because it creates Control, which SetFontSizeAgain then
            // adjusts; reversed, the size would be skipped or overwritten.
            base.OnElementChanged(e);
            SetFontSizeAgain();
        }
    }
}
