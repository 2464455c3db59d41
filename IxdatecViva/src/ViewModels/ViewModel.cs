/*
 * Base for view models, adding a busy flag with its inverse and a navigation service lookup.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Views;
using Ixdatec.Viva.Models;
using Ixdatec.Viva.Services;

namespace Ixdatec.Viva.ViewModels
{
    public abstract class ViewModel : ViewModelBase
    {
        private bool _isBusy;

        public INavigationService Navigation
        {
            get {
                // Resolved from the service locator on each read, so INavigationService must be
                // registered before any command navigates.
                return CommonServiceLocator.ServiceLocator.Current.GetInstance<INavigationService>();
            }
        }

        public bool IsBusy
        {
            get { return _isBusy; }
            set
            {
                if (_isBusy == value) return;
                _isBusy = value;
                // IsNotBusy has no setter, so this raises its change as well.
                RaisePropertyChanged("IsNotBusy");
                RaisePropertyChanged();
            }
        }

        public bool IsNotBusy
        {
            get { return !IsBusy; }
        }

    }
}
