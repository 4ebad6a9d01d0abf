/*
 * Base exception for license manager errors; its three constructors pass the message and inner
 * exception straight to Exception.
 */
using System;

namespace ValteMex.Licensing.Parking
{
    [Serializable]
    public class LicenseManagerException : Exception
    {
        public LicenseManagerException() { }
        public LicenseManagerException(string message) : base(message) { }
        public LicenseManagerException(string message, Exception innerException) : base(message, innerException) { }
    }
}
