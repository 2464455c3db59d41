// Stand-in for the outside station data service and sea-weather report service:
// the shape of data.json, which holds the stations, their sensors and the sea report.

public class ServerData
{
    public List<StationData> Stations { get; set; } = new();
    public SeaReportData SeaReport { get; set; } = new();
}

public class StationData
{
    public int Id { get; set; }
    public string Name { get; set; }
    public double Lat { get; set; }
    public double Lon { get; set; }
    /// <summary>"RH2000" (convertible to MVY) or "Sjökortsnivå" (never converted).</summary>
    public string LevelReference { get; set; } = "RH2000";
    /// <summary>Mean sea level (MVY) in RH2000, cm.</summary>
    public double MvyOffset { get; set; }
    public List<SensorData> Sensors { get; set; } = new();
}

public class SensorData
{
    public string Type { get; set; }
    public string Name { get; set; }
    public string Unit { get; set; }
    /// <summary>Current value; the history ends at this value.</summary>
    public double Value { get; set; }
    public int Decimals { get; set; }
    /// <summary>Daily swing of the hourly history around Value.</summary>
    public double Amplitude { get; set; }
    public int Heading { get; set; }
    public string Quality { get; set; } = "Ok";
    public int AgeMinutes { get; set; }
    /// <summary>Direction series served by the history endpoint only.</summary>
    public bool HistoryOnly { get; set; }
}

public class SeaReportData
{
    public Dictionary<string, string> MetName { get; set; } = new();
    public Dictionary<string, string> Overview { get; set; } = new();
    public List<DistrictData> Districts { get; set; } = new();
}

public class DistrictData
{
    public int Id { get; set; }
    public Dictionary<string, string> Title { get; set; } = new();
    public Dictionary<string, string> Text { get; set; } = new();
    public Dictionary<string, string> AlertMessage { get; set; }
    public double Latitude { get; set; }
    public double Longitude { get; set; }
}
