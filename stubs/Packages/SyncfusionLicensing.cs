// Stand-in for the NuGet package Syncfusion.Licensing (not served here).
// RegisterLicense validates no key and makes no key: it does nothing with the one it is given.
namespace Syncfusion.Licensing
{
    public static class SyncfusionLicenseProvider
    {
        public static void RegisterLicense(string key)
        {
        }
    }
}
