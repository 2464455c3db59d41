/*
 * Builds the dependency container, the navigation stack and the flyout main page, then installs
 * that page on the application. View models and services are registered with Autofac, and the
 * platform adds its own registrations before the container is built. The container is then exposed
 * through the common service locator, so views can resolve their view models only after Initialize
 * has run. One navigation service is reused throughout: each "PageChanged" message rebinds it to a
 * fresh NavigationPage that becomes the flyout detail. Failure events from the shared rest client
 * raise alerts, limited to one per minute for each kind.
 */
using Autofac;
using Autofac.Extras.CommonServiceLocator;
using CommonServiceLocator;
using GalaSoft.MvvmLight.Messaging;
using GalaSoft.MvvmLight.Views;
using Ixdatec.Viva.Services;
using Ixdatec.Viva.Networking;
using Ixdatec.Viva.Resources;
using Ixdatec.Viva.ViewModels;
using Xamarin.Forms;
using System;
using System.Threading.Tasks;
using Ixdatec.Viva.NavigationService;
using Ixdatec.Viva.Storage;
using Ixdatec.Viva.Helpers;

namespace Ixdatec.Viva
{
    /// <summary>
    /// Bootstraps our actual application
    /// </summary>
    public class Bootstrapper
    {
        #region Variables
        /// <summary>
        /// Must be assigned before Initialize is called, because Initialize calls it to add
        /// platform registrations to the builder before Build.
        /// </summary>
        public static IBootstrapper Platform;
        /// <summary>
        /// Kept so the static failure handlers can show alerts on the current main page.
        /// </summary>
        static Application _app;
        /// <summary>
        /// Each of these holds the time of the last failure of its kind. The default
        /// DateTime.MinValue means the first failure of each kind always shows an alert.
        /// </summary>
        static DateTime _lastSeaWeatherResponseFailed;
        static DateTime _lastConnectionFailed;
        #endregion
        public static async Task Initialize(Application app)
        {
            var builder = new ContainerBuilder();
            
            // ViewModels
            builder.RegisterType<MenuViewModel>();
            builder.RegisterType<StationsViewModel>();
            builder.RegisterType<MapViewModel>();
            builder.RegisterType<StationOverviewViewModel>();
            builder.RegisterType<HistoryViewModel>();
            builder.RegisterType<FavoritesViewModel>();
            builder.RegisterType<SeaWeatherViewModel>();

            // Services
            builder.RegisterType<RestClient>().As<IRestClient>().SingleInstance();
            builder.RegisterType<StationService>().As<IStationService>();
            builder.RegisterType<WeatherService>().As<IWeatherService>();
            builder.RegisterType<DialogService>().As<IDialogService>();

            _app = app;

            // Mainpage - Navigation
            var navigationPage = new NavigationPage();
            // Dynamic resources follow whichever theme dictionary is current, so the bar recolors
            // when App swaps its Resources. Using nameof keeps the key equal to the string
            // BaseTheme adds.
            navigationPage.SetDynamicResource(NavigationPage.BarBackgroundColorProperty, nameof(BaseTheme.ApplicationbarBackgroundColor));
            navigationPage.SetDynamicResource(NavigationPage.BarTextColorProperty, nameof(BaseTheme.ApplicationbarTextColor));
            var navigation = new NavigationService.NavigationService();

            // Binds the service to this page's navigation stack; the PageChanged handler rebinds
            // it to each new page.
            navigation.Initialize(navigationPage.Navigation);
            navigation.Configure(VivaViews.Map, typeof(Views.MapView));
            navigation.Configure(VivaViews.Stations, typeof(Views.StationsView));
            navigation.Configure(VivaViews.StationOverview, typeof(Views.StationOverview));
            navigation.Configure(VivaViews.History, typeof(Views.HistoryView));
            navigation.Configure(VivaViews.Favorites, typeof(Views.FavoritesView));
            navigation.Configure(VivaViews.SeaWeather, typeof(Views.SeaWeatherView));
            navigation.Configure(VivaViews.InfoViVa, typeof(Views.MenuInfoViVaView));
            navigation.Configure(VivaViews.InfoBraveTo, typeof(Views.MenuInfoIxdatecView));

            // Registered as an instance, so resolving INavigationService returns this configured
            // object and not a new one.
            builder.RegisterInstance<INavigationService>(navigation);
            Platform.Initialize(builder);

            // Everything must be registered before Build, since later registrations would not be
            // part of this container.
            var container = builder.Build();

            // If CommonServiceLocator is used in your mvvm set up put the following line in your Bootstrapper.cs
            ServiceLocator.SetLocatorProvider(() => new AutofacServiceLocator(container));

            // The map is pushed as the root before the flyout is created, so the first detail
            // shown is the map.
            await navigationPage.PushAsync(new Views.MapView());
            var mainPage = new FlyoutPage
            {
                Detail = navigationPage,
                Flyout = new Views.MenuView(),
                IsPresented = false,
                FlyoutLayoutBehavior = FlyoutLayoutBehavior.Popover
            };

            // Register menu event with Messenger
            // Message sent by e.g AboutMemu through Messenger
            // Recives "PageChanged" and the param that is the name of the next page (like in the previous version of "BaseFlyoutPage")
            // Send the message through the Navigattion service until it reaches the next view.
            Messenger.Default.Register<string>("PageChanged", param =>
            {
                // The detail is replaced with a fresh navigation page instead of pushing onto the
                // old one, so the back stack starts over on each menu choice. param must be one of
                // the keys configured above.
                navigationPage = new NavigationPage();
                navigationPage.SetDynamicResource(NavigationPage.BarBackgroundColorProperty, nameof(BaseTheme.ApplicationbarBackgroundColor));
                navigationPage.SetDynamicResource(NavigationPage.BarTextColorProperty, nameof(BaseTheme.ApplicationbarTextColor));
                navigation.Initialize(navigationPage.Navigation);
                navigation.NavigateTo(param);
                mainPage.Detail = navigationPage;
                mainPage.IsPresented = false;
            });
            
            // Register ConnectionFailed event in RestClient class with Messenger
            // Comunicates to user that request for new data failed.
            IRestClient restClient = ServiceLocator.Current.GetInstance<IRestClient>();
            restClient.ConnectionFailed += RestClient_ConnectionFailed;
            restClient.SeaWeatherResponseFailed += RestClient_SeaWeatherResponseFailed;
            
            // Tells static storage that the app is initialized.
            ViVaSettings.IsInitialized = true;

            // Assigning MainPage last replaces whatever page was showing, such as the first-time
            // info page.
            app.MainPage = mainPage;
        }


        private static void RestClient_SeaWeatherResponseFailed(object sender, EventArgs e)
        {
            // Example: failures at 0s and 30s show one alert. The 30s failure still moves the
            // timestamp, so a failure at 80s, only 50s later, stays silent, while one at 100s
            // shows.
            if (DateTime.Now.Subtract(_lastSeaWeatherResponseFailed) > TimeSpan.FromSeconds(60))
            {
                _app.MainPage.DisplayAlert(Strings.SeaWeatherResponseError, Strings.SeaWeatherResponseErrorMsg, "OK");
            }

            _lastSeaWeatherResponseFailed = DateTime.Now;
        }
        /// <summary>
        /// Same throttling with its own timestamp, so a connection alert and a sea weather alert
        /// can appear close together.
        /// </summary>
        private static void RestClient_ConnectionFailed(object sender, EventArgs e)
        {
            if (DateTime.Now.Subtract(_lastConnectionFailed) > TimeSpan.FromSeconds(60))
            {
                _app.MainPage.DisplayAlert(Strings.ConnectionError, Strings.ConnectionErrorMsg, "OK");
            }

            _lastConnectionFailed = DateTime.Now;
        }
    }
}
