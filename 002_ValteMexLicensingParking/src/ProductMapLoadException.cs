/*
 * LicenseManagerException subtype that only has a parameterless constructor, so it carries no
 * message.
 */
namespace ValteMex.Licensing.Parking
{
    public class ProductMapLoadException : LicenseManagerException
    {
        public ProductMapLoadException() { }
    }
}
