/*
 * Lists licenses in a grid and, once the user confirms contact details, runs a three-stage
 * maintenance synchronization on a thread-pool thread, updating each row's status and operation
 * text after every stage. SetLicenses fills both the list of licenses to process and the data
 * table bound to the grid. DoSyncLicenses chains SyncStagePrepare, SyncStageUpdateStatus and
 * SyncStageUpgradeItems, passing each stage's result to the next, and UpdateDialogStatus maps
 * result states to row text. The two online stages wait by polling a flag and publish a cancel
 * closure through cancelAction. syncInProgress decides whether the Cancel button stops the sync or
 * closes the dialog.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Windows.Forms;

using ValteMex.Licensing.Gen4;
using ValteMex.Licensing.Gen4.Interfaces;
using ValteMex.Licensing.Gen4.Management;
using ValteMex.Licensing.Gen4.Models;
using ValteMex.Licensing.Gen4.Utils;

namespace ValteMex.Licensing.Parking
{
    public class LicenseSynchronizationDialog : Form
    {
        /// <summary>
        /// Selects the operation text UpdateDialogStatus writes; Complete has none and instead
        /// checks the inventory for maintained licenses.
        /// </summary>
        public enum SyncStage
        {
            GetDetails,
            GetStatus,
            GetNewLicense,
            Complete
        }

        private readonly ILicenseServices licServices;
        /// <summary>
        /// Set true in syncButton_Click before work is queued and false at the end of
        /// DoSyncLicenses; RefreshControls and cancelButton_Click read it.
        /// </summary>
        private bool syncInProgress;
        /// <summary>
        /// Replaced by each online stage with a closure that sets that stage's local done and
        /// cancel flags, so Cancel ends whichever wait is running.
        /// </summary>
        private Action cancelAction;

        private IContainer components;
        private Label mainLabel;
        private Button cancelButton;
        private ProgressBar progressBar;
        private Panel panel1;
        private Infragistics.Win.UltraWinGrid.UltraGrid licensesGrid;
        private Infragistics.Win.UltraWinDataSource.UltraDataSource licensesDataSource;
        private Button syncButton;

        /// <summary>
        /// Input to SyncStagePrepare; SetLicenses keeps it in step with the rows of
        /// licensesDataTable.
        /// </summary>
        private readonly List<ILicenseDetail> licensesToSync = new List<ILicenseDetail>();
        /// <summary>
        /// One row per license holding display name, status, operation and the license object
        /// itself; rows are found by activation key.
        /// </summary>
        private readonly LicenseSyncDisplaySet.LicensesTableDataTable licensesDataTable =
            new LicenseSyncDisplaySet.LicensesTableDataTable();

        public LicenseSynchronizationDialog()
        {
            InitializeComponent();

            var source = new LicenseServiceSource();
            // Every stage resolves its services from this one instance.
            licServices = source.Services();

            UpdateTexts();
        }

        private void UpdateTexts()
        {
            Text = ResourceStringsUtility.GetResourceStringUnchecked("LICMCODE_AK0_84");
            mainLabel.Text = ResourceStringsUtility.GetResourceString(ResourceStringsUtility.ResourceStringNames.SynchronizingLicensesMessage);
            syncButton.Text = ResourceStringsUtility.GetResourceStringUnchecked("LICMCODE_AK0_66");
            cancelButton.Text = ResourceStringsUtility.GetResourceStringUnchecked("LICMCODE_AK0_50");
        }

        /// <summary>
        /// Replaces rather than appends: both collections are cleared, each row starts with the
        /// same initial status and an empty operation, and the grid is rebound.
        /// </summary>
        public void SetLicenses(IEnumerable<ILicenseDetail> licenses)
        {
            licensesToSync.Clear();
            licensesDataTable.Clear();

            foreach (ILicenseDetail license in licenses)
            {
                licensesToSync.Add(license);
                licensesDataTable.AddLicensesTableRow(
                    license.DisplayName,
                    ResourceStringsUtility.GetResourceStringUnchecked("LICMCODE_AK0_83"),
                    string.Empty,
                    license);
            }

            PopulateUltraGrid();
        }

        /// <summary>
        /// Linear search by ActivationKey that stops at the first match, so two licenses with the
        /// same key both update the first row; a result whose key has no row changes nothing.
        /// </summary>
        private void SetLicenseStatus(ILicenseDetail license, string status)
        {
            foreach (LicenseSyncDisplaySet.LicensesTableRow rec in licensesDataTable)
            {
                if (rec.License.ActivationKey == license.ActivationKey)
                {
                    rec.SyncStatus = status;
                    break;
                }
            }
        }

        private void SetLicenseOperation(ILicenseDetail license, string operation)
        {
            foreach (LicenseSyncDisplaySet.LicensesTableRow rec in licensesDataTable)
            {
                if (rec.License.ActivationKey == license.ActivationKey)
                {
                    rec.Operation = operation;

                    // Resizes the Operation column so the new text fits, since the designer turns
                    // column auto-sizing off.
                    licensesGrid.DisplayLayout.Bands[0].Columns["Operation"].PerformAutoResize();
                    break;
                }
            }
        }

        private void PopulateUltraGrid()
        {
            this.licensesGrid.SetDataBinding(licensesDataTable, null, true);
        }

        /// <summary>
        /// Runs on a thread-pool thread. Each status update is given the next stage, so rows still
        /// needing work show the operation about to run. After a cancel, null flows on:
        /// SyncStageUpgradeItems returns it unchanged and UpdateDialogStatus treats it as empty,
        /// yet the final message still appears.
        /// </summary>
        private void DoSyncLicenses()
        {
            List<MaintCheckResult> activities = SyncStagePrepare(licensesToSync);
            UpdateDialogStatus(activities, SyncStage.GetStatus);

            List<MaintCheckResult> updated = SyncStageUpdateStatus(activities);
            UpdateDialogStatus(updated, SyncStage.GetNewLicense);

            List<MaintCheckResult> result = SyncStageUpgradeItems(updated);
            UpdateDialogStatus(result, SyncStage.Complete);

            // Cleared before RefreshControls so the Synchronize button is enabled again and Cancel
            // closes the dialog.
            syncInProgress = false;
            RefreshControls();

            MessageBox.Show(
                ResourceStringsUtility.GetResourceStringUnchecked("LICMCODE_AK0_82"),
                ResourceStringsUtility.GetResourceStringUnchecked("LICMCODE_AK0_81"),
                MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        private void UpdateDialogStatus(IEnumerable<MaintCheckResult> items, SyncStage stage)
        {
            // Stays null for Complete, so rows still needing action at the end keep their previous
            // operation text.
            string operation = null;
            switch (stage)
            {
                case SyncStage.GetDetails:
                    operation = ResourceStringsUtility.GetResourceStringUnchecked("LICMCODE_AK0_69");
                    break;
                case SyncStage.GetStatus:
                    operation = ResourceStringsUtility.GetResourceStringUnchecked("LICMCODE_AK0_72");
                    break;
                case SyncStage.GetNewLicense:
                    operation = ResourceStringsUtility.GetResourceStringUnchecked("LICMCODE_AK0_74");
                    break;
            }

            HashSet<string> records = null;

            // At Complete, thumbprints of maintained licenses in the inventory are collected
            // case-insensitively.
            if (stage == SyncStage.Complete)
            {
                ILicenseInventory service = licServices.GetService<ILicenseInventory>();
                records = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
                foreach (ILicenseDetail license in service.GetLicenses(null, null, t => t == LicenseType.Maintained))
                    records.Add(license.Thumbprint);
            }

            foreach (MaintCheckResult svc in items ?? Enumerable.Empty<MaintCheckResult>())
            {
                switch (svc.Status)
                {
                    case MaintCheckState.Up:
                    case MaintCheckState.Upgraded:
                        // ?? binds tighter than ?:, so the test is (records?.Contains(...) ??
                        // true): before Complete records is null and the first text is chosen; at
                        // Complete an Up result whose thumbprint is absent from the inventory gets
                        // the second.
                        SetLicenseStatus(svc.License, records?.Contains(svc.License.Thumbprint) ?? true
                            ? ResourceStringsUtility.GetResourceStringUnchecked("LICMCODE_AK0_76")
                            : ResourceStringsUtility.GetResourceStringUnchecked("LICMCODE_AK0_78"));
                        break;

                    // SyncStagePrepare resets every result to NoActions, so after the first stage
                    // every row gets this status and the operation text.
                    case MaintCheckState.NoActions:
                        if (operation != null)
                            SetLicenseOperation(svc.License, operation);
                        SetLicenseStatus(svc.License, ResourceStringsUtility.GetResourceStringUnchecked("LICMCODE_AK0_83"));
                        break;

                    case MaintCheckState.Expired:
                    case MaintCheckState.Maintenance:
                        if (operation != null)
                            SetLicenseOperation(svc.License, operation);
                        SetLicenseStatus(svc.License, ResourceStringsUtility.GetResourceStringUnchecked("LICMCODE_AK0_77"));
                        break;

                    // Only the status changes here; states not listed leave the row untouched.
                    case MaintCheckState.Error:
                        SetLicenseStatus(svc.License, ResourceStringsUtility.GetResourceStringUnchecked("LICMCODE_AK0_79"));
                        break;
                }
            }
        }

        /// <summary>
        /// One license may yield zero or several results, so the list need not match licensesToSync
        /// one to one.
        /// </summary>
        private List<MaintCheckResult> SyncStagePrepare(IEnumerable<ILicenseDetail> licenses)
        {
            ILicenseInventory inventory = licServices.GetService<ILicenseInventory>();

            List<MaintCheckResult> activities = new List<MaintCheckResult>();
            foreach (ILicenseDetail lic in licenses)
            {
                IProductVersionDetails details = inventory.ManageProductVersionDetails(lic);

                // Release date falls back from the stored details to product metadata, then to the
                // current time.
                DateTime rtm = details.Rtm ?? (ProductMetaDataHelper.GetProductRtm(lic.ProductName, lic.LicenseVersion) ?? DateTime.Now);
                IEnumerable<MaintCheckResult> mneeded = inventory.ExamineMaintenance(lic.ProductName, lic.LicenseVersion, details?.Version ?? new Version(0, 0), rtm);
                activities.AddRange(mneeded);
            }

            // Resets every result so the first status update shows all of them as pending.
            foreach (MaintCheckResult activity in activities)
                activity.Status = MaintCheckState.NoActions;

            return activities;
        }

        /// <summary>
        /// Returns null when cancelled; otherwise the refreshed results, or an empty list if the
        /// service returned null.
        /// </summary>
        private List<MaintCheckResult> SyncStageUpdateStatus(List<MaintCheckResult> activities)
        {
            List<MaintCheckResult> updatedStatus = new List<MaintCheckResult>();

            IOnlineManagement online = licServices.GetService<IOnlineManagement>();

            bool done = false;
            bool cancel = false;

            online.UpdateMaintenanceStatus(activities)
                .ContinueWith(task =>
                {
                    if (task.Result != null)
                        updatedStatus.AddRange(task.Result);

                    done = true;
                });

            // Setting done as well as cancel ends the wait at once; the online task itself is not
            // stopped.
            cancelAction = () => { cancel = done = true; };
            // Polls every 50 ms until the continuation or Cancel sets done.
            while (!done)
            {
                Application.DoEvents();
                Thread.Sleep(50);
            }

            return cancel ? null : updatedStatus;
        }

        /// <summary>
        /// Skips the online call when every item is Up or Error. For example, three items all Up
        /// are returned unchanged. Otherwise returns the same list it was given.
        /// </summary>
        private List<MaintCheckResult> SyncStageUpgradeItems(List<MaintCheckResult> activities)
        {
            IOnlineManagement online = licServices.GetService<IOnlineManagement>();

            if (activities == null || !activities.Any(item => item.Status != MaintCheckState.Up && item.Status != MaintCheckState.Error))
                return activities;

            bool done = false;
            bool cancel = false;

            online.UpgradeMaintenanceItems(activities)
                .ContinueWith(task => { done = true; });

            cancelAction = () => { cancel = done = true; };
            while (!done)
            {
                Application.DoEvents();
                Thread.Sleep(50);
            }

            return cancel ? null : activities;
        }

        private void RefreshControls()
        {
            // DoSyncLicenses calls this from a worker thread, so the call is marshalled to the UI
            // thread first.
            if (InvokeRequired)
            {
                Invoke(new Action(RefreshControls));
                return;
            }

            if (syncInProgress)
            {
                syncButton.Enabled = false;
                progressBar.Visible = true;
                // During a sync the Cancel button shows different text and cancels instead of
                // closing.
                cancelButton.Text = ResourceStringsUtility.GetResourceStringUnchecked("LICMCODE_AK0_52");
            }
            else
            {
                syncButton.Enabled = true;
                progressBar.Visible = false;
                cancelButton.Text = ResourceStringsUtility.GetResourceStringUnchecked("LICMCODE_AK0_50");
            }
        }

        /// <summary>
        /// Only these two columns get captions here; Operation's caption is set empty in the
        /// designer and License is hidden.
        /// </summary>
        private void licensesGrid_InitializeLayout(object sender, Infragistics.Win.UltraWinGrid.InitializeLayoutEventArgs e)
        {
            foreach (var col in e.Layout.Bands[0].Columns)
            {
                if (col.Key == "DisplayName")
                {
                    col.Header.Caption = ResourceStringsUtility.GetResourceStringUnchecked("LICMCODE_AK0_8");
                }
                if (col.Key == "SyncStatus")
                {
                    col.Header.Caption = ResourceStringsUtility.GetResourceStringUnchecked("LICMCODE_AK0_67");
                }
            }
        }

        /// <summary>
        /// Cancelling every edit keeps the grid read-only.
        /// </summary>
        private void licensesGrid_BeforeEnterEditMode(object sender, CancelEventArgs e)
        {
            e.Cancel = true;
        }

        private void syncButton_Click(object sender, EventArgs e)
        {
            WinformsUserInterface infoDialog = new WinformsUserInterface(licServices);
            // The sync starts only if the contact-information dialog returns true.
            if (infoDialog.ShowContactInfo(false))
            {
                syncInProgress = true;
                RefreshControls();

                ThreadPool.QueueUserWorkItem(x => DoSyncLicenses());
            }
        }

        private void cancelButton_Click(object sender, EventArgs e)
        {
            // cancelAction is only set once an online stage starts waiting, so on a first run a
            // click before then does nothing.
            if (syncInProgress)
                cancelAction?.Invoke();
            else
                Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Builds the layout with one band whose four columns match the data table's columns,
        /// License hidden; the constructor then overwrites the designer texts via UpdateTexts.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand1 = new Infragistics.Win.UltraWinGrid.UltraGridBand("ParentBand", -1);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn1 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("DisplayName");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn2 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("SyncStatus");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn3 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Operation");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn4 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("License");
            Infragistics.Win.Appearance appearance14 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance16 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance15 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance18 = new Infragistics.Win.Appearance();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LicenseSynchronizationDialog));
            this.mainLabel = new System.Windows.Forms.Label();
            this.cancelButton = new System.Windows.Forms.Button();
            this.progressBar = new System.Windows.Forms.ProgressBar();
            this.panel1 = new System.Windows.Forms.Panel();
            this.licensesGrid = new Infragistics.Win.UltraWinGrid.UltraGrid();
            this.licensesDataSource = new Infragistics.Win.UltraWinDataSource.UltraDataSource(this.components);
            this.syncButton = new System.Windows.Forms.Button();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.licensesGrid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.licensesDataSource)).BeginInit();
            this.SuspendLayout();
            // 
            // mainLabel
            // 
            this.mainLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right));
            this.mainLabel.Location = new System.Drawing.Point(12, 9);
            this.mainLabel.Name = "mainLabel";
            this.mainLabel.Size = new System.Drawing.Size(568, 13);
            this.mainLabel.TabIndex = 0;
            this.mainLabel.Text = "label1";
            this.mainLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cancelButton
            // 
            this.cancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cancelButton.Location = new System.Drawing.Point(505, 251);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(75, 23);
            this.cancelButton.TabIndex = 1;
            this.cancelButton.Text = "Cancel";
            this.cancelButton.UseVisualStyleBackColor = true;
            this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
            // 
            // progressBar
            // 
            this.progressBar.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.progressBar.Location = new System.Drawing.Point(12, 224);
            this.progressBar.Name = "progressBar";
            this.progressBar.Size = new System.Drawing.Size(568, 15);
            this.progressBar.Style = System.Windows.Forms.ProgressBarStyle.Marquee;
            this.progressBar.TabIndex = 2;
            this.progressBar.Visible = false;
            // 
            // panel1
            // 
            this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.panel1.Controls.Add(this.licensesGrid);
            this.panel1.Location = new System.Drawing.Point(12, 29);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(568, 189);
            this.panel1.TabIndex = 3;
            // 
            // licensesGrid
            // 
            appearance2.BackColor = System.Drawing.Color.White;
            this.licensesGrid.DisplayLayout.Appearance = appearance2;
            this.licensesGrid.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ExtendLastColumn;
            ultraGridColumn1.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
            ultraGridColumn1.Header.VisiblePosition = 0;
            ultraGridColumn1.RowLayoutColumnInfo.AllowCellSizing = Infragistics.Win.UltraWinGrid.RowLayoutSizing.Horizontal;
            ultraGridColumn1.RowLayoutColumnInfo.OriginX = 0;
            ultraGridColumn1.RowLayoutColumnInfo.OriginY = 0;
            ultraGridColumn1.RowLayoutColumnInfo.PreferredCellSize = new System.Drawing.Size(250, 0);
            ultraGridColumn1.RowLayoutColumnInfo.SpanX = 2;
            ultraGridColumn1.RowLayoutColumnInfo.SpanY = 1;
            ultraGridColumn1.SortIndicator = Infragistics.Win.UltraWinGrid.SortIndicator.Disabled;
            ultraGridColumn2.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
            ultraGridColumn2.Header.VisiblePosition = 1;
            ultraGridColumn2.RowLayoutColumnInfo.AllowCellSizing = Infragistics.Win.UltraWinGrid.RowLayoutSizing.Horizontal;
            ultraGridColumn2.RowLayoutColumnInfo.OriginX = 2;
            ultraGridColumn2.RowLayoutColumnInfo.OriginY = 0;
            ultraGridColumn2.RowLayoutColumnInfo.PreferredCellSize = new System.Drawing.Size(100, 0);
            ultraGridColumn2.RowLayoutColumnInfo.SpanX = 2;
            ultraGridColumn2.RowLayoutColumnInfo.SpanY = 1;
            ultraGridColumn2.SortIndicator = Infragistics.Win.UltraWinGrid.SortIndicator.Disabled;
            ultraGridColumn3.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
            ultraGridColumn3.Header.Caption = "";
            ultraGridColumn3.Header.VisiblePosition = 2;
            ultraGridColumn3.RowLayoutColumnInfo.AllowCellSizing = Infragistics.Win.UltraWinGrid.RowLayoutSizing.Horizontal;
            ultraGridColumn3.RowLayoutColumnInfo.MinimumCellSize = new System.Drawing.Size(100, 0);
            ultraGridColumn3.RowLayoutColumnInfo.OriginX = 4;
            ultraGridColumn3.RowLayoutColumnInfo.OriginY = 0;
            ultraGridColumn3.RowLayoutColumnInfo.PreferredCellSize = new System.Drawing.Size(100, 0);
            ultraGridColumn3.RowLayoutColumnInfo.SpanX = 2;
            ultraGridColumn3.RowLayoutColumnInfo.SpanY = 1;
            ultraGridColumn3.SortIndicator = Infragistics.Win.UltraWinGrid.SortIndicator.Disabled;
            ultraGridColumn4.Header.VisiblePosition = 3;
            ultraGridColumn4.Hidden = true;
            ultraGridBand1.Columns.AddRange(new object[] {
            ultraGridColumn1,
            ultraGridColumn2,
            ultraGridColumn3,
            ultraGridColumn4});
            ultraGridBand1.Header.Caption = "";
            ultraGridBand1.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.None;
            ultraGridBand1.Override.RowSizing = Infragistics.Win.UltraWinGrid.RowSizing.Fixed;
            ultraGridBand1.UseRowLayout = true;
            this.licensesGrid.DisplayLayout.BandsSerializer.Add(ultraGridBand1);
            this.licensesGrid.DisplayLayout.EmptyRowSettings.ShowEmptyRows = true;
            this.licensesGrid.DisplayLayout.EmptyRowSettings.Style = Infragistics.Win.UltraWinGrid.EmptyRowStyle.ExtendFirstCell;
            this.licensesGrid.DisplayLayout.MaxColScrollRegions = 1;
            this.licensesGrid.DisplayLayout.MaxRowScrollRegions = 1;
            this.licensesGrid.DisplayLayout.Override.AllowAddNew = Infragistics.Win.UltraWinGrid.AllowAddNew.No;
            this.licensesGrid.DisplayLayout.Override.AllowColMoving = Infragistics.Win.UltraWinGrid.AllowColMoving.NotAllowed;
            this.licensesGrid.DisplayLayout.Override.AllowColSizing = Infragistics.Win.UltraWinGrid.AllowColSizing.Free;
            this.licensesGrid.DisplayLayout.Override.AllowColSwapping = Infragistics.Win.UltraWinGrid.AllowColSwapping.NotAllowed;
            this.licensesGrid.DisplayLayout.Override.AllowDelete = Infragistics.Win.DefaultableBoolean.False;
            this.licensesGrid.DisplayLayout.Override.AllowGroupBy = Infragistics.Win.DefaultableBoolean.False;
            this.licensesGrid.DisplayLayout.Override.AllowMultiCellOperations = Infragistics.Win.UltraWinGrid.AllowMultiCellOperation.None;
            this.licensesGrid.DisplayLayout.Override.AllowRowFiltering = Infragistics.Win.DefaultableBoolean.False;
            this.licensesGrid.DisplayLayout.Override.AllowRowLayoutCellSizing = Infragistics.Win.UltraWinGrid.RowLayoutSizing.None;
            this.licensesGrid.DisplayLayout.Override.AllowRowLayoutCellSpanSizing = Infragistics.Win.Layout.GridBagLayoutAllowSpanSizing.None;
            this.licensesGrid.DisplayLayout.Override.AllowRowLayoutColMoving = Infragistics.Win.Layout.GridBagLayoutAllowMoving.None;
            this.licensesGrid.DisplayLayout.Override.AllowRowLayoutLabelSizing = Infragistics.Win.UltraWinGrid.RowLayoutSizing.None;
            this.licensesGrid.DisplayLayout.Override.AllowRowLayoutLabelSpanSizing = Infragistics.Win.Layout.GridBagLayoutAllowSpanSizing.None;
            this.licensesGrid.DisplayLayout.Override.AllowRowSummaries = Infragistics.Win.UltraWinGrid.AllowRowSummaries.False;
            this.licensesGrid.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.None;
            appearance14.BackColor = System.Drawing.Color.Transparent;
            this.licensesGrid.DisplayLayout.Override.CardAreaAppearance = appearance14;
            this.licensesGrid.DisplayLayout.Override.CellPadding = 3;
            this.licensesGrid.DisplayLayout.Override.ColumnAutoSizeMode = Infragistics.Win.UltraWinGrid.ColumnAutoSizeMode.None;
            this.licensesGrid.DisplayLayout.Override.FixedHeaderIndicator = Infragistics.Win.UltraWinGrid.FixedHeaderIndicator.Button;
            appearance16.TextHAlignAsString = "Left";
            this.licensesGrid.DisplayLayout.Override.HeaderAppearance = appearance16;
            this.licensesGrid.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.Select;
            appearance15.BorderColor = System.Drawing.Color.LightGray;
            appearance15.TextVAlignAsString = "Middle";
            this.licensesGrid.DisplayLayout.Override.RowAppearance = appearance15;
            this.licensesGrid.DisplayLayout.Override.RowSelectorHeaderStyle = Infragistics.Win.UltraWinGrid.RowSelectorHeaderStyle.None;
            this.licensesGrid.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
            appearance18.ForeColor = System.Drawing.Color.Black;
            this.licensesGrid.DisplayLayout.Override.SelectedRowAppearance = appearance18;
            this.licensesGrid.DisplayLayout.Override.SelectTypeCell = Infragistics.Win.UltraWinGrid.SelectType.Extended;
            this.licensesGrid.DisplayLayout.Override.SelectTypeCol = Infragistics.Win.UltraWinGrid.SelectType.None;
            this.licensesGrid.DisplayLayout.Override.SelectTypeRow = Infragistics.Win.UltraWinGrid.SelectType.None;
            this.licensesGrid.DisplayLayout.RowConnectorStyle = Infragistics.Win.UltraWinGrid.RowConnectorStyle.None;
            this.licensesGrid.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
            this.licensesGrid.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
            this.licensesGrid.DisplayLayout.TabNavigation = Infragistics.Win.UltraWinGrid.TabNavigation.NextControl;
            this.licensesGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.licensesGrid.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.licensesGrid.Location = new System.Drawing.Point(0, 0);
            this.licensesGrid.Name = "licensesGrid";
            this.licensesGrid.Size = new System.Drawing.Size(568, 189);
            this.licensesGrid.SyncWithCurrencyManager = false;
            this.licensesGrid.TabIndex = 16;
            this.licensesGrid.UpdateMode = Infragistics.Win.UltraWinGrid.UpdateMode.OnCellChange;
            this.licensesGrid.InitializeLayout += new Infragistics.Win.UltraWinGrid.InitializeLayoutEventHandler(this.licensesGrid_InitializeLayout);
            this.licensesGrid.BeforeEnterEditMode += new System.ComponentModel.CancelEventHandler(this.licensesGrid_BeforeEnterEditMode);
            // 
            // syncButton
            // 
            this.syncButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.syncButton.Location = new System.Drawing.Point(409, 251);
            this.syncButton.Name = "syncButton";
            this.syncButton.Size = new System.Drawing.Size(90, 23);
            this.syncButton.TabIndex = 4;
            this.syncButton.Text = "Synchronize";
            this.syncButton.UseVisualStyleBackColor = true;
            this.syncButton.Click += new System.EventHandler(this.syncButton_Click);
            // 
            // LicenseSynchronizationDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(592, 286);
            this.Controls.Add(this.syncButton);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.progressBar);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.mainLabel);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(300, 200);
            this.Name = "LicenseSynchronizationDialog";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Synchronize Licenses";
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.licensesGrid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.licensesDataSource)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
