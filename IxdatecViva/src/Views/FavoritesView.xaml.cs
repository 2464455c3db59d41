/*
 * Shows the favorites page. Its view model comes from the service locator, so the page can only be
 * built after Bootstrapper.Initialize has set the locator up.
 */
using System;
using CommonServiceLocator;
using Ixdatec.Viva.Helpers;
using Ixdatec.Viva.Models;
using Ixdatec.Viva.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Ixdatec.Viva.Views
{
    public partial class FavoritesView : ContentPage
    {
        public FavoritesView()
        {
            InitializeComponent();
            BindingContext = ServiceLocator.Current.GetInstance<FavoritesViewModel>();

            NavigationPage.SetBackButtonTitle(this, string.Empty);
        }
        
        private FavoritesViewModel _viewModel
        {
            get { return BindingContext as FavoritesViewModel; }
        }

        // Tap on station (clears the selection in the list)
        public void Station_Selected(object sender, EventArgs e)
        {
            ((ListView)sender).SelectedItem = null;
        }

        /// <summary>
        /// Runs on every appearance, including a return to the page. On iOS it re-enables the
        /// flyout swipe gesture after loading, which assumes the main page is the FlyoutPage that
        /// Bootstrapper installs.
        /// </summary>
        protected override async void OnAppearing()
        {
            base.OnAppearing();
            await _viewModel.Initialize();

            if(Device.RuntimePlatform == Device.iOS)
                ((App.Current.MainPage as FlyoutPage)).IsGestureEnabled = true;

        }
    }
}
