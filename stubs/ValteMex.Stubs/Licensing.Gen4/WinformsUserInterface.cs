// Stand-in for the vendor's Gen4 licensing framework (ValteMex.Licensing.Gen4): the contact-details
// dialog that comes before a request to the licence server.
using System.Drawing;
using System.Windows.Forms;
using ValteMex.Licensing.Gen4.Interfaces;

namespace ValteMex.Licensing.Gen4.Management
{
    public class WinformsUserInterface
    {
        public WinformsUserInterface(ILicenseServices services)
        {
        }

        /// <summary>
        /// A plain contact-details dialog: OK returns true, Cancel false. The stand-in shows it
        /// whether or not the details are required.
        /// </summary>
        public bool ShowContactInfo(bool required)
        {
            using (var form = new Form())
            {
                form.Text = "Contact Details";
                form.ClientSize = new Size(340, 140);
                form.FormBorderStyle = FormBorderStyle.FixedDialog;
                form.StartPosition = FormStartPosition.CenterScreen;
                string[] fields = { "Name", "Email", "Phone" };
                for (int i = 0; i < fields.Length; i++)
                {
                    form.Controls.Add(new Label { Text = fields[i] + ":", Location = new Point(12, 15 + i * 28), AutoSize = true });
                    form.Controls.Add(new TextBox { Name = fields[i], Location = new Point(80, 12 + i * 28), Size = new Size(248, 20) });
                }
                var ok = new Button { Name = "ok", Text = "OK", DialogResult = DialogResult.OK, Location = new Point(172, 105) };
                var cancel = new Button { Name = "cancel", Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(253, 105) };
                form.Controls.Add(ok);
                form.Controls.Add(cancel);
                form.AcceptButton = ok;
                form.CancelButton = cancel;
                return form.ShowDialog() == DialogResult.OK;
            }
        }
    }
}
