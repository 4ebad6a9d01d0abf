/*
 * Finds a product's build date by reading the linker timestamp from the header of one of its
 * installed binaries. GetProductRtmDateFromResourceAssembly asks the framework for the resources
 * assembly path, while TryLookupProductTimestamp resolves a licensor path through several
 * fallbacks. Both hand the chosen file to RetrieveLinkerTimestamp, and DateTime.MinValue means no
 * file was found.
 */
using System;
using System.Globalization;
using System.IO;
using ValteMex.Licensing.Framework;

namespace ValteMex.Licensing.Parking
{
    internal class Utility
    {
        internal static DateTime GetProductRtmDateFromResourceAssembly(string productName, ProductVersionData productVersionData)
        {
            // The major version is formatted with the invariant culture so the lookup key does not
            // depend on machine locale.
            var resourcesAssemblyPath = Framework.Utility.GetProductResourcesAssemblyPath(productName, productVersionData.Version.Major.ToString(CultureInfo.InvariantCulture));
            if(string.IsNullOrEmpty(resourcesAssemblyPath))
                return DateTime.MinValue;
            return RetrieveLinkerTimestamp(resourcesAssemblyPath);
        }

        internal static DateTime TryLookupProductTimestamp(string productName, string licenseVersion)
        {
            // Any failure, such as an I/O or access error, is swallowed and the method falls
            // through to DateTime.MinValue.
            try
            {
                var licensorFolder = Framework.Utility.GetProductResourcesAssemblyFolder(productName, licenseVersion);

                if(!String.IsNullOrEmpty(licensorFolder) && licensorFolder.Contains(@"\"))
                {
                    // The licensor folder may be wrapped in quotes, and the path it names may no longer exist,
                    // so strip the quotes and check what is really there.
                    if(licensorFolder.Contains("\""))
                    {
                        var firstChar = licensorFolder.IndexOf("\"", StringComparison.InvariantCultureIgnoreCase);
                        if(firstChar != -1)
                        {
                            // After the first quote is removed, the next quote marks the end of
                            // the path, and everything from it on is cut off. For example
                            // "C:\a\b.exe" /x loses its first quote, then is truncated at the
                            // closing quote, leaving C:\a\b.exe.
                            licensorFolder = licensorFolder.Remove(firstChar, 1); // remove the first quote character
                            var lastChar = licensorFolder.IndexOf("\"", StringComparison.InvariantCultureIgnoreCase);
                            if(lastChar != -1)
                                licensorFolder = licensorFolder.Remove(lastChar); // remove the last quote character
                        }
                    }

                    if(File.Exists(licensorFolder))
                        // The product has already been installed on this machine. We can use the timestamp right away
                        return RetrieveLinkerTimestamp(licensorFolder);

                    // The path names a file that does not exist, so the text after the last
                    // backslash is dropped to get its folder.
                    if(licensorFolder.EndsWith(@".exe", StringComparison.InvariantCultureIgnoreCase)
                       || licensorFolder.EndsWith(@"dll", StringComparison.InvariantCultureIgnoreCase))
                        licensorFolder = licensorFolder.Remove(licensorFolder.LastIndexOf('\\')); // remove the file name. The folder path remains

                    var resourcesFilePath = Path.Combine(licensorFolder, "ValteMex.Licensing.Framework.Resources.dll");
                    if(File.Exists(resourcesFilePath))
                        return RetrieveLinkerTimestamp(resourcesFilePath);

                    if(Directory.Exists(licensorFolder))
                    {
                        var licensorExecutable = new DirectoryInfo(licensorFolder).GetFiles(String.Format("valtemex.{0}.licensor.exe", productName), SearchOption.TopDirectoryOnly);
                        // The licensor executable is used only when exactly one match is found.
                        if(licensorExecutable.Length == 1 && File.Exists(licensorExecutable[0].FullName))
                            return RetrieveLinkerTimestamp(licensorExecutable[0].FullName);
                    }
                }

            }
            catch(Exception)
            {
                // no need to handle any exception
            }
            return DateTime.MinValue;
        }


        internal static DateTime RetrieveLinkerTimestamp(string filePath)
        {
            var b = new byte[2048];
            Stream s = null;

            try
            {
                s = new FileStream(filePath, FileMode.Open, FileAccess.Read);
                // Only the first 2048 bytes are read, so the PE header must start within that
                // range.
                s.Read(b, 0, 2048);
            }
            finally
            {
                if(s != null)
                {
                    s.Close();
                }
            }
            // Offset 60 in the DOS header holds the offset of the PE header. Its TimeDateStamp
            // sits 8 bytes further on, after the 4-byte signature, the 2-byte Machine field and
            // the 2-byte NumberOfSections field.
            var i = BitConverter.ToInt32(b, 60);
            var secondsSince1970 = BitConverter.ToInt32(b, i + 8);
            var dt = new DateTime(1970, 1, 1, 0, 0, 0);
            dt = dt.AddSeconds(secondsSince1970);
            // The stamp counts seconds since 1970 in UTC. Only the whole hours of the local UTC
            // offset are added, so the result is shifted to local time.
            dt = dt.AddHours(TimeZone.CurrentTimeZone.GetUtcOffset(dt).Hours);

            return dt;
        }

    }
}
