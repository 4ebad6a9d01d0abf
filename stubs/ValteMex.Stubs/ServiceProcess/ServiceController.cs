// Stand-in for the Windows service control manager (System.ServiceProcess), which Mono does not have.
// The services and their states are lines "Name=Status" in the file that the setting
// VALTEMEX_SERVICES names, else services.txt in the user's local application data.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;

namespace System.ServiceProcess
{
    public enum ServiceControllerStatus
    {
        Stopped = 1,
        StartPending = 2,
        StopPending = 3,
        Running = 4,
    }

    public class ServiceController : IDisposable
    {
        private ServiceController(string serviceName)
        {
            ServiceName = serviceName;
        }

        public static string ServicesFile
        {
            get
            {
                return Environment.GetEnvironmentVariable("VALTEMEX_SERVICES")
                    ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "ValteMex", "services.txt");
            }
        }

        public string ServiceName { get; private set; }

        public ServiceControllerStatus Status
        {
            get { return (ServiceControllerStatus)Enum.Parse(typeof(ServiceControllerStatus), ReadServices()[ServiceName]); }
        }

        public static ServiceController[] GetServices(string machineName)
        {
            return ReadServices().Keys.Select(name => new ServiceController(name)).ToArray();
        }

        public void Stop()
        {
            SetStatus(ServiceControllerStatus.Stopped);
        }

        public void Start()
        {
            if (Status != ServiceControllerStatus.Stopped)
                throw new InvalidOperationException("The service " + ServiceName + " is not stopped.");
            SetStatus(ServiceControllerStatus.Running);
        }

        public void WaitForStatus(ServiceControllerStatus desiredStatus, TimeSpan timeout)
        {
            DateTime end = DateTime.UtcNow + timeout;
            while (Status != desiredStatus)
            {
                if (DateTime.UtcNow > end)
                    throw new TimeoutException("The service " + ServiceName + " did not reach " + desiredStatus + ".");
                Thread.Sleep(250);
            }
        }

        public void Dispose()
        {
        }

        private void SetStatus(ServiceControllerStatus status)
        {
            Dictionary<string, string> services = ReadServices();
            services[ServiceName] = status.ToString();
            File.WriteAllLines(ServicesFile, services.Select(s => s.Key + "=" + s.Value));
        }

        private static Dictionary<string, string> ReadServices()
        {
            if (!File.Exists(ServicesFile))
                return new Dictionary<string, string>();
            return File.ReadAllLines(ServicesFile)
                .Where(line => line.Contains("="))
                .Select(line => line.Split(new[] { '=' }, 2))
                .ToDictionary(parts => parts[0].Trim(), parts => parts[1].Trim());
        }
    }
}
