using System;
using ValteMex.Licensing.KiwiCatTools.COMWrapper;

namespace ComWrapperExample
{
    /// <summary>
    /// Reads the Kiwi CatTools license through the COM wrapper as a COM client would, tries to
    /// store a license and check a feature out, then shows the limitation form.
    /// </summary>
    static class Program
    {
        [STAThread]
        static void Main()
        {
            var rtm = new DateTime(2012, 10, 26);
            var manager = new LicenseManagerWrapper();

            ProductLicenseWrapper license = manager.GetLicense("KiwiCatTools", "3", true, rtm);
            Console.WriteLine("License type:   " + license.LicenseType);
            Console.WriteLine("Display name:   " + license.DisplayName);
            Console.WriteLine("Expiration:     " + license.Expiration.ToString("yyyy-MM-dd"));
            Console.WriteLine("Days left:      " + license.ExpirationDaysLeft);

            try
            {
                manager.StoreLicense("KiwiCatTools", "3", LicenseTypeWrapper.Commercial, new byte[] { 1, 2, 3 });
                Console.WriteLine("StoreLicense:   stored");
            }
            catch (Exception ex)
            {
                Console.WriteLine("StoreLicense:   " + ex.Message);
            }

            Console.WriteLine("Checked out:    " + license.CheckoutFeature("Devices", 5) + " of 5 Devices");

            manager.ShowLimitationEx("The evaluation allows a limited number of devices.", "Close",
                "KiwiCatTools", "3", true, rtm);
        }
    }
}
