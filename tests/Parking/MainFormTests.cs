/*
 * Tests the license manager's main window, both built directly and run through the program's Main
 * with Ui.Run handling each form in turn. RunLicenseManager, CheckAll and MessageText are shared
 * with the dialog tests. Each test writes the store first with Gen4Licenses, so the window lists
 * exactly the licenses that test put there.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Security.Tests.Helpers;
using ValteMex.Licensing.Framework.LARW;
using ValteMex.Licensing.Gen4.Interfaces;
using ValteMex.Licensing.Parking;
using Xunit;

namespace Security.Tests.Parking
{
    public class MainFormTests
    {
        internal static void RunLicenseManager(params Action<Form>[] handlers)
        {
            // Program is looked up by name in the window's assembly, and its non-public Main is
            // invoked with no arguments.
            MethodInfo main = typeof(mainForm).Assembly.GetType("ValteMex.Licensing.Parking.Program").GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static);
            Ui.Run(() => main.Invoke(null, null), handlers);
        }

        internal static void CheckAll(Form form)
        {
            // Checks every item so the next action applies to all listed licenses.
            CheckedListBox list = Ui.Find<CheckedListBox>(form, "licensesList");
            for (int i = 0; i < list.Items.Count; i++)
                list.SetItemChecked(i, true);
        }

        /// <summary>
        /// The text of a message box, which Mono's message box form keeps in a field of its own.
        /// </summary>
        internal static string MessageText(Form messageBox)
        {
            return (string)messageBox.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(messageBox);
        }

        [Fact]
        public void TheMainWindowListsTheInstalledLicenses()
        {
            Gen4Licenses.Two();
            using (var form = new mainForm())
            {
                // The list items are the license details themselves, in the order the store holds
                // them.
                Assert.Equal(new[] { Gen4Licenses.CatTools, Gen4Licenses.Syslog },
                    Ui.Find<CheckedListBox>(form, "licensesList").Items.Cast<ILicenseDetail>().Select(l => l.DisplayName));
                Assert.Equal("Installed licenses:", Ui.Find<Label>(form, "licensesLabel").Text);
            }
        }

        [Fact]
        public void WithNoLicensesTheMainWindowSaysNoneWereFound()
        {
            // Write with no elements leaves an empty licenses root, which gives the empty case.
            Gen4Licenses.Write();
            using (var form = new mainForm())
            {
                Assert.Empty(Ui.Find<CheckedListBox>(form, "licensesList").Items);
                Assert.Equal("No licensed products were found on this computer.", Ui.Find<Label>(form, "licensesLabel").Text);
            }
        }

        [Fact]
        public void DeactivatingTheCheckedLicensesIsRefusedAndNamesThem()
        {
            Gen4Licenses.Two();
            string confirmList = null, message = null;
            // The confirm dialog's own deactivate button carries the action on, and the refusal
            // arrives as a message box.
            RunLicenseManager(
                main => { CheckAll(main); Ui.Click(main, "deactivateButton"); },
                confirm => { confirmList = Ui.Find<RichTextBox>(confirm, "richTextBox1").Text; Ui.Click(confirm, "deactivateButton"); },
                messageBox => message = MessageText(messageBox));

            Assert.Contains(Gen4Licenses.CatTools, confirmList);
            Assert.Contains(Gen4Licenses.Syslog, confirmList);
            Assert.StartsWith("The license server did not deactivate the licenses.", message);
            Assert.Contains("These licenses stay active:", message);
            Assert.Contains(Gen4Licenses.CatTools, message);
            Assert.Contains(Gen4Licenses.Syslog, message);
        }

        [Fact]
        public void TheResetResponseDecidesTheMessage()
        {
            Gen4Licenses.Two();
            List<ILicenseDetail> licenses = Gen4Licenses.Stored();
            var partly = new LicenseResetGen3Response();
            // Only the second license's key is marked failed, so the message below must name that
            // license and not the first.
            partly.FailedActivationKeys.Add("BBBB-2222");

            // A null response yields the unreachable-server message, and an empty one the message
            // that all selected licenses were deactivated.
            Assert.StartsWith("The license server could not be reached.", mainForm.ResetResultMessage(null, licenses));
            Assert.Equal("The selected licenses were deactivated.", mainForm.ResetResultMessage(new LicenseResetGen3Response(), licenses));
            string failed = mainForm.ResetResultMessage(partly, licenses);
            Assert.Contains(Gen4Licenses.Syslog, failed);
            Assert.DoesNotContain(Gen4Licenses.CatTools, failed);
        }
    }
}
