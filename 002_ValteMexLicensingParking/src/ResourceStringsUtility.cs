/*
 * Looks up localized strings from the resources embedded in this assembly through one
 * ResourceManager, which the static constructor builds and both getters share. Each getter asks
 * LocaleConfiguration for the culture on every call, so its result follows the locale suggested at
 * that time.
 */
using System.Reflection;
using ValteMex.Licensing.Gen4.Utils;

namespace ValteMex.Licensing.Parking
{
	public static class ResourceStringsUtility
	{
		/// <summary>
		/// Each member's name, taken through ToString, is used as the resource key, so renaming a
		/// member changes which entry is read.
		/// </summary>
		public enum ResourceStringNames
		{
			AreYouSureYouWantToDeactivate,
			NoProductsFound,
			ProductMapUpdateFailed,
			ResetSuccess,
			ResetFailure,
			NetworkError,
			ContactSupportForHelpWithLicenses,
			GenericFailure,
			HelpText,
			ProvideUsernameToken,
			UnableToDeactivateFollowingLicenses,
			SynchronizingLicensesMessage,
		}

		private static readonly System.Resources.ResourceManager resManager;

		static ResourceStringsUtility()
		{
			resManager =
				new System.Resources.ResourceManager("ValteMex.Licensing.Parking.Properties.Resources",
							Assembly.GetExecutingAssembly());
		}

		public static string GetResourceString(ResourceStringNames stringName)
		{
			var culture = LocaleConfiguration.SuggestUiThreadLocale();
			return resManager.GetString(stringName.ToString(), culture);
		}

		public static string GetResourceStringUnchecked(string stringName)
		{
			var culture = LocaleConfiguration.SuggestUiThreadLocale();
			return resManager.GetString(stringName, culture);
		}
	}
}
