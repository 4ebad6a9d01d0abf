// Stand-in for the vendor's licence server: there is none to reach here, so it refuses every request.
namespace ValteMex.Licensing.Framework
{
    internal static class LicenseServer
    {
        /// <summary>
        /// The server's answer to any request: a refusal, worded for the user.
        /// </summary>
        public static string Refuse(string request)
        {
            return "The license server refused " + request + ": this copy has no license server to verify it.";
        }
    }
}
