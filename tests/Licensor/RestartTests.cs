/*
 * Runs the licensor's RestartServices against a service list read from a file the test writes,
 * then checks the service states and the processes it left. Each test instance gets a fresh folder
 * for that file and records which manager processes ran before it. Started therefore counts only
 * the new processes, and Dispose kills them.
 */
using System;
using System.IO;
using System.Linq;
using System.ServiceProcess;
using Security.Tests.Helpers;
using ValteMex.Kiwi.CatTools.Licensor;
using Xunit;

namespace Security.Tests.Licensor
{
    public class RestartTests : IDisposable
    {
        private readonly string servicesFile = Path.Combine(Store.Fresh(), "services.txt");
        /// <summary>
        /// Taken when xUnit builds the instance, which it does once per test, before any restart
        /// runs.
        /// </summary>
        private readonly int[] runningBefore = CatToolsProcesses();

        public RestartTests()
        {
            Environment.SetEnvironmentVariable("VALTEMEX_SERVICES", servicesFile);
        }

        /// <summary>
        /// The processes that run the CatTools stand-in, read from /proc as Mono names them all mono.
        /// </summary>
        private static int[] CatToolsProcesses()
        {
            // Reads /proc, so this works only on Linux; each all-digit folder name is a process
            // id.
            return Directory.GetDirectories("/proc")
                .Select(dir => Path.GetFileName(dir))
                .Where(name => name.All(char.IsDigit))
                .Where(pid =>
                {
                    // A process can exit between listing and reading, and the catches turn that
                    // into a non-match.
                    try { return File.ReadAllText("/proc/" + pid + "/cmdline").Contains("CatTools_Manager.exe"); }
                    catch (IOException) { return false; }
                    catch (UnauthorizedAccessException) { return false; }
                })
                .Select(int.Parse)
                .ToArray();
        }

        private int[] Started()
        {
            return CatToolsProcesses().Except(runningBefore).ToArray();
        }

        public void Dispose()
        {
            foreach (int pid in Started())
                System.Diagnostics.Process.GetProcessById(pid).Kill();
        }

        private static bool Restart()
        {
            bool restarted = false;
            // No form may open: a failed service restart would show its message box.
            Ui.Run(() => restarted = Program.RestartServices());
            return restarted;
        }

        [Fact]
        public void RestartStopsAndStartsTheCatToolsServiceAndStartsCatToolsAgain()
        {
            // Each line is a service name and its state; the stopped one must stay stopped,
            // showing that only the named service is touched.
            File.WriteAllLines(servicesFile, new[] { "Spooler=Stopped", "catTools=Running" });

            Assert.True(Restart());

            Assert.Equal(ServiceControllerStatus.Running, ServiceController.GetServices(".").Single(s => s.ServiceName == "catTools").Status);
            Assert.Equal(ServiceControllerStatus.Stopped, ServiceController.GetServices(".").Single(s => s.ServiceName == "Spooler").Status);
            Assert.Single(Started());
        }

        [Fact]
        public void WithoutTheServiceRestartStillStartsCatTools()
        {
            File.WriteAllLines(servicesFile, new[] { "Spooler=Running" });

            Assert.True(Restart());

            Assert.Single(Started());
        }
    }
}
