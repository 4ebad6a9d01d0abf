/*
 * Confirmation dialog that shows the given licenses as a bulleted list and stores the user's
 * choice in the public deactivate field, which the caller reads after the form closes. The
 * constructor replaces the designer texts with resource strings, and both button handlers set
 * deactivate and then close the form.
 */
using Infragistics.Win.Misc;
using ValteMex.Licensing.Gen4.Interfaces;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ValteMex.Licensing.Parking
{
    public class confirmForm : System.Windows.Forms.Form
    {
        private IContainer components;
        private PictureBox pictureBox1;
        private UltraLabel confirmLabel;
        private RichTextBox richTextBox1;
        private UltraButton confirmCancelBut;
        private UltraButton deactivateButton;

        /// <summary>
        /// Stays false unless the deactivate button is clicked; the cancel handler also sets it to
        /// false explicitly.
        /// </summary>
        public bool deactivate;
        public string user;
        public string pass;

        public confirmForm()
        {
            this.InitializeComponent();
            this.confirmLabel.Text = ResourceStringsUtility.GetResourceString(ResourceStringsUtility.ResourceStringNames.AreYouSureYouWantToDeactivate);

            // Giving the box the form's colour, together with the borderless style set in
            // InitializeComponent, makes the list look like part of the dialog.
            this.richTextBox1.BackColor = BackColor;

            this.confirmLabel.Text = ResourceStringsUtility.GetResourceStringUnchecked("LICMCODE_AK0_51");
            this.confirmCancelBut.Text = ResourceStringsUtility.GetResourceStringUnchecked("LICMCODE_AK0_52");
            this.deactivateButton.Text = ResourceStringsUtility.GetResourceStringUnchecked("LICMCODE_AK0_44");
            Text = ResourceStringsUtility.GetResourceStringUnchecked("LICMCODE_AK0_53");
        }

        /// <summary>
        /// Appends RichTextBox with text and a bullet for each license from given collection.
        /// </summary>
        public void ShowBulletedLicenseList(IEnumerable<ILicenseDetail> licenses)
        {
            // Bullet settings apply to text inserted while SelectionBullet is true. Each
            // SelectedText assignment inserts at the caret, so names appear in enumeration order,
            // one per line, and an empty collection leaves the box empty.
            this.richTextBox1.Clear();
            this.richTextBox1.SelectionBullet = true;
            this.richTextBox1.SelectionIndent = 10;
            this.richTextBox1.BulletIndent = 15;
            foreach (ILicenseDetail license in licenses)
            {
                this.richTextBox1.SelectedText = license.DisplayName + Environment.NewLine;
            }

            this.richTextBox1.SelectionBullet = false;
            // Selects all text to force it to black, then collapses the selection to the start so
            // nothing is left highlighted.
            this.richTextBox1.SelectAll();
            this.richTextBox1.SelectionColor = Color.Black;
            this.richTextBox1.Select(0, 0);
            this.richTextBox1.ReadOnly = true;
        }

        private void confirmOkButton_Click(object sender, EventArgs e)
        {
            this.deactivate = true;
            this.Close();
        }

        private void confirmForm_Load(object sender, EventArgs e)
        {
        }

        private void confirmCancelBut_Click(object sender, EventArgs e)
        {
            this.deactivate = false;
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
        /// Builds and lays out the controls; the constructor later overwrites the English texts set
        /// here, and only the cancel button carries a DialogResult.
        /// </summary>
        private void InitializeComponent()
        {
            var componentResourceManager = new ComponentResourceManager(typeof(confirmForm));
            this.pictureBox1 = new PictureBox();
            this.confirmLabel = new UltraLabel();
            this.richTextBox1 = new RichTextBox();
            this.confirmCancelBut = new UltraButton();
            this.deactivateButton = new UltraButton();
            ((ISupportInitialize)this.pictureBox1).BeginInit();
            base.SuspendLayout();
            this.pictureBox1.Anchor = AnchorStyles.None;
            this.pictureBox1.Image = (Image)componentResourceManager.GetObject("pictureBox1.Image");
            this.pictureBox1.Location = new Point(12, 12);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new Size(32, 32);
            this.pictureBox1.TabIndex = 20;
            this.pictureBox1.TabStop = false;
            this.confirmLabel.Anchor = AnchorStyles.None;
            this.confirmLabel.Location = new Point(50, 12);
            this.confirmLabel.Name = "confirmLabel";
            this.confirmLabel.Size = new Size(306, 38);
            this.confirmLabel.TabIndex = 19;
            this.confirmLabel.Text = "You have selected the following Application license(s) for deactivation:";
            this.richTextBox1.Anchor = AnchorStyles.None;
            this.richTextBox1.BorderStyle = BorderStyle.None;
            this.richTextBox1.BulletIndent = 3;
            this.richTextBox1.Cursor = Cursors.Default;
            this.richTextBox1.ImeMode = ImeMode.NoControl;
            this.richTextBox1.Location = new Point(50, 64);
            this.richTextBox1.Name = "richTextBox1";
            this.richTextBox1.ScrollBars = RichTextBoxScrollBars.Vertical;
            this.richTextBox1.Size = new Size(306, 105);
            this.richTextBox1.TabIndex = 18;
            this.richTextBox1.Text = "";
            this.confirmCancelBut.Anchor = (AnchorStyles.Top | AnchorStyles.Right);
            this.confirmCancelBut.DialogResult = DialogResult.Cancel;
            this.confirmCancelBut.Location = new Point(271, 177);
            this.confirmCancelBut.Name = "confirmCancelBut";
            this.confirmCancelBut.Size = new Size(85, 26);
            this.confirmCancelBut.TabIndex = 17;
            this.confirmCancelBut.Text = "Cancel";
            this.confirmCancelBut.Click += new EventHandler(this.confirmCancelBut_Click);
            this.deactivateButton.Anchor = (AnchorStyles.Top | AnchorStyles.Right);
            this.deactivateButton.Location = new Point(180, 177);
            this.deactivateButton.Name = "deactivateButton";
            this.deactivateButton.Size = new Size(85, 26);
            this.deactivateButton.TabIndex = 16;
            this.deactivateButton.Text = "Deactivate";
            this.deactivateButton.Click += new EventHandler(this.confirmOkButton_Click);
            base.AutoScaleDimensions = new SizeF(6f, 13f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.AutoSize = true;
            base.ClientSize = new Size(368, 213);
            base.ControlBox = false;
            base.Controls.Add(this.pictureBox1);
            base.Controls.Add(this.confirmLabel);
            base.Controls.Add(this.richTextBox1);
            base.Controls.Add(this.confirmCancelBut);
            base.Controls.Add(this.deactivateButton);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            base.Name = "confirmForm";
            this.ShowIcon = false;
            base.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Confirm License Deactivation";
            base.Load += new EventHandler(this.confirmForm_Load);
            ((ISupportInitialize)this.pictureBox1).EndInit();
            base.ResumeLayout(false);
        }
    }
}
