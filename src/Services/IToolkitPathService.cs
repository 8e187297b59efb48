/*
 * Declares toolkit paths: a downloads cache, single or multiple executable paths, an installer,
 * and named temporary directories.
 */
namespace Sigma_Plus_ToolKit.Services
{
    internal interface IToolkitPathService
    {
        string DownloadsCacheDirectory { get; }

        string SigmaExecutablePath { get; }

        string[] UsbExecutablePaths { get; }

        string[] RadminExecutablePaths { get; }

        string AlcorInstallerPath { get; }

        string GetTemporaryDirectory(string name);
    }
}
