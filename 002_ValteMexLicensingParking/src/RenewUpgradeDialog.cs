/*
 * Shows a grid of licenses with Renew and Upgrade link-style cells, and clicking either one opens
 * the URL that the offline-management service returns for that license. SetLicenses fills a list
 * and a typed data table side by side and then binds the table to the grid. Each row also carries
 * its license object in a hidden column, which the click handler reads back.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows.Forms;
using ValteMex.Licensing.Gen4;
using ValteMex.Licensing.Gen4.Interfaces;
using ValteMex.Licensing.Gen4.Models;

namespace ValteMex.Licensing.Parking
{
    public partial class RenewUpgradeDialog : Form
    {
        public RenewUpgradeDialog()
            : this(null)
        {
        }

        private readonly ILicenseServices licServices;

        readonly List<ILicenseDetail> licensesToRenewUpgrade = new List<ILicenseDetail>();
        readonly RenewUpgradeDisplaySet.RenewUpgradeDisplaySetDataTable licensesDataTable =
            new RenewUpgradeDisplaySet.RenewUpgradeDisplaySetDataTable();

        /// <summary>
        /// A null argument falls back to a default service source, which is how the parameterless
        /// constructor gets working services.
        /// </summary>
        public RenewUpgradeDialog(ILicenseServices services)
        {
            licServices = services ?? new LicenseServiceSource().Services();

            InitializeComponent();
            // Runs after InitializeComponent so that the localized texts replace the fixed English
            // ones the designer assigns.
            UpdateTexts();
        }

        private void UpdateTexts()
        {
            Text = ResourceStringsUtility.GetResourceStringUnchecked("LICMCODE_AK0_86");
            cancelButton.Text = ResourceStringsUtility.GetResourceStringUnchecked("LICMCODE_AK0_50");
        }
        
        public void SetLicenses(IEnumerable<ILicenseDetail> licenses)
        {
            // Both collections are cleared first, so each call replaces the grid contents instead
            // of appending; empty input leaves an empty grid.
            licensesToRenewUpgrade.Clear();
            licensesDataTable.Clear();

            foreach (ILicenseDetail licenseDetail in licenses)
            {
                licensesToRenewUpgrade.Add(licenseDetail);
                // The last argument stores the license object itself in the hidden License column,
                // which is column index 3.
                licensesDataTable.AddRenewUpgradeDisplaySetRow(licenseDetail.DisplayName,
                    ResourceStringsUtility.GetResourceStringUnchecked("LICMCODE_AK0_87"),
                    ResourceStringsUtility.GetResourceStringUnchecked("LICMCODE_AK0_88"), licenseDetail);
            }

            PopulateUltraGrid();
        }

        private void PopulateUltraGrid()
        {
            licensesGrid.SetDataBinding(licensesDataTable, null, true);
        }

        private void licensesGrid_InitializeLayout(object sender, Infragistics.Win.UltraWinGrid.InitializeLayoutEventArgs e)
        {
            using (var e1 = e.Layout.Bands[0].Columns.GetEnumerator())
            {
                while (e1.MoveNext())
                {
                    var column = e1.Current;
                    if (column.Key == "Renew")
                    {
                        column.Header.Caption = ResourceStringsUtility.GetResourceStringUnchecked("LICMCODE_AK0_87");
                    }
                    if (column.Key == "Upgrade")
                    {
                        column.Header.Caption = ResourceStringsUtility.GetResourceStringUnchecked("LICMCODE_AK0_88");
                    }
                }
            }
        }

        /// <summary>
        /// The Renew and Upgrade columns use CellClickAction.Edit, so a click on one of their cells
        /// reaches this handler, which then launches the matching URL.
        /// </summary>
        private void licensesGrid_BeforeEnterEditMode(object sender, System.ComponentModel.CancelEventArgs e)
        {
            try
            {
                var grid = sender as Infragistics.Win.UltraWinGrid.UltraGrid;
                if (grid.ActiveCell.Column.Key == "Renew")
                {
                    var licDetail = (ILicenseDetail)grid.ActiveRow.Cells[3].Value;
                    Process.Start(licServices.GetService<IOfflineManagement>().GetUrl(licDetail, UrlDestination.Renewal));
                }
                else if (grid.ActiveCell.Column.Key == "Upgrade")
                {
                    var licDetail = (ILicenseDetail)grid.ActiveRow.Cells[3].Value;
                    Process.Start(licServices.GetService<IOfflineManagement>().GetUrl(licDetail, UrlDestination.Upgrade));
                }
            }
            catch {} // ignore
        }

        private void cancelButton_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
