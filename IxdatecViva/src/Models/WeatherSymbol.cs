/*
 * Weather symbols with their numbers set explicitly, so a number read from a forecast casts
 * straight to the matching member.
 */
namespace Ixdatec.Viva.Models
{
    /// <summary>
    /// SMHI's Wsymb2 weather symbol numbers.
    /// </summary>
    public enum WeatherSymbol
    {
        /// <summary>
        /// Numbering starts at 1, so default(WeatherSymbol), which is 0, is not a named member.
        /// </summary>
        ClearSky = 1,
        NearlyClearSky = 2,
        VariableCloudiness = 3,
        HalfclearSky = 4,
        CloudySky = 5,
        Overcast = 6,
        Fog = 7,
        LightRainShowers = 8,
        ModerateRainShowers = 9,
        HeavyRainShowers = 10,
        Thunderstorm = 11,
        LightSleetShowers = 12,
        ModerateSleetShowers = 13,
        HeavySleetShowers = 14,
        LightSnowShowers = 15,
        ModerateSnowShowers = 16,
        HeavySnowShowers = 17,
        LightRain = 18,
        ModerateRain = 19,
        HeavyRain = 20,
        Thunder = 21,
        LightSleet = 22,
        ModerateSleet = 23,
        HeavySleet = 24,
        LightSnowfall = 25,
        ModerateSnowfall = 26,
        HeavySnowfall = 27
    }
}
