using Sigma_Plus_ToolKit.Models;
using System;
using System.Diagnostics;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;

namespace Sigma_Plus_ToolKit.Services
{
    internal sealed class NetworkDownloadService : INetworkDownloadService
    {
        private static readonly HttpClient httpClient = new HttpClient();

        public async Task DownloadFileAsync(
            Uri address,
            string destinationPath,
            IProgress<DownloadProgressInfo> progress)
        {
            try
            {
                using (HttpResponseMessage response = await httpClient.GetAsync(
                           address,
                           HttpCompletionOption.ResponseHeadersRead))
                {
                    response.EnsureSuccessStatusCode();
                    long totalBytes = response.Content.Headers.ContentLength ?? -1;
                    long bytesReceived = 0;
                    var buffer = new byte[81920];
                    Stopwatch stopwatch = Stopwatch.StartNew();

                    using (Stream source = await response.Content.ReadAsStreamAsync())
                    using (var destination = new FileStream(destinationPath, FileMode.Create, FileAccess.Write))
                    {
                        int bytesRead;

                        while ((bytesRead = await source.ReadAsync(buffer, 0, buffer.Length)) > 0)
                        {
                            await destination.WriteAsync(buffer, 0, bytesRead);
                            bytesReceived += bytesRead;

                            progress?.Report(new DownloadProgressInfo(
                                bytesReceived,
                                totalBytes,
                                bytesReceived / Math.Max(stopwatch.Elapsed.TotalSeconds, 0.001)));
                        }
                    }

                    if (totalBytes > 0 && bytesReceived != totalBytes)
                    {
                        throw new IOException(
                            $"The download ended after {bytesReceived} of {totalBytes} bytes.");
                    }
                }
            }
            catch
            {
                FileSystemService.DeleteFileIfPresent(destinationPath);
                throw;
            }
        }

        public Task<string> DownloadStringAsync(Uri address)
        {
            return httpClient.GetStringAsync(address);
        }
    }
}
