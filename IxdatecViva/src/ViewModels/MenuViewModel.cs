/*
 * Menu commands that each send a VivaViews key through Messenger.Default, but only when
 * Navigation.CurrentPageKey is not already that key, so choosing the page already open sends
 * nothing. Each read of a command property creates a new command instance.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using Ixdatec.Viva.Models;
using Ixdatec.Viva.Resources;
using Xamarin.Forms;

namespace Ixdatec.Viva.ViewModels
{
    public class MenuViewModel : ViewModel
    {
        public RelayCommand ShowInfoViVa => new RelayCommand(() => {
            if (Navigation.CurrentPageKey != VivaViews.InfoViVa) Messenger.Default.Send(VivaViews.InfoViVa);
        });

        public RelayCommand ShowInfoBraveTo => new RelayCommand(() => {
            if (Navigation.CurrentPageKey != VivaViews.InfoBraveTo) Messenger.Default.Send(VivaViews.InfoBraveTo);
        });

        public RelayCommand ShowMap => new RelayCommand(() => {
            if (Navigation.CurrentPageKey != VivaViews.Map) Messenger.Default.Send(VivaViews.Map);
        });

        public RelayCommand ShowStations => new RelayCommand(() => {
            if (Navigation.CurrentPageKey != VivaViews.Stations) Messenger.Default.Send(VivaViews.Stations);
        });

        public RelayCommand ShowFavorites => new RelayCommand(() => {
            if (Navigation.CurrentPageKey != VivaViews.Favorites) Messenger.Default.Send(VivaViews.Favorites);
        });
    }
}
