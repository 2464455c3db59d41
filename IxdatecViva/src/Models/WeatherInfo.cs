/*
 * One area's sea-weather report as the app uses it. It has the district's id, title, text, alert
 * and position, plus the reporter, overview and update time.
 */
using System;

namespace Ixdatec.Viva.Models
{
    /// <summary>
    /// The sea-weather report of one sea area.
    /// </summary>
    public class WeatherInfo
    {
        public int Id { get; set; }

        public string Title { get; set; }

        public string Text { get; set; }

        public string AlertMessage { get; set; }

        public string ReportedBy { get; set; }

        public string Overview { get; set; }

        public double Latitude { get; set; }

        public double Longitude { get; set; }

        public DateTime Updated { get; set; }
    }
}
