// Stand-in for the vendor's Gen4 licensing framework (ValteMex.Licensing.Gen4): its utilities.
using System;
using System.Globalization;

namespace ValteMex.Licensing.Gen4.Utils
{
    public static class LocaleConfiguration
    {
        /// <summary>
        /// The user's own UI locale.
        /// </summary>
        public static CultureInfo SuggestUiThreadLocale()
        {
            return CultureInfo.CurrentUICulture;
        }
    }

    public static class ProductMetaDataHelper
    {
        /// <summary>
        /// The product's release date from the Gen4 store's product entry, where it has one.
        /// </summary>
        public static DateTime? GetProductRtm(string productName, int licenseVersion)
        {
            return Gen4Store.Rtm(Gen4Store.Product(productName, licenseVersion));
        }
    }
}
