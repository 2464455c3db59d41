namespace Ixdatec.Viva.Storage
{
    /// <summary>
    /// Settings keys; the names are stored, so they must never change.
    /// </summary>
    public enum StorageKey
    {
        Favorites,
        ShowChart,
        ShowChartSeller,
        ShowWeather,
        IsInitialized,
        LastCoordinateLat,
        LastCoordinateLon,
        MapZoomLevel,
        IsMVY,
        ParameterTypeId
    }
}
