using System.Globalization;

namespace Ixdatec.Viva.Droid
{
    public class Localize : ILocalize
    {
        /// <summary>
        /// The device's locale as a .NET culture; a tag .NET does not know falls back to the
        /// culture of its language alone, and an unknown language to the invariant culture.
        /// </summary>
        public CultureInfo GetCurrentCultureInfo()
        {
            var tag = Java.Util.Locale.Default.ToLanguageTag();
            try
            {
                return new CultureInfo(tag);
            }
            catch (CultureNotFoundException)
            {
                try
                {
                    return new CultureInfo(tag.Split('-')[0]);
                }
                catch (CultureNotFoundException)
                {
                    return CultureInfo.InvariantCulture;
                }
            }
        }
    }
}
