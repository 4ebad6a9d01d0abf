/*
 * Drives the licensor program through its Main entry, reached by reflection, and checks both what
 * the screen shows and what lands in the license store. Each test first gives itself an empty
 * store with Store.Fresh, then hands Ui.Run one handler per form it expects, in the order the
 * forms open; a form with no handler left fails the run. After the run, StoredLicense reads the
 * store again to see what the program left there. The last tests build the status window directly
 * from a License whose values they set.
 */
using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Security.Tests.Helpers;
using ValteMex.Kiwi.CatTools.Licensor;
using ValteMex.Licensing.Framework;
using Xunit;
using LicenseManager = ValteMex.Licensing.Framework.LicenseManager;

namespace Security.Tests.Licensor
{
    public class LicensorTests
    {
        private const string Wizard = "Activate KiwiCatTools 3";

        private static void Main(params string[] args)
        {
            // Frm_Obj is set once per process by the program; each run here starts as a new process would.
            typeof(Program).GetField("Frm_Obj", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, "");
            // Invoke passes args as Main's single string array parameter; an exception thrown in
            // Main reaches the test wrapped in a TargetInvocationException.
            typeof(Program).GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { args });
        }

        private static int FindArg(string[] args, string name)
        {
            // Returns the index of the first argument that matches name, or -1, as the cases of
            // the FindArg test show.
            return (int)typeof(Program).GetMethod("FindArg", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { args, name });
        }

        private static IProductLicense StoredLicense()
        {
            // Reads from the folder that the test's Store.Fresh call pointed at, so it sees only
            // what this run wrote.
            return new LicenseManager().GetLicense(LicenseInfo.ApplicationName, LicenseInfo.Version, false, LicenseInfo.BuildTime);
        }

        private static string StatusText(Form form)
        {
            return Ui.Find<RichTextBox>(form, "licenseDetails").Text;
        }

        [Fact]
        public void StartShowsTheWizardThenTheStatusOfTheEvaluationItStarted()
        {
            Store.Fresh();
            string status = null;
            Ui.Run(() => Main(),
                wizard => { Assert.Equal(Wizard, wizard.Text); wizard.Close(); },
                statusWindow => { status = StatusText(statusWindow); Ui.Click(statusWindow, "close"); });

            Assert.Contains("License Type:\tEvaluation", status);
            Assert.Contains("Days Left:\t30", status);
            Assert.Equal(30, StoredLicense().ExpirationDaysLeft);
        }

        [Fact]
        public void ActivatingInTheWizardIsRefusedAndTheEvaluationRuns()
        {
            Store.Fresh();
            string refusal = null;
            Ui.Run(() => Main(),
                wizard =>
                {
                    Ui.Find<TextBox>(wizard, "activationKey").Text = "ABCD-1234";
                    Ui.Click(wizard, "activate");
                    // Queued after the click that Ui.Click queued, so the result label is read
                    // only once the activate click has run.
                    wizard.BeginInvoke(new Action(() => { refusal = Ui.Find<Label>(wizard, "result").Text; wizard.Close(); }));
                },
                statusWindow => Ui.Click(statusWindow, "close"));

            Assert.Contains("refused", refusal);
            Assert.Contains("ABCD-1234", refusal);
            Assert.Equal(LicenseType.Evaluation, StoredLicense().LicenseType);
        }

        [Theory]
        [InlineData("-s")]
        [InlineData("/Express")]
        public void ExpressModeShowsNoWindowAndStartsTheEvaluation(string arg)
        {
            Store.Fresh();
            // No handlers are given, so any window that opens fails the run as an unexpected form.
            Ui.Run(() => Main(arg));

            Assert.Equal(LicenseType.Evaluation, StoredLicense().LicenseType);
        }

        [Fact]
        public void SkipStatusScreenShowsOnlyTheWizard()
        {
            Store.Fresh();
            // Only one handler, so a status window opening after the wizard would fail the run.
            Ui.Run(() => Main("-skipStatusScreen"), wizard => wizard.Close());

            Assert.Equal(30, StoredLicense().ExpirationDaysLeft);
        }

        [Fact]
        public void FromHelpShowsTheWizardForAnEvaluation()
        {
            Store.Fresh();
            new LicenseManager().GetLicense(LicenseInfo.ApplicationName, LicenseInfo.Version, true, LicenseInfo.BuildTime);
            Ui.Run(() => Main("FromHelp"),
                wizard => { Assert.Equal(Wizard, wizard.Text); wizard.Close(); },
                statusWindow => Ui.Click(statusWindow, "close"));
        }

        [Fact]
        public void AnExpiredEvaluationStaysExpired()
        {
            string folder = Store.Fresh();
            // Both dates sit 40 days back, ten past the 30 days a fresh evaluation shows in the
            // first test; the status must read 0, since a negative count would not match.
            string day = DateTime.Today.AddDays(-40).ToString("yyyy-MM-dd");
            File.WriteAllLines(Path.Combine(folder, "KiwiCatTools-3.evaluation"), new[] { day, day, "stored" });
            string status = null;
            Ui.Run(() => Main(),
                wizard => wizard.Close(),
                statusWindow => { status = StatusText(statusWindow); Ui.Click(statusWindow, "close"); });

            Assert.Contains("Days Left:\t0", status);
        }

        /// <summary>
        /// " /S " matches s at index 1, so surrounding spaces and case are ignored; --s, a bare s
        /// and a different name do not match; an empty name matches neither a lone dash nor a lone
        /// slash.
        /// </summary>
        [Theory]
        [InlineData(new[] { "x", " /S " }, "s", 1)]
        [InlineData(new[] { "-EXPRESS" }, "Express", 0)]
        [InlineData(new[] { "s", "--s", "Express" }, "s", -1)]
        [InlineData(new[] { "-", "/" }, "", -1)]
        public void FindArgMatchesDashOrSlashAndTheNameInAnyCase(string[] args, string name, int index)
        {
            Assert.Equal(index, FindArg(args, name));
        }

        /// <summary>
        /// A plain IProductLicense whose properties the tests set directly, so MainForm can be
        /// built without the store; the feature methods do nothing.
        /// </summary>
        private class License : IProductLicense
        {
            public LicenseType LicenseType { get; set; }
            public string ProductName { get; set; }
            public string ProductVersion { get; set; }
            public string DisplayName { get; set; }
            public string ActivationKey { get; set; }
            public DateTime Expiration { get; set; }
            public int ExpirationDaysLeft { get; set; }
            public bool Upgradable { get; set; }
            public DateTime MaintenanceExpiration { get; set; }
            public LicenseFeature GetFeature(string featureName) { return null; }
            public ulong CheckoutFeature(string featureName, ulong instances) { return 0; }
            public ulong CheckinFeature(string featureName, ulong instances) { return 0; }
        }

        [Theory]
        [InlineData("Kiwi CatTools KW1", "Kiwi CatTools Single Install")]
        [InlineData("Kiwi CatTools KW25", "Kiwi CatTools Site License")]
        [InlineData("Kiwi CatTools KW50", "Kiwi CatTools Country License")]
        [InlineData("Kiwi CatTools KW150", "Kiwi CatTools Global License")]
        [InlineData("Kiwi CatTools", "")]
        public void TheStatusNamesTheProductLineFromTheDisplayNameSuffix(string displayName, string productLine)
        {
            var license = new License { DisplayName = displayName, LicenseType = LicenseType.Permanent, ActivationKey = "KEY-1" };
            using (var form = new MainForm(license))
            {
                // The first line of the status text is the product line, blank when the display
                // name has no KW suffix.
                string[] lines = StatusText(form).Split('\n');
                Assert.Equal(productLine, lines[0].Trim());
                Assert.Contains("License Type:\tPermanent", StatusText(form));
                Assert.Contains("Activation Key:\tKEY-1", StatusText(form));
                Assert.DoesNotContain("Days Left", StatusText(form));
            }
        }

        /// <summary>
        /// HybridPerm is the one case here whose days left stay hidden even though they are set.
        /// </summary>
        [Theory]
        [InlineData(LicenseType.Evaluation, true)]
        [InlineData(LicenseType.HybridEval, true)]
        [InlineData(LicenseType.Vendor, true)]
        [InlineData(LicenseType.HybridPerm, false)]
        public void OnlyTimeLimitedTypesShowTheDaysLeft(LicenseType type, bool showsDays)
        {
            // An empty activation key leaves out the Activation Key line, as the last check shows.
            var license = new License { DisplayName = "Kiwi CatTools KW1", LicenseType = type, ExpirationDaysLeft = 12, ActivationKey = "" };
            using (var form = new MainForm(license))
            {
                Assert.Equal(showsDays, StatusText(form).Contains("Days Left:\t12"));
                Assert.DoesNotContain("Activation Key", StatusText(form));
            }
        }

        [Fact]
        public void WithNoLicenseTheStatusSaysItCouldNotBeLoaded()
        {
            // A null license still builds the form; the status reports an Unknown type.
            using (var form = new MainForm(null))
            {
                Assert.Contains("License Type:\tUnknown", StatusText(form));
                Assert.Contains("(The license could not be loaded)", StatusText(form));
            }
        }
    }
}
