// Stand-in for the vendor's Gen4 licensing framework (ValteMex.Licensing.Gen4): its services over a
// Gen4 license store file, and the online services, which ask the licence server, which refuses.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Xml.Linq;
using ValteMex.Licensing.Gen4.Interfaces;
using ValteMex.Licensing.Gen4.Models;

namespace ValteMex.Licensing.Gen4
{
    public class LicenseServiceSource
    {
        public ILicenseServices Services()
        {
            return new LicenseServices();
        }
    }

    internal class LicenseServices : ILicenseServices
    {
        private readonly Dictionary<Type, object> services = new Dictionary<Type, object>
        {
            { typeof(ILicenseInventory), new LicenseInventory() },
            { typeof(IOnlineManagement), new OnlineManagement() },
            { typeof(IOfflineManagement), new OfflineManagement() },
        };

        public T GetService<T>() where T : class
        {
            return (T)services[typeof(T)];
        }
    }

    internal class LicenseDetail : ILicenseDetail
    {
        public string DisplayName { get; set; }
        public string ActivationKey { get; set; }
        public string Thumbprint { get; set; }
        public string ProductName { get; set; }
        public int LicenseVersion { get; set; }
        public LicenseType LicenseType { get; set; }
    }

    internal class ProductVersionDetails : IProductVersionDetails
    {
        public Version Version { get; set; }
        public DateTime? Rtm { get; set; }
    }

    /// <summary>
    /// The Gen4 license store: an XML file that the setting VALTEMEX_GEN4_STORE names, else
    /// ValteMex/Gen4Licenses.xml in the user's local application data. Its root holds
    /// &lt;license displayName activationKey thumbprint productName licenseVersion type/&gt; and
    /// &lt;product name licenseVersion version rtm/&gt; elements.
    /// </summary>
    internal static class Gen4Store
    {
        public static string File
        {
            get
            {
                return Environment.GetEnvironmentVariable("VALTEMEX_GEN4_STORE")
                    ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "ValteMex", "Gen4Licenses.xml");
            }
        }

        public static IEnumerable<XElement> Elements(string name)
        {
            return System.IO.File.Exists(File) ? XDocument.Load(File).Root.Elements(name) : Enumerable.Empty<XElement>();
        }

        public static XElement Product(string productName, int licenseVersion)
        {
            return Elements("product").FirstOrDefault(p => (string)p.Attribute("name") == productName && (int)p.Attribute("licenseVersion") == licenseVersion);
        }

        public static DateTime? Rtm(XElement product)
        {
            string rtm = product == null ? null : (string)product.Attribute("rtm");
            return rtm == null ? (DateTime?)null : DateTime.Parse(rtm, CultureInfo.InvariantCulture);
        }
    }

    internal class LicenseInventory : ILicenseInventory
    {
        public IEnumerable<ILicenseDetail> GetLicenses(string productName, int? licenseVersion, Func<LicenseType, bool> typeFilter)
        {
            return Gen4Store.Elements("license")
                .Select(e => new LicenseDetail
                {
                    DisplayName = (string)e.Attribute("displayName"),
                    ActivationKey = (string)e.Attribute("activationKey"),
                    Thumbprint = (string)e.Attribute("thumbprint"),
                    ProductName = (string)e.Attribute("productName"),
                    LicenseVersion = (int)e.Attribute("licenseVersion"),
                    LicenseType = (LicenseType)Enum.Parse(typeof(LicenseType), (string)e.Attribute("type")),
                })
                .Where(l => (productName == null || l.ProductName == productName)
                    && (licenseVersion == null || l.LicenseVersion == licenseVersion)
                    && (typeFilter == null || typeFilter(l.LicenseType)))
                .ToList();
        }

        public IProductVersionDetails ManageProductVersionDetails(ILicenseDetail license)
        {
            XElement product = Gen4Store.Product(license.ProductName, license.LicenseVersion);
            string version = product == null ? null : (string)product.Attribute("version");
            return new ProductVersionDetails { Version = version == null ? null : new Version(version), Rtm = Gen4Store.Rtm(product) };
        }

        public IEnumerable<MaintCheckResult> ExamineMaintenance(string productName, int licenseVersion, Version productVersion, DateTime rtm)
        {
            return GetLicenses(productName, licenseVersion, null)
                .Select(license => new MaintCheckResult { License = license, Status = MaintCheckState.NoActions })
                .ToList();
        }
    }

    internal class OnlineManagement : IOnlineManagement
    {
        /// <summary>
        /// How long the licence server takes to answer, as over a network, so that a wait for it
        /// can be seen and cancelled.
        /// </summary>
        private const int RoundTripMilliseconds = 1500;

        public Task<IEnumerable<MaintCheckResult>> UpdateMaintenanceStatus(IEnumerable<MaintCheckResult> items)
        {
            return Task.Run(() => Refused(items));
        }

        public Task<IEnumerable<MaintCheckResult>> UpgradeMaintenanceItems(IEnumerable<MaintCheckResult> items)
        {
            return Task.Run(() => Refused(items));
        }

        /// <summary>
        /// The licence server refuses every request, so every item comes back in error.
        /// </summary>
        private static IEnumerable<MaintCheckResult> Refused(IEnumerable<MaintCheckResult> items)
        {
            Thread.Sleep(RoundTripMilliseconds);
            List<MaintCheckResult> results = items.ToList();
            foreach (MaintCheckResult item in results)
                item.Status = MaintCheckState.Error;
            return results;
        }
    }

    internal class OfflineManagement : IOfflineManagement
    {
        /// <summary>
        /// The base address of the renewal and upgrade pages: the setting VALTEMEX_LICENSING_SITE,
        /// else this machine.
        /// </summary>
        public static string Site
        {
            get { return Environment.GetEnvironmentVariable("VALTEMEX_LICENSING_SITE") ?? "http://localhost:8080/licensing/"; }
        }

        public string GetUrl(ILicenseDetail license, UrlDestination destination)
        {
            return Site.TrimEnd('/') + "/" + (destination == UrlDestination.Renewal ? "renew" : "upgrade")
                + "?product=" + Uri.EscapeDataString(license.ProductName)
                + "&version=" + license.LicenseVersion.ToString(CultureInfo.InvariantCulture)
                + "&activationKey=" + Uri.EscapeDataString(license.ActivationKey);
        }
    }
}
