using System;

namespace Sigma_Plus_ToolKit.Models
{
    internal sealed class SigmaReleaseInfo
    {
        public SigmaReleaseInfo(string version, Uri downloadUri)
        {
            Version = version;
            DownloadUri = downloadUri;
        }

        public string Version { get; }

        public Uri DownloadUri { get; }
    }
}
