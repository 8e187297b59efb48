/*
 * Declares launching an executable, optionally elevated, and awaiting an installer or batch file
 * for an integer result.
 */
using System.Threading.Tasks;

namespace Sigma_Plus_ToolKit.Services
{
    internal interface IProcessService
    {
        void OpenApplication(string executablePath, bool runAsAdministrator);

        Task<int> RunInstallerAsync(string installerPath, string silentArguments);

        Task<int> RunBatchFileAsync(string batchPath);
    }
}
