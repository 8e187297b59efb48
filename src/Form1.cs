/*
 * Code-behind for the toolkit's borderless main window. It checks whether three applications are
 * installed, installs any that are missing and offers an update for the one whose version is
 * compared online. It also runs driver installers and a Visual C++ runtime package, and launches
 * installed tools. Each button handler calls the injected services for discovery, download,
 * package checks and process launch. Progress goes to a shared progress bar, to lblMessage and to
 * a colour-coded RichTextBox log. Files kept in the downloads cache are checked against a SHA-256
 * value before use, and the async handlers disable their own button until they finish.
 */
using Sigma_Plus_ToolKit.Models;
using Sigma_Plus_ToolKit.Services;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace Sigma_Plus_ToolKit
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Service dependencies, assigned only in the constructor; every handler below reaches
        /// disk, network and processes through these rather than directly.
        /// </summary>
        private readonly IApplicationDiscoveryService applicationDiscoveryService;
        private readonly INetworkDownloadService downloadService;
        private readonly IPackageService packageService;
        private readonly IProcessService processService;
        private readonly ISigmaReleaseService sigmaReleaseService;
        private readonly IToolkitPathService pathService;

        /// <summary>
        /// Builds the services before InitializeComponent, then applies runtime UI settings that
        /// must follow it, because they touch controls and the components container that
        /// InitializeComponent creates.
        /// </summary>
        public Form1()
        {
            downloadService = new NetworkDownloadService();
            applicationDiscoveryService = new ApplicationDiscoveryService();
            packageService = new PackageService();
            processService = new ProcessService();
            // The release service receives the same download service instance the form uses, so
            // online version checks and file downloads share one downloader.
            sigmaReleaseService = new SigmaReleaseService(downloadService);
            pathService = new ToolkitPathService();

            InitializeComponent();
            LoadApplicationIcon();
            // The three launch buttons start disabled and are only enabled by btnCheckFiles_Click
            // once discovery reports the matching application as installed.
            btnOpenSigma.Enabled = false;
            btnOpenUsb.Enabled = false;
            btnOpenRadmin.Enabled = false;
            guna2ProgressBar1.Value = 0;
            richTextLogs.BackColor = Color.FromArgb(31, 31, 31);
            // This ForeColor is also the colour AppendLog and AppendCheckResult reset the
            // selection to after writing coloured text.
            richTextLogs.ForeColor = Color.Gainsboro;
            richTextLogs.BorderStyle = BorderStyle.None;
            richTextLogs.Font = new Font("Consolas", 8.5f, FontStyle.Regular);
            // Read-only keeps the log user-proof; the only way to empty it is the context-menu
            // item or a new check run.
            richTextLogs.ReadOnly = true;
            richTextLogs.DetectUrls = false;
            InitializeLogsContextMenu();
        }

        /// <summary>
        /// Sets the window icon from an .ico file beside the executable; if the file is absent the
        /// default form icon stays and no error is raised.
        /// </summary>
        private void LoadApplicationIcon()
        {
            string iconPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "bribetra.ico");

            if (File.Exists(iconPath))
            {
                Icon = new Icon(iconPath);
            }
        }

        /// <summary>
        /// Builds the right-click menu for the log box with a single Clear Logs item; it needs the
        /// components container, so it must run after InitializeComponent.
        /// </summary>
        private void InitializeLogsContextMenu()
        {
            var logsContextMenu = new Guna.UI2.WinForms.Guna2ContextMenuStrip
            {
                BackColor = Color.FromArgb(45, 45, 48),
                ForeColor = Color.White,
                Font = new Font("Segoe UI Semibold", 9f, FontStyle.Bold),
                ShowImageMargin = false,
                MinimumSize = new Size(150, 0),
                Padding = new Padding(3)
            };

            // Adding the menu to components ties its lifetime to the form, so Dispose(bool) in the
            // designer part disposes it along with the other components.
            components.Add(logsContextMenu);
            logsContextMenu.RenderStyle.ArrowColor = Color.Gainsboro;
            logsContextMenu.RenderStyle.BorderColor = Color.FromArgb(70, 70, 76);
            logsContextMenu.RenderStyle.RoundedEdges = true;
            logsContextMenu.RenderStyle.SelectionArrowColor = Color.White;
            logsContextMenu.RenderStyle.SelectionBackColor = Color.FromArgb(124, 58, 237);
            logsContextMenu.RenderStyle.SelectionForeColor = Color.White;
            logsContextMenu.RenderStyle.SeparatorColor = Color.FromArgb(70, 70, 76);
            logsContextMenu.RenderStyle.TextRenderingHint =
                System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;

            var clearLogsMenuItem = new ToolStripMenuItem("Clear Logs")
            {
                BackColor = Color.FromArgb(45, 45, 48),
                ForeColor = Color.White,
                Padding = new Padding(10, 5, 10, 5)
            };

            clearLogsMenuItem.Click += (sender, args) => richTextLogs.Clear();

            logsContextMenu.Items.Add(clearLogsMenuItem);
            richTextLogs.ContextMenuStrip = logsContextMenu;
        }

        /// <summary>
        /// Full check-and-install pass. It discovers the three applications, compares the installed
        /// Sigma version against the online release and installs whatever is missing or out of
        /// date. When something was installed it rediscovers everything and then reports what is
        /// still missing. Being async void, it must catch every exception itself, which the outer
        /// try does.
        /// </summary>
        private async void btnCheckFiles_Click(object sender, EventArgs e)
        {
            btnCheckFiles.Enabled = false;
            guna2ProgressBar1.Value = 0;
            richTextLogs.Clear();
            AppendLog("Checking installed files...", Color.DeepSkyBlue);
            // Each log step is followed by a 400 ms pause so the entries appear one after another
            // rather than all at once.
            await PauseBetweenLogsAsync();

            try
            {
                var sigmaInstallation = FindSigmaInstallation();
                bool sigmaInstalled = sigmaInstallation.IsInstalled;
                string sigmaVersion = sigmaInstallation.Version;
                btnOpenSigma.Enabled = sigmaInstalled;
                // Progress moves in thirds (33, 66, 100) as each of the three discovery checks
                // completes.
                guna2ProgressBar1.Value = 33;
                AppendCheckResult("Sigma Plus", sigmaInstalled, sigmaVersion);
                await PauseBetweenLogsAsync();

                var usbInstallation = FindUsbInstallation();
                bool usbInstalled = usbInstallation.IsInstalled;
                btnOpenUsb.Enabled = usbInstalled;
                guna2ProgressBar1.Value = 66;
                AppendCheckResult("USB over Network", usbInstalled);
                await PauseBetweenLogsAsync();

                var radminInstallation = FindRadminInstallation();
                bool radminInstalled = radminInstallation.IsInstalled;
                btnOpenRadmin.Enabled = radminInstalled;
                guna2ProgressBar1.Value = 100;
                AppendCheckResult("Radmin VPN", radminInstalled);
                await PauseBetweenLogsAsync();

                // A blank line separates the local results from the online version section in the
                // log.
                richTextLogs.AppendText(Environment.NewLine);

                // Returns null only when the online lookup threw; otherwise it returns the
                // release, whether or not the application is installed.
                SigmaReleaseInfo sigmaRelease = await CheckSigmaOnlineVersionAsync(
                    sigmaInstalled,
                    sigmaVersion);

                // Set whenever any install is started, regardless of whether it succeeded, so the
                // recheck below reads the real state from disk rather than trusting installer exit
                // codes.
                bool installationAttempted = false;

                // The update offer needs all four conditions: installed, release known, a
                // non-blank local version, and CompareVersions reporting the installed version as
                // older (negative). CheckSigmaOnlineVersionAsync logs that same reading as
                // OUTDATED. This branch and the !sigmaInstalled branch below are mutually
                // exclusive.
                if (sigmaInstalled &&
                    sigmaRelease != null &&
                    !string.IsNullOrWhiteSpace(sigmaVersion) &&
                    sigmaReleaseService.CompareVersions(sigmaVersion, sigmaRelease.Version) < 0)
                {
                    DialogResult updateChoice = MessageBox.Show(
                        this,
                        $"Installed version: {sigmaVersion}{Environment.NewLine}" +
                        $"Latest version: {sigmaRelease.Version}{Environment.NewLine}{Environment.NewLine}" +
                        "Do you want to download and install the latest Sigma Plus now?" +
                        Environment.NewLine + Environment.NewLine +
                        "Please close Sigma Plus before continuing.",
                        "Sigma Plus Update Available",
                        MessageBoxButtons.YesNo,
                        MessageBoxIcon.Information,
                        MessageBoxDefaultButton.Button1);

                    if (updateChoice == DialogResult.Yes)
                    {
                        installationAttempted = true;

                        // Silent installer arguments suppress the UI and the automatic reboot.
                        // Failures inside are logged by DownloadAndInstallAsync itself, and its
                        // bool result is not consulted, so the pass continues with the next
                        // application either way.
                        await DownloadAndInstallAsync(
                            "Sigma Plus",
                            sigmaRelease.DownloadUri,
                            "sigmaplus-setup.exe",
                            "/s /v\"/qn REBOOT=ReallySuppress\"");
                    }
                    else
                    {
                        AppendLog("Sigma Plus update skipped by user.", Color.Orange);
                    }
                }

                // A fresh install needs the release's download URI; with a null release, meaning
                // the online check failed, there is nothing to download, so it only logs a skip.
                if (!sigmaInstalled)
                {
                    if (sigmaRelease == null)
                    {
                        AppendLog(
                            "Sigma Plus installation skipped because its official download link is unavailable.",
                            Color.Orange);
                    }
                    else
                    {
                        installationAttempted = true;

                        await DownloadAndInstallAsync(
                            "Sigma Plus",
                            sigmaRelease.DownloadUri,
                            "sigmaplus-setup.exe",
                            "/s /v\"/qn REBOOT=ReallySuppress\"");
                    }
                }

                if (!usbInstalled)
                {
                    installationAttempted = true;

                    // Null arguments start this package with no extra switches.
                    await DownloadAndInstallAsync(
                        "USB over Network",
                        new Uri("https://renmero.com/download/usb-over-network-client.msi"),
                        "usb-over-network-client.msi",
                        null);
                }

                if (!radminInstalled)
                {
                    installationAttempted = true;

                    // Unlike the other two, this installer gets switches for a very silent run
                    // without message boxes or restart.
                    await DownloadAndInstallAsync(
                        "Radmin VPN",
                        new Uri("https://renmero.com/download/radmin.exe"),
                        "radmin.exe",
                        "/VERYSILENT /SUPPRESSMSGBOXES /NORESTART /SP-");
                }

                if (installationAttempted)
                {
                    richTextLogs.AppendText(Environment.NewLine);
                    AppendLog("Rechecking installations...", Color.DeepSkyBlue);
                    // Waits one second before re-reading installation state from disk.
                    await Task.Delay(1000);

                    // Rediscovery overwrites the earlier results, so the buttons, the log and the
                    // missing-list below all reflect the post-install state.
                    sigmaInstallation = FindSigmaInstallation();
                    usbInstallation = FindUsbInstallation();
                    radminInstallation = FindRadminInstallation();

                    sigmaInstalled = sigmaInstallation.IsInstalled;
                    sigmaVersion = sigmaInstallation.Version;
                    usbInstalled = usbInstallation.IsInstalled;
                    radminInstalled = radminInstallation.IsInstalled;

                    btnOpenSigma.Enabled = sigmaInstalled;
                    btnOpenUsb.Enabled = usbInstalled;
                    btnOpenRadmin.Enabled = radminInstalled;

                    AppendCheckResult("Sigma Plus", sigmaInstalled, sigmaVersion);
                    await PauseBetweenLogsAsync();
                    AppendCheckResult("USB over Network", usbInstalled);
                    await PauseBetweenLogsAsync();
                    AppendCheckResult("Radmin VPN", radminInstalled);
                    await PauseBetweenLogsAsync();
                }

                // Built from the latest values, either the rechecked ones or the initial ones when
                // nothing was installed. For example, if only the Radmin check still fails, the
                // log ends with "Still missing: Radmin VPN" in orange.
                var missingFiles = new List<string>();

                if (!sigmaInstalled)
                    missingFiles.Add("Sigma Plus");

                if (!usbInstalled)
                    missingFiles.Add("USB over Network");

                if (!radminInstalled)
                    missingFiles.Add("Radmin VPN");

                // Forced back to 100 because download progress callbacks may have reset the bar to
                // a lower value.
                guna2ProgressBar1.Value = 100;
                lblMessage.Text = "Ready";
                AppendLog(
                    missingFiles.Count == 0
                        ? "Check completed. All required applications are installed."
                        : $"Check completed. Still missing: {string.Join(", ", missingFiles)}",
                    missingFiles.Count == 0 ? Color.MediumSpringGreen : Color.Orange);
            }
            catch (Exception ex)
            {
                // Catches failures not handled further down, for example from discovery;
                // per-application install errors are already caught and logged inside
                // DownloadAndInstallAsync.
                AppendLog($"Error: Unable to complete the file check. {ex.Message}", Color.Tomato);
            }
            finally
            {
                // Runs on success and failure alike, so the check button is always usable again.
                btnCheckFiles.Enabled = true;
            }
        }

        /// <summary>
        /// Passes a single path; the params parameter of OpenInstalledApplication accepts it as a
        /// one-element array.
        /// </summary>
        private void btnOpenSigma_Click(object sender, EventArgs e)
        {
            OpenInstalledApplication(
                "Sigma Plus",
                pathService.SigmaExecutablePath);
        }

        private void btnOpenUsb_Click(object sender, EventArgs e)
        {
            OpenInstalledApplication(
                "USB over Network",
                pathService.UsbExecutablePaths);
        }

        private void btnOpenRadmin_Click(object sender, EventArgs e)
        {
            OpenInstalledApplication(
                "Radmin VPN",
                pathService.RadminExecutablePaths);
        }

        /// <summary>
        /// Launches the first candidate path that exists on disk. Candidates are tried in array
        /// order, so earlier entries win when several exist. If none exists, or an empty array is
        /// passed, it logs and returns without throwing. Launch exceptions are caught and logged
        /// with the innermost exception message.
        /// </summary>
        private void OpenInstalledApplication(
            string applicationName,
            params string[] executablePaths)
        {
            string executablePath = executablePaths.FirstOrDefault(File.Exists);

            if (executablePath == null)
            {
                AppendLog($"{applicationName} could not be opened because its executable was not found.", Color.Tomato);
                return;
            }

            try
            {
                // Passes false here, whereas btnZadig_Click passes true next to its "as
                // administrator" log message.
                processService.OpenApplication(executablePath, false);
                AppendLog($"Opened {applicationName}.", Color.MediumSpringGreen);
            }
            catch (Exception ex)
            {
                AppendLog($"Unable to open {applicationName}: {GetDetailedErrorMessage(ex)}", Color.Tomato);
            }
        }

        /// <summary>
        /// Installs the runtime bundle: it reuses or downloads a cached ZIP, verifies it, extracts
        /// it to a fresh working folder and runs install_all.bat from the extracted files. The ZIP
        /// stays in the downloads cache across runs, while the working folder is deleted both
        /// before and after, so every run extracts into an empty directory.
        /// </summary>
        private async void btnInstallVisualC_Click(object sender, EventArgs e)
        {
            // The button is taken from sender rather than the field, so the handler works for any
            // control wired to it; a non-Control sender simply skips the disable and enable steps.
            Control installButton = sender as Control;

            if (installButton != null)
            {
                installButton.Enabled = false;
            }

            string workingDirectory = pathService.GetTemporaryDirectory("VisualCRuntimes");
            string cacheDirectory = pathService.DownloadsCacheDirectory;
            string archivePath = Path.Combine(cacheDirectory, "visual_c_runtimes.zip");
            string extractionDirectory = Path.Combine(workingDirectory, "extracted");
            // Expected SHA-256 of the ZIP, passed to VerifyVisualCRuntimesArchive, which per the
            // log below checks both this hash and the archive contents.
            const string expectedArchiveSha256 =
                "B9E2DAF2A76B3D7DBAC2A657CD4A2FFA5C0052B01FC955088E988F6EEA91F934";

            try
            {
                // Clears leftovers from an earlier run before recreating the folder, so stale
                // extracted files can never satisfy the install_all.bat existence check.
                FileSystemService.DeleteDirectoryIfPresent(workingDirectory);
                Directory.CreateDirectory(workingDirectory);
                Directory.CreateDirectory(cacheDirectory);

                richTextLogs.AppendText(Environment.NewLine);

                bool useCachedArchive = false;

                if (File.Exists(archivePath))
                {
                    AppendLog("Found cached Visual C++ runtime ZIP. Verifying...", Color.DeepSkyBlue);

                    try
                    {
                        packageService.VerifyVisualCRuntimesArchive(
                            archivePath,
                            expectedArchiveSha256);

                        useCachedArchive = true;
                        guna2ProgressBar1.Value = 100;
                        lblMessage.Text = "Using verified cached ZIP";
                        AppendLog("Cached ZIP verification passed. Download skipped.", Color.MediumSpringGreen);
                        await PauseBetweenLogsAsync();
                    }
                    catch (Exception ex) when (
                        ex is InvalidDataException || ex is IOException || ex is UnauthorizedAccessException)
                    {
                        AppendLog(
                            $"Cached ZIP is invalid or unreadable and will be downloaded again: {GetDetailedErrorMessage(ex)}",
                            Color.Orange);

                        // Deleting the rejected ZIP leaves nothing stale behind for the download;
                        // if the delete itself fails, the outer catch reports the failure.
                        File.Delete(archivePath);
                        await PauseBetweenLogsAsync();
                    }
                }

                if (!useCachedArchive)
                {
                    AppendLog("Downloading Microsoft Visual C++ runtimes...", Color.DeepSkyBlue);

                    await DownloadInstallerAsync(
                        new Uri("https://renmero.com/download/visual_c_runtimes.zip"),
                        archivePath,
                        "Visual C++ Runtimes");

                    AppendLog("Visual C++ runtime download completed.", Color.MediumSpringGreen);
                    await PauseBetweenLogsAsync();
                    AppendLog("Verifying downloaded ZIP...", Color.DeepSkyBlue);

                    // A freshly downloaded ZIP that fails here is not deleted at this point; the
                    // outer catch logs the error, and on the next click the cached-file branch
                    // re-verifies the ZIP and removes it.
                    packageService.VerifyVisualCRuntimesArchive(
                        archivePath,
                        expectedArchiveSha256);

                    AppendLog("ZIP verification passed (SHA-256 and archive contents).", Color.MediumSpringGreen);
                    await PauseBetweenLogsAsync();
                }

                AppendLog("Extracting Visual C++ runtimes...", Color.DeepSkyBlue);
                // Extraction target is inside the working folder, which the finally block removes
                // afterwards.
                packageService.ExtractArchiveSafely(archivePath, extractionDirectory);

                string batchPath = Path.Combine(extractionDirectory, "install_all.bat");

                // Treated as a malformed package, so the missing script surfaces through the
                // general catch as an installation failure.
                if (!File.Exists(batchPath))
                {
                    throw new InvalidDataException("install_all.bat was not found after extraction.");
                }

                AppendLog("Visual C++ runtime files extracted.", Color.MediumSpringGreen);
                await PauseBetweenLogsAsync();

                lblMessage.Text = "Installing Visual C++ runtimes...";
                AppendLog("Running install_all.bat as administrator...", Color.DeepSkyBlue);

                // Runs the script and waits for its exit code; a declined elevation prompt is
                // handled by the catch for native error 1223.
                int exitCode = await processService.RunBatchFileAsync(batchPath);

                // Windows Installer codes are mapped as follows. 0 means success and 1638 means
                // another version is already present, both shown in green. 1641 and 3010 mean
                // success with a restart needed, shown in gold. Anything else throws so the
                // general catch reports it, e.g. exit code 1603 becomes "install_all.bat exited
                // with code 1603."
                switch (exitCode)
                {
                    case 0:
                    case 1638:
                    case 1641:
                    case 3010:
                        guna2ProgressBar1.Value = 100;
                        lblMessage.Text = "Visual C++ runtimes installed";

                        if (exitCode == 1638)
                        {
                            AppendLog("Visual C++ runtimes are already installed or a newer version is present.", Color.MediumSpringGreen);
                        }
                        else if (exitCode == 1641 || exitCode == 3010)
                        {
                            AppendLog("Microsoft Visual C++ runtime installation completed. A Windows restart is required.", Color.Gold);
                        }
                        else
                        {
                            AppendLog("Microsoft Visual C++ runtime installation completed.", Color.MediumSpringGreen);
                        }

                        break;

                    default:
                        throw new InvalidOperationException(
                            $"install_all.bat exited with code {exitCode}.");
                }
            }
            catch (Win32Exception ex) when (ex.NativeErrorCode == 1223)
            {
                lblMessage.Text = "Installation cancelled";
                AppendLog(
                    "Visual C++ runtime installation was cancelled at the administrator prompt.",
                    Color.Orange);
            }
            catch (Exception ex)
            {
                lblMessage.Text = "Visual C++ installation failed";
                AppendLog($"Visual C++ runtime installation failed: {GetDetailedErrorMessage(ex)}", Color.Tomato);
            }
            finally
            {
                // Removes the extracted files whether the install succeeded, failed or was
                // cancelled; the cached ZIP is kept.
                FileSystemService.DeleteDirectoryIfPresent(workingDirectory);

                if (installButton != null)
                {
                    installButton.Enabled = true;
                }
            }
        }

        /// <summary>
        /// Ensures a verified copy of the tool is in the downloads cache, then starts it directly
        /// from there. The executable stays cached for later runs.
        /// </summary>
        private async void btnZadig_Click(object sender, EventArgs e)
        {
            Control zadigButton = sender as Control;

            if (zadigButton != null)
            {
                zadigButton.Enabled = false;
            }

            string cacheDirectory = pathService.DownloadsCacheDirectory;
            string zadigPath = Path.Combine(cacheDirectory, "zadig.exe");
            const string expectedZadigSha256 = "4ECAA95DF3DA3621486A043AEF8B3050B8BAFE7C901402871E816229EF82039B";

            try
            {
                Directory.CreateDirectory(cacheDirectory);
                richTextLogs.AppendText(Environment.NewLine);

                await EnsureVerifiedCachedFileAsync(
                    "Zadig",
                    new Uri("https://renmero.com/download/zadig.exe"),
                    zadigPath,
                    expectedZadigSha256);

                lblMessage.Text = "Opening Zadig...";
                AppendLog("Opening Zadig as administrator...", Color.DeepSkyBlue);

                // Passing true corresponds to the "as administrator" launch; declining the prompt
                // lands in the 1223 catch below.
                processService.OpenApplication(zadigPath, true);

                guna2ProgressBar1.Value = 100;
                lblMessage.Text = "Zadig opened";
                AppendLog("Zadig opened successfully.", Color.MediumSpringGreen);
            }
            catch (Win32Exception ex) when (ex.NativeErrorCode == 1223)
            {
                lblMessage.Text = "Zadig launch cancelled";
                AppendLog("Opening Zadig was cancelled at the administrator prompt.", Color.Orange);
            }
            catch (Exception ex)
            {
                lblMessage.Text = "Unable to open Zadig";
                AppendLog($"Zadig failed: {GetDetailedErrorMessage(ex)}", Color.Tomato);
            }
            finally
            {
                if (zadigButton != null)
                {
                    zadigButton.Enabled = true;
                }
            }
        }

        /// <summary>
        /// Same cache-then-verify flow as btnZadig_Click, but the cached file is run as an
        /// installer and its exit code is translated by AppendDriverInstallerResult.
        /// </summary>
        private async void btnSamsDriver_Click(object sender, EventArgs e)
        {
            Control samsungButton = sender as Control;
            if (samsungButton != null)
            {
                samsungButton.Enabled = false;
            }

            string cacheDirectory = pathService.DownloadsCacheDirectory;
            string installerPath = Path.Combine(cacheDirectory, "SamsungDriver.exe");

            try
            {
                Directory.CreateDirectory(cacheDirectory);
                richTextLogs.AppendText(Environment.NewLine);

                await EnsureVerifiedCachedFileAsync(
                    "Samsung Driver",
                    new Uri("https://renmero.com/download/SamsungDriver.exe"),
                    installerPath,
                    "49DB1DB70775B09F9C4566405C93A8677116DFD3425F9815FFC8556DE6F1720B");

                lblMessage.Text = "Installing Samsung Driver...";
                AppendLog("Opening Samsung Driver installer as administrator...", Color.DeepSkyBlue);

                // Null arguments mean the installer runs with its own interface rather than
                // silently.
                int exitCode = await processService.RunInstallerAsync(installerPath, null);
                AppendDriverInstallerResult("Samsung Driver", exitCode);
            }
            catch (Win32Exception ex) when (ex.NativeErrorCode == 1223)
            {
                lblMessage.Text = "Samsung Driver installation cancelled";
                AppendLog("Samsung Driver installation was cancelled at the administrator prompt.", Color.Orange);
            }
            catch (Exception ex)
            {
                lblMessage.Text = "Samsung Driver installation failed";
                AppendLog($"Samsung Driver installation failed: {GetDetailedErrorMessage(ex)}", Color.Tomato);
            }
            finally
            {
                if (samsungButton != null)
                {
                    samsungButton.Enabled = true;
                }
            }
        }

        /// <summary>
        /// Downloads or reuses a cached ZIP, checks it twice (hash in
        /// EnsureVerifiedCachedFileAsync, then contents in VerifyKirinDriverArchive), extracts it
        /// to a clean working folder and runs DriverSetup.exe from there.
        /// </summary>
        private async void btnKirin_Click(object sender, EventArgs e)
        {
            Control kirinButton = sender as Control;
            if (kirinButton != null)
            {
                kirinButton.Enabled = false;
            }

            string cacheDirectory = pathService.DownloadsCacheDirectory;
            string archivePath = Path.Combine(cacheDirectory, "kirin.zip");
            string workingDirectory = pathService.GetTemporaryDirectory("KirinDriver");
            string extractionDirectory = Path.Combine(workingDirectory, "extracted");

            try
            {
                Directory.CreateDirectory(cacheDirectory);
                FileSystemService.DeleteDirectoryIfPresent(workingDirectory);
                Directory.CreateDirectory(workingDirectory);
                richTextLogs.AppendText(Environment.NewLine);

                await EnsureVerifiedCachedFileAsync(
                    "Kirin Driver",
                    new Uri("https://renmero.com/download/kirin.zip"),
                    archivePath,
                    "553068EE8D5D0CFD7B60B46A4802D5652FB473C065C4B82367D99F02962CC0B6");

                AppendLog("Verifying Kirin Driver ZIP contents...", Color.DeepSkyBlue);
                // The contents check runs on every use, cached or fresh, after the hash check; a
                // failure here throws to the general catch without deleting the cached ZIP.
                packageService.VerifyKirinDriverArchive(archivePath);
                AppendLog("Kirin Driver ZIP verification passed.", Color.MediumSpringGreen);
                await PauseBetweenLogsAsync();

                AppendLog("Extracting Kirin Driver files...", Color.DeepSkyBlue);
                packageService.ExtractArchiveSafely(archivePath, extractionDirectory);
                string installerPath = Path.Combine(extractionDirectory, "DriverSetup.exe");

                // Extraction succeeding is not enough; the specific setup program must be present,
                // otherwise this is reported as an installation failure.
                if (!File.Exists(installerPath))
                {
                    throw new InvalidDataException("DriverSetup.exe was not found after extraction.");
                }

                AppendLog("Kirin Driver files extracted.", Color.MediumSpringGreen);
                await PauseBetweenLogsAsync();

                lblMessage.Text = "Installing Kirin Driver...";
                AppendLog("Opening Kirin Driver installer as administrator...", Color.DeepSkyBlue);

                int exitCode = await processService.RunInstallerAsync(installerPath, null);
                AppendDriverInstallerResult("Kirin Driver", exitCode);
            }
            catch (Win32Exception ex) when (ex.NativeErrorCode == 1223)
            {
                lblMessage.Text = "Kirin Driver installation cancelled";
                AppendLog("Kirin Driver installation was cancelled at the administrator prompt.", Color.Orange);
            }
            catch (Exception ex)
            {
                lblMessage.Text = "Kirin Driver installation failed";
                AppendLog($"Kirin Driver installation failed: {GetDetailedErrorMessage(ex)}", Color.Tomato);
            }
            finally
            {
                FileSystemService.DeleteDirectoryIfPresent(workingDirectory);

                if (kirinButton != null)
                {
                    kirinButton.Enabled = true;
                }
            }
        }

        /// <summary>
        /// Runs an installer that is expected to exist already at the path supplied by pathService;
        /// nothing is downloaded, so a missing file ends the handler with the "install Sigma Plus
        /// first" message.
        /// </summary>
        private async void btnAlcorDriver_Click(object sender, EventArgs e)
        {
            Control alcorButton = sender as Control;
            if (alcorButton != null)
            {
                alcorButton.Enabled = false;
            }

            string installerPath = pathService.AlcorInstallerPath;

            try
            {
                richTextLogs.AppendText(Environment.NewLine);

                if (!File.Exists(installerPath))
                {
                    // Falls to the general catch; with no inner exception, GetDetailedErrorMessage
                    // shows this message unchanged.
                    throw new FileNotFoundException(
                        "The Alcor Driver installer was not found. Install Sigma Plus first or repair its installation.",
                        installerPath);
                }

                lblMessage.Text = "Opening Alcor Driver setup...";
                AppendLog(
                    "Opening the Alcor Driver setup wizard as administrator. Follow the on-screen steps to install it.",
                    Color.DeepSkyBlue);

                int exitCode = await processService.RunInstallerAsync(installerPath, null);
                AppendDriverInstallerResult("Alcor Driver", exitCode);
            }
            catch (Win32Exception ex) when (ex.NativeErrorCode == 1223)
            {
                lblMessage.Text = "Alcor Driver installation cancelled";
                AppendLog("Alcor Driver installation was cancelled at the administrator prompt.", Color.Orange);
            }
            catch (Exception ex)
            {
                lblMessage.Text = "Alcor Driver installation failed";
                AppendLog($"Alcor Driver installation failed: {GetDetailedErrorMessage(ex)}", Color.Tomato);
            }
            finally
            {
                if (alcorButton != null)
                {
                    alcorButton.Enabled = true;
                }
            }
        }

        /// <summary>
        /// Leaves a hash-verified copy at cachedFilePath or throws. A cached file that passes is
        /// used without any network access. A cached file that fails with a data, IO or access
        /// error is deleted and downloaded again. A fresh download that fails verification is
        /// deleted before the error is rethrown, so no unverified file stays in the cache.
        /// </summary>
        private async Task EnsureVerifiedCachedFileAsync(
            string applicationName,
            Uri downloadUri,
            string cachedFilePath,
            string expectedSha256)
        {
            bool useCachedFile = false;

            if (File.Exists(cachedFilePath))
            {
                AppendLog($"Found cached {applicationName}. Verifying...", Color.DeepSkyBlue);

                try
                {
                    // VerifyFileHash signals a mismatch by throwing; the filter below treats only
                    // its data, IO and access exceptions as a bad cache.
                    packageService.VerifyFileHash(cachedFilePath, expectedSha256, applicationName);
                    useCachedFile = true;
                    guna2ProgressBar1.Value = 100;
                    lblMessage.Text = $"Using verified cached {applicationName}";
                    AppendLog($"Cached {applicationName} verification passed. Download skipped.", Color.MediumSpringGreen);
                    await PauseBetweenLogsAsync();
                }
                catch (Exception ex) when (
                    ex is InvalidDataException || ex is IOException || ex is UnauthorizedAccessException)
                {
                    AppendLog(
                        $"Cached {applicationName} is invalid or unreadable and will be downloaded again: {GetDetailedErrorMessage(ex)}",
                        Color.Orange);

                    File.Delete(cachedFilePath);
                    await PauseBetweenLogsAsync();
                }
            }

            if (useCachedFile)
            {
                return;
            }

            AppendLog($"Downloading {applicationName}...", Color.DeepSkyBlue);
            await DownloadInstallerAsync(downloadUri, cachedFilePath, applicationName);
            AppendLog($"{applicationName} download completed.", Color.MediumSpringGreen);
            await PauseBetweenLogsAsync();
            AppendLog($"Verifying downloaded {applicationName}...", Color.DeepSkyBlue);

            try
            {
                packageService.VerifyFileHash(cachedFilePath, expectedSha256, applicationName);
            }
            catch
            {
                try
                {
                    File.Delete(cachedFilePath);
                }
                catch
                {
                    // Preserve the verification error shown to the user.
                }

                throw;
            }

            AppendLog($"{applicationName} verification passed (SHA-256).", Color.MediumSpringGreen);
            await PauseBetweenLogsAsync();
        }

        /// <summary>
        /// Shared exit-code reporting for the driver installers. 0 and 1638 are treated as
        /// installed, 1641 and 3010 as installed with a restart pending (gold), and any other code
        /// as failed, with the code shown. It never throws; progress is set to 100 in every case.
        /// </summary>
        private void AppendDriverInstallerResult(string applicationName, int exitCode)
        {
            guna2ProgressBar1.Value = 100;

            if (exitCode == 0 || exitCode == 1638)
            {
                lblMessage.Text = $"{applicationName} installed";
                AppendLog(
                    exitCode == 1638
                        ? $"{applicationName} is already installed or a newer version is present."
                        : $"{applicationName} installation completed.",
                    Color.MediumSpringGreen);
                return;
            }

            if (exitCode == 1641 || exitCode == 3010)
            {
                lblMessage.Text = $"{applicationName} installed - restart required";
                AppendLog($"{applicationName} installation completed. A Windows restart is required.", Color.Gold);
                return;
            }

            lblMessage.Text = $"{applicationName} installation failed";
            AppendLog($"{applicationName} installer exited with code {exitCode}.", Color.Tomato);
        }

        /// <summary>
        /// Fetches the latest release and logs how the installed version compares. Any exception
        /// becomes a logged warning and a null return, which callers read as "no download link
        /// available". For an uninstalled or version-less installation it still returns the release
        /// so the caller can install it.
        /// </summary>
        private async Task<SigmaReleaseInfo> CheckSigmaOnlineVersionAsync(
            bool installed,
            string installedVersion)
        {
            AppendLog("Checking the official Sigma Plus website...", Color.DeepSkyBlue);
            await PauseBetweenLogsAsync();

            try
            {
                SigmaReleaseInfo release = await sigmaReleaseService.GetLatestReleaseAsync();

                AppendLog(
                    $"Official website version: {release.Version}",
                    Color.DeepSkyBlue);
                await PauseBetweenLogsAsync();

                if (!installed)
                {
                    return release;
                }

                if (string.IsNullOrWhiteSpace(installedVersion))
                {
                    AppendLog(
                        "Sigma Plus is installed, but its version could not be determined.",
                        Color.Orange);
                    return release;
                }

                // CompareVersions follows the usual sign convention as this method reads it:
                // negative means the installed version is older, zero means equal, positive means
                // newer.
                int comparison = sigmaReleaseService.CompareVersions(
                    installedVersion,
                    release.Version);

                if (comparison < 0)
                {
                    AppendLog("Sigma Plus update status: OUTDATED", Color.Tomato);
                }
                else if (comparison == 0)
                {
                    AppendLog("Sigma Plus update status: UP TO DATE", Color.MediumSpringGreen);
                }
                else
                {
                    AppendLog("Sigma Plus update status: INSTALLED VERSION IS NEWER", Color.Gold);
                }

                await PauseBetweenLogsAsync();

                return release;
            }
            catch (Exception ex)
            {
                AppendLog($"Online version check unavailable: {ex.Message}", Color.Orange);
                return null;
            }
        }

        /// <summary>
        /// A fixed 400 ms delay used purely to space out log lines.
        /// </summary>
        private static Task PauseBetweenLogsAsync()
        {
            return Task.Delay(400);
        }

        /// <summary>
        /// Downloads an installer into a shared temp folder, runs it with the given arguments and
        /// reports the outcome. It returns true only for exit codes 0, 3010 and 1641; 1638 is not
        /// in that list and is logged as a failure. Exceptions are caught and logged, never
        /// rethrown, so a caller's sequence continues.
        /// </summary>
        private async Task<bool> DownloadAndInstallAsync(
            string applicationName,
            Uri downloadUri,
            string installerFileName,
            string silentArguments)
        {
            // Resolves to a folder under the user's temp path ending in
            // SigmaPlusToolKit\Installers; CreateDirectory below does nothing if it already
            // exists.
            string tempDirectory = Path.Combine(
                Path.GetTempPath(),
                "SigmaPlusToolKit",
                "Installers");

            Directory.CreateDirectory(tempDirectory);

            string installerPath = Path.Combine(tempDirectory, installerFileName);

            try
            {
                AppendLog($"Downloading {applicationName}...", Color.DeepSkyBlue);

                await DownloadInstallerAsync(downloadUri, installerPath, applicationName);

                AppendLog($"{applicationName} download completed.", Color.MediumSpringGreen);

                lblMessage.Text = $"Installing {applicationName}...";
                AppendLog($"Installing {applicationName}...", Color.DeepSkyBlue);

                int exitCode = await processService.RunInstallerAsync(installerPath, silentArguments);

                switch (exitCode)
                {
                    case 0:
                    case 3010:
                    case 1641:
                        string restartMessage = exitCode == 3010 || exitCode == 1641
                            ? " A Windows restart is required."
                            : string.Empty;

                        AppendLog(
                            $"{applicationName} installation completed." + restartMessage,
                            Color.MediumSpringGreen);

                        return true;

                    default:
                        // 1603 is the generic Windows Installer fatal-error code; only that code
                        // gets the extra explanation appended.
                        string hint = exitCode == 1603
                            ? " Windows Installer reported a fatal error. The product may already be installed, a restart may be pending, or another installation may be active."
                            : string.Empty;

                        AppendLog(
                            $"{applicationName} installer exited with code {exitCode}." + hint,
                            Color.Tomato);

                        return false;
                }
            }
            catch (Win32Exception ex) when (ex.NativeErrorCode == 1223)
            {
                AppendLog(
                    $"{applicationName} installation was cancelled at the administrator prompt.",
                    Color.Orange);

                return false;
            }
            catch (Exception ex)
            {
                AppendLog($"{applicationName} installation failed: {GetDetailedErrorMessage(ex)}", Color.Tomato);

                return false;
            }
            finally
            {
                // The installer file is deleted in every outcome, so unlike the cache-based
                // handlers nothing from this path is kept for reuse.
                FileSystemService.DeleteFileIfPresent(installerPath);
            }
        }

        /// <summary>
        /// Wraps the download call with a progress reporter that feeds UpdateDownloadProgress under
        /// the given display name.
        /// </summary>
        private async Task DownloadInstallerAsync(
            Uri address,
            string destinationPath,
            string applicationName)
        {
            // Progress<T> posts its callback to the synchronization context captured when it is
            // constructed; since this runs from UI handlers, the updates touch the controls on the
            // UI thread.
            var progress = new Progress<DownloadProgressInfo>(item =>
            {
                UpdateDownloadProgress(applicationName, item);
            });

            await downloadService.DownloadFileAsync(address, destinationPath, progress);
        }

        /// <summary>
        /// Chooses the display by whether the total size is known. With a known size the bar shows
        /// the percentage. With an unknown size (TotalBytes of zero or less) the bar is reset to 0
        /// and the label shows megabytes received, e.g. 5,242,880 bytes displays as "5.0 MB".
        /// </summary>
        private void UpdateDownloadProgress(
            string applicationName,
            DownloadProgressInfo progress)
        {
            if (progress.TotalBytes > 0)
            {
                guna2ProgressBar1.Value = progress.Percentage;

                lblMessage.Text =
                    $"{applicationName}: {progress.Percentage}%  |  {FormatTransferSpeed(progress.BytesPerSecond)}";
            }
            else
            {
                guna2ProgressBar1.Value = 0;

                lblMessage.Text =
                    $"{applicationName}: {progress.BytesReceived / (1024d * 1024d):0.0} MB  |  {FormatTransferSpeed(progress.BytesPerSecond)}";
            }
        }

        /// <summary>
        /// Picks the largest binary unit the speed reaches. For example 1,572,864 B/s gives "1.50
        /// MB/s", 2,048 gives "2.0 KB/s" and 512 gives "512 B/s"; a value just under 1,024 stays in
        /// B/s.
        /// </summary>
        private static string FormatTransferSpeed(double bytesPerSecond)
        {
            const double mebibyte = 1024d * 1024d;
            const double kibibyte = 1024d;

            if (bytesPerSecond >= mebibyte)
            {
                return (bytesPerSecond / mebibyte).ToString("0.00") + " MB/s";
            }

            if (bytesPerSecond >= kibibyte)
            {
                return (bytesPerSecond / kibibyte).ToString("0.0") + " KB/s";
            }

            return bytesPerSecond.ToString("0") + " B/s";
        }

        /// <summary>
        /// Walks InnerException links to the deepest one and returns its message, e.g. a wrapper
        /// around an IO error yields the IO error text. The error argument itself must not be null.
        /// </summary>
        private static string GetDetailedErrorMessage(Exception error)
        {
            Exception current = error;

            while (current.InnerException != null)
            {
                current = current.InnerException;
            }

            return current.Message;
        }

        /// <summary>
        /// Writes one result line in up to three colours: the name in grey, FOUND in green or NOT
        /// FOUND in red, and the version in blue only when installed and a version is known. For
        /// example "Sigma Plus: FOUND  |  Version x".
        /// </summary>
        private void AppendCheckResult(
            string applicationName,
            bool installed,
            string version = null)
        {
            // Moving the caret to the end first makes each SelectionColor assignment apply to the
            // text appended next rather than to existing text.
            richTextLogs.SelectionStart = richTextLogs.TextLength;
            richTextLogs.SelectionColor = Color.Gainsboro;
            richTextLogs.AppendText($"{applicationName}: ");

            richTextLogs.SelectionColor = installed
                ? Color.MediumSpringGreen
                : Color.Tomato;

            richTextLogs.AppendText(installed ? "FOUND" : "NOT FOUND");

            if (installed && !string.IsNullOrWhiteSpace(version))
            {
                richTextLogs.SelectionColor = Color.DeepSkyBlue;
                richTextLogs.AppendText($"  |  Version {version}");
            }

            richTextLogs.AppendText(Environment.NewLine);
            // Resets the typing colour and caret so later appends start from the default colour at
            // the end, and scrolls the newest line into view.
            richTextLogs.SelectionColor = richTextLogs.ForeColor;
            richTextLogs.SelectionStart = richTextLogs.TextLength;
            richTextLogs.ScrollToCaret();
        }

        /// <summary>
        /// Appends one full line in a single colour, using the same caret-then-colour sequence as
        /// AppendCheckResult so the colour applies only to the new text.
        /// </summary>
        private void AppendLog(
            string message,
            Color messageColor)
        {
            richTextLogs.SelectionStart = richTextLogs.TextLength;
            richTextLogs.SelectionColor = messageColor;
            richTextLogs.AppendText(message + Environment.NewLine);
            richTextLogs.SelectionColor = richTextLogs.ForeColor;
            richTextLogs.SelectionStart = richTextLogs.TextLength;
            richTextLogs.ScrollToCaret();
        }

        /// <summary>
        /// Asks the discovery service about one application, passing its name string, executable
        /// file name and the candidate paths from pathService; the two sibling methods below do the
        /// same for the other two applications.
        /// </summary>
        private InstalledApplicationInfo FindSigmaInstallation()
        {
            return applicationDiscoveryService.Find(
                "SigmaPlus",
                "SigmaPlus.exe",
                pathService.SigmaExecutablePath);
        }

        private InstalledApplicationInfo FindUsbInstallation()
        {
            return applicationDiscoveryService.Find(
                "USB over Network",
                "usbclient.exe",
                pathService.UsbExecutablePaths);
        }

        private InstalledApplicationInfo FindRadminInstallation()
        {
            return applicationDiscoveryService.Find(
                "Radmin VPN",
                "RvRvpnGui.exe",
                pathService.RadminExecutablePaths);
        }

        /// <summary>
        /// The designer sets FormBorderStyle to None, so there is no title-bar close box and this
        /// button is the in-window way to close the form.
        /// </summary>
        private void btnExit_Click(object sender, EventArgs e)
        {
            this.Close();
        }
    }
}
