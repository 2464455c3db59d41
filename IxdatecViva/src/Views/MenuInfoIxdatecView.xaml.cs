/*
 * Shows an info page: it splits a localized body text at newlines into up to two labels, and makes
 * a link label open as an http address when tapped.
 */
using System;
using System.Windows.Input;
using Xamarin.Forms;
using Ixdatec.Viva.Resources;
using Ixdatec.Viva.Helpers;

namespace Ixdatec.Viva.Views
{
	public partial class MenuInfoIxdatecView : ContentPage
	{
        public MenuInfoIxdatecView ()
        {
			InitializeComponent ();

            // Only the first two segments are shown; any text after a second newline is dropped.
            var textArr = Strings.InfoIxdatecBody.Split(new string[] { Environment.NewLine }, StringSplitOptions.None);

            if (textArr != null && textArr.Length > 1)
            {
                this.BodyText1.Text = textArr[0];
                this.BodyText2.Text = textArr[1];
            }
            else if (textArr != null && textArr.Length == 1)
            {
                this.BodyText1.Text = textArr[0];
            }
            else
            {
                this.BodyText1.Text = string.Empty;
                this.BodyText2.Text = string.Empty;
            }


            // The address is built from the label's displayed text, so that text must be a valid
            // host name or the Uri constructor throws.
            var link = "http://" + SjovLink.Text + "/";
			var uri = new Uri(link);

			var tapGestureRecognizer = new TapGestureRecognizer
			{
				Command = new Command(()=>Opener.OpenUri(uri))
            };

			SjovLink.GestureRecognizers.Add(tapGestureRecognizer);

		}

		/// <summary>
		/// Each read returns a new command that opens the URL passed to it as a parameter.
		/// </summary>
		public ICommand ClickCommand { get => new Command<string>((string url) => Opener.OpenUri(new Uri(url))); } 
	}
}
