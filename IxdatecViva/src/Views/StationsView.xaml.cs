/*
 * List page bound to a StationsViewModel from the service locator. It clears the list selection
 * after each pick so the same station can be picked again, and on iOS it turns the flyout swipe
 * gesture back on each time the page appears.
 */
using System;
using Ixdatec.Viva.ViewModels;
using Xamarin.Forms;

namespace Ixdatec.Viva.Views
{
    public partial class StationsView
    {
        public StationsView()
        {
            InitializeComponent();
            BindingContext = CommonServiceLocator.ServiceLocator.Current.GetInstance<StationsViewModel>();
            NavigationPage.SetBackButtonTitle(this, string.Empty);
        }

        public void Station_Selected(object sender, EventArgs e)
        {
            Stations.SelectedItem = null;
        }

        protected override void OnAppearing()
        {
            base.OnAppearing(); 
            if (Device.RuntimePlatform == Device.iOS) (Application.Current.MainPage as FlyoutPage).IsGestureEnabled = true;
        }
    }
}
