using System;
using System.Collections.Generic;
using System.Text;
using Microsoft.Win32;
using ValteMex.Licensing.Framework;
using ValteMex.Licensing.Framework.Logging;
using ValteMex.Licensing.Framework.LARW;

namespace ValteMex.Licensing.Parking
{
    /// <summary>
    /// Reads and deletes license data kept as registry values under SW2002_ROOT. Keys are opened
    /// writable and come back null when absent or unreadable.
    /// </summary>
    public static class RegistryHelper
    {
        #region Fields

        /// <summary>
        /// Full path including the hive. GetRegistryHive strips the hive part before OpenSubKey.
        /// </summary>
        public const string SW2002_ROOT = @"HKEY_LOCAL_MACHINE\SOFTWARE\ValteMex.Net\ValteMex 2002";
        private const string KEY_LICENSE = "License";
        private const string KEY_SERIAL = "Serial";
        public const string KEY_USERINFO = "User Info";
        public const string VALUE_CUSTOMER_ID = "Customer ID";
        private const string VALUE_NAME = "Name";
        private const string VALUE_PHONE = "Phone";
        private const string VALUE_EMAIL = "E-Mail";

        #endregion

        #region Local Classes

        /// <summary>
        /// Holds one value read from the registry. Value yields text only for string data; DWord,
        /// binary and multi-string data give null.
        /// </summary>
        public class RegistryValueWrapper
        {
            #region Fields

            private string name; 				// Value Name
            private object valueValue; 			// Actual value
            private string valueString; 		// String version of the value.
            private RegistryValueKind regValKind;

            #endregion

            /// <summary>
            /// Gets the name of the registry value.
            /// </summary>
            public string Name
            {
                get { return this.name; }
            }

            /// <summary>
            /// Gets a string representation of the value's data.
            /// </summary>
            public string Value
            {
                get
                {
                    // A null result is not stored, so for non-string data the cast is repeated on
                    // each read.
                    if (this.valueString == null)
                    {
                        this.valueString = this.valueValue as string;
                    }
                    return this.valueString;
                }
            }

            /// <summary>
            /// Creates a new instance of the <see cref="RegistryValueWrapper"/> class.
            /// </summary>
            /// <param name="name"></param>
            /// <param name="value"></param>
            /// <param name="rvk"></param>
            public RegistryValueWrapper(string name, object value, RegistryValueKind rvk)
            {
                this.name = name;
                this.valueValue = value;
                this.regValKind = rvk;
            }
        }
        #endregion

        #region Registry/Static Properties

        /// <summary>
        /// Gets the root registry key for license codes.
        /// </summary>
        public static RegistryKey LicensesKey
        {
            // Each read opens a new writable handle. The result is null if the key is missing or
            // cannot be opened.
            get
            {
                // Get the key for our licensing system.
                return GetRegistryKey(string.Format(@"{0}\{1}", SW2002_ROOT, KEY_LICENSE));
            }
        }

        /// <summary>
        /// Gets the user serials key.
        /// </summary>
        public static RegistryKey SerialsKey
        {
            get
            {
                // Get the key for our licensing system.
                return GetRegistryKey(string.Format(@"{0}\{1}", SW2002_ROOT, KEY_SERIAL));
            }
        }

        /// <summary>
        /// Gets the user information key.
        /// </summary>
        public static RegistryKey UserInfoKey
        {
            get
            {
                // Get the key for our licensing system.
                return GetRegistryKey(string.Format(@"{0}\{1}", SW2002_ROOT, KEY_USERINFO));
            }
        }

        #endregion

        #region Registry Access Methods

        /// <summary>
        /// Gets the registry key from the indicated path.  Registry key in writable mode.
        /// </summary>
        /// <param name="regKey">The registry key to retrieve.</param>
        /// <returns>The registry key.</returns>
        private static RegistryKey GetRegistryKey(string regKey)
        {
            // Writable so that the same key can be passed to DeleteRegistryKeyValue.
            return GetRegistryKey(regKey, true);
        }

        /// <summary>
        /// Retrieves the appropriate registry hive, and adjusts the relative path
        /// to strip the hive indication.
        /// </summary>
        /// <param name="regKey">The registry path to interrogate.</param>
        /// <returns></returns>
        private static RegistryKey GetRegistryHive(ref string regKey)
        {
            // Example: "HKLM\SOFTWARE\A" returns LocalMachine and leaves regKey as "SOFTWARE\A".
            // Any first part not listed below selects CurrentUser.
            if (regKey == null || regKey.Equals(string.Empty))
            {
                throw new ArgumentException("Invalid argument passed to GetRegistryHive method.", "regKey");
            }

            RegistryKey ret = null;
            // A limit of 2 keeps the rest of the path in one piece. Empty entries are dropped, so
            // a leading backslash is ignored.
            string[] foo = regKey.Split(new char[] { '\\' }, 2, StringSplitOptions.RemoveEmptyEntries);

            if (foo != null && foo.Length > 0)
            {
                // Matching is case-insensitive, so "hklm" and "HKLM" pick the same hive.
                switch (foo[0].ToUpperInvariant())
                {
                    case "HKLM":
                    case "HKEY_LOCAL_MACHINE":
                        ret = Registry.LocalMachine;
                        break;
                    case "HKCR":
                    case "HKEY_CLASSES_ROOT":
                        ret = Registry.ClassesRoot;
                        break;
                    case "HKCC":
                    case "HKEY_CURRENT_CONFIG":
                        ret = Registry.CurrentConfig;
                        break;
                    case "HKU":
                    case "HKEY_USERS":
                        ret = Registry.Users;
                        break;
                    case "HKCU":
                    case "HKEY_CURRENT_USER":
                    default:
                        ret = Registry.CurrentUser;
                        break;
                }

                if (foo.Length == 2)
                {
                    regKey = foo[1];
                }
            }

            return ret;
        }

        /// <summary>
        /// Gets the registry key from the indicated path.
        /// </summary>
        /// <param name="regKey">The registry key to retrieve.</param>
        /// <param name="writable">Determines whether registry key is writable.</param>
        /// <returns>The registry key.</returns>
        private static RegistryKey GetRegistryKey(string regKey, bool writable)
        {
            // Returns null both when the key does not exist and when opening it throws, for
            // example for lack of rights. Callers must check for null.
            if (regKey == null || regKey.Equals(string.Empty))
            {
                throw new ArgumentException("Invalid argument passed to GetRegistryKey method.", "regKey");
            }

            RegistryKey hive = GetRegistryHive(ref regKey);

            RegistryKey ret = null;
            try
            {
                ret = hive.OpenSubKey(regKey, writable);
            }
            catch { }

            return ret;
        }

        /// <summary>
        /// Gets the registry key from the indicated path, excluding its last element,
        /// which represents the item (key or value) to delete.
        /// </summary>
        /// <param name="regKey">The registry path to open for deletion.</param>
        /// <returns>The registry key preceding the specified key.</returns>
        private static RegistryKey GetRegistryKeyParent(string regKey, bool writable)
        {
            // Example: "HKLM\SOFTWARE\A\B" opens "HKLM\SOFTWARE\A". A single-part path leaves an
            // empty string, which GetRegistryKey rejects with ArgumentException.
            string[] parsed = regKey.Split(new char[] { '\\' }, StringSplitOptions.RemoveEmptyEntries);

            if (parsed != null && parsed.Length > 0)
            {
                // Remove the last element.
                string keyOnly = string.Join(@"\", parsed, 0, parsed.Length - 1);

                // Get the key.
                return GetRegistryKey(keyOnly, writable);
            }
            else
            {
                throw new ArgumentException("Invalid argument passed to GetRegistryKeyParent method.", "regKey");
            }
        }

        /// <summary>
        /// Multi-string data is joined with ", ", so {"a", "b"} gives "a, b" and an empty array
        /// gives "". Other kinds use ToString, so a DWord prints as a decimal number and binary
        /// data as the array's type name.
        /// </summary>
        public static string RegistryValueToString(object valueObject, RegistryValueKind valueKind)
        {
            if (valueObject == null)
            {
                return null;
            }

            StringBuilder sb = new StringBuilder();

            // Build a string specific to the type.
            switch (valueKind)
            {
                case RegistryValueKind.MultiString:
                    // Iterate over the string array.
                    string[] values = (string[])valueObject;
                    for (int i = 0; i < values.Length; i++)
                    {
                        sb.AppendFormat("{0}, ", values[i]);
                    }
                    // Strip the last ", ".
                    if (values != null && values.Length > 0)
                    {
                        // Drops the separator after the last item.
                        sb.Remove(sb.Length - 2, 2);
                    }
                    break;
                default:
                    sb.Append(valueObject);
                    break;
            }

            return sb.ToString();
        }

        private static RegistryValueWrapper[] GetRegistryKeyValues(RegistryKey key)
        {
            List<RegistryValueWrapper> values = null;

            if (key.ValueCount > 0)
            {
                values = new List<RegistryValueWrapper>();

                // Get all value names:
                string[] allNames = key.GetValueNames();

                foreach (string name in allNames)
                {
                    // Read the value and its kind:
                    RegistryValueKind valueKind = key.GetValueKind(name);
                    // GetValue expands environment variables in expandable strings by default.
                    object valueData = key.GetValue(name, null);

                    // Wrap the value item and add it.
                    RegistryValueWrapper rvw = new RegistryValueWrapper(name, valueData, valueKind);
                    string valueStr = rvw.Value;
                    values.Add(rvw);
                }
            }

            return values.ToArray();
        }

        /// <summary>
        /// Retrieves the value of the indicated value name from the indicated registry key path.
        /// </summary>
        /// <param name="keyRoot">The path (including the hive) to the registry key.</param>
        /// <param name="keyValueName">The key value name to retrieve.</param>
        /// <returns>String representation of the indicated key value.</returns>
        public static string GetRegistryKeyValue(string keyRoot, string keyValueName)
        {
            // keyValueName must not be null. "(Default)", in any case, reads the unnamed default
            // value. Returns null when the key or value is missing or reading fails.
            string ret = null;

            // Validate the string.
            if (keyRoot == null || keyRoot.Equals(string.Empty))
            {
                throw new ArgumentException("Invalid argument passed to RetrieveKey method.", "keyRoot");
            }

            // Get the key.
            RegistryKey key = null;
            try
            {
                key = GetRegistryKey(keyRoot);
            }
            catch { }

            if (key != null)
            {
                if (keyValueName.ToUpperInvariant() == "(DEFAULT)")
                {
                    keyValueName = "";
                }

                try
                {
                    // Get the value itself.
                    object data = key.GetValue(keyValueName);
                    RegistryValueKind kind = key.GetValueKind(keyValueName);
                    ret = RegistryValueToString(data, kind);
                }
                catch { }
            }

            return ret;
        }

        /// <summary>
        /// Gets any installed licenses located in the standard registry location.
        /// </summary>
        /// <returns>All known installed licenses.</returns>
        public static SWLicenseWrapper[] GetInstalledLicenses()
        {
            // Each value under the License key becomes one license. Its name is the program key
            // (token1) and its data is the license string (token2). Exceptions are swallowed, so a
            // failure part way through returns the licenses gathered before it.
            Dictionary<string, SWLicenseWrapper> resultSet = new Dictionary<string, SWLicenseWrapper>();
            SWLicenseWrapper license = null;

            try
            {
                RegistryValueWrapper[] licenses = GetRegistryKeyValues(LicensesKey);

                if (licenses != null && licenses.Length > 0)
                {
                    foreach (RegistryValueWrapper licenseInfo in licenses)
                    {
                        string productName = null;
                        string productVersion = null;
                        string token1 = licenseInfo.Name;
                        // Non-string data comes through as null.
                        string token2 = (string)licenseInfo.Value;

                        // Get the product name for the license and display it.
                        mainForm.MappingTable.GetProductNameAndVersion(token1, ref productName, ref productVersion);

                        // Insert the license into our display set.
                        license = new SWLicenseWrapper(
                            LicenseTypes.LC5,
                            productName,
                            LicenseHelper.GetProductVersionFromProductVersionString(productVersion),
                            LicenseHelper.GetLicenseVersionFromProductVersion(productVersion),
                            token2,
                            token1,
                            productName,
                            LicenseType.Regular,
                            false,
                            default(DateTime),
                            false,
                            false);

                        // Add this license to the license display set -- this will guarantee that
                        // duplicate license code entries are filtered out.  (product key is used
                        // internally as the dictionary key).
                        resultSet.Add(token1, license);
                    }
                }
            }
            catch
            {
            }

            // Rebuild a list from the dictionary so it can be returned.
            List<SWLicenseWrapper> lic = new List<SWLicenseWrapper>(resultSet.Values);
            return lic.ToArray();
        }

        #endregion
 
        #region Registry/Data Modification Methods

        /// <summary>
        /// Attempts to delete all license keys with the given product key from all appropriate
        /// licensing registry locations.
        /// </summary>
        /// <param name="pgmKey"></param>
        /// <returns></returns>
        public static bool DeleteLicense(string pgmKey)
        {
            // The serial is deleted first. If it is missing, DeleteValue throws, the license value
            // is left in place and false is returned. A missing key also gives false.
            try
            {
                // Remove the serial code.
                DeleteRegistryKeyValue(SerialsKey, pgmKey);
                // Removed the license code.
                DeleteRegistryKeyValue(LicensesKey, pgmKey);
                return true;
            }
            catch (Exception)
            {
            }

            return false;
        }

        public static void DeleteRegistryKeyValue(RegistryKey key, string keyValueName)
        {
            if (key == null)
            {
                throw new ArgumentException("Invalid argument passed to DeleteRegistryKeyValue method.", "key");
            }

            // Passing true makes a missing value throw ArgumentException rather than being
            // ignored.
            key.DeleteValue(keyValueName, true);
        }

        #endregion  

    }
}
