/*
 * Deserialised sea-weather report: a report-wide update time, MetName and Overview, plus one
 * District per area with its title, text, alert and position.
 */
using System;
using System.Collections.Generic;

namespace Ixdatec.Viva.Models
{
    public class SeaReportResult
    {
        public IEnumerable<District> Districts { get; set; }

        public DateTime Updated { get; set; }

        public string MetName { get; set; }

        public string Overview { get; set; }

        public class District
        {
            public int Id { get; set; }

            public string Title { get; set; }

            public string Text { get; set; }

            public string AlertMessage { get; set; }

            public double Latitude { get; set; }

            public double Longitude { get; set; }
        }
    }
}
