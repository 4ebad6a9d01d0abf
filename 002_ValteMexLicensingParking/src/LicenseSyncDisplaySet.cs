/*
 * Defines a four-column table and a typed row for it. Because NewRowFromBuilder and GetRowType
 * both name LicensesTableRow, every row the table makes is one, so the cast in AddLicensesTableRow
 * holds. Callers can then rewrite a row's status and operation in place, while its license stays
 * read-only.
 */
using System.Collections;
using System.Data;
using ValteMex.Licensing.Gen4.Interfaces;

namespace ValteMex.Licensing.Parking
{
    /// <summary>
    /// The typed table behind the synchronization dialog's grid: one row per license, with its
    /// status and current operation.
    /// </summary>
    public class LicenseSyncDisplaySet : DataSet
    {
        public class LicensesTableDataTable : DataTable, IEnumerable
        {
            public LicensesTableDataTable()
                : base("LicensesTable")
            {
                Columns.Add("DisplayName", typeof(string));
                Columns.Add("SyncStatus", typeof(string));
                Columns.Add("Operation", typeof(string));
                Columns.Add("License", typeof(object));
            }

            public LicensesTableRow AddLicensesTableRow(string displayName, string syncStatus, string operation, ILicenseDetail license)
            {
                // Rows.Add fills the columns in the order the constructor added them, so the
                // arguments must keep that order.
                return (LicensesTableRow)Rows.Add(displayName, syncStatus, operation, license);
            }

            public IEnumerator GetEnumerator()
            {
                return Rows.GetEnumerator();
            }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return new LicensesTableRow(builder);
            }

            protected override System.Type GetRowType()
            {
                return typeof(LicensesTableRow);
            }
        }

        public class LicensesTableRow : DataRow
        {
            internal LicensesTableRow(DataRowBuilder builder)
                : base(builder)
            {
            }

            public string SyncStatus
            {
                // A cell holding DBNull makes this cast, and the one in Operation, throw
                // InvalidCastException.
                get { return (string)this["SyncStatus"]; }
                set { this["SyncStatus"] = value; }
            }

            public string Operation
            {
                get { return (string)this["Operation"]; }
                set { this["Operation"] = value; }
            }

            public ILicenseDetail License
            {
                // The License column is typed object, so this cast is the only place that checks
                // the stored value is an ILicenseDetail.
                get { return (ILicenseDetail)this["License"]; }
            }
        }
    }
}
