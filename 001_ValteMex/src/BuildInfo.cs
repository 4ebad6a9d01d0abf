/*
 * Holds fixed build constants (application name, build timestamp and version) that LicenseInfo
 * copies for the licensing code.
 */
using System;

namespace ValteMex
{
    internal class BuildInfo
    {
        public static readonly string ApplicationName = "KiwiCatTools";
        public static readonly DateTime BuildTime = DateTime.Parse(@"2012-10-26T00:00:00", null, System.Globalization.DateTimeStyles.RoundtripKind);
        public static readonly Version Version = new Version(3, 9, 0);
    }
}
