/*
 * Lists all stations grouped under their initial letter and navigates to a station's overview when
 * one is selected. The constructor starts LoadData without awaiting it, so the groups fill in
 * after construction while IsBusy is true.
 */
using GalaSoft.MvvmLight;
using Ixdatec.Viva.Helpers;
using Ixdatec.Viva.Models;
using Ixdatec.Viva.Services;
using Ixdatec.Viva.Utils;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;

namespace Ixdatec.Viva.ViewModels
{
    public class StationsViewModel : ViewModel
    {
        readonly IStationService _stationService;
        ObservableCollection<ListGroup<ViVaStation>> _stations = new ObservableCollection<ListGroup<ViVaStation>>();

        public StationsViewModel(IStationService stationService)
        {
            _stationService = stationService;

            LoadData();
        }

        private async Task LoadData()
        {
            IsBusy = true;

            try
            {
                // Gets the station from the set instance or API
                List<ViVaStation> stations = ApplicationData.Instance.Stations ?? (await _stationService.GetAll());

                // Iterate and extract first letter of station name
                foreach (ViVaStation station in stations.OrderBy(x => x.Name).ToList())
                {
                    // Names are sorted before grouping, so groups are created, and stations added
                    // within each, in ascending name order; an empty or null Name throws here and
                    // the finally still clears IsBusy.
                    string firstLetter = station.Name.Substring(0, 1).ToUpper();
                    // A linear search per station; SingleOrDefault would throw if two groups
                    // shared a letter, which the create-once step below prevents.
                    ListGroup<ViVaStation> group = Stations.SingleOrDefault(x => x.ShortTitle == firstLetter);

                    // It it's not catalogued we need to create the group first
                    if (group == null)
                    {
                        group = new ListGroup<ViVaStation> { ShortTitle = firstLetter, Title = firstLetter };
                        Stations.Add(group);
                    }

                    group.Add(station);
                }
            }
            finally
            {
                IsBusy = false;
            }
        }

        public ViVaStation SelectedStation
        {
            set
            {
                if (value != null)
                {
                    // Write-only selection target: a non-null station navigates to its overview by
                    // ID, and null is ignored.
                    Navigation.NavigateTo(VivaViews.StationOverview, value.ID);
                }
            }
        }

        public ObservableCollection<ListGroup<ViVaStation>> Stations
        {
            get => _stations;
            set
            {
                if (Equals(_stations, value)) return;
                _stations = value;
                RaisePropertyChanged();
            }
        }
    }
}
