namespace WELDEFEN.Service.Watchdog
{
    using System.IO.Compression;

    internal static class Utils
    {
        /// <summary>
        /// Zips the whole folder, its subfolders included, into zipFile.
        /// </summary>
        internal static void BackupFolder(string folder, string zipFile)
        {
            ZipFile.CreateFromDirectory(folder, zipFile);
        }
    }
}
