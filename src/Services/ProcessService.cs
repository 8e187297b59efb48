using System;
using System.Diagnostics;
using System.IO;
using System.Threading.Tasks;

namespace Sigma_Plus_ToolKit.Services
{
    internal sealed class ProcessService : IProcessService
    {
        public void OpenApplication(string executablePath, bool runAsAdministrator)
        {
            using (Process.Start(CreateShellStartInfo(
                       executablePath,
                       null,
                       Path.GetDirectoryName(executablePath),
                       runAsAdministrator)))
            {
            }
        }

        public Task<int> RunInstallerAsync(string installerPath, string silentArguments)
        {
            bool isMsi = string.Equals(Path.GetExtension(installerPath), ".msi", StringComparison.OrdinalIgnoreCase);

            return RunAndWaitAsync(CreateShellStartInfo(
                isMsi ? "msiexec" : installerPath,
                isMsi ? $"/i \"{installerPath}\" {silentArguments}".TrimEnd() : silentArguments,
                Path.GetDirectoryName(installerPath),
                true));
        }

        public Task<int> RunBatchFileAsync(string batchPath)
        {
            return RunAndWaitAsync(CreateShellStartInfo(
                "cmd.exe",
                $"/c \"{batchPath}\"",
                Path.GetDirectoryName(batchPath),
                true));
        }

        private static ProcessStartInfo CreateShellStartInfo(
            string fileName,
            string arguments,
            string workingDirectory,
            bool runAsAdministrator)
        {
            return new ProcessStartInfo(fileName, arguments ?? string.Empty)
            {
                UseShellExecute = true,
                WorkingDirectory = workingDirectory,
                Verb = runAsAdministrator ? "runas" : string.Empty
            };
        }

        private static Task<int> RunAndWaitAsync(ProcessStartInfo startInfo)
        {
            Process process = Process.Start(startInfo) ??
                throw new InvalidOperationException($"{startInfo.FileName} did not start.");

            return Task.Run(() =>
            {
                using (process)
                {
                    process.WaitForExit();
                    return process.ExitCode;
                }
            });
        }
    }
}
