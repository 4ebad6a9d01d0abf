using System;
using System.IO;
using System.Windows.Forms;
using Security.Tests.Helpers;
using ValteMex.Licensing.Framework;
using ValteMex.Licensing.KiwiCatTools.COMWrapper;
using Xunit;

namespace Security.Tests.ComWrapper
{
    public class ComWrapperTests
    {
        private static readonly DateTime Rtm = new DateTime(2012, 10, 26);
        private readonly string store = Store.Fresh();
        private readonly LicenseManagerWrapper manager = new LicenseManagerWrapper();

        [Fact]
        public void AnInteractiveReadStartsTheEvaluationThatLaterReadsReturn()
        {
            ProductLicenseWrapper first = manager.GetLicense("KiwiCatTools", "3", true, Rtm);
            ProductLicenseWrapper again = manager.GetLicense("KiwiCatTools", "3", false, Rtm);

            Assert.Equal(LicenseTypeWrapper.Evaluation, again.LicenseType);
            Assert.Equal("KiwiCatTools", again.ProductName);
            Assert.Equal("3", again.ProductVersion);
            Assert.Equal(first.DisplayName, again.DisplayName);
            Assert.Equal(DateTime.Today.AddDays(30), again.Expiration);
            Assert.Equal(30, again.ExpirationDaysLeft);
            Assert.False(again.Upgradable);
            Assert.Equal(0, again.CheckoutFeature("Devices", 5));
            Assert.Equal(0, again.CheckinFeature("Devices", 5));
        }

        [Fact]
        public void NothingIsStoredWithoutTheVendor()
        {
            Assert.Throws<ValteMexLicensingException>(
                () => manager.StoreLicense("KiwiCatTools", "3", LicenseTypeWrapper.Commercial, new byte[] { 1, 2, 3 }));
            Assert.Throws<ProductLicenseNotFoundException>(() => manager.GetLicense("KiwiCatTools", "3", false, Rtm));
        }

        [Fact]
        public void ARemovedEvaluationComesBackWithItsFirstDay()
        {
            string day = DateTime.Today.AddDays(-10).ToString("yyyy-MM-dd");
            File.WriteAllLines(Path.Combine(store, "KiwiCatTools-3.evaluation"), new[] { day, day, "stored" });

            Assert.False(manager.RemoveLicense("KiwiCatTools", "3", -1));
            Assert.True(manager.RemoveLicense("KiwiCatTools", "3", 0));
            Assert.False(manager.RemoveLicense("KiwiCatTools", "3", 0));
            Assert.Throws<ProductLicenseNotFoundException>(() => manager.GetLicense("KiwiCatTools", "3", false, Rtm));
            Assert.Equal(20, manager.GetLicense("KiwiCatTools", "3", true, Rtm).ExpirationDaysLeft);
        }

        [Fact]
        public void TheLimitationFormShowsItsTextAndItsActivationButtonOpensTheWizard()
        {
            string limitation = null, button = null, wizardTitle = null;
            Ui.Run(() => manager.ShowLimitationEx("Only 5 devices.", "Close", "KiwiCatTools", "3", true, Rtm),
                form =>
                {
                    limitation = Ui.Find<Label>(form, "limitation").Text;
                    button = Ui.Find<Button>(form, "close").Text;
                    Ui.Click(form, "activate");
                },
                wizard => wizardTitle = wizard.Text);

            Assert.Equal("Only 5 devices.", limitation);
            Assert.Equal("Close", button);
            Assert.Equal("Activate KiwiCatTools 3", wizardTitle);

            using (Form form = manager.GetShowLimitationForm("Only 5 devices.", "KiwiCatTools"))
                Assert.Empty(form.Controls.Find("activate", true));
        }
    }
}
