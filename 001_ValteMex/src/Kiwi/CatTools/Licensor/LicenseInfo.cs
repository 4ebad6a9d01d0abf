/*
 * Copies the build constants into static fields once, in the static constructor. Version is the
 * fixed string "3" passed to license lookups, while VersionDisplayString is the two-part build
 * version: 3.9.0 gives "3.9".
 */
using System;

namespace ValteMex.Kiwi.CatTools.Licensor
{
    public static class LicenseInfo 
    {
        public static readonly string Version;
        public static readonly string VersionDisplayString;
        public static readonly string ApplicationName;
        public static readonly DateTime BuildTime;

        static LicenseInfo()
        {
            ApplicationName = BuildInfo.ApplicationName; ;
            Version = "3";
            VersionDisplayString = BuildInfo.Version.ToString(2);
            BuildTime = BuildInfo.BuildTime;
        }
    }
}
