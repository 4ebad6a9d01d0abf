/*
 * Is the licensing tool's entry point. Main configures logging, reads the command-line switches,
 * then calls RunLicensingWindow, which looks up the license and, unless in silent mode, runs the
 * activation wizard. Main repeats the lookup with the third argument set to true when no license
 * came back or an evaluation has run out. It then shows MainForm unless express mode or
 * skipStatusScreen is set. Frm_Obj is set by Main before RunLicensingWindow reads it.
 * RestartServices is called from MainForm's restart button.
 */
using System;
using System.Windows.Forms;
using ValteMex.Licensing.Framework;
using LicenseManager = ValteMex.Licensing.Framework.LicenseManager;
using System.Reflection;
using System.Security.AccessControl;
using System.Security.Principal;
using System.IO;
using System.ComponentModel;
using System.ServiceProcess;
using System.Threading;

namespace ValteMex.Kiwi.CatTools.Licensor
{
    static class Program
    {
        static readonly ValteMex.Logging.Log _log = new ValteMex.Logging.Log();
        /// <summary>
        /// Becomes "FromHelp" when that argument is passed, and RunLicensingWindow then checks the
        /// existing license before opening the wizard.
        /// </summary>
        static string Frm_Obj = "";
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            // Visual styles and text rendering must be set before any window is created, here the
            // wizard and the status form.
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(true);

            // The log configuration sits beside the executable, e.g. "Tool.exe" reads
            // "Tool.exe.config".
            string configPath = string.Format("{0}.config", Assembly.GetEntryAssembly().Location);
            ValteMex.Logging.Log.Configure(configPath);

            // Express mode is on for -s, /s, -Express or /Express in any letter case (see
            // FindArg).
            bool isExpress = FindArg(args, "s") >= 0 || FindArg(args, "Express") >= 0;

            foreach (string arg in args)
            {
                // Unlike FindArg, this needs the bare word "FromHelp", with no - or / prefix and
                // in exact case.
                if (arg == "FromHelp")
                {
                    Frm_Obj = "FromHelp";
                    break;
                }
                else continue;                
            }

            IProductLicense lic = RunLicensingWindow(isExpress);

            try
            {
                // Fallback lookup, with the third argument true where RunLicensingWindow passes
                // false.
                if (lic == null)
                {
                    
                        LicenseManager lm = null;
                        lm = new LicenseManager();

                        lic = lm.GetLicense(LicenseInfo.ApplicationName, LicenseInfo.Version, true, LicenseInfo.BuildTime);

                    
                }
                // An evaluation with zero or fewer days left triggers the same fallback lookup.
                // Any exception in this block is ignored, so lic can still be null when the form
                // is shown, which then reports it as unknown.
                if (lic.LicenseType == LicenseType.Evaluation)
                {
                    if (lic.ExpirationDaysLeft <= 0)
                    {
                        
                            LicenseManager lm = null;
                            lm = new LicenseManager();

                            lic = lm.GetLicense(LicenseInfo.ApplicationName, LicenseInfo.Version, true, LicenseInfo.BuildTime);

                      
                    }
                }
            }
            catch (Exception ex)
            {
            }

            // Express mode never shows the status form.
            if (isExpress)
                return;


            // The status form is shown unless -skipStatusScreen or /skipStatusScreen is given.
            if (FindArg(args, "skipStatusScreen") < 0)
            {

                Application.Run(new MainForm(lic));
            }
            
        }

        /// <summary>
        /// Returns the zero-based index of the first argument that, after trimming, starts with -
        /// or / and whose rest equals name ignoring case, or -1 if none does. i is raised before
        /// the checks, so i - 1 is the index. For args {"x", " /S "} and name "s", the result is 1.
        /// Arguments shorter than 2 characters, such as a bare "-", are skipped.
        /// </summary>
        private static int FindArg(string[] args, string name)
        {
            int i = 0;
            foreach (string arg in args)
            {
                i++;
                string sanitized = arg.Trim();
                if (sanitized.Length < 2)
                    continue;

                if (sanitized.Substring(0, 1) != "-" && sanitized.Substring(0, 1) != "/")
                    continue;

                if (sanitized.Substring(1).Equals(name, StringComparison.OrdinalIgnoreCase))
                    return i - 1;
            }

            return -1;
        }

        /// <summary>
        /// First probes the license store. If the manager cannot be set up
        /// (NullReferenceException), it shows an error and ends the process with exit code 1. A
        /// licensing exception drops the manager so that a new one is built below.
        /// </summary>
        private static IProductLicense RunLicensingWindow(bool silentMode)
        {
            IProductLicense lic = null;
            LicenseManager licManager = null;

            try
            {
                licManager = new LicenseManager();
                lic =
                   licManager.GetLicense(
                       LicenseInfo.ApplicationName, LicenseInfo.Version, false, LicenseInfo.BuildTime);
            }
            catch (ProductLicenseNotFoundException)
            {}
            catch (NullReferenceException)
            {
                MessageBox.Show("Could not initialize license manager.", "Licensing Error",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                Environment.Exit(1);
            }
            catch (ValteMexLicensingException)
            {
                licManager = null;
            }


            finally
            {
                lic = null;
            }
            // In silent mode no window opens and the result is always null.
            if (silentMode)
                return null;

            try
            {
                Form activationWizard;

                if (licManager == null)
                    licManager = new LicenseManager();

                // Coming from help, a Permanent or HybridPerm license whose maintenance ends after
                // now is returned without the wizard, and a null lookup returns null. Every other
                // case falls through to the wizard.
                if (Frm_Obj == "FromHelp")
                {
                    try
                    {
                        lic = licManager.GetLicense(LicenseInfo.ApplicationName, LicenseInfo.Version, false, LicenseInfo.BuildTime);
                        if (lic != null)
                        {
                            if (lic.LicenseType == LicenseType.Permanent || lic.LicenseType == LicenseType.HybridPerm)
                                if (lic.MaintenanceExpiration > DateTime.Now)
                                    return lic;
                        }
                        else
                            return null;
                    }
                    catch (Exception e)
                    { 
                    
                    }
                }
                lic = null;
                // Uses a new manager for the wizard and the final lookup.
                licManager = new LicenseManager();



                // Application.Run blocks until the wizard closes, and the license is read again
                // afterwards so that a key activated in the wizard is picked up.
                activationWizard = LicenseManager.GetActivationWizard(LicenseInfo.ApplicationName,
                                                                    LicenseInfo.Version.ToString(),
                                                                    LicenseInfo.BuildTime);
                Application.Run(activationWizard);
                lic = licManager.GetLicense(LicenseInfo.ApplicationName, LicenseInfo.Version, false, LicenseInfo.BuildTime);

            }
            catch (NullReferenceException)
            {
                // Here Application.Exit is used instead of Environment.Exit, so the method still
                // returns lic to Main.
                MessageBox.Show("Could not initialize license manager.", "Licensing Error",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                Application.Exit();
            }
            catch (ProductLicenseNotFoundException)
            {}
            catch (ValteMexLicensingException)
            {
                
                    // After a licensing error the wizard is shown modally, then the lookup is
                    // tried once more; if that throws, lic keeps its earlier value.
                    Form activationWizard;

                    activationWizard = LicenseManager.GetActivationWizard(LicenseInfo.ApplicationName,
                                                                        LicenseInfo.Version,
                                                                        LicenseInfo.BuildTime);
                    activationWizard.ShowDialog();
                try
                {
                    lic = licManager.GetLicense(LicenseInfo.ApplicationName, LicenseInfo.Version, false, LicenseInfo.BuildTime);
                }
                catch (Exception ex)
                { }


            }

            return lic;
        }

        /// <summary>
        /// Works in three stages, each in its own try. It restarts the "CatTools" service on the
        /// local machine, asks running CatTools GUI processes to close, then launches the GUI again
        /// after 3 seconds. It returns true once a launch call succeeds and false if it throws; a
        /// failed service restart only shows a message.
        /// </summary>
        internal static bool RestartServices()
        {
            // "." means the local machine.
            ServiceController[] scList = ServiceController.GetServices(".");

            ServiceController service = null;
            try
            {
                foreach (ServiceController sc in scList)
                {
                    if (sc.ServiceName.Equals("CatTools", StringComparison.OrdinalIgnoreCase))
                    {
                        service = sc;
                        break;
                    }
                }

                if (service != null)
                {
                    // Disposes the controller after the restart.
                    using (ServiceController ct = service)
                    {
                        // A running or pending service is stopped first, with a wait of up to 30
                        // seconds; a timeout or failure there is caught below and shown as the
                        // message.
                        if (service.Status != ServiceControllerStatus.Stopped)
                        {
                            service.Stop();
                            service.WaitForStatus(ServiceControllerStatus.Stopped, TimeSpan.FromSeconds(30));
                        }
                        service.Start();
                    }
                }
            }
            catch(Exception ex)
            {
                MessageBox.Show("Kiwi CatTools Licensing Application is not able to Restart the Service Proberly. Please do it through Manager Console");
            }
            try
            {
                System.Diagnostics.Process[] Cattools_process;
                // The executable found in the startup folder decides which process name is closed:
                // "CatTools" if CatTools.exe exists, otherwise "CatTools_Manager".
                if (File.Exists(Application.StartupPath + "\\CatTools.exe"))
                    Cattools_process = System.Diagnostics.Process.GetProcessesByName("CatTools");
                else
                    Cattools_process = System.Diagnostics.Process.GetProcessesByName("CatTools_Manager");
                foreach (var p in Cattools_process)
                {
                    // Sends a close request to the main window, waits only 10 ms, then releases
                    // the process handle; the process is not killed.
                    p.CloseMainWindow();
                    p.WaitForExit(10);
                    p.Close();
                }
            }
            catch (Exception ex)
            { }
            try
            {
                // Pauses 3 seconds so the closed instances and the service can settle before
                // relaunching.
                Thread.Sleep(3000);
                if (File.Exists(Application.StartupPath + "\\CatTools.exe"))
                {
                    System.Diagnostics.Process.Start(Application.StartupPath + "\\CatTools.exe");
                    return true;
                }
                else
                {
                    // If CatTools_Manager.exe is also missing, Process.Start throws and the method
                    // returns false.
                    System.Diagnostics.Process.Start(Application.StartupPath + "\\CatTools_Manager.exe");
                    return true;
                }
            }
            catch (Exception ex)
            {
                return false;
            }
        }
    }
}
