using System;

namespace Sigma_Plus_ToolKit.Models
{
    internal sealed class DownloadProgressInfo
    {
        public DownloadProgressInfo(long bytesReceived, long totalBytes, double bytesPerSecond)
        {
            BytesReceived = bytesReceived;
            TotalBytes = totalBytes;
            BytesPerSecond = bytesPerSecond;
        }

        public long BytesReceived { get; }

        /// <summary>
        /// Zero or less when the server sent no length.
        /// </summary>
        public long TotalBytes { get; }

        public double BytesPerSecond { get; }

        public int Percentage =>
            TotalBytes > 0 ? (int)Math.Min(100, BytesReceived * 100 / TotalBytes) : 0;
    }
}
