using Sigma_Plus_ToolKit.Models;

namespace Sigma_Plus_ToolKit.Services
{
    internal interface IApplicationDiscoveryService
    {
        InstalledApplicationInfo Find(string displayName, string executableName, params string[] executablePaths);
    }
}
