/*
 * Loads the recorded history of one sensor at a station and prepares it for a chart. It fills the
 * values, any matching direction values, a title with the water-level reference, the unit in
 * brackets and whether the axis should cross zero. Initialize is the entry point: it looks up the
 * station name in the shared application data and awaits the service. It sets the chart properties
 * only when the history comes back non-empty, and IsBusy spans the whole load.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Ixdatec.Viva.Helpers;
using Ixdatec.Viva.Models;
using Ixdatec.Viva.Resources;
using Ixdatec.Viva.Services;

namespace Ixdatec.Viva.ViewModels
{
    public class HistoryViewModel : ViewModel
    {
        private readonly IStationService _stationService;
        /// <summary>
        /// Both collections are created up front and only appended to, so bindings keep the same
        /// instances. Calling Initialize twice appends a second set of points rather than replacing
        /// the first.
        /// </summary>
        private ObservableCollection<History> _historyValues = new ObservableCollection<History>();
        private ObservableCollection<History> _headingValues = new ObservableCollection<History>();
        private string _stationName = string.Empty;
        private string _chartTitle = string.Empty;
        private string _unit = string.Empty;
        private string _sensorName = string.Empty;
        private bool _shouldCrossZero = false;

        public ObservableCollection<History> HistoryValues
        {
            get { return _historyValues; }
            set
            {
                if (Equals(_historyValues, value))
                    return;
                _historyValues = value;
                RaisePropertyChanged();
            }
        }
        public ObservableCollection<History> HeadingValues
        {
            get { return _headingValues; }
            set
            {
                if (Equals(_headingValues, value))
                    return;
                _headingValues = value;
                RaisePropertyChanged();
            }
        }

        public string StationName
        {
            get { return _stationName; }
            set
            {
                if (string.Equals(_stationName, value, StringComparison.Ordinal))
                    return;
                _stationName = value;
                RaisePropertyChanged();
            }
        }

        public string ChartTitle
        {
            get { return _chartTitle; }
            set
            {
                if (string.Equals(_chartTitle, value, StringComparison.Ordinal))
                    return;
                _chartTitle = value;
                RaisePropertyChanged();
            }
        }

        public string Unit
        {
            get { return _unit; }
            private set
            {
                if (string.Equals(_unit, value, StringComparison.Ordinal))
                    return;
                _unit = value;
                RaisePropertyChanged();
            }
        }

        public string SensorName
        {
            get { return _sensorName; }
            set
            {
                if (string.Equals(_sensorName, value, StringComparison.Ordinal))
                    return;
                _sensorName = value;
                RaisePropertyChanged();
            }
        }

        public bool ShouldCrossZero
        {
            get { return _shouldCrossZero; }
            set
            {
                if (_shouldCrossZero == value)
                    return;
                _shouldCrossZero = value;
                RaisePropertyChanged();
            }
        }

        public HistoryViewModel(IStationService stationService)
        {
            _stationService = stationService;
        }

        public async Task Initialize(int id, string sensorName, string chartTitle, string unit, string waterLevelRef, bool isMVY = false)
        {
            IsBusy = true;
            SensorName = sensorName;
            // The name comes from the cached station list. If that list is null or has no station
            // with this ID, StationName becomes null.
            StationName = ApplicationData.Instance.Stations?.FirstOrDefault(x => x.ID == id)?.Name;
            var history = await _stationService.GetHistory(id, sensorName, isMVY);
            // A null or empty history leaves headings, title, unit and ShouldCrossZero untouched,
            // and IsBusy is still reset below.
            if (history != null && history.Count() > 0)
            {
                foreach (var item in history)
                    HistoryValues.Add(item);

                // Direction values are fetched only once values exist. GetHeadings picks the
                // direction sensor from the sensor name.
                var headings = await GetHeadings(sensorName, id);
                if (headings != null && headings.Count() > 0)
                {
                    foreach (var heading in headings)
                        HeadingValues.Add(heading);
                }

                if(!string.IsNullOrEmpty(waterLevelRef))
                {
                    // Two known reference codes are replaced by localized names, and any other
                    // non-empty reference is shown as given. For example, a title "T" with
                    // reference "ABC" becomes "T ref: ABC".
                    if(waterLevelRef == "MVY")
                        ChartTitle = chartTitle + " ref: " + Strings.MeanSeaLevel;
                    else if(waterLevelRef == "Sjökortsnivå")
                        ChartTitle = chartTitle + " ref: " + Strings.LakeWaterLevel;
                    else
                        ChartTitle = chartTitle + " ref: " + waterLevelRef;
                }
                else
                {
                    ChartTitle = chartTitle;
                }

                // The unit "m/s" is shown as "[m/s]".
                Unit = $"[{unit}]";
                ShouldCrossZero = ShouldCrossZeroCheck(sensorName);
            }
            IsBusy = false;
        }

        private async Task<List<History>> GetHeadings(string sensorName, int id)
        {
            // The lower-cased sensor name is matched by substring, in the order wind, current,
            // wave. The first match wins, and each direction request passes true as the third
            // argument. A null sensor name throws at ToLower.
            if (sensorName.ToLower().Contains("vind"))
            {
                return await _stationService.GetHistory(id, "vindriktning", true);
            }
            else if (sensorName.ToLower().Contains("ström"))
            {
                // The direction parameter reuses the second word of the sensor name, so "ström 5m"
                // gives "riktning 5m". A name with no space throws at temp[1].
                var temp = sensorName.ToLower().Split(' ');
                var param = "riktning " + temp[1];
                return await _stationService.GetHistory(id, param, true); 
            }
            else if (sensorName.ToLower().Contains("våg"))
            {
                return await _stationService.GetHistory(id, "vågriktning", true);
            }

            // Any other sensor gets an empty list, so no direction values are added.
            return new List<History>();
        }

        private bool ShouldCrossZeroCheck(string sensorName)
        {
            // A sensor name containing any of these three substrings makes the axis cross zero.
            // Every other name, wind and wave included, returns false.
            if (sensorName.ToLower().Contains("vattenstånd"))
            {
                return true;
            }
            else if (sensorName.ToLower().Contains("vattentemp"))
            { 
                return true;
            }
            else if (sensorName.ToLower().Contains("lufttemp"))
            {
                return true;
            }
            return false;
        }
    }
}
