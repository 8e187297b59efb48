/*
 * Exercises the toolkit's package, release, discovery, download and process services against real
 * temp files, zip archives, current-user registry keys and a local HTTP listener. Each test gets
 * its own temp folder, and Dispose deletes it recursively. Helpers build zips and compute SHA-256
 * hashes inside that folder. Two small fakes stand in for collaborators: one returns a fixed page
 * for any string download, and the other records progress reports in a list. Parallelization is
 * disabled for the assembly, so these tests run one at a time.
 */
using Microsoft.Win32;
using Sigma_Plus_ToolKit.Models;
using Sigma_Plus_ToolKit.Services;
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Threading.Tasks;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Sigma_Plus_ToolKit.Tests
{
    public sealed class ServiceTests : IDisposable
    {
        /// <summary>
        /// The folder is created in the field initializer, and xUnit builds a new instance for each
        /// test, so every test gets a fresh directory with a unique GUID name.
        /// </summary>
        private readonly string folder = Directory.CreateDirectory(
            Path.Combine(Path.GetTempPath(), "toolkit-tests-" + Guid.NewGuid().ToString("N"))).FullName;

        private readonly PackageService packageService = new PackageService();

        public void Dispose()
        {
            // The recursive delete removes every zip, extracted tree and downloaded file the test
            // wrote.
            Directory.Delete(folder, true);
        }

        [Fact]
        public void VerifyFileHash_AcceptsTheFilesHashInAnyCaseAndRejectsAnother()
        {
            string path = Path.Combine(folder, "file.bin");
            File.WriteAllText(path, "payload");

            // Sha256Of returns uppercase hex and this call lowercases it, so passing here shows
            // the comparison ignores case. Sixty-four zeros is a well-formed hash that cannot
            // match.
            packageService.VerifyFileHash(path, Sha256Of(path).ToLowerInvariant(), "Test file");
            var error = Assert.Throws<InvalidDataException>(
                () => packageService.VerifyFileHash(path, new string('0', 64), "Test file"));
            // The label passed as the third argument is expected to appear in the error text.
            Assert.Contains("Test file", error.Message);
        }

        [Fact]
        public void ArchiveChecks_RefuseAMissingRequiredFileAndEntriesOutsideTheFolder()
        {
            string withoutSetup = MakeZip("other.zip", "readme.txt");
            string escaping = MakeZip("escaping.zip", "DriverSetup.exe", "../escaped.txt");
            string good = MakeZip("good.zip", "DriverSetup.exe", "drivers/driver.inf");
            string destination = Path.Combine(folder, "out", "extracted");

            // The first archive fails for lacking DriverSetup.exe. The second has it but fails for
            // its escaping entry.
            Assert.Throws<InvalidDataException>(() => packageService.VerifyKirinDriverArchive(withoutSetup));
            Assert.Throws<InvalidDataException>(() => packageService.VerifyKirinDriverArchive(escaping));
            Assert.Throws<InvalidDataException>(() => packageService.ExtractArchiveSafely(escaping, destination));
            Assert.False(File.Exists(Path.Combine(folder, "out", "escaped.txt")));

            packageService.VerifyKirinDriverArchive(good);
            packageService.ExtractArchiveSafely(good, destination);
            // Nested entry folders are expected to be recreated under the destination.
            Assert.True(File.Exists(Path.Combine(destination, "drivers", "driver.inf")));

            // The hash passed is the archive's real one, so the failure must come from the missing
            // install_all.bat entry, which the message names.
            string runtimes = MakeZip("runtimes.zip", "readme.txt");
            var error = Assert.Throws<InvalidDataException>(
                () => packageService.VerifyVisualCRuntimesArchive(runtimes, Sha256Of(runtimes)));
            Assert.Contains("install_all.bat", error.Message);
        }

        /// <summary>
        /// Each dotted part is compared as a number: "1.9" is below "1.10" because 9 &lt; 10, and
        /// "1.2" equals "1.2.0". Only the sign of the result is asserted.
        /// </summary>
        [Theory]
        [InlineData("1.9", "1.10", -1)]
        [InlineData("1.2", "1.2.0", 0)]
        [InlineData("2.0.1", "2.0", 1)]
        public void CompareVersions_ComparesEachPartAsANumber(string first, string second, int expectedSign)
        {
            var service = new SigmaReleaseService(new PageSource(""));

            Assert.Equal(expectedSign, Math.Sign(service.CompareVersions(first, second)));
        }

        [Fact]
        public async Task GetLatestReleaseAsync_ReadsTheNewestReleaseAndRefusesAPageWithout()
        {
            // The older release comes first and uses double quotes. The newer one has a "v"
            // prefix, single quotes and a paragraph before its link. Expecting 1.10.2 means the
            // highest version wins, not the first one listed.
            const string page =
                "<h3>Sigma Plus 1.9.4</h3><a href=\"/files/SigmaPlus_Setup_1.9.4.exe\">Download</a>" +
                "<h3>Sigma Plus v1.10.2</h3><p>Notes</p><a href='/files/SigmaPlus_Setup_1.10.2.exe'>Download</a>";

            SigmaReleaseInfo release = await new SigmaReleaseService(new PageSource(page)).GetLatestReleaseAsync();

            Assert.Equal("1.10.2", release.Version);
            Assert.True(release.DownloadUri.IsAbsoluteUri);
            // The relative href must come back resolved to an absolute URI that keeps its path.
            Assert.EndsWith("/files/SigmaPlus_Setup_1.10.2.exe", release.DownloadUri.AbsoluteUri);
            // A page with no release heading must be refused rather than yield a default.
            await Assert.ThrowsAsync<InvalidDataException>(
                () => new SigmaReleaseService(new PageSource("<p>Maintenance</p>")).GetLatestReleaseAsync());
        }

        [Fact]
        public void Find_ByPathWithFileVersion_ByUninstallEntry_AndNotFound()
        {
            var discovery = new ApplicationDiscoveryService();
            string assemblyPath = typeof(ServiceTests).Assembly.Location;

            // The name and executable match nothing and the first path does not exist, so success
            // depends on the later path, the test assembly itself, with its version read from that
            // file.
            InstalledApplicationInfo byPath = discovery.Find("No such tool", "none.exe", Path.Combine(folder, "x.exe"), assemblyPath);
            Assert.True(byPath.IsInstalled);
            Assert.Equal("1.0.0.0", byPath.Version);

            // The random suffix keeps the registry key unique across runs.
            string name = "Test Tool " + Guid.NewGuid().ToString("N");
            // An empty tool.exe in the folder makes InstallLocation plus the executable name point
            // to an existing file.
            File.WriteAllText(Path.Combine(folder, "tool.exe"), "");
            string keyPath = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall\" + name;

            using (RegistryKey entry = Registry.CurrentUser.CreateSubKey(keyPath))
            {
                // The display name carries an extra " (x64)", yet the lookup below uses the bare
                // name and is expected to succeed.
                entry.SetValue("DisplayName", name + " (x64)");
                entry.SetValue("DisplayVersion", "3.4.5");
                entry.SetValue("InstallLocation", folder);
            }

            try
            {
                // The given path is missing, so both the hit and version 3.4.5 have to come from
                // the uninstall entry.
                InstalledApplicationInfo byEntry = discovery.Find(name, "tool.exe", Path.Combine(folder, "missing", "tool.exe"));
                Assert.True(byEntry.IsInstalled);
                Assert.Equal("3.4.5", byEntry.Version);
                // The same entry with an executable absent from both places must report not
                // installed.
                Assert.False(discovery.Find(name, "other.exe", Path.Combine(folder, "other.exe")).IsInstalled);
            }
            finally
            {
                // The key is removed even when an assertion fails, so no entry is left in the
                // user's hive.
                Registry.CurrentUser.DeleteSubKeyTree(keyPath);
            }
        }

        [Fact]
        public async Task DownloadFileAsync_ReportsProgressAndLeavesNoFileOnAnErrorStatus()
        {
            // The 300000 bytes cycle through 0–255 because of the byte cast, so a misplaced chunk
            // would change the content.
            byte[] body = Enumerable.Range(0, 300000).Select(index => (byte)index).ToArray();
            int port = FreePort();
            var listener = new HttpListener();
            listener.Prefixes.Add($"http://127.0.0.1:{port}/");
            listener.Start();

            Task server = Task.Run(async () =>
            {
                for (int request = 0; request < 2; request++)
                {
                    HttpListenerContext context = await listener.GetContextAsync();

                    if (context.Request.Url.AbsolutePath == "/file.bin")
                    {
                        // Setting the length lets the client know the total, which the last report
                        // is checked against.
                        context.Response.ContentLength64 = body.Length;
                        await context.Response.OutputStream.WriteAsync(body, 0, body.Length);
                    }
                    else
                    {
                        // Any other path gets a 404 with an empty body.
                        context.Response.StatusCode = 404;
                    }

                    context.Response.Close();
                }
            });

            try
            {
                var service = new NetworkDownloadService();
                var reports = new List<DownloadProgressInfo>();
                string target = Path.Combine(folder, "file.bin");

                await service.DownloadFileAsync(new Uri($"http://127.0.0.1:{port}/file.bin"), target, new ProgressList(reports));

                Assert.Equal(body, File.ReadAllBytes(target));
                Assert.Equal(100, reports.Last().Percentage);
                Assert.Equal(body.Length, reports.Last().TotalBytes);

                string missing = Path.Combine(folder, "missing.bin");
                // A 404 must raise HttpRequestException and leave no partial file. A null progress
                // is accepted.
                await Assert.ThrowsAsync<HttpRequestException>(
                    () => service.DownloadFileAsync(new Uri($"http://127.0.0.1:{port}/missing.bin"), missing, null));
                Assert.False(File.Exists(missing));
                await server;
            }
            finally
            {
                // Closing in finally frees the port and ends a pending GetContextAsync, even after
                // a failed assertion.
                listener.Close();
            }
        }

        [Fact]
        public async Task RunInstallerAsync_ReturnsTheInstallersExitCode()
        {
            string installer = JobTests.WriteScript(Path.Combine(folder, "setup.exe"), "exit 7");

            // The script writes only "exit 7", so 7 must be passed through as the return value.
            Assert.Equal(7, await new ProcessService().RunInstallerAsync(installer, "/quiet"));
        }

        private string MakeZip(string name, params string[] entries)
        {
            string path = Path.Combine(folder, name);

            using (ZipArchive archive = ZipFile.Open(path, ZipArchiveMode.Create))
            {
                foreach (string entry in entries)
                {
                    // Each entry's content is its own name.
                    using (var writer = new StreamWriter(archive.CreateEntry(entry).Open()))
                    {
                        writer.Write(entry);
                    }
                }
            }

            return path;
        }

        private static string Sha256Of(string path)
        {
            using (SHA256 hasher = SHA256.Create())
            {
                // BitConverter yields dash-separated uppercase pairs. Removing the dashes leaves
                // 64 hex characters.
                return BitConverter.ToString(hasher.ComputeHash(File.ReadAllBytes(path))).Replace("-", "");
            }
        }

        private static int FreePort()
        {
            // Port 0 lets the OS choose a free port. Stopping the probe releases it, though
            // another process could take it before the HttpListener binds.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }

        /// <summary>
        /// Any address returns the same page, and file downloads throw. This confines the release
        /// tests to string downloads.
        /// </summary>
        private sealed class PageSource : INetworkDownloadService
        {
            private readonly string page;

            public PageSource(string page)
            {
                this.page = page;
            }

            public Task DownloadFileAsync(Uri address, string destinationPath, IProgress<DownloadProgressInfo> progress)
            {
                throw new NotSupportedException();
            }

            public Task<string> DownloadStringAsync(Uri address)
            {
                return Task.FromResult(page);
            }
        }

        /// <summary>
        /// Report adds the value at once on the caller's thread. Unlike Progress&lt;T&gt;, it does
        /// not post to a context, so the list is complete when the download returns.
        /// </summary>
        private sealed class ProgressList : IProgress<DownloadProgressInfo>
        {
            private readonly List<DownloadProgressInfo> reports;

            public ProgressList(List<DownloadProgressInfo> reports)
            {
                this.reports = reports;
            }

            public void Report(DownloadProgressInfo value)
            {
                reports.Add(value);
            }
        }
    }
}
