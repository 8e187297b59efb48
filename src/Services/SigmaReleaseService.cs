using Sigma_Plus_ToolKit.Models;
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;

namespace Sigma_Plus_ToolKit.Services
{
    internal sealed class SigmaReleaseService : ISigmaReleaseService
    {
        private const string DownloadPageAddress = "https://sigmakey.com/download/";

        // A release is a "Sigma Plus <version>" heading followed by the link of its setup executable.
        private static readonly Regex ReleasePattern = new Regex(
            @"Sigma\s*Plus\s+v?(?<version>\d+(?:\.\d+)+)[\s\S]*?href\s*=\s*[""'](?<link>[^""']+\.exe)[""']",
            RegexOptions.IgnoreCase);

        private readonly INetworkDownloadService downloadService;

        public SigmaReleaseService(INetworkDownloadService downloadService)
        {
            this.downloadService = downloadService;
        }

        public async Task<SigmaReleaseInfo> GetLatestReleaseAsync()
        {
            var pageAddress = new Uri(DownloadPageAddress);
            string page = await downloadService.DownloadStringAsync(pageAddress);

            Match newest = ReleasePattern.Matches(page)
                .Cast<Match>()
                .Aggregate((Match)null, (best, match) =>
                    best == null || CompareVersions(match.Groups["version"].Value, best.Groups["version"].Value) > 0
                        ? match
                        : best);

            if (newest == null)
            {
                throw new InvalidDataException("No Sigma Plus release was found on the official download page.");
            }

            return new SigmaReleaseInfo(
                newest.Groups["version"].Value,
                new Uri(pageAddress, newest.Groups["link"].Value));
        }

        public int CompareVersions(string firstVersion, string secondVersion)
        {
            string[] firstParts = firstVersion.Split('.');
            string[] secondParts = secondVersion.Split('.');

            for (int index = 0; index < Math.Max(firstParts.Length, secondParts.Length); index++)
            {
                int comparison = ParsePart(firstParts, index).CompareTo(ParsePart(secondParts, index));

                if (comparison != 0)
                {
                    return comparison;
                }
            }

            return 0;
        }

        private static long ParsePart(string[] parts, int index)
        {
            return index < parts.Length && long.TryParse(parts[index].Trim(), out long value) ? value : 0;
        }
    }
}
