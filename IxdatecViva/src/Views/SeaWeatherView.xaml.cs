using Ixdatec.Viva.ViewModels;
using Xamarin.Forms;

namespace Ixdatec.Viva.Views
{
    /// <summary>
    /// The sea-weather report of one sea area; id is the map pin's WeatherInfo.Id.
    /// </summary>
    public partial class SeaWeatherView : ContentPage
    {
        private readonly int _id;
        private bool _hasLoaded;

        private SeaWeatherViewModel _viewModel => BindingContext as SeaWeatherViewModel;

        public SeaWeatherView(int id)
        {
            InitializeComponent();
            _id = id;
            BindingContext = CommonServiceLocator.ServiceLocator.Current.GetInstance<SeaWeatherViewModel>();
            NavigationPage.SetBackButtonTitle(this, string.Empty);
        }

        protected override async void OnAppearing()
        {
            base.OnAppearing();

            // Loaded once per page instance.
            if (_hasLoaded)
            {
                return;
            }

            _hasLoaded = true;
            await _viewModel.Initialize(_id);
        }
    }
}
