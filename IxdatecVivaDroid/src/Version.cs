/*
 * Reads the app's own PackageInfo from the package manager on every call, returning its
 * LongVersionCode as the build number and its VersionName as the version string. Flags 0 request
 * no extra package details.
 */
using System;
using Android.Content.PM;
using Android.OS;
using Environment = Android.OS.Environment;

namespace Ixdatec.Viva.Droid
{
    public class Version : IAppVersion
    {
        public long GetBuild()
        {
            var context = Android.App.Application.Context;
            var pm = context.PackageManager;
            var packageInfo =  pm.GetPackageInfo(context.PackageName, 0);

            return packageInfo.LongVersionCode;
        }

        public string GetVersion()
        {
            var context = Android.App.Application.Context;
            var pm = context.PackageManager;
            var packageInfo = pm.GetPackageInfo(context.PackageName, 0);

            return packageInfo.VersionName;
        }
    }
}
