/*
 * Declares hash checks of files and archives, and extraction of an archive into a destination
 * directory.
 */
namespace Sigma_Plus_ToolKit.Services
{
    internal interface IPackageService
    {
        void VerifyFileHash(string filePath, string expectedSha256, string fileDescription);

        /// <summary>
        /// Takes only a path, with no expected hash.
        /// </summary>
        void VerifyKirinDriverArchive(string archivePath);

        void VerifyVisualCRuntimesArchive(string archivePath, string expectedSha256);

        void ExtractArchiveSafely(string archivePath, string destinationDirectory);
    }
}
