/*
 * Supplies fixed strings for the parking code: localized UI messages fetched by resource key,
 * default input and output file names, and a set of macro names. The UiStrings values are static
 * readonly, so each is looked up once, when that nested class is first initialized. The lookup
 * uses whatever culture LocaleConfiguration.SuggestUiThreadLocale returns at that moment, and a
 * later locale change does not refresh them.
 */
using System.Diagnostics.CodeAnalysis;
using ValteMex.Licensing.Gen4;

namespace ValteMex.Licensing.Parking
{
    internal static class Constants
	{
		public static class UiStrings
		{
			/// <summary>
			/// Each key names an entry in the Parking resources; a key with no entry yields null
			/// from ResourceManager.GetString rather than an exception.
			/// </summary>
			public static readonly string OUTPUT_FILE_NOT_SPEC = ResourceStringsUtility.GetResourceStringUnchecked(
				"LICMCODE_AK0_54");
			public static readonly string PRESS_KEY_TO_EXIT = ResourceStringsUtility.GetResourceStringUnchecked(
				"LICMCODE_AK0_56");
			public static readonly string SELECT_OUTPUT_PATH = ResourceStringsUtility.GetResourceStringUnchecked(
				"LICMCODE_AK0_55");
			public static readonly string UNKNOWN_PRODUCT_FORMAT = ResourceStringsUtility.GetResourceStringUnchecked(
				"LICMCODE_AK0_57");
			public static readonly string UNKNOWN =
				ResourceStringsUtility.GetResourceStringUnchecked("LICMCODE_AK0_58");
		}


		public static class Defaults
		{
			public const string INPUT_FILENAME = "securitytests.xml"; //default test file
			public const string OUTPUT_FILENAME_TXT = "testresults.txt";
			public const string OUTPUT_FILENAME_XML = "testresults.xml";
			public const string OUTPUT_FILENAME_ZIP = "PermissionDiagResults.zip";
			public const string MACRO_GROUPING_CHAR = "%";
		}


		/// <summary>
		/// Each name is stored bare, without the MACRO_GROUPING_CHAR delimiter from Defaults
		/// attached.
		/// </summary>
		public static class Macros
		{
			public const string ORIONINSTALLPATH = "ORIONINSTALLPATH";
			public const string ORIONWEBROOTDIR = "ORIONWEBROOTDIR";
			public const string ORIONSQLDBDIR = "ORIONSQLDBDIR";
			public const string ORIONUSER = "ORIONUSER";
			public const string ORIONWEBUSER = "ORIONWEBUSER";
			public const string SYSTEMUSER = "SYSTEMUSER";
			public const string CURRENTUSER = "CURRENTUSER";
			public const string WINDIR = "WINDIR";
			public const string OLECONFIG = "OLECONFIG";
		}
	}
}
