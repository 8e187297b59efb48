using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Security.Cryptography;

namespace Sigma_Plus_ToolKit.Services
{
    internal sealed class PackageService : IPackageService
    {
        public void VerifyFileHash(string filePath, string expectedSha256, string fileDescription)
        {
            string actualSha256;

            using (SHA256 sha256 = SHA256.Create())
            using (FileStream stream = File.OpenRead(filePath))
            {
                actualSha256 = BitConverter.ToString(sha256.ComputeHash(stream)).Replace("-", string.Empty);
            }

            if (!string.Equals(actualSha256, expectedSha256, StringComparison.OrdinalIgnoreCase))
            {
                throw new InvalidDataException($"{fileDescription} failed SHA-256 verification.");
            }
        }

        public void VerifyKirinDriverArchive(string archivePath)
        {
            VerifyArchiveContents(archivePath, "DriverSetup.exe", "Kirin Driver ZIP");
        }

        public void VerifyVisualCRuntimesArchive(string archivePath, string expectedSha256)
        {
            VerifyFileHash(archivePath, expectedSha256, "Visual C++ runtime ZIP");
            VerifyArchiveContents(archivePath, "install_all.bat", "Visual C++ runtime ZIP");
        }

        public void ExtractArchiveSafely(string archivePath, string destinationDirectory)
        {
            string rootDirectory = Path.GetFullPath(destinationDirectory);

            using (ZipArchive archive = ZipFile.OpenRead(archivePath))
            {
                var targets = archive.Entries
                    .Select(entry => (Entry: entry, Path: GetSafeEntryPath(rootDirectory, entry)))
                    .ToList();

                Directory.CreateDirectory(rootDirectory);

                foreach (var (entry, targetPath) in targets)
                {
                    if (string.IsNullOrEmpty(entry.Name))
                    {
                        Directory.CreateDirectory(targetPath);
                        continue;
                    }

                    Directory.CreateDirectory(Path.GetDirectoryName(targetPath));
                    entry.ExtractToFile(targetPath, true);
                }
            }
        }

        private static void VerifyArchiveContents(string archivePath, string requiredFileName, string archiveDescription)
        {
            string probeDirectory = Path.GetFullPath(Path.GetTempPath());

            using (ZipArchive archive = ZipFile.OpenRead(archivePath))
            {
                foreach (ZipArchiveEntry entry in archive.Entries)
                {
                    GetSafeEntryPath(probeDirectory, entry);
                }

                if (!archive.Entries.Any(entry =>
                        string.Equals(entry.FullName, requiredFileName, StringComparison.OrdinalIgnoreCase)))
                {
                    throw new InvalidDataException($"{archiveDescription} does not contain {requiredFileName}.");
                }
            }
        }

        private static string GetSafeEntryPath(string rootDirectory, ZipArchiveEntry entry)
        {
            string root = rootDirectory.TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
            string targetPath = Path.GetFullPath(Path.Combine(root, entry.FullName));

            if (!targetPath.StartsWith(root, StringComparison.OrdinalIgnoreCase))
            {
                throw new InvalidDataException($"The archive entry {entry.FullName} points outside the extraction folder.");
            }

            return targetPath;
        }
    }
}
