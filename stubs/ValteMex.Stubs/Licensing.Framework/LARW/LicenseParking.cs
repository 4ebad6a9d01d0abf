// Stand-in for the vendor's licensing framework ValteMex.Licensing.Framework.LARW: license parking
// (deactivation), which asks the licence server, which refuses.
using System.Collections.Generic;

namespace ValteMex.Licensing.Framework.LARW
{
    public class HttpProxyDetails
    {
    }

    public class LicenseResetGen3Request
    {
        public List<string> ActivationKeys { get; } = new List<string>();
    }

    public class LicenseResetGen3Response
    {
        /// <summary>
        /// The activation keys of the licenses that stay active.
        /// </summary>
        public List<string> FailedActivationKeys { get; } = new List<string>();
    }

    public static class LicenseParking
    {
        /// <summary>
        /// The licence server refuses, so every license of the request stays active.
        /// </summary>
        public static LicenseResetGen3Response ParkLicenses(LicenseResetGen3Request request, HttpProxyDetails proxy)
        {
            var response = new LicenseResetGen3Response();
            response.FailedActivationKeys.AddRange(request.ActivationKeys);
            return response;
        }
    }
}
