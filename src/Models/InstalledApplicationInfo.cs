namespace Sigma_Plus_ToolKit.Models
{
    internal sealed class InstalledApplicationInfo
    {
        public InstalledApplicationInfo(bool isInstalled, string version)
        {
            IsInstalled = isInstalled;
            Version = version;
        }

        public bool IsInstalled { get; }

        /// <summary>
        /// Null when no version could be read.
        /// </summary>
        public string Version { get; }
    }
}
