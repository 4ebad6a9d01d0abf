/*
 * Runs the licensing UI as one instance per session: a named mutex in the session-local namespace
 * decides whether this process shows the main form or just a localized message. The UI culture is
 * set first so every resource string, including that message, follows it.
 */
using ValteMex.Licensing.Gen4.Utils;
using System;
using System.Threading;
using System.Windows.Forms;
namespace ValteMex.Licensing.Parking
{
    static class Program
    {
        static readonly string mutexName = @"Local\LicenseManagerApp";

        [STAThread]
        static void Main()
        {
            Mutex m = null;
            try
            {
                Thread.CurrentThread.CurrentUICulture = LocaleConfiguration.SuggestUiThreadLocale();
                bool fCreated;
                // fCreated is true only for the process that created the mutex, so a second launch
                // in the same session gets false; initiallyOwned is false, so nothing needs
                // releasing before Close.
                m = new Mutex(false, mutexName, out fCreated);
                if (fCreated)
                {
                    Application.EnableVisualStyles();
                    Application.SetCompatibleTextRenderingDefault(false);
                    Application.Run(new mainForm());
                }
                else
                    MessageBox.Show(ResourceStringsUtility.GetResourceStringUnchecked("LICMCODE_AK0_64"));
            }
            finally
            {
                if (m != null)
                {
                    m.Close();
                }
            }
        }
    }
}
