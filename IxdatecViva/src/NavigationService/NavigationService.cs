using System;
using System.Collections.Generic;
using System.Linq;
using GalaSoft.MvvmLight.Views;
using Xamarin.Forms;

namespace Ixdatec.Viva.NavigationService
{
    /// <summary>
    /// Pushes the page configured for a key onto the current navigation stack. The current key is
    /// read from the type of the page on top, so pages pushed without NavigateTo count too.
    /// </summary>
    public class NavigationService : INavigationService
    {
        private readonly Dictionary<string, Type> _pages = new Dictionary<string, Type>();
        private INavigation _navigation;

        public string CurrentPageKey
        {
            get
            {
                var page = _navigation?.NavigationStack.LastOrDefault();
                return page == null ? null : _pages.FirstOrDefault(x => x.Value == page.GetType()).Key;
            }
        }

        public void Initialize(INavigation navigation)
        {
            _navigation = navigation;
        }

        public void Configure(string pageKey, Type pageType)
        {
            _pages[pageKey] = pageType;
        }

        public void GoBack()
        {
            _navigation.PopAsync();
        }

        public void NavigateTo(string pageKey)
        {
            NavigateTo(pageKey, null);
        }

        public void NavigateTo(string pageKey, object parameter)
        {
            var pageType = _pages[pageKey];
            // The constructor that takes the parameter's type builds the page.
            var page = parameter == null ? Activator.CreateInstance(pageType) : Activator.CreateInstance(pageType, parameter);
            _navigation.PushAsync((Page)page);
        }
    }
}
