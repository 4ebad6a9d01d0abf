/*
 * Exposes the licensing framework to COM by wrapping its manager, license and feature types in
 * COM-visible classes. Calls that store, remove or get a license go to one LicenseManager instance
 * made in the constructor. Form and limitation calls go to static LicenseManager members instead.
 * GetLicense wraps the returned IProductLicense in a ProductLicenseWrapper, and its GetFeature
 * wraps each LicenseFeature in a LicenseFeatureWrapper. Values cross the boundary as int and
 * byte-based enums and are cast to the framework's unsigned and enum types.
 */
namespace ValteMex.Licensing.KiwiCatTools.COMWrapper
{
    using System;
    using System.Windows.Forms;
    using System.Runtime.InteropServices;

    using ValteMex.Licensing.Framework;

    [Guid("A09428E9-AEB6-4069-BE75-A7687EA67E97")]
    [ComVisible(true)]
    public class LicenseManagerWrapper : ILicenseManagerWrapper
    {
        /// <summary>
        /// Created once per wrapper and used only by the storing, removing and getting calls; the
        /// form methods do not touch it.
        /// </summary>
        private readonly LicenseManager licenseManager;

        public LicenseManagerWrapper()
        {
            this.licenseManager = new LicenseManager();
        }

        public void StoreLicense(string appName, string appVersion, LicenseTypeWrapper type, byte[] licenseBytes)
        {
            // Casting between the two enums keeps the numeric value, so wrapper value 4 arrives as
            // whatever LicenseType has the number 4.
            this.licenseManager.StoreLicense(appName, appVersion, (LicenseType)type, licenseBytes);
        }

        public bool RemoveLicense(string appName, string appVersion, int licenseFamilyId)
        {
            // COM callers pass an int, which is cast to uint for the framework; a family id of 5
            // arrives as 5.
            return this.licenseManager.RemoveLicense(appName, appVersion, (uint)licenseFamilyId);
        }

        public ProductLicenseWrapper GetLicense(string productName, string productVersion, bool interactive, DateTime productRtmDate)
        {
            IProductLicense license = this.licenseManager.GetLicense(productName, productVersion, interactive, productRtmDate);
            // Every license is wrapped, so COM clients only ever read it through
            // ProductLicenseWrapper.
            return new ProductLicenseWrapper(license);
        }

        public Form GetActivationWizard(string appName, string appVersion, DateTime productRtmDate)
        {
            // Static call; the returned Form is for the caller to show.
            return LicenseManager.GetActivationWizard(appName, appVersion, productRtmDate);
        }

        public Form GetShowLimitationForm(string limitationText, string productName)
        {
            return LicenseManager.GetShowLimitationForm(limitationText, productName);
        }

        public void ShowLimitation(string limitationText, string productName)
        {
            LicenseManager.ShowLimitation(limitationText, productName);
        }

        public void ShowLimitationEx2(string limitationText, string productName, string buttonText)
        {
            // Uses the three-argument overload with the arguments in the caller's order: text,
            // product, button.
            LicenseManager.ShowLimitation(limitationText, productName, buttonText);
        }

        public void ShowLimitationEx(string limitationText, string buttonText, string productName, string productVersion, bool showActivationButton, DateTime productRtmDate)
        {
            LicenseManager.ShowLimitation(
                limitationText,
                buttonText,
                productName,
                productVersion,
                showActivationButton,
                productRtmDate);
        }
    }

    [ComVisible(true)]
    [Guid("C87DB12B-037D-4116-8638-CBA8570DC036")]
    public class ProductLicenseWrapper
    {
        private readonly IProductLicense license;

        /// <summary>
        /// A public parameterless constructor lets COM create the class. GetLicense uses the other
        /// constructor, which supplies the license that every property reads.
        /// </summary>
        public ProductLicenseWrapper()
        {

        }

        public ProductLicenseWrapper(IProductLicense pl)
        {
            this.license = pl;
        }

        public LicenseTypeWrapper LicenseType
        {
            // Casts by numeric value back to the wrapper enum, the reverse of the cast in
            // StoreLicense.
            get { return (LicenseTypeWrapper)this.license.LicenseType; }
        }

        public string ProductName
        {
            get { return this.license.ProductName; }
        }

        public string ProductVersion
        {
            get { return this.license.ProductVersion; }
        }

        public string DisplayName
        {
            get { return this.license.DisplayName; }
        }

        public string ActivationKey
        {
            get { return this.license.ActivationKey; }
        }

        public DateTime Expiration
        {
            get { return this.license.Expiration; }
        }

        public int ExpirationDaysLeft
        {
            get { return this.license.ExpirationDaysLeft; }
        }

        public bool Upgradable
        {
            get { return this.license.Upgradable; }
        }

        public DateTime MaintenanceExpiration
        {
            get { return this.license.MaintenanceExpiration; }
        }

        public LicenseFeatureWrapper GetFeature(string featureName)
        {
            // A new wrapper is made on each call, around whatever feature the license returns.
            return new LicenseFeatureWrapper(this.license.GetFeature(featureName));
        }

        public int CheckoutFeature(string featureName, int instances)
        {
            // The int count is widened to ulong for the framework, and the result is narrowed to
            // int for COM, so 3 instances go in as 3UL.
            return (int)this.license.CheckoutFeature(featureName, (ulong)instances);
        }

        public int CheckinFeature(string featureName, int instances)
        {
            return (int)this.license.CheckinFeature(featureName, (ulong)instances);
        }
    }

    [ComVisible(true)]
    [Guid("4B0C09AE-AFFD-4F89-A9EC-08E495F839F0")]
    public class LicenseFeatureWrapper
    {
        private readonly LicenseFeature feature;

        public LicenseFeatureWrapper()
        {
        }

        public LicenseFeatureWrapper(LicenseFeature feature)
        {
            this.feature = feature;
        }

        public int MaxValue
        {
            // MaxValue and Available are cast to int so that COM clients get a plain integer.
            get { return (int)this.feature.MaxValue; }
        }

        public string Name
        {
            get { return this.feature.Name; }
        }

        public int Available
        {
            get { return (int)this.feature.Available; }
        }
    }
}
