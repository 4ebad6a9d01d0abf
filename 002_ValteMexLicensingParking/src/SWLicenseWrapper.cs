using System;
using System.Globalization;
using ValteMex.Licensing.Framework;
using ValteMex.Licensing.Framework.Logging;
using ValteMex.Licensing.Framework.LARW;


namespace ValteMex.Licensing.Parking
{
    /// <summary>
    /// Describes one license for display. All values are fixed by the constructor; only License can
    /// change afterwards.
    /// </summary>
    public class SWLicenseWrapper
    {
        #region Fields

        private LicenseTypes licenseSystem;
        private string productName;
        /// <summary>
        /// Not checked for null. ProductVersion and ProductVersionSpecification dereference it, so
        /// a null surfaces only when they are read.
        /// </summary>
        private ProductVersionData productVersion;
        private int licenseVersion;
        private string uniqueIdToken1;
        private string uniqueIdToken2;
        /// <summary>
        /// The readonly fields are set once, in the main constructor.
        /// </summary>
        private readonly string displayName;
        private readonly LicenseType licenseType;
        private readonly bool upgradable;
        /// <summary>
        /// The shorter obsolete constructor and GetInstalledLicenses pass DateTime.MinValue when no
        /// expiration is given.
        /// </summary>
        private readonly DateTime maintenanceExpiration;
        private readonly bool isTempKey;
        private readonly bool isCumulative;

        #endregion

        #region Constructors

        /// <summary>
        /// This constructor is obsolete. 
        /// Use <see cref="SWLicenseWrapper (LicenseTypes licenseSystem, string productName, Version productVersion, 
        /// int licenseVersion, string uniqueIdToken1, string uniqueIdToken2, string displayName, LicenseType licenseType, 
        /// bool upgradable, DateTime maintenanceExpiration, bool isTempKey, bool isCumulative)"/> instead. 
        /// </summary>
        /// <param name="licenseSystem"></param>
        /// <param name="productName"></param>
        /// <param name="productVersion"></param>
        /// <param name="uniqueIdToken1"></param>
        /// <param name="uniqueIdToken2"></param>
        /// <param name="displayName"></param>
        /// <param name="licenseType"></param>
        /// <param name="upgradable"></param>
        [Obsolete("This constructor is obsolete. Use SWLicenseWrapper(LicenseTypes licenseSystem, string productName, Version " +
            "productVersion, int licenseVersion, string uniqueIdToken1, string uniqueIdToken2, string displayName, LicenseType " +
            "licenseType, bool upgradable, DateTime maintenanceExpiration, bool isTempKey, bool isCumulative) instead.")]
        public SWLicenseWrapper(LicenseTypes licenseSystem, string productName, string productVersion,
            string uniqueIdToken1, string uniqueIdToken2,
            string displayName, LicenseType licenseType, bool upgradable)
            : this(licenseSystem, productName, productVersion, uniqueIdToken1, uniqueIdToken2,
                    displayName, licenseType, upgradable, new DateTime(), false) { }

        /// <summary>
        /// This constructor is obsolete. 
        /// Use <see cref="SWLicenseWrapper (LicenseTypes licenseSystem, string productName, Version productVersion, 
        /// int licenseVersion, string uniqueIdToken1, string uniqueIdToken2, string displayName, LicenseType licenseType, 
        /// bool upgradable, DateTime maintenanceExpiration, bool isTempKey, bool isCumulative)"/> instead. 
        /// </summary>
        /// <param name="licenseSystem"></param>
        /// <param name="productName"></param>
        /// <param name="productVersion"></param>
        /// <param name="uniqueIdToken1"></param>
        /// <param name="uniqueIdToken2"></param>
        /// <param name="displayName"></param>
        /// <param name="licenseType"></param>
        /// <param name="upgradable"></param>
        /// <param name="maintenanceExpiration"></param>
        /// <param name="isTempKey"></param>
        [Obsolete("This constructor is obsolete. Use SWLicenseWrapper(LicenseTypes licenseSystem, string productName, Version " +
            "productVersion, int licenseVersion, string uniqueIdToken1, string uniqueIdToken2, string displayName, LicenseType " +
            "licenseType, bool upgradable, DateTime maintenanceExpiration, bool isTempKey, bool isCumulative) instead.")]
        public SWLicenseWrapper(LicenseTypes licenseSystem, string productName, string productVersion,
            string uniqueIdToken1, string uniqueIdToken2,
            string displayName, LicenseType licenseType, bool upgradable, DateTime maintenanceExpiration,
            bool isTempKey)
            : this(licenseSystem, productName, productVersion, uniqueIdToken1, uniqueIdToken2,
                    displayName, licenseType, upgradable, maintenanceExpiration, isTempKey, false) { }

        /// <summary>
        /// This constructor is obsolete. 
        /// Use <see cref="SWLicenseWrapper (LicenseTypes licenseSystem, string productName, Version productVersion, 
        /// int licenseVersion, string uniqueIdToken1, string uniqueIdToken2, string displayName, LicenseType licenseType, 
        /// bool upgradable, DateTime maintenanceExpiration, bool isTempKey, bool isCumulative)"/> instead. 
        /// </summary>
        /// <param name="licenseSystem"></param>
        /// <param name="productName"></param>
        /// <param name="licenseVersion"></param>
        /// <param name="uniqueIdToken1"></param>
        /// <param name="uniqueIdToken2"></param>
        /// <param name="displayName"></param>
        /// <param name="licenseType"></param>
        /// <param name="upgradable"></param>
        /// <param name="maintenanceExpiration"></param>
        /// <param name="isTempKey"></param>
        /// <param name="isCumulative"></param>
        [Obsolete("This constructor is obsolete. Use SWLicenseWrapper(LicenseTypes licenseSystem, string productName, Version " +
            "productVersion, int licenseVersion, string uniqueIdToken1, string uniqueIdToken2, string displayName, LicenseType " +
            "licenseType, bool upgradable, DateTime maintenanceExpiration, bool isTempKey, bool isCumulative) instead.")]
        public SWLicenseWrapper(LicenseTypes licenseSystem, string productName, int licenseVersion,
            string uniqueIdToken1, string uniqueIdToken2,
            string displayName, LicenseType licenseType, bool upgradable, DateTime maintenanceExpiration,
            bool isTempKey, bool isCumulative) :
            this(licenseSystem, productName, licenseVersion.ToString(CultureInfo.InvariantCulture),
                uniqueIdToken1, uniqueIdToken2,
            displayName, licenseType, upgradable, maintenanceExpiration, isTempKey, isCumulative) { }

        /// <summary>
        /// This constructor is obsolete. 
        /// Use <see cref="SWLicenseWrapper (LicenseTypes licenseSystem, string productName, Version productVersion, 
        /// int licenseVersion, string uniqueIdToken1, string uniqueIdToken2, string displayName, LicenseType licenseType, 
        /// bool upgradable, DateTime maintenanceExpiration, bool isTempKey, bool isCumulative)"/> instead. 
        /// </summary>
        /// <param name="licenseSystem"></param>
        /// <param name="productName"></param>
        /// <param name="productVersion"></param>
        /// <param name="uniqueIdToken1"></param>
        /// <param name="uniqueIdToken2"></param>
        /// <param name="displayName"></param>
        /// <param name="licenseType"></param>
        /// <param name="upgradable"></param>
        /// <param name="maintenanceExpiration"></param>
        /// <param name="isTempKey"></param>
        /// <param name="isCumulative"></param>
        [Obsolete("This constructor is obsolete. Use SWLicenseWrapper(LicenseTypes licenseSystem, string productName, Version " +
            "productVersion, int licenseVersion, string uniqueIdToken1, string uniqueIdToken2, string displayName, LicenseType " +
            "licenseType, bool upgradable, DateTime maintenanceExpiration, bool isTempKey, bool isCumulative) instead.")]
        public SWLicenseWrapper(LicenseTypes licenseSystem, string productName, string productVersion,
            string uniqueIdToken1, string uniqueIdToken2,
            string displayName, LicenseType licenseType, bool upgradable, DateTime maintenanceExpiration,
            bool isTempKey, bool isCumulative)
            : this(licenseSystem, productName, LicenseHelper.GetProductVersionFromProductVersionString(productVersion),
                    LicenseHelper.GetLicenseVersionFromProductVersion(productVersion), uniqueIdToken1, uniqueIdToken2,
                    displayName, licenseType, upgradable, maintenanceExpiration, isTempKey, isCumulative) { }
        
        /// <summary>
        /// Creates a new instance of the <see cref="SWLicenseWrapper"/> class with the passed values.
        /// </summary>
        /// <param name="licenseSystem">Type of license system used (LC4 or LC5)</param>
        /// <param name="productName">Name of product for which this wrapper is created</param>
        /// <param name="productVersion">Product version for which this wrapper is created</param>
        /// <param name="licenseVersion">License code version of the license</param>
        /// <param name="uniqueIdToken1">First unique identification token. For LC4, it's Customer ID and for LC5 it's the program (activation or serial) key</param>
        /// <param name="uniqueIdToken2">Second unique identification token. Only LC5 license system uses 2 unique tokens to identify the license. This string combines License Code, and Authorization Code</param>
        /// <param name="displayName">Display name for the license</param>
        /// <param name="licenseType">License type for the license</param>
        /// <param name="upgradable">Indicator whether the license is upgradable or not</param>
        /// <param name="maintenanceExpiration">Indicator when does the maintenance expiration for the license expires</param>
        /// <param name="isTempKey">Indicator of whether the license code is a temporary one or not</param>
        /// <param name="isCumulative">Indicator whether the license code contains cumulative license</param>
        public SWLicenseWrapper(LicenseTypes licenseSystem, string productName, ProductVersionData productVersion,
            int licenseVersion,
            string uniqueIdToken1, string uniqueIdToken2, string displayName, LicenseType licenseType, bool upgradable,
            DateTime maintenanceExpiration, bool isTempKey, bool isCumulative)
        {
            // Every other constructor ends here. The int overload formats the version with the
            // invariant culture and hands it to the string overload. That overload derives both
            // ProductVersionData and the license version from that one string through
            // LicenseHelper. So licenseVersion 5 becomes the text "5" before LicenseHelper reads
            // it again.
            this.licenseSystem = licenseSystem;
            this.productName = productName;
            this.productVersion = productVersion;
            this.licenseVersion = licenseVersion;
            // GetInstalledLicenses passes the registry value name, the program key, as token1 and
            // the value data as token2.
            this.uniqueIdToken1 = uniqueIdToken1;
            this.uniqueIdToken2 = uniqueIdToken2;
            this.displayName = displayName;
            this.licenseType = licenseType;
            this.upgradable = upgradable;
            this.maintenanceExpiration = maintenanceExpiration;
            this.isTempKey = isTempKey;
            this.isCumulative = isCumulative;
        }
       
		#endregion

		#region Properties

		/// <summary>
		/// Gets whether this license is a temporary license.
		/// </summary>
		public bool IsTempKey
		{
			get { return this.isTempKey; }
		}

		/// <summary>
		/// Gets the maintenance expiration date of this license.
		/// </summary>
		public DateTime MaintenanceExpiration
		{
			get { return this.maintenanceExpiration; }
		}

		/// <summary>
		/// Indicates whether the license can be upgraded.
		/// </summary>
		public bool Upgradable
		{
			get { return this.upgradable; }
		}

		/// <summary>
		/// Gets the license system -- LC4 or LC5 -- for this product instance.
		/// </summary>
		public LicenseTypes LicenseSystem
		{
			// Taken from the constructor argument; GetInstalledLicenses always uses LC5.
			get { return this.licenseSystem; }
		}

		/// <summary>
		/// Gets the license type for this product instance.
		/// </summary>
		public LicenseType LicenseType
		{
			get { return this.licenseType; }
		}

		/// <summary>
		/// Gets the product name.
		/// </summary>
		public string ProductName
		{
			// GetInstalledLicenses passes the same mapped name here and as the display name.
			get { return this.productName; }
		}
		/// <summary>
		/// Gets the product version associated with this product instance.
		/// </summary>
		public Version ProductVersion
		{
			// Throws NullReferenceException when the wrapper was built with a null
			// ProductVersionData.
			get { return this.productVersion.Version; }
		}

		/// <summary>
		/// Gets the product version specification that appears in the license code.
		/// </summary>
		public string ProductVersionSpecification
		{
			get { return this.productVersion.VersionSpecification; }
		}

		/// <summary>
		/// Gets the license version.
		/// </summary>
		public int LicenseVersion
		{
			// With the string constructors this value comes from
			// LicenseHelper.GetLicenseVersionFromProductVersion, not directly from the caller.
			get { return this.licenseVersion; }
		}

		/// <summary>
		/// Gets the unique identifier token #1. For LC4, this is the
		/// customer ID. For LC5, this is the serial number.
		/// </summary>
		public string UniqueIdToken1
		{
			get { return this.uniqueIdToken1; }
		}

		/// <summary>
		/// Gets the unique identifier token #2. For LC4, this is the
		/// license code. For LC5, this is the (license code + auth code) combo.
		/// </summary>
		public string UniqueIdToken2
		{
			get { return this.uniqueIdToken2; }
		}

		/// <summary>
		/// Gets the display name for this product instance.  This may differ from the product
		/// name if the product instance has a different license type, or for any other reason.
		/// </summary>
		public string DisplayName
		{
			get
			{
				// Temporary keys show the stored name placed at {0} of a resource format string;
				// the stored field itself is never altered. A format without {0} shows the
				// resource text alone.
				if (!this.isTempKey)
				{
					return this.displayName;
				}
				else 
				{
					return String.Format(ResourceStringsUtility.GetResourceStringUnchecked("LICMCODE_AK0_65"), this.displayName);
				}
			}
		}

        /// <summary>
        /// Gets whether the license code is cumulative.
        /// </summary>
        public bool IsCumulative
        {
            get { return this.isCumulative; }
        }

        /// <summary>
        /// Gets or sets the license instance for now.  Once LicenseTypeExtension is 
        /// genericized, the actual license instance will be replaced by the new wrapper.
        /// </summary>
        public IProductLicense License { get; set; }
		#endregion
    }
}
