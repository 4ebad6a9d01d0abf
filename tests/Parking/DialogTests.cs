/*
 * Exercises the license manager's synchronization and renew/upgrade dialogs over the two-license
 * store each test instance writes. Some tests run the whole program through
 * MainFormTests.RunLicenseManager and click from form to form. Others build a dialog directly and
 * call its private stages by reflection. Clicks on grid cells are raised by calling the grid's
 * OnCellClick, and opened pages are detected by marks that small scripts leave beside them.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Infragistics.Win.UltraWinGrid;
using Security.Tests.Helpers;
using ValteMex.Licensing.Gen4.Interfaces;
using ValteMex.Licensing.Gen4.Models;
using ValteMex.Licensing.Parking;
using Xunit;

namespace Security.Tests.Parking
{
    public class DialogTests
    {
        private const BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Instance;
        /// <summary>
        /// Written for each test, since xUnit builds one instance per test; Pages puts its site
        /// folder inside it.
        /// </summary>
        private readonly string folder = Gen4Licenses.Two();

        private static List<string> Column(Form dialog, string key)
        {
            // Reads one column of every grid row by cell key, in row order.
            return Ui.Find<UltraGrid>(dialog, "licensesGrid").Rows.Cast<DataGridViewRow>().Select(r => (string)r.Cells[key].Value).ToList();
        }

        [Fact]
        public void SynchronizingTheCheckedLicensesEndsInTheRefusedStatus()
        {
            string completion = null;
            List<string> statuses = null;
            MainFormTests.RunLicenseManager(
                main => { MainFormTests.CheckAll(main); Ui.Click(main, "syncButton"); },
                dialog => Ui.Click(dialog, "syncButton"),
                contact => Ui.Click(contact, "ok"),
                messageBox =>
                {
                    completion = MainFormTests.MessageText(messageBox);
                    // The message box handler receives only the message box, so the dialog behind
                    // it is found among the open forms while it is still showing.
                    statuses = Column(Application.OpenForms.Cast<Form>().Single(f => f is LicenseSynchronizationDialog), "SyncStatus");
                });

            Assert.Equal("The license synchronization is complete.", completion);
            Assert.Equal(new[] { "Error", "Error" }, statuses);
        }

        [Theory]
        [InlineData(MaintCheckState.NoActions, LicenseSynchronizationDialog.SyncStage.GetStatus, 0, "Waiting", "Checking maintenance status")]
        [InlineData(MaintCheckState.Expired, LicenseSynchronizationDialog.SyncStage.GetNewLicense, 0, "Maintenance expired", "Getting the renewed license")]
        [InlineData(MaintCheckState.NoActions, LicenseSynchronizationDialog.SyncStage.Complete, 0, "Waiting", "")]
        [InlineData(MaintCheckState.Error, LicenseSynchronizationDialog.SyncStage.GetStatus, 0, "Error", "")]
        [InlineData(MaintCheckState.Up, LicenseSynchronizationDialog.SyncStage.GetStatus, 1, "Up to date", "")]
        [InlineData(MaintCheckState.Upgraded, LicenseSynchronizationDialog.SyncStage.Complete, 0, "Up to date", "")]
        [InlineData(MaintCheckState.Upgraded, LicenseSynchronizationDialog.SyncStage.Complete, 1, "Not updated", "")]
        public void EachStateAndStageGivesTheRowItsStatusAndOperation(MaintCheckState state, LicenseSynchronizationDialog.SyncStage stage, int row, string status, string operation)
        {
            List<ILicenseDetail> licenses = Gen4Licenses.Stored();
            using (var dialog = new LicenseSynchronizationDialog())
            {
                dialog.SetLicenses(licenses);
                var items = new List<MaintCheckResult> { new MaintCheckResult { License = licenses[row], Status = state } };
                // Only the row whose license is in items changes, and the check on 1 - row
                // confirms the other stays Waiting; for example Upgraded at Complete gives Up to
                // date on row 0 but Not updated on row 1.
                typeof(LicenseSynchronizationDialog).GetMethod("UpdateDialogStatus", Private).Invoke(dialog, new object[] { items, stage });

                Assert.Equal(status, Column(dialog, "SyncStatus")[row]);
                Assert.Equal(operation, Column(dialog, "Operation")[row]);
                Assert.Equal("Waiting", Column(dialog, "SyncStatus")[1 - row]);
            }
        }

        [Fact]
        public void TheUpgradeIsSkippedAfterACancelAndWhenEveryItemIsUpOrInError()
        {
            List<ILicenseDetail> licenses = Gen4Licenses.Stored();
            using (var dialog = new LicenseSynchronizationDialog())
            {
                Func<List<MaintCheckResult>, List<MaintCheckResult>> upgrade = items =>
                    (List<MaintCheckResult>)typeof(LicenseSynchronizationDialog).GetMethod("SyncStageUpgradeItems", Private).Invoke(dialog, new object[] { items });
                var settled = new List<MaintCheckResult>
                {
                    new MaintCheckResult { License = licenses[0], Status = MaintCheckState.Up },
                    new MaintCheckResult { License = licenses[1], Status = MaintCheckState.Error },
                };
                var open = new List<MaintCheckResult> { new MaintCheckResult { License = licenses[0], Status = MaintCheckState.Expired } };

                // null passes straight through. A list of only Up and Error items comes back as
                // the same list with its states kept, and an Expired item comes back in the same
                // list marked Error.
                Assert.Null(upgrade(null));
                Assert.Same(settled, upgrade(settled));
                Assert.Equal(MaintCheckState.Up, settled[0].Status);
                Assert.Same(open, upgrade(open));
                Assert.Equal(MaintCheckState.Error, open[0].Status);
            }
        }

        /// <summary>
        /// The renewal and upgrade pages of both licenses, under a site folder of this machine:
        /// each page is a script that leaves a mark when it is opened.
        /// </summary>
        private string[] Pages()
        {
            string site = Path.Combine(folder, "site");
            Directory.CreateDirectory(site);
            Environment.SetEnvironmentVariable("VALTEMEX_LICENSING_SITE", site);
            string[] pages =
            {
                "renew?product=KiwiCatTools&version=3&activationKey=AAAA-1111",
                "upgrade?product=KiwiCatTools&version=3&activationKey=AAAA-1111",
                "renew?product=KiwiSyslog&version=9&activationKey=BBBB-2222",
                "upgrade?product=KiwiSyslog&version=9&activationKey=BBBB-2222",
            };
            foreach (string page in pages)
            {
                // The script touches its own path plus .opened, so a page that is opened leaves
                // its mark beside it; the chmod below makes the script runnable.
                File.WriteAllText(Path.Combine(site, page), "#!/bin/sh\ntouch \"$0.opened\"\n");
                Process.Start("chmod", "+x '" + Path.Combine(site, page) + "'").WaitForExit();
            }
            // Returned as the paths of the marks, in the order of the pages.
            return pages.Select(page => Path.Combine(site, page + ".opened")).ToArray();
        }

        private static void ClickCell(Form dialog, int column, int row)
        {
            UltraGrid grid = Ui.Find<UltraGrid>(dialog, "licensesGrid");
            // Calls the protected OnCellClick by reflection, raising the event the grid would
            // raise for a mouse click on that cell.
            typeof(DataGridView).GetMethod("OnCellClick", Private).Invoke(grid, new object[] { new DataGridViewCellEventArgs(column, row) });
        }

        private static string[] Opened(string[] marks)
        {
            // The page runs in its own process, so the mark is given a second to appear before the
            // check.
            Thread.Sleep(1000);
            return marks.Where(File.Exists).Select(Path.GetFileName).ToArray();
        }

        [Fact]
        public void ARenewClickOpensThatLicensesRenewalPage()
        {
            string[] marks = Pages();
            // The cell click is queued with BeginInvoke so it runs after the handler returns,
            // while the dialog is showing; column 1 of row 1 must open only the second license's
            // renewal page.
            MainFormTests.RunLicenseManager(
                main => { MainFormTests.CheckAll(main); Ui.Click(main, "renewUpgradeButton"); },
                dialog => dialog.BeginInvoke(new Action(() => ClickCell(dialog, 1, 1))));

            Assert.Equal(new[] { "renew?product=KiwiSyslog&version=9&activationKey=BBBB-2222.opened" }, Opened(marks));
        }

        [Theory]
        [InlineData(1, "renew?product=KiwiCatTools&version=3&activationKey=AAAA-1111.opened")]
        [InlineData(2, "upgrade?product=KiwiCatTools&version=3&activationKey=AAAA-1111.opened")]
        [InlineData(0, null)]
        public void EachColumnOpensItsOwnPage(int column, string page)
        {
            string[] marks = Pages();
            using (var dialog = new RenewUpgradeDialog())
            {
                dialog.SetLicenses(Gen4Licenses.Stored());
                // Row 0 belongs to the first license, so columns 1 and 2 open its renewal and
                // upgrade pages.
                ClickCell(dialog, column, 0);
            }

            // Column 0 opens no page, so no mark is expected.
            Assert.Equal(page == null ? new string[0] : new[] { page }, Opened(marks));
        }
    }
}
