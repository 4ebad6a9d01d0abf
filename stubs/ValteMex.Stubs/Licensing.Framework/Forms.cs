// Stand-in for the vendor's licensing framework ValteMex.Licensing.Framework: the activation wizard and
// the limitation form, as plain forms.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ValteMex.Licensing.Framework
{
    /// <summary>
    /// An activation-key box and an Activate button that asks the licence server, which refuses;
    /// the refusal is shown on the form.
    /// </summary>
    internal class ActivationWizard : Form
    {
        private readonly TextBox activationKey = new TextBox();
        private readonly Button activate = new Button();
        private readonly Label result = new Label();

        public ActivationWizard(string productName, string productVersion)
        {
            Text = "Activate " + productName + " " + productVersion;
            ClientSize = new Size(420, 150);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            Controls.Add(new Label { Text = "Activation key:", Location = new Point(12, 15), AutoSize = true });
            activationKey.Name = "activationKey";
            activationKey.Location = new Point(110, 12);
            activationKey.Size = new Size(298, 20);
            activate.Name = "activate";
            activate.Text = "Activate";
            activate.Location = new Point(333, 40);
            activate.Click += (sender, e) => result.Text = LicenseServer.Refuse("the activation key '" + activationKey.Text + "'");
            result.Name = "result";
            result.Location = new Point(12, 75);
            result.Size = new Size(396, 60);
            Controls.Add(activationKey);
            Controls.Add(activate);
            Controls.Add(result);
            AcceptButton = activate;
        }
    }

    /// <summary>
    /// The limitation text and product name, a button that closes the form (with the given text
    /// where there is one) and, where asked for, a button that opens the activation wizard.
    /// </summary>
    internal class LimitationForm : Form
    {
        public LimitationForm(string limitationText, string productName, string buttonText, string productVersion, bool showActivationButton, DateTime productRtmDate)
        {
            Text = productName;
            ClientSize = new Size(420, 150);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            Controls.Add(new Label { Name = "limitation", Text = limitationText, Location = new Point(12, 12), Size = new Size(396, 90) });
            Button close = new Button { Name = "close", Text = buttonText ?? "OK", Location = new Point(333, 115), DialogResult = DialogResult.OK };
            Controls.Add(close);
            AcceptButton = close;
            if (showActivationButton)
            {
                Button activate = new Button { Name = "activate", Text = "Activate...", Location = new Point(252, 115) };
                activate.Click += (sender, e) =>
                {
                    using (Form wizard = LicenseManager.GetActivationWizard(productName, productVersion, productRtmDate))
                        wizard.ShowDialog(this);
                };
                Controls.Add(activate);
            }
        }
    }
}
