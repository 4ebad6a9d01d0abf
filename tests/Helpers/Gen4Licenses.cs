/*
 * Builds the license store the tests read. Write makes a fresh folder through Store.Fresh, saves
 * the given license elements under one licenses root in gen4.xml there, and points an environment
 * variable at that file, so each call replaces what earlier calls set. Two writes the pair of
 * licenses most tests use. Stored reads them back through the inventory service.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using ValteMex.Licensing.Gen4;
using ValteMex.Licensing.Gen4.Interfaces;

namespace Security.Tests.Helpers
{
    /// <summary>
    /// Writes a Gen4 license store of the test's own and points the Gen4 stand-in at it.
    /// </summary>
    internal static class Gen4Licenses
    {
        public const string CatTools = "Kiwi CatTools KW1";
        public const string Syslog = "Kiwi Syslog Server";

        /// <summary>
        /// Returns the store folder; the first license is the maintained one with key AAAA-1111,
        /// the second the evaluation with BBBB-2222.
        /// </summary>
        public static string Two()
        {
            return Write(
                new XElement("license", new XAttribute("displayName", CatTools), new XAttribute("activationKey", "AAAA-1111"), new XAttribute("thumbprint", "TP-1"),
                    new XAttribute("productName", "KiwiCatTools"), new XAttribute("licenseVersion", 3), new XAttribute("type", "Maintained")),
                new XElement("license", new XAttribute("displayName", Syslog), new XAttribute("activationKey", "BBBB-2222"), new XAttribute("thumbprint", "TP-2"),
                    new XAttribute("productName", "KiwiSyslog"), new XAttribute("licenseVersion", 9), new XAttribute("type", "Evaluation")));
        }

        /// <summary>
        /// The licenses of the store, as the Gen4 inventory reads them.
        /// </summary>
        public static List<ILicenseDetail> Stored()
        {
            return new LicenseServiceSource().Services().GetService<ILicenseInventory>().GetLicenses(null, null, null).ToList();
        }

        public static string Write(params XElement[] licenses)
        {
            string file = Path.Combine(Store.Fresh(), "gen4.xml");
            new XDocument(new XElement("licenses", licenses.Cast<object>().ToArray())).Save(file);
            Environment.SetEnvironmentVariable("VALTEMEX_GEN4_STORE", file);
            // The folder is returned, not the file; called with no licenses, the file holds an
            // empty licenses root.
            return Path.GetDirectoryName(file);
        }
    }
}
