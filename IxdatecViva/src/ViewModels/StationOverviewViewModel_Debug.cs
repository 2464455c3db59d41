/*
 * Presents one station's details and offers commands to refresh them, toggle the station as a
 * favorite and open its history page. Initialize always fetches the station from IStationService
 * with the second argument fixed to true and copies the result into bound properties. Update
 * re-runs Initialize, gated by a private working flag and the base IsBusy, and IsLeavingView gates
 * ShowHistory until the next Initialize.
 */
using System;
using System.ComponentModel;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using Ixdatec.Viva.Models;
using Ixdatec.Viva.Storage;
using System.Collections.Generic;
using Ixdatec.Viva.Helpers;
using Ixdatec.Viva.Services;
using System.Threading.Tasks;
using Ixdatec.Viva.Utils;
using Xamarin.Forms;
using Xamarin.Forms.Maps;

namespace Ixdatec.Viva.ViewModels
{
    public class StationOverviewViewModel_Debug : ViewModel, INotifyPropertyChanged
    {
        private IStationService _stationService;
        private IWeatherService _weatherService;
        private string _stationName;
        private StationDetails _station;
        private bool _isFavorite;
        private List<WeatherForecast> _forecast;
        private RelayCommand<Information<string>> _showHistory;

        public StationOverviewViewModel_Debug(IStationService stationService, IWeatherService weatherService)
        {
            _stationService = stationService;
            _weatherService = weatherService;
        }

        public async Task Initialize(int id)
        {
            IsBusy = true;

            // No cache: each call, including each Update, queries the service, always passing true
            // rather than a stored setting.
            StationDetails station = await _stationService.Get(id, true);

            // Favorite status is read from the service, not taken from the fetched details.
            IsFavorite = _stationService.IsFavorite(id);

            Station = station;
            StationName = station.StationName;
            // Resetting the flag lets ShowHistory execute again after an earlier navigation
            // disabled it.
            IsLeavingView = false;
            IsBusy = false;
        }

        public string StationName
        {
            get { return _stationName; }
            set
            {
                if (string.Equals(_stationName, value)) return;
                _stationName = value;
                RaisePropertyChanged();
            }
        }

        public StationDetails Station
        {
            get => _station;
            set
            {
                if (Equals(_station, value)) return;
                _station = value;
                // Raising ShowHistory and Favorite makes bindings re-read those command
                // properties; Favorite returns a new command on each read.
                RaisePropertyChanged("ShowHistory");
                RaisePropertyChanged("Favorite");
                RaisePropertyChanged();
            }
        }

        public bool IsFavorite
        {
            get { return _isFavorite; }
            set
            {
                if (_isFavorite == value) return;
                _isFavorite = value;
                RaisePropertyChanged("Favorite");
                RaisePropertyChanged();
            }
        }

        public List<WeatherForecast> Forecast
        {
            get { return _forecast; }
            set
            {
                if (Equals(_forecast, value)) return;
                _forecast = value;
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// Each change raises Update's CanExecuteChanged so its predicate, which reads this flag,
        /// is re-evaluated.
        /// </summary>
        private bool working
        {
            get
            {
                return _working;
            }
            set
            {
                if (_working != value)
                {
                    _working = value;
                    RaisePropertyChanged("Update");
                    RaisePropertyChanged();
                    _update.RaiseCanExecuteChanged();
                }
            }
        }

        private bool _working;

        RelayCommand _update;
        public RelayCommand Update
        {
            get
            {
                if (_update == null)
                {
                    // The finally block clears working and IsBusy even if Initialize throws, so
                    // Update becomes available again.
                    _update = new RelayCommand(async () =>
                    {
                        try
                        {
                            // Set before awaiting, so the command stays disabled for the whole
                            // reload.
                            working = true;

                            await Initialize(Station.Id);
                        }
                        catch (Exception)
                        {
                        }
                        finally
                        {
                            // IsBusy must be cleared before working: only the working setter
                            // raises CanExecuteChanged, and the predicate checks both flags.
                            IsBusy = false;
                            working = false;
                        }
                    }, () => !working && !IsBusy);
                }

                return _update;
            }
        }

        private bool _isLeavingView;

        /// <summary>
        /// Private, so views cannot bind to it, yet its setter still raises PropertyChanged for
        /// ShowHistory and for itself.
        /// </summary>
        private bool IsLeavingView
        {
            get
            {
                return _isLeavingView;
            }
            set
            {
                if (_isLeavingView != value)
                {
                    _isLeavingView = value;
                    RaisePropertyChanged("ShowHistory");
                    RaisePropertyChanged();
                    _showHistory.RaiseCanExecuteChanged();
                }
            }
        }

        public RelayCommand<Information<string>> ShowHistory
        {
            get
            {
                if (_showHistory == null)
                    _showHistory = new RelayCommand<Information<string>>(ShowHistoryExecute, ShowHistoryCanExecute);
                return _showHistory;
            }
            // Replacing the command swaps both delegates; IsLeavingView then notifies the new
            // instance.
            set
            {
                if (Equals(_showHistory, value)) return;
                _showHistory = value;
                RaisePropertyChanged("ShowHistory");
            }
        }

        private void ShowHistoryExecute(Information<string> obj)
        {
            // Set before navigating so ShowHistoryCanExecute returns false and further taps do
            // nothing until Initialize runs again.
            IsLeavingView = true;
            // History receives a Tuple of the station id and the tapped Information item.
            Navigation.NavigateTo(VivaViews.History, new Tuple<int, Information<string>>(Station.Id, obj));
        }

        private bool ShowHistoryCanExecute(Information<string> arg)
        {
            return !IsLeavingView;
        }

        public RelayCommand Favorite
        {
            get
            {
                // Updates the service first, then flips IsFavorite, which raises Favorite so
                // bindings fetch a fresh command; false is the keepTargetAlive argument.
                return new RelayCommand(() =>
                {

                    if (IsFavorite)
                    {
                        _stationService.RemoveFavorite(Station.Id);
                    }
                    else
                    {
                        _stationService.AddFavorite(Station.Id);
                    }
                    IsFavorite = !IsFavorite;
                }, false);
            }
        }
    }

}
