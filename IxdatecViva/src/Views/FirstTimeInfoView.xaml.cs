using AsyncAwaitBestPractices;
using Ixdatec.Viva.Resources;
using Ixdatec.Viva.ViewModels;
using System;
using Ixdatec.Viva.Helpers;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Ixdatec.Viva.Views
{
    public partial class FirstTimeInfoView : ContentPage
    {
        // Constructor
        public FirstTimeInfoView()
        {
            InitializeComponent();

            // Creates hyperlink (uses gesture recognizer)
            string uri = "http://" + Strings.IxdatecReferensnivaer + "/";
            // new Uri throws UriFormatException if the resource string does not form a valid
            // address, and the page then fails to build.
            Uri webUri = new Uri(uri);
            var navTap = new TapGestureRecognizer { Command = new Command(() => Opener.OpenUri(webUri)) };
            BravetoLink.GestureRecognizers.Add(navTap);
        }

        // actual class for the viewmodel
        private readonly FirstTimeInfoViewModel _viewModel = new FirstTimeInfoViewModel();

        // Initializes the page when it appears
        protected override void OnAppearing()
        {
            Initialize();
        }

        // loads viewmodel
        void Initialize()
        {
            // Runs on every appearance. The view model is initialised before it becomes
            // BindingContext, so bindings read populated values.
            _viewModel.Initialize();
            BindingContext = _viewModel;
        }

        // when pressing OK in the first info page Bootstrapper loads MapView
        private void OnOkButtonClicked(object sender, EventArgs args)
        {
            // Replaces this page with the main flyout once Initialize finishes. It is not awaited,
            // so the handler returns at once.
            Bootstrapper.Initialize(Application.Current).SafeFireAndForget();
        }
    }
}
