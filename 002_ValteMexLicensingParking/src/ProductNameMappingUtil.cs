using ValteMex.Logging;
using System;
using System.IO;
using System.Data;
using System.Net;
using System.Text.RegularExpressions;
using System.Xml;
using System.Configuration;

namespace ValteMex.Licensing.Parking
{
	/// <summary>
	/// A <see cref="DataTable"/> implementation that is strongly typed for the 
	/// structure of data stored in the product name mapping file.
	/// </summary>
	[Serializable]
	public class ProductDataTableType : DataTable
	{
		// Locking mechanism.
		private object lockObj = new object();

		/// <summary>
		/// Creates a new instance of the <see cref="ProductDataTableType"/>. 
		/// </summary>
		public ProductDataTableType()
		{
			// Both constructors add the columns so that ReadXml and Select find AppKey and
			// ProductName even before any data is loaded.
			this.InitializeColumns();
		}

		/// <summary>
		/// Creates a new instance of the <see cref="ProductDataTableType"/> with 
		/// the indicated name.
		/// </summary>
		/// <param name="tableName"></param>
		public ProductDataTableType(string tableName)
			: base(tableName)
		{
			this.InitializeColumns();
		}

		/// <summary>
		/// Initializes the columns (product and application pgm keys and product name) 
		/// of the <see cref="ProductDataTableType"/>.
		/// </summary>
		private void InitializeColumns()
		{
			this.Columns.Add("AppKey", typeof(string));
			this.Columns.Add("ProductName", typeof(string));

			// Setting a null default leaves DBNull in rows that supply no value, which
			// GetProductNameAndVersion tests for.
			this.Columns["AppKey"].DefaultValue = null;
			this.Columns["ProductName"].DefaultValue = null;
		}

		/// <summary>
		/// It searches the mapping table for the given program key, and then tries
		/// to extract the product name and corresponding version information.
		/// </summary>
		/// <param name="pgmKey">The program key of interest.</param>
		/// <param name="productName">Reference to the product name receiving variable.</param>
		/// <param name="versionNumber">Reference to the version number receiving variable.</param>
		public void GetProductNameAndVersion(string pgmKey, ref string productName, ref string versionNumber)
		{
			if (pgmKey == null)
			{
				throw new ArgumentNullException("pgmKey");
			}

			if (pgmKey.Equals(string.Empty))
			{
				throw new ArgumentException("pgmKey is empty");
			}

			// Find the row corresponding to the desired key.
			DataRow[] rows = this.Select(string.Format("AppKey = '{0}'", pgmKey.Replace("'", "''")));

			// Quotes in the key are doubled for the filter expression, so A'B is matched as
			// 'A''B'. With no match the name comes from the unknown-product format and the version
			// is UNKNOWN. With several matches only the first row counts.
			if (rows == null || rows.Length < 1)
			{
				productName = string.Format(Constants.UiStrings.UNKNOWN_PRODUCT_FORMAT, pgmKey);
				versionNumber = Constants.UiStrings.UNKNOWN;
				return;
			}

			// Select the first row.
			DataRow row = rows[0];
			object productObj = null;
			// Set before any early return, so every path below leaves versionNumber assigned.
			versionNumber = Constants.UiStrings.UNKNOWN;

			// Get the name of the product.
			productObj = row["ProductName"];
			if (!Convert.IsDBNull(productObj))
			{
				// Convert it to appropriate type.
				productName = productObj as string;
				if (productName == null)
				{
					productName = string.Format(Constants.UiStrings.UNKNOWN_PRODUCT_FORMAT, pgmKey);
					return;
				}
				productName = productName.Trim();

				// Ensure valid string.
				if (productName.Equals(string.Empty))
				{
					productName = string.Format(Constants.UiStrings.UNKNOWN_PRODUCT_FORMAT, pgmKey);
					return;
				}

				// Extract the version, written as in " v9 ", from the product name.
				Match version = Regex.Match(productName, @"\bv(\d+(\.\d+)*)\b");
				// Group 1 holds the digits without the v. "Tool v9.1 Pro" gives "9.1", and
				// "v9/v10" gives "9" because only the first match is read. A name with no match
				// keeps UNKNOWN.
				if (version.Success)
				{
					versionNumber = version.Groups[1].Value;
				}
			}
			else
			{
				// ProductName was a DBNull value.
				productName = string.Format(Constants.UiStrings.UNKNOWN_PRODUCT_FORMAT, pgmKey);
			}
		}
	}

	/// <summary>
	/// Utility class containing the various methods to work with the product name mapping file.
	/// </summary>
	static class ProductNameMappingUtil
	{
		public const string productTableName = "ProductMap";

		/// <summary>
		/// Gets the URL where the updated mapping file may be found.
		/// </summary>
		public static Uri ProductMapFileURL
		{
			get
			{
				// Defaults to the production value.
				string strUrl = null;

				try
				{
					AppSettingsReader appReader = new AppSettingsReader();
					strUrl = appReader.GetValue("ProductMapFileURL", typeof(string)) as string;
				}
				catch
				{
				}
				finally
				{
					if (strUrl == null)
					{
						strUrl = @"http://licenseserver.vendor.example/licensing/productmap.xml";
					}
				}

				// A missing or unreadable setting falls back to the built-in URL. A configured
				// value that is not an absolute URI throws UriFormatException here.
				return new Uri(strUrl);
			}
		}

		/// <summary>
		/// Any failure to read the file is handled as if the file were not found. When
		/// updateIfNotFound is true, the map is downloaded over pathToFile and read once more with
		/// updates turned off, so there is at most one download and one retry. Otherwise
		/// ProductMapLoadException is thrown.
		/// </summary>
		public static ProductDataTableType LoadProductSet(string pathToFile, bool updateIfNotFound)
		{
			bool success = false;
			bool mappingUpdated = false;

			// Read in the data from the product name xml data.
			ProductDataTableType ret = new ProductDataTableType(productTableName);

			try
			{
				ret = ReadProductMapFromFile(pathToFile);
				success = true;
			}
			catch (ArgumentNullException)
			{
				// Shouldn't occur in release mode.
				success = false;
			}
			catch (ArgumentException)
			{
				// Shouldn't occur in release mode.
				success = false;
			}
			catch (FileLoadException)
			{
				// File not found:
				success = false;
			}
			catch (XmlException)
			{
				// Invalid XML:
				success = false;
			}
			catch (Exception)
			{
				// Catch-all condition.
				success = false;
			}

			if (!success)
			{
				if (updateIfNotFound)
				{
					try
					{
						// Overwrite is forced so that a present but unreadable file is replaced.
						DownloadProductMapFile(ProductMapFileURL, pathToFile, true);
						mappingUpdated = true;
					}
					catch (WebException)
					{
						// Indicates that the update was unsuccessful.
						mappingUpdated = false;
					}
					catch
					{
						// A general error response from the Web server.
						mappingUpdated = false;
					}
				}
			}

			if (!success)
			{
				if (mappingUpdated)
				{
					// Try to load the mapping one more time.
					return LoadProductSet(pathToFile, false);  // ** Recursion **
				}
				else
				{
					throw new ProductMapLoadException();
				}
			}

			return ret;
		}

		public static void DownloadProductMapFile(Uri fileUrl, string pathToFile, bool overwriteIfExists)
		{
			if (fileUrl == null)
			{
				throw new ArgumentNullException("fileUrl");
			}

			if (pathToFile == null)
			{
				throw new ArgumentNullException("pathToFile");
			}

			// Without overwrite, an existing file is kept as is, even if it cannot be read.
			if (File.Exists(pathToFile) && !overwriteIfExists)
			{
				// Abort quickly if the file already exists and we're not to overwrite it.
				return;
			}

			using (WebClient getFile = new WebClient())
			{
				getFile.DownloadFile(fileUrl, pathToFile);
			}
		}

		/// <summary>
		/// Writes a product name mapping data table to an XML file.
		/// </summary>
		/// <param name="mappingTable">The data table to write.</param>
		/// <param name="pathToFile">The file receiving the table.</param>
		public static void WriteProductMapToFile(ProductDataTableType mappingTable, string pathToFile)
		{
			if (pathToFile == null)
			{
				throw new ArgumentNullException("pathToFile");
			}

			if (mappingTable == null)
			{
				throw new ArgumentNullException("mappingTable");
			}

			if (pathToFile.Equals(String.Empty))
			{
				throw new ArgumentException("Path cannot be empty", "pathToFile");
			}

			// Write the schema along with the data.
			mappingTable.WriteXml(pathToFile, XmlWriteMode.WriteSchema);
		}

		/// <summary>
		/// Reads the product name mapping file into a <see cref="ProductDataTableType"/>.
		/// </summary>
		/// <param name="pathToFile">The file that should be load.</param>
		/// <returns>The product map data table.</returns>
		private static ProductDataTableType ReadProductMapFromFile(string pathToFile)
		{
			if (pathToFile == null)
			{
				throw new ArgumentNullException("pathToFile");
			}

			if (pathToFile.Equals(String.Empty))
			{
				throw new ArgumentException("Path cannot be empty", "pathToFile");
			}

			// A missing file is reported as FileLoadException, which LoadProductSet answers by
			// downloading the map.
			if (!File.Exists(pathToFile))
			{
				throw new FileLoadException("Specified file does not exist", pathToFile);
			}

			// Create the new data table.
			ProductDataTableType ret = new ProductDataTableType(productTableName);

			// Load it from the mapping file, using the schema information.
			using (FileStream file = new System.IO.FileStream(pathToFile, System.IO.FileMode.Open, System.IO.FileAccess.Read))
			{
				// Reading into a new ProductDataTableType keeps the typed lookup methods on the
				// result.
				ret.ReadXml(file);
			}

			return ret;
		}

		/// <summary>
		/// Special maintenance function to revise this mapping table to includes 
		/// version information for applications that can be covered by 2 
		/// different versions (SSLT v9/v10 and VNQM v5/v6).
		/// </summary>
		/// <param name="table">The <see cref="ProductDataTableType"/> to revise.</param>
		public static void ReviseProductMapForSharedLicenses(ProductDataTableType table)
		{
			// For numeric keys 6140 to 6147, " v9 " becomes " v9/v10 ". For 6160 to 6166, " v5 "
			// becomes " v5/v6 ". Both ranges are inclusive. The surrounding spaces must be
			// present, so a trailing "v9" is left alone and a second run changes nothing.
			// Non-numeric keys and null names are skipped.
			try
			{
				int pgmKeyIndex = table.Columns.IndexOf("AppKey");
				int productNameIndex = table.Columns.IndexOf("ProductName");

				foreach (DataRow dr in table.Rows)
				{
					int pgmKeyVal;
					if (!int.TryParse(dr[pgmKeyIndex] as string, out pgmKeyVal))
					{
						continue;
					}

					if (pgmKeyVal >= 6140 && pgmKeyVal <= 6147)
					{
						string val = dr[productNameIndex] as string;

						if (val == null)
						{
							continue;
						}

						dr[productNameIndex] = val.Replace(" v9 ", " v9/v10 ");
					}

					if (pgmKeyVal >= 6160 && pgmKeyVal <= 6166)
					{
						string val = dr[productNameIndex] as string;

						if (val != null)
						{
							dr[productNameIndex] = val.Replace(" v5 ", " v5/v6 ");
						}
					}
				}

				// AcceptChanges runs only when every row succeeds. Any exception is swallowed and
				// leaves the edits made so far pending.
				table.AcceptChanges();
			}
			catch (Exception)
			{
			}
		}
	}
}
