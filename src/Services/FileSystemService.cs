using System.IO;

namespace Sigma_Plus_ToolKit.Services
{
    internal static class FileSystemService
    {
        public static void DeleteDirectoryIfPresent(string directoryPath)
        {
            if (Directory.Exists(directoryPath))
            {
                Directory.Delete(directoryPath, true);
            }
        }

        public static void DeleteFileIfPresent(string filePath)
        {
            if (File.Exists(filePath))
            {
                File.Delete(filePath);
            }
        }
    }
}
