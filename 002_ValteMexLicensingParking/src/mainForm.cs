/*
 * Fills the list once, at construction, with every license the Gen4 inventory returns, and
 * replaces the designer's English texts with resource strings. Deactivate asks confirmForm for
 * consent and credentials, sends all checked activation keys in one reset request through
 * ServiceCommunicator, and reports the outcome with ResetResultMessage and a matching icon.
 * Synchronize and Renew/Upgrade pass the checked licenses to their modal dialogs. The services
 * object fetched in the constructor serves both the inventory query and the renew/upgrade dialog.
 */
using Infragistics.Win.Misc;
using ValteMex.Licensing.Framework.LARW;
using ValteMex.Licensing.Gen4;
using ValteMex.Licensing.Gen4.Interfaces;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;

namespace ValteMex.Licensing.Parking
{
    /// <summary>
    /// Main window: the installed licenses from the Gen4 inventory, each with a check box. The
    /// Deactivate, Synchronize and Renew/Upgrade buttons act on the checked licenses and do
    /// nothing while none is checked.
    /// </summary>
    public class mainForm : System.Windows.Forms.Form
    {
        private IContainer components;
        private UltraLabel licensesLabel;
        private CheckedListBox licensesList;
        private UltraButton deactivateButton;
        private UltraButton syncButton;
        private UltraButton renewUpgradeButton;
        private UltraButton closeButton;

        private readonly ILicenseServices licServices;

        public mainForm()
        {
            // InitializeComponent must run first: it creates the controls whose texts the next
            // lines set, and the placeholder texts it assigns are overwritten here.
            this.InitializeComponent();
            this.licServices = new LicenseServiceSource().Services();

            Text = ResourceStringsUtility.GetResourceStringUnchecked("LICMCODE_AK0_1");
            this.deactivateButton.Text = ResourceStringsUtility.GetResourceStringUnchecked("LICMCODE_AK0_44");
            this.syncButton.Text = ResourceStringsUtility.GetResourceStringUnchecked("LICMCODE_AK0_66");
            this.renewUpgradeButton.Text = ResourceStringsUtility.GetResourceStringUnchecked("LICMCODE_AK0_3");
            this.closeButton.Text = ResourceStringsUtility.GetResourceStringUnchecked("LICMCODE_AK0_50");

            // Each ILicenseDetail is added as the item itself. The list shows its DisplayName
            // through DisplayMember, and CheckedLicenses relies on every item being an
            // ILicenseDetail when it casts them back.
            foreach (ILicenseDetail license in this.licServices.GetService<ILicenseInventory>().GetLicenses(null, null, null))
            {
                this.licensesList.Items.Add(license);
            }

            // With no licenses the heading says so, above the empty list.
            this.licensesLabel.Text = this.licensesList.Items.Count == 0
                ? ResourceStringsUtility.GetResourceString(ResourceStringsUtility.ResourceStringNames.NoProductsFound)
                : ResourceStringsUtility.GetResourceStringUnchecked("LICMCODE_AK0_2");
        }

        private List<ILicenseDetail> CheckedLicenses()
        {
            // CheckedItems come in list order, not in the order the boxes were checked.
            return this.licensesList.CheckedItems.Cast<ILicenseDetail>().ToList();
        }

        /// <summary>
        /// No response means the server was not reached; a response without failed keys means
        /// every license was deactivated; otherwise the licenses that stay active are named.
        /// </summary>
        internal static string ResetResultMessage(LicenseResetGen3Response response, IEnumerable<ILicenseDetail> licenses)
        {
            if (response == null)
            {
                return ResourceStringsUtility.GetResourceString(ResourceStringsUtility.ResourceStringNames.NetworkError);
            }
            if (response.FailedActivationKeys.Count == 0)
            {
                return ResourceStringsUtility.GetResourceString(ResourceStringsUtility.ResourceStringNames.ResetSuccess);
            }

            var message = new StringBuilder(ResourceStringsUtility.GetResourceString(ResourceStringsUtility.ResourceStringNames.ResetFailure));
            // The two line breaks leave a blank line between the failure text and the heading.
            message.Append(Environment.NewLine + Environment.NewLine);
            message.Append(ResourceStringsUtility.GetResourceString(ResourceStringsUtility.ResourceStringNames.UnableToDeactivateFollowingLicenses));
            // Only licenses from this request whose keys the server listed as failed are named,
            // each on its own indented line. Example: with A, B and C checked and only B's key
            // failed, the message ends with the heading and then '    B'. A failed key that
            // matches none of the given licenses adds nothing.
            foreach (ILicenseDetail license in licenses.Where(l => response.FailedActivationKeys.Contains(l.ActivationKey)))
            {
                message.Append(Environment.NewLine + "    " + license.DisplayName);
            }
            return message.ToString();
        }

        private void deactivateButton_Click(object sender, EventArgs e)
        {
            List<ILicenseDetail> licenses = this.CheckedLicenses();
            if (licenses.Count == 0)
            {
                return;
            }

            using (var confirm = new confirmForm())
            {
                confirm.ShowBulletedLicenseList(licenses);
                confirm.ShowDialog(this);
                // Nothing goes to the server unless the confirm form leaves deactivate true.
                if (!confirm.deactivate)
                {
                    return;
                }

                // One request carries the activation keys of all checked licenses, and the confirm
                // form's user and pass go with it.
                var request = new LicenseResetGen3Request();
                request.ActivationKeys.AddRange(licenses.Select(l => l.ActivationKey));
                var communicator = new ServiceCommunicator();
                communicator.SetResetClientParameters(confirm.user, confirm.pass, request);
                communicator.ResetLicenses();

                // The icon follows the same tests as the message: Information only for a response
                // with no failed keys, and Error both for no response and for a partial failure.
                MessageBox.Show(this, ResetResultMessage(communicator.ResetResponse, licenses), Text, MessageBoxButtons.OK,
                    communicator.ResetResponse != null && communicator.ResetResponse.FailedActivationKeys.Count == 0 ? MessageBoxIcon.Information : MessageBoxIcon.Error);
            }
        }

        private void syncButton_Click(object sender, EventArgs e)
        {
            List<ILicenseDetail> licenses = this.CheckedLicenses();
            if (licenses.Count == 0)
            {
                return;
            }

            using (var dialog = new LicenseSynchronizationDialog())
            {
                // SetLicenses must come before ShowDialog, which blocks until the dialog closes;
                // the using block then disposes the dialog.
                dialog.SetLicenses(licenses);
                dialog.ShowDialog(this);
            }
        }

        private void renewUpgradeButton_Click(object sender, EventArgs e)
        {
            List<ILicenseDetail> licenses = this.CheckedLicenses();
            if (licenses.Count == 0)
            {
                return;
            }

            // The renew/upgrade dialog gets the form's own services object rather than a new one.
            using (var dialog = new RenewUpgradeDialog(this.licServices))
            {
                dialog.SetLicenses(licenses);
                dialog.ShowDialog(this);
            }
        }

        private void closeButton_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// CheckOnClick makes one click toggle a box instead of first selecting the item. The list
        /// is anchored on all four sides so it grows with the window, while the buttons stay pinned
        /// to the bottom edge.
        /// </summary>
        private void InitializeComponent()
        {
            this.licensesLabel = new UltraLabel();
            this.licensesList = new CheckedListBox();
            this.deactivateButton = new UltraButton();
            this.syncButton = new UltraButton();
            this.renewUpgradeButton = new UltraButton();
            this.closeButton = new UltraButton();
            base.SuspendLayout();
            this.licensesLabel.Anchor = (AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);
            this.licensesLabel.Location = new Point(12, 12);
            this.licensesLabel.Name = "licensesLabel";
            this.licensesLabel.Size = new Size(436, 20);
            this.licensesLabel.TabIndex = 0;
            this.licensesLabel.Text = "Installed licenses:";
            this.licensesList.Anchor = (AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right);
            this.licensesList.CheckOnClick = true;
            this.licensesList.DisplayMember = "DisplayName";
            this.licensesList.IntegralHeight = false;
            this.licensesList.Location = new Point(12, 36);
            this.licensesList.Name = "licensesList";
            this.licensesList.Size = new Size(436, 210);
            this.licensesList.TabIndex = 1;
            this.deactivateButton.Anchor = (AnchorStyles.Bottom | AnchorStyles.Left);
            this.deactivateButton.Location = new Point(12, 258);
            this.deactivateButton.Name = "deactivateButton";
            this.deactivateButton.Size = new Size(85, 26);
            this.deactivateButton.TabIndex = 2;
            this.deactivateButton.Text = "Deactivate";
            this.deactivateButton.Click += new EventHandler(this.deactivateButton_Click);
            this.syncButton.Anchor = (AnchorStyles.Bottom | AnchorStyles.Left);
            this.syncButton.Location = new Point(103, 258);
            this.syncButton.Name = "syncButton";
            this.syncButton.Size = new Size(85, 26);
            this.syncButton.TabIndex = 3;
            this.syncButton.Text = "Synchronize";
            this.syncButton.Click += new EventHandler(this.syncButton_Click);
            this.renewUpgradeButton.Anchor = (AnchorStyles.Bottom | AnchorStyles.Left);
            this.renewUpgradeButton.Location = new Point(194, 258);
            this.renewUpgradeButton.Name = "renewUpgradeButton";
            this.renewUpgradeButton.Size = new Size(100, 26);
            this.renewUpgradeButton.TabIndex = 4;
            this.renewUpgradeButton.Text = "Renew/Upgrade";
            this.renewUpgradeButton.Click += new EventHandler(this.renewUpgradeButton_Click);
            this.closeButton.Anchor = (AnchorStyles.Bottom | AnchorStyles.Right);
            this.closeButton.Location = new Point(363, 258);
            this.closeButton.Name = "closeButton";
            this.closeButton.Size = new Size(85, 26);
            this.closeButton.TabIndex = 5;
            this.closeButton.Text = "Close";
            this.closeButton.Click += new EventHandler(this.closeButton_Click);
            base.AutoScaleDimensions = new SizeF(6f, 13f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.ClientSize = new Size(460, 296);
            base.Controls.Add(this.licensesLabel);
            base.Controls.Add(this.licensesList);
            base.Controls.Add(this.deactivateButton);
            base.Controls.Add(this.syncButton);
            base.Controls.Add(this.renewUpgradeButton);
            base.Controls.Add(this.closeButton);
            this.MinimumSize = new Size(400, 250);
            base.Name = "mainForm";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "License Manager";
            base.ResumeLayout(false);
        }
    }
}
