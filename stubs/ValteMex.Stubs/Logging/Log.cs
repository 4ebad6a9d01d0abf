// Stand-in for the vendor's logging wrapper ValteMex.Logging: it hands every call on to log4net.
using System;
using System.IO;
using log4net;
using log4net.Config;

namespace ValteMex.Logging
{
    public class Log
    {
        private readonly ILog log;

        public Log()
            : this("ValteMex")
        {
        }

        public Log(string name)
        {
            this.log = LogManager.GetLogger(typeof(Log).Assembly, name);
        }

        /// <summary>
        /// Reads the log4net section of the given .config file, where there is such a file.
        /// </summary>
        public static void Configure(string configPath)
        {
            if (File.Exists(configPath))
                XmlConfigurator.Configure(LogManager.GetRepository(typeof(Log).Assembly), new FileInfo(configPath));
        }

        public void Info(string message) { this.log.Info(message); }

        public void InfoFormat(string format, params object[] args) { this.log.InfoFormat(format, args); }

        public void Debug(string message) { this.log.Debug(message); }

        public void Warn(string message) { this.log.Warn(message); }

        public void Error(string message) { this.log.Error(message); }

        public void Error(string message, Exception exception) { this.log.Error(message, exception); }
    }
}
