/*
 * Shows the status of one product license in a fixed-size, top-most dialog. InitLicenseDetails
 * turns the license into an RTF document, one AddTextValue paragraph per line, and loads it into
 * the rich text box. Close ends the application. Restart calls Program.RestartServices and then
 * ends the application, whatever that call did.
 */
using System;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using ValteMex.Licensing.Framework;
using Valtemex.Kiwi.CatTools.Licensor.Properties;
using System.Drawing.Drawing2D;
using System.ServiceProcess;
using System.Threading;
using System.ComponentModel;

namespace ValteMex.Kiwi.CatTools.Licensor
{
    public class MainForm : Form
    {
        /// <summary>
        /// License being reported; it may be null, and then the details read "Unknown" with a note
        /// that the license could not be loaded.
        /// </summary>
        private readonly IProductLicense _lic;
        private System.Windows.Forms.Button close;
        private System.Windows.Forms.PictureBox logoborder;
        private System.Windows.Forms.RichTextBox licenseDetails;
        private System.Windows.Forms.PictureBox logo;
        private System.Windows.Forms.Label logoTitle;
        private System.Windows.Forms.Button btnRestart;
        private System.Windows.Forms.Timer timer1;
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// InitializeComponent has to run before InitLicenseDetails, because the latter writes into
        /// the licenseDetails control that it creates.
        /// </summary>
        public MainForm(IProductLicense lic)
        {
            _lic = lic;
            InitializeComponent();
            InitLicenseDetails();

            // Keeps the dialog above other windows so it is not hidden behind the application it
            // reports on.
            this.TopMost = true;
        }

        #region Eventhandler methods
        private void logoborder_Paint(object sender, PaintEventArgs e)
        {
            // The strip is only 2 pixels high, so etching its top and bottom edges draws a single
            // divider line under the logo.
            ControlPaint.DrawBorder3D(e.Graphics, logoborder.ClientRectangle, Border3DStyle.Etched, Border3DSide.Top | Border3DSide.Bottom);
        }

        private void logoborder_Resize(object sender, EventArgs e)
        {
            // Repaints the whole strip after a resize so the etched edges span the new width.
            logoborder.Invalidate();
        }
        #endregion

        /// <summary>
        /// The document opens with the RTF header group here and is closed by the brace appended at
        /// the end; everything between is a run of paragraphs from AddTextValue.
        /// </summary>
        protected void InitLicenseDetails()
        {
            StringBuilder rtfText = new StringBuilder();
            rtfText.Append(@"{\rtf1 ");

            // With no license, only the version title, a blank line and the "Unknown" type are
            // shown.
            if (_lic == null)
            {
                AddTextValue(rtfText, String.Format("Kiwi CatTools v{0}", LicenseInfo.VersionDisplayString),null);
                AddTextValue(rtfText, null, null);

                AddTextValue(rtfText, "License Type:", "Unknown");
                AddTextValue(rtfText, null, "\t(The license could not be loaded)");
            }
            else
            {
                // The name's trailing code is swapped for a readable edition name, e.g. "Kiwi
                // CatTools KW25" becomes "Kiwi CatTools Site License". If no listed suffix
                // matches, no title line is written at all.
                if (_lic.DisplayName.EndsWith("KW1"))
                    AddTextValue(rtfText, _lic.DisplayName.Replace("KW1", "Single Install"), null);
                else if (_lic.DisplayName.EndsWith("KW25"))
                    AddTextValue(rtfText, _lic.DisplayName.Replace("KW25", "Site License"), null);
                else if (_lic.DisplayName.EndsWith("KW50"))
                    AddTextValue(rtfText, _lic.DisplayName.Replace("KW50", "Country License"), null);
                else if (_lic.DisplayName.EndsWith("KW150"))
                    AddTextValue(rtfText, _lic.DisplayName.Replace("KW150", "Global License"), null);

                // Empty paragraph that separates the title from the detail lines.
                AddTextValue(rtfText, null, null);

                AddTextValue(rtfText, "License Type:", _lic.LicenseType.ToString());
                if (!String.IsNullOrEmpty(_lic.ActivationKey))
                    AddTextValue(rtfText, "Activation Key:", _lic.ActivationKey);

                // Days left are shown only for these three time-limited license types.
                if (_lic.LicenseType == LicenseType.Evaluation || _lic.LicenseType == LicenseType.HybridEval || _lic.LicenseType == LicenseType.Vendor)
                {
                    AddTextValue(rtfText, "Days Left:", _lic.ExpirationDaysLeft.ToString());
                }
            }
            rtfText.Append(@"}");

            licenseDetails.Rtf = rtfText.ToString();
        }

        /// <summary>
        /// Writes one paragraph: the name in bold via \b and \b0, then a tab and the value, then
        /// \par. ("License Type:", "Evaluation") gives "\b License Type:\b0 \tEvaluation \par".
        /// With both null or empty, only " \par" is written, which is a blank line.
        /// </summary>
        protected void AddTextValue(StringBuilder sb, String name, String value)
        {
            if (!String.IsNullOrEmpty(name))
                sb.Append(@"\b " + name +@"\b0 ");
            if (!String.IsNullOrEmpty(value))
                sb.Append("\t" + value);
            sb.Append(@" \par");
        }

        private void close_Click(object sender, EventArgs e)
        {
            // Application.Exit ends the whole program, not only this form.
            Application.Exit();
        }

        /// <summary>
        /// Both exception types are ignored, so the application exits whether or not the restart
        /// succeeded.
        /// </summary>
        private void restart_click(object sender, EventArgs e)
        {
            try
            {
                Program.RestartServices();
            }
            catch (InvalidOperationException)
            {
            }
            catch (Win32Exception)
            {
            }

            Application.Exit();
        }


        private void ShowError(string caption, Exception ex)
        {
            MessageBox.Show(
                this, 
                "There was an error restarting the services." + Environment.NewLine + Environment.NewLine + ex.Message,
                caption, 
                MessageBoxButtons.OK,
                MessageBoxIcon.Warning
                );
        }


        /// <summary>
        /// Releases the designer's component container, which owns timer1, before the base form is
        /// disposed.
        /// </summary>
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
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.close = new System.Windows.Forms.Button();
            this.logoborder = new System.Windows.Forms.PictureBox();
            this.licenseDetails = new System.Windows.Forms.RichTextBox();
            this.logo = new System.Windows.Forms.PictureBox();
            this.logoTitle = new System.Windows.Forms.Label();
            this.btnRestart = new System.Windows.Forms.Button();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.logoborder)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.logo)).BeginInit();
            this.SuspendLayout();
            // 
            // close
            // 
            this.close.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.close.BackColor = System.Drawing.SystemColors.ControlLight;
            this.close.Location = new System.Drawing.Point(411, 254);
            this.close.Name = "close";
            this.close.Size = new System.Drawing.Size(75, 23);
            this.close.TabIndex = 0;
            this.close.Text = "Close";
            this.close.UseVisualStyleBackColor = true;
            this.close.Click += new System.EventHandler(this.close_Click);
            // 
            // logoborder
            // 
            this.logoborder.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.logoborder.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.logoborder.Location = new System.Drawing.Point(0, 58);
            this.logoborder.Margin = new System.Windows.Forms.Padding(0);
            this.logoborder.Name = "logoborder";
            this.logoborder.Size = new System.Drawing.Size(493, 2);
            this.logoborder.TabIndex = 3;
            this.logoborder.TabStop = false;
            this.logoborder.Paint += new System.Windows.Forms.PaintEventHandler(this.logoborder_Paint);
            this.logoborder.Resize += new System.EventHandler(this.logoborder_Resize);
            // 
            // licenseDetails
            // 
            this.licenseDetails.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.licenseDetails.Location = new System.Drawing.Point(8, 72);
            this.licenseDetails.Name = "licenseDetails";
            this.licenseDetails.Size = new System.Drawing.Size(478, 176);
            this.licenseDetails.TabIndex = 4;
            this.licenseDetails.Text = "";
            this.licenseDetails.WordWrap = false;
            // 
            // logo
            // 
            this.logo.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.logo.Location = new System.Drawing.Point(-2, 0);
            this.logo.Margin = new System.Windows.Forms.Padding(0);
            this.logo.Name = "logo";
            this.logo.Size = new System.Drawing.Size(493, 58);
            this.logo.TabIndex = 5;
            this.logo.TabStop = false;
            // 
            // logoTitle
            // 
            this.logoTitle.AutoSize = true;
            this.logoTitle.BackColor = System.Drawing.Color.Transparent;
            this.logoTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.logoTitle.Location = new System.Drawing.Point(12, 9);
            this.logoTitle.Name = "logoTitle";
            this.logoTitle.Size = new System.Drawing.Size(115, 17);
            this.logoTitle.TabIndex = 6;
            this.logoTitle.Text = "License Status";
            // 
            // btnRestart
            // 
            this.btnRestart.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnRestart.BackColor = System.Drawing.SystemColors.ControlLight;
            this.btnRestart.Location = new System.Drawing.Point(244, 254);
            this.btnRestart.Name = "btnRestart";
            this.btnRestart.Size = new System.Drawing.Size(161, 23);
            this.btnRestart.TabIndex = 1;
            this.btnRestart.Text = "Restart CatTools";
            this.btnRestart.UseVisualStyleBackColor = true;
            this.btnRestart.Click += new System.EventHandler(this.restart_click);
            // 
            // timer1
            // 
            this.timer1.Interval = 1000;
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(491, 282);
            this.Controls.Add(this.logoTitle);
            this.Controls.Add(this.logo);
            this.Controls.Add(this.licenseDetails);
            this.Controls.Add(this.logoborder);
            this.Controls.Add(this.btnRestart);
            this.Controls.Add(this.close);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "MainForm";
            this.ShowIcon = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Kiwi CatTools";
            ((System.ComponentModel.ISupportInitialize)(this.logoborder)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.logo)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }

}
