/*
 * Loads one sea-weather report by id and exposes its fields as bindable strings and flags. The
 * properties hold data only after Initialize has run. Initialize converts the report's Updated
 * time to the Europe/Paris zone and formats it, builds the forecast heading from a localized
 * prefix and the title, and derives HasAlert and HasMetName from whether the alert and reporter
 * texts are non-empty. TapCommand opens SmhiUrl through the Xamarin.Essentials Launcher.
 */
using System;
using System.Threading.Tasks;
using GalaSoft.MvvmLight;
using Ixdatec.Viva.Services;
using Xamarin.Essentials;
using System.Windows.Input;
using Xamarin.Forms;

namespace Ixdatec.Viva.ViewModels
{
    public class SeaWeatherViewModel : ViewModel
    {
        private IWeatherService _weatherService;

        public SeaWeatherViewModel(IWeatherService weatherService)
        {
            _weatherService = weatherService;
        }

        public async Task Initialize(int id)
        {
            var weather = await _weatherService.GetSeaWeather(id);
            ReportedBy = weather.ReportedBy;
            // ToUniversalTime leaves a value of Utc kind unchanged and shifts Local or Unspecified
            // values from the device zone; the result is then moved into central European time, so
            // 10:00 UTC becomes 12:00 in summer and 11:00 in winter.
            var centralEuropeanZone = TimeZoneInfo.FindSystemTimeZoneById("Europe/Paris");
            var timeUtc = weather.Updated.ToUniversalTime();
            var timeLocal = TimeZoneInfo.ConvertTimeFromUtc(timeUtc, centralEuropeanZone);

            // Year first, 24-hour clock, precision to the minute.
            Updated = timeLocal.ToString("yyyy-MM-dd HH:mm");
            Name = weather.Title;
            Text = weather.Text;
            AlertMessage = weather.AlertMessage;
            // Localized forecast prefix, a single space, then the report title.
            Prognos = Resources.Strings.SeaWeatherViewForecast + " " +  weather.Title;
            Overview = weather.Overview;

            SmhiUrl = "https://www.smhi.se/vader/prognoser/sjorapporten";
            // Both flags are false for null or empty text.
            HasAlert = !String.IsNullOrEmpty(weather.AlertMessage);
            HasMetName = !String.IsNullOrEmpty(ReportedBy);
        }

        /// <summary>
        /// The string parameter is ignored and SmhiUrl is always opened; the task returned by
        /// OpenAsync is not awaited, and each read creates a new command.
        /// </summary>
        public ICommand TapCommand => new Xamarin.Forms.Command<string>((url) =>
        {
            Launcher.OpenAsync(new Uri(SmhiUrl));
        });


        private string prognos;
        public string Prognos
        {
            get => prognos;
            set
            {
                // Every string setter here compares under the current culture ignoring case, so a
                // new value differing only in letter case is neither stored nor announced.
                if (String.Equals(prognos, value, StringComparison.CurrentCultureIgnoreCase)) return;
                prognos = value;
                RaisePropertyChanged(nameof(Prognos));
            }
        }

        private string updated;
        public string Updated
        {
            get => updated;
            set
            {
                if (String.Equals(updated, value, StringComparison.CurrentCultureIgnoreCase)) return;
                updated = value;
                RaisePropertyChanged();
            }
        }

        private string reportedBy;
        public string ReportedBy
        {
            get => reportedBy;
            set
            {
                if (String.Equals(reportedBy, value, StringComparison.CurrentCultureIgnoreCase)) return;
                reportedBy = value;
                RaisePropertyChanged();
            }
        }

        private string name;
        public string Name
        {
            get => name;
            set
            {
                if (String.Equals(name, value, StringComparison.CurrentCultureIgnoreCase)) return;
                name = value;
                RaisePropertyChanged();
            }
        }

        private string text;
        public string Text
        {
            get => text;
            set
            {
                if (String.Equals(text, value, StringComparison.CurrentCultureIgnoreCase)) return;
                text = value;
                RaisePropertyChanged();
            }
        }

        private string alertMessage;
        public string AlertMessage
        {
            get => alertMessage;
            set
            {
                if (String.Equals(alertMessage, value, StringComparison.CurrentCultureIgnoreCase)) return;
                alertMessage = value;
                RaisePropertyChanged();
            }
        }

        private string overview;
        public string Overview
        {
            get => overview;
            set
            {
                if (String.Equals(overview, value, StringComparison.CurrentCultureIgnoreCase)) return;
                overview = value;
                RaisePropertyChanged();
            }
        }

        private string smhiUrl;
        public string SmhiUrl
        {
            get => smhiUrl;
            set
            {
                if (String.Equals(smhiUrl, value, StringComparison.CurrentCultureIgnoreCase)) return;
                smhiUrl = value;
                // TapCommand is announced too, since its action reads this URL.
                RaisePropertyChanged(nameof(TapCommand));
                RaisePropertyChanged();
            }
        }

        private bool hasAlert;
        public bool HasAlert
        {
            get => hasAlert;
            set
            {
                if (hasAlert == value) return;
                hasAlert = value;
                RaisePropertyChanged();
            }
        }

        private bool hasMetName;
        public bool HasMetName
        {
            get => hasMetName;
            set
            {
                if (hasMetName == value) return;
                hasMetName = value;
                RaisePropertyChanged();
            }
        }
    }
}
