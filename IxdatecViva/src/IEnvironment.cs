using System.Threading.Tasks;

namespace Ixdatec.Viva
{
    /// <summary>
    /// Platform service, resolved through DependencyService.
    /// </summary>
    public interface IEnvironment
    {
        Theme GetOperatingSystemTheme();

        ValueTask<Theme> GetOperatingSystemThemeAsync();
    }
}
