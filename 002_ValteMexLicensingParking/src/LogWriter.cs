/*
 * Routes messages from static helpers into one shared named log, translating TraceLevel values
 * into its Error, Warn, Debug and Info calls.
 */
using System;
using System.Diagnostics;
using ValteMex.Logging;

namespace ValteMex.Licensing.Parking
{
	internal static class LogWriter
	{
		/// <summary>
		/// LogName is a const, so its value is available here even though it is declared below.
		/// </summary>
		private static readonly Log log = new Log(LogName);
		private const string LogName = "LicenseManagerLogger";

		static void WriteLogEnty(TraceLevel tlevel, string message)
		{
			switch (tlevel)
			{
				case TraceLevel.Error:
					log.Error(message);
					break;
				case TraceLevel.Warning:
					log.Warn(message);
					break;
				case TraceLevel.Verbose:
					log.Debug(message);
					break;
				// TraceLevel.Info and TraceLevel.Off both end up here.
				default:
					log.Info(message);
					break;
			}
		}

		public static void WriteDebug(string message)
		{
			WriteLogEnty(TraceLevel.Verbose, message);
		}

		public static void WriteWarning(string message)
		{
			WriteLogEnty(TraceLevel.Warning, message);
		}

		public static void WriteError(string message)
		{
			WriteLogEnty(TraceLevel.Error, message);
		}

		/// <summary>
		/// Calls log.Error directly because the level switch cannot pass an exception.
		/// </summary>
		public static void WriteError(string message, Exception exception)
		{
			log.Error(message, exception);
		}

		public static void WriteInfo(string message)
		{
			WriteLogEnty(TraceLevel.Info, message);
		}

		public static void WriteInfoFormat(string format, params object[] args)
		{
			log.InfoFormat(format, args);
		}

	}
}
