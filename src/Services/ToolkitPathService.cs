using System;
using System.IO;

namespace Sigma_Plus_ToolKit.Services
{
    internal sealed class ToolkitPathService : IToolkitPathService
    {
        private static string ProgramFiles =>
            Environment.GetEnvironmentVariable("ProgramFiles") ??
            Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles);

        private static string ProgramFilesX86 =>
            Environment.GetEnvironmentVariable("ProgramFiles(x86)") ?? ProgramFiles;

        private static string SigmaDirectory => Path.Combine(ProgramFilesX86, "SigmaPlus");

        public string DownloadsCacheDirectory => Path.Combine(
            Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData),
            "SigmaPlusToolKit",
            "Downloads");

        public string SigmaExecutablePath => Path.Combine(SigmaDirectory, "SigmaPlus.exe");

        public string[] UsbExecutablePaths => new[]
        {
            Path.Combine(ProgramFiles, "USB over Network", "usbclient.exe"),
            Path.Combine(ProgramFilesX86, "USB over Network", "usbclient.exe")
        };

        public string[] RadminExecutablePaths => new[]
        {
            Path.Combine(ProgramFilesX86, "Radmin VPN", "RvRvpnGui.exe"),
            Path.Combine(ProgramFiles, "Radmin VPN", "RvRvpnGui.exe")
        };

        public string AlcorInstallerPath => Path.Combine(SigmaDirectory, "Drivers", "Alcor", "setup.exe");

        public string GetTemporaryDirectory(string name)
        {
            return Path.Combine(Path.GetTempPath(), "SigmaPlusToolKit", name);
        }
    }
}
