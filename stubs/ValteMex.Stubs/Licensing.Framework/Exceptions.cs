// Stand-in for the vendor's licensing framework ValteMex.Licensing.Framework: its exceptions.
using System;

namespace ValteMex.Licensing.Framework
{
    [Serializable]
    public class ValteMexLicensingException : Exception
    {
        public ValteMexLicensingException(string message) : base(message) { }
    }

    /// <summary>
    /// No license of the product and version is stored.
    /// </summary>
    [Serializable]
    public class ProductLicenseNotFoundException : ValteMexLicensingException
    {
        public ProductLicenseNotFoundException(string message) : base(message) { }
    }
}
