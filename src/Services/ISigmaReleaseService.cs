/*
 * Declares fetching the latest release info and comparing two version strings as an integer.
 */
using Sigma_Plus_ToolKit.Models;
using System.Threading.Tasks;

namespace Sigma_Plus_ToolKit.Services
{
    internal interface ISigmaReleaseService
    {
        Task<SigmaReleaseInfo> GetLatestReleaseAsync();

        int CompareVersions(string firstVersion, string secondVersion);
    }
}
