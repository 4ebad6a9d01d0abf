/*
 * Parks licenses through the licensing service: SetResetClientParameters stores the request, then
 * ResetLicenses sends it and keeps the reply for ResetResponse.
 */
using System;
using ValteMex.Licensing.Framework;
using ValteMex.Licensing.Framework.LARW;

namespace ValteMex.Licensing.Parking
{
	sealed class ServiceCommunicator
	{
		private string username;
		private string password;

		// Serializable reset response object.
		private LicenseResetGen3Request request = null;
		private LicenseResetGen3Response resetResponse = null;

		public LicenseResetGen3Response ResetResponse
		{
			get { return this.resetResponse; }
		}

		public void ResetLicenses()
		{
			try
			{
				// Any exception is swallowed, so ResetResponse keeps its previous value, which is
				// null until a call succeeds.
				this.resetResponse = LicenseParking.ParkLicenses(this.request, new HttpProxyDetails());
			}
			catch (Exception)
			{
			}
		}

		public void SetResetClientParameters(string username, string password,
			LicenseResetGen3Request request)
		{
			this.username = username;
			this.password = password;
			this.request = request;
		}
	}
}
