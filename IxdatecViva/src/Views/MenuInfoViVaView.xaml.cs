using Ixdatec.Viva.Resources;
using Xamarin.Forms;

namespace Ixdatec.Viva.Views
{
    /// <summary>
    /// The app info page: a short description and the app's version and build.
    /// </summary>
    public partial class MenuInfoViVaView : ContentPage
    {
        public MenuInfoViVaView()
        {
            InitializeComponent();

            var v = DependencyService.Get<IAppVersion>();
            Version.Text = $"{Strings.AppVersion} {v.GetVersion()} ({v.GetBuild()})";
        }
    }
}
