/*
 * Android implementation of IAppVersionAndBuild, registered with the Xamarin.Forms
 * DependencyService by the assembly attribute below. The constructor reads the app's PackageInfo
 * once into _appInfo, and both getters return a field from it as a string, falling back to an
 * empty string when it is null or reading it throws.
 */
using System;
using SELLEZO.Services;
using Android.App;
using Android.Content.PM;
using Xamarin.Forms;
using VersionAndBuildNumber.Droid.DependencyServices;

[assembly: Dependency(typeof(VersionAndBuild_Android))]
namespace VersionAndBuildNumber.Droid.DependencyServices
{
    public class VersionAndBuild_Android : IAppVersionAndBuild
    {
        private PackageInfo _appInfo;

        public VersionAndBuild_Android()
        {
            var context = Android.App.Application.Context;
            // This lookup runs outside any try block, so if it throws, creating the service fails
            // instead of yielding empty strings; flags 0 asks for no extra package data.
            _appInfo = context.PackageManager.GetPackageInfo(context.PackageName, 0);
        }

        public string GetVersionNumber()
        {
            try
            {
                if (_appInfo != null)
                {
                    // GetVersionNumber returns the numeric LongVersionCode (42 gives "42"), while
                    // GetBuildNumber below returns the VersionName text.
                    var version = _appInfo.LongVersionCode;
                    return version.ToString();
                }
            }
            catch (Exception e)
            {
                // Any exception and a null _appInfo both give an empty string, so callers cannot
                // tell a failure from a missing value.
                return string.Empty;
            }

            return string.Empty;
        }

        public string GetBuildNumber()
        {
            try
            {
                if (_appInfo != null)
                {
                    return _appInfo.VersionName;
                }
            }
            catch (Exception e)
            {
                return string.Empty;
            }

            return string.Empty;
        }
    }
}
