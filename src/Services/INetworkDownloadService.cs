using Sigma_Plus_ToolKit.Models;
using System;
using System.Threading.Tasks;

namespace Sigma_Plus_ToolKit.Services
{
    internal interface INetworkDownloadService
    {
        Task DownloadFileAsync(Uri address, string destinationPath, IProgress<DownloadProgressInfo> progress);

        Task<string> DownloadStringAsync(Uri address);
    }
}
