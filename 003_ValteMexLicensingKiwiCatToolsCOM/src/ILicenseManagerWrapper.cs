/*
 * Declares the COM-visible contract that unmanaged clients use to store, remove and read product
 * licenses, and to get or show the activation wizard and limitation forms. The fixed GUID is the
 * interface identity COM clients bind to, and clients that call through the vtable depend on the
 * member order.
 */
namespace ValteMex.Licensing.KiwiCatTools.COMWrapper
{
    using System;
    using System.Windows.Forms;
    using System.Runtime.InteropServices;

    [GuidAttribute("51B0713F-0636-4600-9857-F93C6B95405A")]
    [ComVisible(true)]
    public interface ILicenseManagerWrapper
    {
        void StoreLicense(string appName, string appVersion, LicenseTypeWrapper type, byte[] licenseBytes);

        bool RemoveLicense(string appName, string appVersion, int licenseFamilyId);

        ProductLicenseWrapper GetLicense(string productName, string productVersion, bool interactive, DateTime productRtmDate);

        Form GetActivationWizard(string appName, string appVersion, DateTime productRtmDate);

        Form GetShowLimitationForm(string limitationText, string productName);

        void ShowLimitation(string limitationText, string productName);

        void ShowLimitationEx2(string limitationText, string productName, string buttonText);

        /// <summary>
        /// buttonText comes before productName here, unlike ShowLimitationEx2, and the
        /// implementation passes the arguments on in this same order.
        /// </summary>
        void ShowLimitationEx(string limitationText, string buttonText, string productName, string productVersion, bool showActivationButton, DateTime productRtmDate);
    }
}
