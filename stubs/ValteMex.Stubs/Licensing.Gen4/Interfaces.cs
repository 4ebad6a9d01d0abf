// Stand-in for the vendor's Gen4 licensing framework (ValteMex.Licensing.Gen4): the service
// interfaces that the License Manager calls.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using ValteMex.Licensing.Gen4.Models;

namespace ValteMex.Licensing.Gen4.Interfaces
{
    public interface ILicenseServices
    {
        T GetService<T>() where T : class;
    }

    public interface ILicenseDetail
    {
        string DisplayName { get; }
        string ActivationKey { get; }
        string Thumbprint { get; }
        string ProductName { get; }
        int LicenseVersion { get; }
        LicenseType LicenseType { get; }
    }

    public interface IProductVersionDetails
    {
        Version Version { get; }
        DateTime? Rtm { get; }
    }

    public interface ILicenseInventory
    {
        /// <summary>
        /// The stored licenses; a null product name, version or filter takes them all.
        /// </summary>
        IEnumerable<ILicenseDetail> GetLicenses(string productName, int? licenseVersion, Func<LicenseType, bool> typeFilter);

        IProductVersionDetails ManageProductVersionDetails(ILicenseDetail license);

        /// <summary>
        /// One result for each stored license of the product and license version.
        /// </summary>
        IEnumerable<MaintCheckResult> ExamineMaintenance(string productName, int licenseVersion, Version productVersion, DateTime rtm);
    }

    public interface IOnlineManagement
    {
        Task<IEnumerable<MaintCheckResult>> UpdateMaintenanceStatus(IEnumerable<MaintCheckResult> items);

        Task<IEnumerable<MaintCheckResult>> UpgradeMaintenanceItems(IEnumerable<MaintCheckResult> items);
    }

    public interface IOfflineManagement
    {
        string GetUrl(ILicenseDetail license, UrlDestination destination);
    }
}
