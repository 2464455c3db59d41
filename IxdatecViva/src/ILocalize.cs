using System.Globalization;

namespace Ixdatec.Viva
{
    /// <summary>
    /// Gives the device's language, resolved through DependencyService.
    /// </summary>
    public interface ILocalize
    {
        CultureInfo GetCurrentCultureInfo();
    }
}
