using Microsoft.Win32;
using Sigma_Plus_ToolKit.Models;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;

namespace Sigma_Plus_ToolKit.Services
{
    internal sealed class ApplicationDiscoveryService : IApplicationDiscoveryService
    {
        private const string UninstallKeyPath = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall";

        public InstalledApplicationInfo Find(
            string displayName,
            string executableName,
            params string[] executablePaths)
        {
            string executablePath = executablePaths.FirstOrDefault(File.Exists);

            var entries = ReadUninstallEntries()
                .Where(entry => entry.DisplayName.IndexOf(displayName, StringComparison.OrdinalIgnoreCase) >= 0)
                .ToList();

            bool installed = executablePath != null || entries.Any(entry =>
                !string.IsNullOrWhiteSpace(entry.InstallLocation) &&
                File.Exists(Path.Combine(entry.InstallLocation, executableName)));

            string version = entries
                .Select(entry => entry.DisplayVersion)
                .FirstOrDefault(value => !string.IsNullOrWhiteSpace(value));

            if (version == null && executablePath != null)
            {
                version = FileVersionInfo.GetVersionInfo(executablePath).FileVersion;
            }

            return new InstalledApplicationInfo(
                installed,
                string.IsNullOrWhiteSpace(version) ? null : version);
        }

        private static IEnumerable<(string DisplayName, string DisplayVersion, string InstallLocation)> ReadUninstallEntries()
        {
            var roots = new[]
            {
                (RegistryHive.LocalMachine, RegistryView.Registry64),
                (RegistryHive.LocalMachine, RegistryView.Registry32),
                (RegistryHive.CurrentUser, RegistryView.Default)
            };

            foreach (var (hive, view) in roots)
            {
                using (RegistryKey root = RegistryKey.OpenBaseKey(hive, view))
                using (RegistryKey uninstall = root.OpenSubKey(UninstallKeyPath))
                {
                    if (uninstall == null)
                    {
                        continue;
                    }

                    foreach (string name in uninstall.GetSubKeyNames())
                    {
                        using (RegistryKey entry = uninstall.OpenSubKey(name))
                        {
                            if (entry != null)
                            {
                                yield return (
                                    entry.GetValue("DisplayName") as string ?? string.Empty,
                                    entry.GetValue("DisplayVersion") as string,
                                    entry.GetValue("InstallLocation") as string);
                            }
                        }
                    }
                }
            }
        }
    }
}
