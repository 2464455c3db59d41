/*
 * Loads the favorite stations from the station service, sorts them by name into a bindable
 * collection, and turns a selected station into navigation to that station's overview page,
 * passing the station's ID.
 */
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Ixdatec.Viva.Models;
using Ixdatec.Viva.Services;

namespace Ixdatec.Viva.ViewModels
{
    public class FavoritesViewModel : ViewModel
    {
        private readonly IStationService _stationService;
        private ObservableCollection<ViVaStation> _stations;

        public ObservableCollection<ViVaStation> Stations
        {
            get { return _stations; }
            set
            {
                // Equals on two collections compares references, so assigning a new collection
                // raises a change notification and reassigning the same instance does not.
                if (Equals(_stations, value))
                    return;
                _stations = value;
                RaisePropertyChanged();
            }
        }

        public FavoritesViewModel(IStationService stationService)
        {
            _stationService = stationService;
            // Initialize is started here but not awaited, so Stations is filled only when the
            // favorites call completes.
            Initialize();
        }

        public async Task Initialize()
        {
            var allStations = await _stationService.GetFavorites();
            // A null result leaves Stations as it was, which is null on first load.
            if (allStations != null)
                Stations = new ObservableCollection<ViVaStation>(allStations.OrderBy(x => x.Name));
        }

        public ViVaStation SelectedStation
        {
            set
            {
                // Selection is write-only and only drives navigation, and a null value navigates
                // nowhere.
                if (value != null)
                    Navigation.NavigateTo(VivaViews.StationOverview, value.ID);
            }
        }
    }
}
