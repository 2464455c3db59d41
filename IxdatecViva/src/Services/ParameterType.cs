namespace Ixdatec.Viva.Services
{
    /// <summary>
    /// The map overlay parameters. The numbers are stored in the settings and used as picker
    /// indices (see MapViewModel and MapView), so they must not change.
    /// </summary>
    public enum ParameterType
    {
        AverageWind = 0,
        WindGusts = 1,
        WaterLevel = 2,
        WindDirection = 3,
        WaveDirection = 4,
        WaterTemperature = 5,
        None = 6
    }
}
