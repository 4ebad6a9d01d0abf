/*
 * Runs the licensing diagnostic packages and logs each test result. When certain combinations of
 * test outcomes point to a damaged license store, it asks the user whether to repair it.
 * RunTestRuns drives the flow: it runs the Testing package, prints the results and matches named
 * test results to choose at most one repair. After a repair it reruns the Logging and Testing
 * packages and reports the outcome in a message box. The Fix methods and SetAccessPrivileges wrap
 * repair actions so that exceptions are logged instead of propagated, and the static logger is the
 * only shared state.
 */
using ValteMex.Licensing.Gen4;
using ValteMex.Licensing.Gen4.Analysis;
using ValteMex.Licensing.Gen4.Analysis.RepairActions;
using ValteMex.Licensing.Gen4.Analysis.Tasks;
using ValteMex.Licensing.Gen4.Extensions;
using ValteMex.Licensing.Gen4.Interfaces;
using ValteMex.Licensing.Gen4.Models;
using ValteMex.Licensing.Parking;
using ValteMex.Logging;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

namespace ValteMex.Licensing.Parking
{
    internal static class DiagnosticsHelper
    {
        /// <summary>
        /// Single logger shared by every method in this class.
        /// </summary>
        private static readonly Log log = new Log();

        /// <summary>
        /// Resolves a new diagnostic runner from the license service container on each call, queues
        /// only the Logging package and returns the runner's results as they are.
        /// </summary>
        internal static List<IDiagnosticResult> RunLoggingTasks()
        {
            var runner = new LicenseServiceSource().Services().GetService<IDiagnosticRunner>();
            runner.Add(DiagnosticPackage.Logging);
            return runner.Run();
        }

        /// <summary>
        /// Works like RunLoggingTasks but runs the Testing package; summary is the single overall
        /// outcome that Summarize folds from all results, and RunTestRuns uses it to decide whether
        /// a repair is needed.
        /// </summary>
        internal static List<IDiagnosticResult> RunTestingTasks(out TestRunResult summary)
        {
            var runner = new LicenseServiceSource().Services().GetService<IDiagnosticRunner>();
            runner.Add(DiagnosticPackage.Testing);
            List<IDiagnosticResult> results = runner.Run();
            summary = results.Summarize();
            return results;
        }

        /// <summary>
        /// Writes a framed block to the log: the overall result first, then one line per test in
        /// the order the results are enumerated.
        /// </summary>
        private static void PrintTestResults(IEnumerable<IDiagnosticResult> results, TestRunResult overalResult)
        {
            log.Info("====================================================================");
            log.InfoFormat("Overall test result: {0}", overalResult);
            log.Info("--------------------------------------------------------------------");
            log.Info("Detailed test results:");
            foreach (IDiagnosticResult result in results)
            {
                string resultString = result.Result.ToString();
                // Failed results are upper-cased so they stand out among the other outcome names
                // in the log.
                if (result.Result == TestRunResult.Failed)
                {
                    resultString = resultString.ToUpperInvariant();
                }

                log.InfoFormat("Test '{0}' - result: {1}", result.Task.Name, resultString);
            }
            log.Info("====================================================================");
        }

        /// <summary>
        /// Entry point for the interactive check; mainForm only owns the final success or failure
        /// dialog after a repair, while the repair prompts and the generic error are shown without
        /// an owner.
        /// </summary>
        internal static void RunTestRuns(Form mainForm)
        {
            List<IDiagnosticResult> results = RunTestingTasks(out TestRunResult summaryResult);
            // Set when a repair prompt was shown, even if the user declined, so the generic error
            // at the end is not shown on top of it.
            bool fixOffered = false;

            log.Info("Starting test runs");
            PrintTestResults(results, summaryResult);
            log.Info("Test runs finished");

            // A passing summary means there is nothing to repair, and no dialog is shown.
            if (summaryResult == TestRunResult.Passed)
            {
                return;
            }

            bool fixRun = false;
            // GetResult can yield null for a named test; those cases fall back to
            // default(TestRunResult) so every comparison below works on a plain value.
            TestRunResult fileExists = results.GetResult("LicenseStoreFileExistsTestRun") ?? default(TestRunResult);
            TestRunResult fileNonZero = results.GetResult("LicenseStoreFileHasNonZeroSizeTestRun") ?? default(TestRunResult);
            TestRunResult storeHash = results.GetResult("ReadRegistryHashTestRun") ?? default(TestRunResult);
            // Malformed store: the file exists but is empty and its hash cannot be read, for
            // example Exists=Passed, NonZero=Failed, ReadHash=Failed. Only this exact combination
            // offers to delete and rebuild the store.
            if (fileExists == TestRunResult.Passed && fileNonZero == TestRunResult.Failed && storeHash == TestRunResult.Failed)
            {
                fixOffered = true;
                log.Error("Malformed store detected, offering automatic repair option");
                // Yes is the default button; any other answer leaves fixRun false, so no recheck
                // runs.
                if (MessageBox.Show(ResourceStringsUtility.GetResourceStringUnchecked("LICMCODE_AK0_59"), ResourceStringsUtility.GetResourceStringUnchecked("LICMCODE_AK0_60"),
                    MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1) == DialogResult.Yes)
                {
                    log.Info("Trying automatic repair...");
                    fixRun = true;
                    FixMalformedStore();
                }
            }
            else
            {
                // Reached only when the malformed-store pattern did not match, so at most one
                // repair is offered per run.
                TestRunResult decryptedStore = results.GetResult("DecryptStoreFileTestRun") ?? default(TestRunResult);
                TestRunResult compareHashes = results.GetResult("CompareHashesTestRun") ?? default(TestRunResult);
                // Corrupted store: the file decrypts and the stored hash can be read, but the two
                // hashes differ, so only the hash is rewritten and no data is deleted.
                if (decryptedStore == TestRunResult.Passed && storeHash == TestRunResult.Passed && compareHashes == TestRunResult.Failed)
                {
                    fixOffered = true;
                    log.Error("Corrupted store detected, offering automatic repair option");
                    if (MessageBox.Show(ResourceStringsUtility.GetResourceStringUnchecked("LICMCODE_AK0_59"), ResourceStringsUtility.GetResourceStringUnchecked("LICMCODE_AK0_60"),
                        MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1) == DialogResult.Yes)
                    {
                        log.Info("Trying automatic repair...");
                        fixRun = true;
                        FixHashMismatch();
                    }
                }
            }

            // After a repair attempt the whole diagnosis runs again, so the final dialog reflects
            // the repaired state rather than the first results.
            if (fixRun)
            {
                log.Info("Integrity check after automatic repair...");
                RunLoggingTasks();
                log.Info("Starting test runs");
                results = RunTestingTasks(out summaryResult);
                log.Info("Test runs finished");
                PrintTestResults(results, summaryResult);

                if (summaryResult == TestRunResult.Passed)
                {
                    MessageBox.Show(mainForm, ResourceStringsUtility.GetResourceStringUnchecked("LICMCODE_AK0_61"), ResourceStringsUtility.GetResourceStringUnchecked("LICMCODE_AK0_60"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                else
                {
                    MessageBox.Show(mainForm, ResourceStringsUtility.GetResourceStringUnchecked("LICMCODE_AK0_62"), ResourceStringsUtility.GetResourceStringUnchecked("LICMCODE_AK0_60"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                }

                // Returning here keeps the generic error below from appearing after the repair
                // outcome dialog.
                return;
            }

            // With no repair run, the generic error is suppressed in one case only: the license
            // file is missing, the registry key opens and the key holds no values. Any other mix,
            // such as a missing file together with a key that cannot be opened, shows the error
            // unless a repair was already offered.
            TestRunResult licfileExists = results.GetResult("LicenseStoreFileExistsTestRun") ?? default(TestRunResult);
            TestRunResult regOpenOk = results.GetResult("OpenRegistryKeyTestRun") ?? default(TestRunResult);
            TestRunResult regKeyValuesOk = results.GetResult("RegistryKeyNotEmptyTestRun") ?? default(TestRunResult);
            if (licfileExists != TestRunResult.Failed || regOpenOk != TestRunResult.Passed || regKeyValuesOk != TestRunResult.Failed)
            {
                if (!fixOffered)
                {
                    MessageBox.Show(ResourceStringsUtility.GetResourceStringUnchecked("LICMCODE_AK0_63"), ResourceStringsUtility.GetResourceStringUnchecked("LICMCODE_AK0_60"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        /// <summary>
        /// Deletes the store file and the registry hash, then initialises the store again. Each
        /// step has its own try, so a failure in one step is logged and the next step still runs;
        /// the outer catch covers creating the repair actions.
        /// </summary>
        private static void FixMalformedStore()
        {
            try
            {
                var actionDeleteStore = new DeleteLicenseStoreRepairAction();
                var actionDeleteHash = new DeleteHashRepairAction();

                log.Debug("Deleting malformed file");
                try
                {
                    actionDeleteStore.PerformRepair();
                } 
                catch (System.Exception ex)
                {
                    log.Error("File operation failed", ex);
                }

                log.Debug("Deleting registry data");
                try
                {
                    actionDeleteHash.PerformRepair();
                }
                catch (System.Exception ex)
                {
                    log.Error("Registry operation failed", ex);
                }

                try
                {
                    log.Debug("Running GetStoreDebug");
                    LicenseStoreHelper.InitStoreDebug();
                }
                catch (System.Exception ex)
                {
                    log.Error("Error during GetStoreDebug", ex);
                }
            }
            catch (System.Exception ex)
            {
                log.Error("Validating data integrity", ex);
            }
        }

        /// <summary>
        /// Rewrites the ancillary store hash through the repair action; any exception is logged and
        /// swallowed, and the retest in RunTestRuns then shows whether the repair worked.
        /// </summary>
        private static void FixHashMismatch()
        {
            try
            {
                var actionFixRegistry = new FixAncillaryStoreHashRepairAction();
                actionFixRegistry.PerformRepair();
            }
            catch (System.Exception ex)
            {
                log.Error("Validating data integrity", ex);
            }
        }

        /// <summary>
        /// Applies the file and registry privilege repairs independently: each runs only when its
        /// target exists, and an exception in the file step does not stop the registry step.
        /// </summary>
        internal static void SetAccessPrivileges()
        {
            log.Debug("Setting file privileges...");
            try
            {
                if (File.Exists(LicenseStoreTask.LicenseStoreFileName))
                {
                    var setFilePrivileges = new SetFilePrivilegesRepairAction();
                    setFilePrivileges.PerformRepair();
                } 
                else
                {
                    log.Debug("Can not set privileges, because file does not exists");
                }
            }
            catch (System.Exception ex)
            {
                log.Error("Exception occurred when trying to set file privileges", ex);
            }

            log.Debug("Setting registry privileges...");
            var setRegistryPrivileges = new SetRegistryPrivilegesRepairAction();
            try
            {
                // A null from GetSwKey is treated as a missing key, so the repair is skipped
                // instead of attempted.
                if (RegistryTask.GetSwKey() != null)
                    setRegistryPrivileges.PerformRepair();
                else
                    log.Debug("Can not set privileges, because registry key does not exists");
            }
            catch (System.Exception ex)
            {
                log.Error("Exception occurred when trying to set registry privileges", ex);
            }
        }
    }
}
