// Stand-in for the vendor's licensing framework ValteMex.Licensing.Framework: a license and its features.
using System;

namespace ValteMex.Licensing.Framework
{
    public interface IProductLicense
    {
        LicenseType LicenseType { get; }
        string ProductName { get; }
        string ProductVersion { get; }
        string DisplayName { get; }
        string ActivationKey { get; }
        DateTime Expiration { get; }
        int ExpirationDaysLeft { get; }
        bool Upgradable { get; }
        DateTime MaintenanceExpiration { get; }

        LicenseFeature GetFeature(string featureName);

        /// <summary>
        /// Returns how many instances were granted.
        /// </summary>
        ulong CheckoutFeature(string featureName, ulong instances);

        /// <summary>
        /// Returns how many instances were taken back.
        /// </summary>
        ulong CheckinFeature(string featureName, ulong instances);
    }

    public class LicenseFeature
    {
        public string Name { get; set; }
        public ulong MaxValue { get; set; }
        public ulong Available { get; set; }
    }

    /// <summary>
    /// The evaluation, the only license that can come into being here. It holds no features.
    /// </summary>
    internal class EvaluationLicense : IProductLicense
    {
        public EvaluationLicense(string productName, string productVersion, DateTime expiration, DateTime today)
        {
            ProductName = productName;
            ProductVersion = productVersion;
            Expiration = expiration;
            ExpirationDaysLeft = Math.Max(0, (expiration - today).Days);
        }

        public LicenseType LicenseType { get { return LicenseType.Evaluation; } }
        public string ProductName { get; private set; }
        public string ProductVersion { get; private set; }
        public string DisplayName { get { return ProductName + " " + ProductVersion + " Evaluation"; } }
        public string ActivationKey { get { return string.Empty; } }
        public DateTime Expiration { get; private set; }
        public int ExpirationDaysLeft { get; private set; }
        public bool Upgradable { get { return false; } }
        public DateTime MaintenanceExpiration { get { return DateTime.MinValue; } }

        public LicenseFeature GetFeature(string featureName) { return null; }

        public ulong CheckoutFeature(string featureName, ulong instances) { return 0; }

        public ulong CheckinFeature(string featureName, ulong instances) { return 0; }
    }
}
