// Stand-in for the vendor's licensing framework ValteMex.Licensing.Framework: the license manager over
// a local license store. Only an evaluation can come into being; stored licenses need the vendor.
using System;
using System.Globalization;
using System.IO;
using System.Windows.Forms;

namespace ValteMex.Licensing.Framework
{
    public class LicenseManager
    {
        /// <summary>
        /// How long an evaluation runs from its first day.
        /// </summary>
        public const int EvaluationDays = 30;

        private const uint EvaluationFamilyId = 0;
        private const string DateFormat = "yyyy-MM-dd";

        /// <summary>
        /// The store folder: the setting VALTEMEX_LICENSE_STORE, else a folder in the user's local
        /// application data.
        /// </summary>
        public static string StoreFolder
        {
            get
            {
                return Environment.GetEnvironmentVariable("VALTEMEX_LICENSE_STORE")
                    ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "ValteMex", "Licenses");
            }
        }

        /// <summary>
        /// Returns the stored license. With none stored it throws ProductLicenseNotFoundException,
        /// but an interactive read starts the evaluation of a product and version that never had
        /// one, and brings a removed evaluation back with its first day.
        /// </summary>
        public IProductLicense GetLicense(string productName, string productVersion, bool interactive, DateTime productRtmDate)
        {
            string path = EvaluationPath(productName, productVersion);
            string[] record = File.Exists(path) ? File.ReadAllLines(path) : null;
            bool stored = record != null && record[2] == "stored";
            if (!stored && !interactive)
                throw new ProductLicenseNotFoundException("No license of " + productName + " " + productVersion + " is stored.");

            // The record keeps the first day and the last day seen; a clock set back counts from the
            // last day seen, so no date gives more days.
            DateTime today = DateTime.Today;
            DateTime firstDay = today;
            if (record != null)
            {
                firstDay = DateTime.ParseExact(record[0], DateFormat, CultureInfo.InvariantCulture);
                DateTime lastSeen = DateTime.ParseExact(record[1], DateFormat, CultureInfo.InvariantCulture);
                if (lastSeen > today)
                    today = lastSeen;
            }
            WriteRecord(path, firstDay, today);
            return new EvaluationLicense(productName, productVersion, firstDay.AddDays(EvaluationDays), today);
        }

        /// <summary>
        /// A license's bytes must be verified by the vendor, which this stand-in cannot do: it
        /// always refuses.
        /// </summary>
        public void StoreLicense(string productName, string productVersion, LicenseType type, byte[] licenseBytes)
        {
            throw new ValteMexLicensingException(
                "The license of " + productName + " " + productVersion + " was not stored: only the vendor can verify its bytes.");
        }

        /// <summary>
        /// Removes the stored license of that family and says whether it did. The evaluation's
        /// first day stays recorded.
        /// </summary>
        public bool RemoveLicense(string productName, string productVersion, uint licenseFamilyId)
        {
            string path = EvaluationPath(productName, productVersion);
            if (licenseFamilyId != EvaluationFamilyId || !File.Exists(path))
                return false;

            string[] record = File.ReadAllLines(path);
            if (record[2] != "stored")
                return false;

            File.WriteAllLines(path, new[] { record[0], record[1], "removed" });
            return true;
        }

        public static Form GetActivationWizard(string productName, string productVersion, DateTime productRtmDate)
        {
            return new ActivationWizard(productName, productVersion);
        }

        public static Form GetShowLimitationForm(string limitationText, string productName)
        {
            return new LimitationForm(limitationText, productName, null, null, false, DateTime.MinValue);
        }

        public static void ShowLimitation(string limitationText, string productName)
        {
            ShowLimitation(limitationText, productName, (string)null);
        }

        public static void ShowLimitation(string limitationText, string productName, string buttonText)
        {
            using (Form form = new LimitationForm(limitationText, productName, buttonText, null, false, DateTime.MinValue))
                form.ShowDialog();
        }

        public static void ShowLimitation(string limitationText, string buttonText, string productName, string productVersion, bool showActivationButton, DateTime productRtmDate)
        {
            using (Form form = new LimitationForm(limitationText, productName, buttonText, productVersion, showActivationButton, productRtmDate))
                form.ShowDialog();
        }

        private static string EvaluationPath(string productName, string productVersion)
        {
            return Path.Combine(StoreFolder, productName + "-" + productVersion + ".evaluation");
        }

        private static void WriteRecord(string path, DateTime firstDay, DateTime lastSeen)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllLines(path, new[]
            {
                firstDay.ToString(DateFormat, CultureInfo.InvariantCulture),
                lastSeen.ToString(DateFormat, CultureInfo.InvariantCulture),
                "stored",
            });
        }
    }
}
