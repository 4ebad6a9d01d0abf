using System.Data;
using ValteMex.Licensing.Gen4.Interfaces;

namespace ValteMex.Licensing.Parking
{
    /// <summary>
    /// The typed table behind the renew/upgrade dialog's grid: one row per license, with the texts
    /// of its Renew and Upgrade links.
    /// </summary>
    public class RenewUpgradeDisplaySet : DataSet
    {
        public class RenewUpgradeDisplaySetDataTable : DataTable
        {
            public RenewUpgradeDisplaySetDataTable()
                : base("RenewUpgradeDisplaySet")
            {
                Columns.Add("DisplayName", typeof(string));
                Columns.Add("Renew", typeof(string));
                Columns.Add("Upgrade", typeof(string));
                Columns.Add("License", typeof(object));
            }

            public DataRow AddRenewUpgradeDisplaySetRow(string displayName, string renew, string upgrade, ILicenseDetail license)
            {
                return Rows.Add(displayName, renew, upgrade, license);
            }
        }
    }
}
