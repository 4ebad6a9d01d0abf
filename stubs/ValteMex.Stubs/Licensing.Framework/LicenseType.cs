// Stand-in for the vendor's licensing framework ValteMex.Licensing.Framework: the license types.
namespace ValteMex.Licensing.Framework
{
    /// <summary>
    /// Evaluation keeps 0, the number that COM clients know through LicenseTypeWrapper. The other
    /// types stay clear of the wrapper's numbers, as this stand-in knows none of theirs.
    /// </summary>
    public enum LicenseType : byte
    {
        Evaluation = 0,
        Permanent = 9,
        HybridEval = 10,
        HybridPerm = 11,
        Vendor = 12,
    }
}
