namespace WELDEFEN.Service.Watchdog
{
    using System;
    using System.Collections.Generic;
    using System.Configuration;
    using System.Diagnostics;
    using System.IO;
    using System.Linq;
    using System.Threading;

    internal static class Program
    {
        /// <summary>
        /// Reads appSettings: StartupAppName, StartupAppLocation, CheckPeriodSeconds, and one key
        /// per item starting with CleanItem or BackupItem, each holding a GetSerializeString text.
        /// Runs until the process is stopped.
        /// </summary>
        private static void Main()
        {
            var settings = ConfigurationManager.AppSettings;
            Env.StartupAppName = settings["StartupAppName"];
            Env.StartupAppLocation = settings["StartupAppLocation"];
            var cleanItems = settings.AllKeys.Where(x => x.StartsWith("CleanItem")).Select(x => AutoCleanItem.FromString(settings[x])).Where(x => x != null).ToList();
            var backupItems = settings.AllKeys.Where(x => x.StartsWith("BackupItem")).Select(x => AutoBackupItem.FromString(settings[x])).Where(x => x != null).ToList();
            int period = int.Parse(settings["CheckPeriodSeconds"] ?? "60");
            while (true)
            {
                Check(cleanItems, backupItems);
                Thread.Sleep(period * 1000);
            }
        }

        /// <summary>
        /// One pass: starts the startup program when no process of that name runs, then cleans and
        /// backs up; each failure is written to the console and the rest still runs.
        /// </summary>
        internal static void Check(List<AutoCleanItem> cleanItems, List<AutoBackupItem> backupItems)
        {
            Run(() =>
            {
                // Mono names a process that it started itself by its full path, so names are
                // compared without folder and extension.
                if (!string.IsNullOrEmpty(Env.StartupAppName) && !Process.GetProcesses().Any(IsStartupApp))
                {
                    Console.WriteLine($"{DateTime.Now:yyyy-MM-dd HH:mm:ss} Starting {Env.StartupAppLocation}");
                    Process.Start(Env.StartupAppLocation);
                }
            });
            cleanItems.ForEach(x => Run(x.Clean));
            backupItems.ForEach(x => Run(x.Backup));
        }

        private static bool IsStartupApp(Process process)
        {
            try
            {
                return Path.GetFileNameWithoutExtension(process.ProcessName) == Env.StartupAppName;
            }
            catch (Exception)
            {
                // The process ended while the list was read.
                return false;
            }
        }

        private static void Run(Action action)
        {
            try
            {
                action();
            }
            catch (Exception ex)
            {
                Console.WriteLine($"{DateTime.Now:yyyy-MM-dd HH:mm:ss} {ex.Message}");
            }
        }
    }
}
