// Stand-in for the vendor's Gen4 licensing framework (ValteMex.Licensing.Gen4): its types and models.
using ValteMex.Licensing.Gen4.Interfaces;

namespace ValteMex.Licensing.Gen4
{
    public enum LicenseType
    {
        Evaluation,
        Maintained,
    }
}

namespace ValteMex.Licensing.Gen4.Models
{
    public enum MaintCheckState
    {
        NoActions,
        Up,
        Upgraded,
        Expired,
        Maintenance,
        Error,
    }

    public enum UrlDestination
    {
        Renewal,
        Upgrade,
    }

    public class MaintCheckResult
    {
        public ILicenseDetail License { get; set; }
        public MaintCheckState Status { get; set; }
    }
}
