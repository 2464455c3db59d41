/*
 * One station's map reading for the chosen parameter: position, value text, update time and
 * water-level reference. WindStation adds strength and heading.
 */
using System;
using Ixdatec.Viva.Services;

namespace Ixdatec.Viva.Models
{
    /// <summary>
    /// One station's reading of the parameter shown on the map.
    /// </summary>
    public class Station
    {
        public int Id { get; set; }

        public bool IsOk { get; set; }

        public double Latitude { get; set; }

        public double Longitude { get; set; }

        public string StationName { get; set; }

        public string Value { get; set; }

        public DateTime Updated { get; set; }

        public ParameterType ParameterType { get; set; }

        public WaterlevelReference WaterLevelRef { get; set; }

        /// <summary>
        /// True for WindStation instances and any subclass of it.
        /// </summary>
        public bool IsWind => this is WindStation;
    }
}
