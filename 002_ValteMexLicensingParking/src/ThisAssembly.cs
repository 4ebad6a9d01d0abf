#pragma warning disable
[System.CodeDom.Compiler.GeneratedCode("Nerdbank.GitVersioning.Tasks", "3.6.133.12845")]
[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
internal static class ThisAssembly
{
    /// <summary>Gets the configuration (e.g. Debug, Release) used to build this assembly.</summary>
    internal const string AssemblyConfiguration = "Release";

    /// <summary>The version number for all files created during this build (e.g. 1.2.13).</summary>
    internal const string AssemblyFileVersion = "6.3.15.23106";

    /// <summary>The product version for the current build (e.g. 1.2.6-beta.2+gB368afa1cd).</summary>
    internal const string AssemblyInformationalVersion = "6.3.15+5a42c2af5c";

    /// <summary>The file name of the main output for this project.</summary>
    internal const string AssemblyName = "LicenseManager";

    /// <summary>The title used for this assembly.</summary>
    internal const string AssemblyTitle = "LicenseManager";

    /// <summary>The assembly's version number.</summary>
    internal const string AssemblyVersion = "6.3.0.0";

    /// <summary>The git commit ID (unique hash) from which this assembly was built.</summary>
    internal const string GitCommitId = "5a42c2af5c79f96d486d966357581b072c523b59";

    /// <summary>Gets a value indicating whether this build qualifies as a public prerelease.</summary>
    internal const bool IsPrerelease = false;

    /// <summary>Gets a value indicating whether this build qualifies as a public release.</summary>
    internal const bool IsPublicRelease = true;

    /// <summary>The public key (if any) for this assembly.</summary>
    internal const string PublicKey = "0024000004800000140100000602000000240000525341310008000001000100c912ef74e5ed00f2103ccdd5417574cf38fa9dadd129c4ac4719bb2ae264897d260dc64e93f6aa352d0428de81726ea0bb72560f81fd3cbcf15213e61ffcb149261639163c0e78254e3c660094101b8573692344b1aa64e338efa039a230fdf35411b15d71c9e7b77df999509c42bf9a534c84e11adae774aad9b71553c75d1af83570cb737b1c53106d32cc136265f1cb17d941f325e28945249cb0d6ce7ced860203c5921f2dad6350f5c118788bf6e117a8c4c2891eb341ad137b6c9110c665db859fbd5e49ab100727027ac8e2aaf433cbb5d412cdcec202bacd83e1bb1d392fc3eda10653723db5a217414422efff77d06037713b3eef600b1e5eebabab";

    /// <summary>The hex encoding of the public key token of the public key (if any) for this assembly.</summary>
    internal const string PublicKeyToken = "0bdb206719860e1f";

    /// <summary>
    /// The name of the namespace for this assembly.
    /// </summary>
    internal const string RootNamespace = "ValteMex.Licensing.Parking";

    /// <summary>Gets the date of the commit.</summary>
    internal readonly static System.DateTime GitCommitDate = new System.DateTime(638361956660000000, System.DateTimeKind.Utc);
}
