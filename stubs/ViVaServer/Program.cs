// Stand-in for the outside station data service (stations, samples, history) and the
// sea-weather report service the app calls. Serves data.json; times are worked out per request.
using System.Globalization;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Unicode;

ViVaServerApp.Build(args).Run();

public static class ViVaServerApp
{
    public static WebApplication Build(string[] args)
    {
        var builder = WebApplication.CreateBuilder(new WebApplicationOptions { Args = args, ContentRootPath = AppContext.BaseDirectory });
        builder.Logging.SetMinimumLevel(LogLevel.Warning);
        builder.Logging.AddFilter("Microsoft", LogLevel.Warning);
        builder.Services.ConfigureHttpJsonOptions(o =>
        {
            o.SerializerOptions.PropertyNamingPolicy = null;
            o.SerializerOptions.Encoder = JavaScriptEncoder.Create(UnicodeRanges.All);
        });

        var json = File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "data.json"));
        var data = JsonSerializer.Deserialize<ServerData>(json, new JsonSerializerOptions { PropertyNameCaseInsensitive = true });

        var app = builder.Build();

        app.MapGet("/vivastation/", () => new
        {
            GetStationsResult = new
            {
                Stations = data.Stations.Select(s => new { ID = s.Id, s.Name, s.Lat, s.Lon }).ToList()
            }
        });

        app.MapGet("/GetManyStationsOneParameter/{type?}", (string type = null, string isMVY = null) =>
        {
            var mvy = IsTrue(isMVY);
            var now = Now10();
            var list = new List<object>();
            foreach (var station in data.Stations)
            {
                var sensor = station.Sensors.FirstOrDefault(x => !x.HistoryOnly && MatchesOverlay(x, type));
                if (sensor == null) continue;
                var (value, reference) = Convert(station, sensor, sensor.Value, mvy);
                list.Add(new
                {
                    StationID = station.Id,
                    Value = Format(value, sensor.Decimals),
                    sensor.Heading,
                    sensor.Quality,
                    Updated = now.AddMinutes(-sensor.AgeMinutes),
                    WaterLevelReference = reference
                });
            }
            return new { GetManyStationsOneParameterResult = new { SampleList = list } };
        });

        app.MapGet("/vivastation/{id:int}", (int id, string isMVY = null) =>
        {
            var station = data.Stations.FirstOrDefault(s => s.Id == id);
            if (station == null) return Results.NotFound();
            var mvy = IsTrue(isMVY);
            var now = Now10();
            var samples = station.Sensors.Where(x => !x.HistoryOnly).Select(sensor =>
            {
                var (value, reference) = Convert(station, sensor, sensor.Value, mvy);
                return new
                {
                    sensor.Type,
                    sensor.Name,
                    Value = Format(value, sensor.Decimals),
                    Unit = sensor.Unit ?? string.Empty,
                    sensor.Heading,
                    sensor.Quality,
                    Updated = now.AddMinutes(-sensor.AgeMinutes),
                    WaterLevelReference = reference
                };
            }).ToList();
            return Results.Json(new { GetSingleStationResult = new { Samples = samples } });
        });

        app.MapGet("/ViVaStationHistory/{sensorName}/{id:int}", (string sensorName, int id, string isMVY = null) =>
        {
            var mvy = IsTrue(isMVY);
            var points = new List<object>();
            var station = data.Stations.FirstOrDefault(s => s.Id == id);
            var sensor = station?.Sensors.FirstOrDefault(x => string.Equals(x.Name, sensorName?.Trim(), StringComparison.OrdinalIgnoreCase));
            if (sensor != null)
            {
                var end = Now10().AddMinutes(-sensor.AgeMinutes);
                for (var i = 23; i >= 0; i--)
                {
                    var raw = sensor.Value - sensor.Amplitude * Math.Sin(2 * Math.PI * i / 24.0);
                    if (sensor.HistoryOnly) raw = ((raw % 360) + 360) % 360;
                    var (value, _) = Convert(station, sensor, raw, mvy);
                    points.Add(new { Time = end.AddHours(-i), Value = Math.Round(value, sensor.Decimals) });
                }
            }
            return new { GetHistoryResult = new { StationHistory = points } };
        });

        app.MapGet("/SeaReport", (string english = null) =>
        {
            var lang = IsTrue(english) ? "en" : "sv";
            var report = data.SeaReport;
            var now = DateTimeOffset.Now;
            return new
            {
                Districts = report.Districts.Select(d => new
                {
                    d.Id,
                    Title = d.Title[lang],
                    Text = d.Text[lang],
                    AlertMessage = d.AlertMessage?[lang],
                    d.Latitude,
                    d.Longitude
                }).ToList(),
                Updated = new DateTimeOffset(now.Year, now.Month, now.Day, now.Hour, 0, 0, now.Offset),
                MetName = report.MetName[lang],
                Overview = report.Overview[lang]
            };
        });

        return app;
    }

    static bool IsTrue(string s) => string.Equals(s, "true", StringComparison.OrdinalIgnoreCase);

    /// <summary>Now, rounded down to 10 minutes.</summary>
    static DateTimeOffset Now10()
    {
        var now = DateTimeOffset.Now;
        var step = TimeSpan.FromMinutes(10).Ticks;
        return new DateTimeOffset(now.Ticks - now.Ticks % step, now.Offset);
    }

    static bool MatchesOverlay(SensorData sensor, string type)
    {
        var name = (sensor.Name ?? string.Empty).ToLowerInvariant();
        switch ((type ?? string.Empty).Trim().ToLowerInvariant())
        {
            case "medelvind": return sensor.Type == "wind" && name.Contains("medel");
            case "byvind": return sensor.Type == "wind" && name.Contains("byvind");
            case "vattenstånd": return sensor.Type == "level";
            case "vattentemp": return sensor.Type == "watertemp" && name.Contains("yta");
            default: return false;
        }
    }

    /// <summary>Water level: stored in the station's own reference; RH2000 converts to MVY on request.</summary>
    static (double value, string reference) Convert(StationData station, SensorData sensor, double value, bool isMVY)
    {
        if (sensor.Type != "level") return (value, null);
        if (station.LevelReference != "RH2000") return (value, station.LevelReference);
        return isMVY ? (value - station.MvyOffset, "MVY") : (value, "RH2000");
    }

    /// <summary>Number with a decimal comma, e.g. 5.3 → "5,3".</summary>
    static string Format(double value, int decimals) =>
        value.ToString("F" + decimals, CultureInfo.InvariantCulture).Replace('.', ',');
}
