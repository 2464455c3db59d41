using Ixdatec.Viva.ViewModels;
using Xamarin.Forms;

namespace Ixdatec.Viva.Views
{
    /// <summary>
    /// The flyout menu; each entry runs a MenuViewModel command.
    /// </summary>
    public partial class MenuView : ContentPage
    {
        public MenuView()
        {
            InitializeComponent();
            BindingContext = CommonServiceLocator.ServiceLocator.Current.GetInstance<MenuViewModel>();
        }
    }
}
