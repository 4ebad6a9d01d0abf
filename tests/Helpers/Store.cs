using System;
using System.IO;

namespace Security.Tests.Helpers
{
    /// <summary>
    /// Points the framework stand-in's license store at a fresh folder of the test's own.
    /// </summary>
    internal static class Store
    {
        public static string Fresh()
        {
            string folder = Path.Combine(Path.GetTempPath(), "security-tests", Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            Environment.SetEnvironmentVariable("VALTEMEX_LICENSE_STORE", folder);
            return folder;
        }
    }
}
