/*
 * Presents one station's details on an overview screen and offers commands to refresh it, toggle
 * it as a favorite and open its history. Initialize loads the station through IStationService,
 * using the IsMVY flag read from ViVaSettings, and copies the result into bound properties; Update
 * calls it again with a forced reload. The working flag and the base IsBusy together gate Update,
 * while IsLeavingView gates ShowHistory until the next Initialize.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Ioc;
using GalaSoft.MvvmLight.Messaging;
using GalaSoft.MvvmLight.Views;
using Ixdatec.Viva.Helpers;
using Ixdatec.Viva.Models;
using Ixdatec.Viva.Services;
using Ixdatec.Viva.Storage;
using Xamarin.Forms.Maps;
using Xamarin.Forms;

namespace Ixdatec.Viva.ViewModels
{
    public class StationOverviewViewModel : ViewModel
    {
        private IStationService _stationService;
        private IWeatherService _weatherService;
        /// <summary>
        /// _station is the cache the service fills; Station exposes _currentStation, which
        /// Initialize sets from that cache.
        /// </summary>
        private StationDetails _station;
        private string _stationName;
        private StationDetails _currentStation;
        private bool _isFavorite;
        private List<WeatherForecast> _forecast;

        public StationOverviewViewModel(IStationService stationService, IWeatherService weatherService)
        {
            _stationService = stationService;
            _weatherService = weatherService;
        }

        public async Task Initialize(int id, bool isRefreshing = false)
        {
            IsBusy = true;
             IsMVY = ViVaSettings.IsMVY;

            // Reloads only on the first call or a refresh, so a later call reuses the cached
            // details even if a different id is passed.
            if (_station == null || isRefreshing)
                _station = await _stationService.Get(id, IsMVY);

            // The favorite flag is read on every call, since it can change while the details stay
            // cached.
            IsFavorite = _stationService.IsFavorite(id);

            Station = _station;
            StationName = _station.StationName;
            // Clearing the flag re-enables ShowHistory, which ShowHistoryExecute disables before
            // navigating.
            IsLeavingView = false;
            IsBusy = false;
        }

        public string StationName
        {
            get => _stationName;
            set
            {
                if (string.Equals(_stationName, value)) return;
                _stationName = value;
                RaisePropertyChanged();
            }
        }

        public StationDetails Station
        {
            get => _currentStation;
            set
            {
                if (Equals(_currentStation, value)) return;
                _currentStation = value;
                // Raising Favorite makes bindings re-read it and pick up a command tied to the new
                // Station.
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
        /// Raises Update's CanExecuteChanged on each change, because that command's predicate reads
        /// this flag.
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
                    // The finally block clears working and IsBusy even when Initialize throws, so
                    // Update is not left disabled.
                    _update = new RelayCommand(async () =>
                    {
                        try
                        {
                            working = true;

                            // Passing true bypasses the cache in Initialize so the service is
                            // queried again; any exception it throws is swallowed by the empty
                            // catch.
                            await Initialize(Station.Id, true);
                        }
                        catch (Exception)
                        {
                        }
                        finally
                        {
                            // IsBusy is cleared before working because only the working setter
                            // raises CanExecuteChanged; in the other order the predicate would
                            // still see IsBusy as true.
                            IsBusy = false;
                            working = false;
                        }
                    }, () => !working && !IsBusy);
                }

                return _update;
            }
        }

        private bool _isLeavingView;

        public bool IsLeavingView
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

        private RelayCommand<Information<string>> _showHistory;

        public RelayCommand<Information<string>> ShowHistory => _showHistory ??
             (_showHistory = new RelayCommand<Information<string>>(ShowHistoryExecute, ShowHistoryCanExecute));

        private void ShowHistoryExecute(Information<string> obj)
        {
            // Setting the flag first makes ShowHistoryCanExecute return false, so a repeated tap
            // cannot navigate again until Initialize clears it.
            IsLeavingView = true;
            // The history page receives a Tuple of the station id and the tapped Information item.
            Navigation.NavigateTo(VivaViews.History, new Tuple<int, Information<string>>(Station.Id, obj));
        }

        private bool ShowHistoryCanExecute(Information<string> arg)
        {
            return !IsLeavingView;
        }

        private bool _isMVY;

        public bool IsMVY
        {
            get { return _isMVY; }
            set
            {
                if (_isMVY == value) return;
                _isMVY = value;
                RaisePropertyChanged();
            }
        }
        public RelayCommand Favorite
        {
            get
            {
                // A new command is built on every read, and the Favorite notifications make
                // bindings fetch a fresh one; false is MVVM Light's keepTargetAlive argument.
                return new RelayCommand(() =>
                {

                    if (IsFavorite)
                    {
                        // The service is updated first, then the local flag is flipped, which also
                        // raises Favorite.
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
