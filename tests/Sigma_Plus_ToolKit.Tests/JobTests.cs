using Microsoft.Win32;
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace Sigma_Plus_ToolKit.Tests
{
    /// <summary>
    /// Each job driven through the window as a user drives it, with the tools laid out in a
    /// temporary folder that the ProgramFiles variables and the user's data folder point at.
    /// </summary>
    public sealed class JobTests : IDisposable
    {
        private static readonly string[] Variables = { "ProgramFiles", "ProgramFiles(x86)", "XDG_DATA_HOME" };
        private readonly string[] savedVariables = Variables.Select(Environment.GetEnvironmentVariable).ToArray();
        private readonly string root = Directory.CreateDirectory(
            Path.Combine(Path.GetTempPath(), "toolkit-jobs-" + Guid.NewGuid().ToString("N"))).FullName;
        private readonly Form1 window;

        public JobTests()
        {
            foreach (string variable in Variables)
            {
                Environment.SetEnvironmentVariable(variable, root);
            }

            SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
            window = new Form1();
            window.Show();
        }

        public void Dispose()
        {
            window.Dispose();

            for (int index = 0; index < Variables.Length; index++)
            {
                Environment.SetEnvironmentVariable(Variables[index], savedVariables[index]);
            }

            Directory.Delete(root, true);
        }

        private string Log => Find<RichTextBox>("richTextLogs").Text;

        private string LastLine => Log.Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries).Last().Trim();

        [Fact]
        public void Start_OpensTheWindowWithTheOpenButtonsDisabled()
        {
            Assert.Equal(9, new[] { "btnCheckFiles", "btnOpenSigma", "btnOpenUsb", "btnOpenRadmin", "btnInstallVisualC",
                "btnZadig", "btnSamsDriver", "btnKirin", "btnAlcorDriver" }.Count(name => Find<Button>(name).Visible));
            Assert.False(Find<Button>("btnOpenSigma").Enabled);
            Assert.False(Find<Button>("btnOpenUsb").Enabled);
            Assert.False(Find<Button>("btnOpenRadmin").Enabled);
        }

        [Fact]
        public void CheckFiles_ReportsEachToolRechecksAndNamesWhatIsMissing()
        {
            WriteScript(Path.Combine(root, "SigmaPlus", "SigmaPlus.exe"), "exit 0");
            string keyPath = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall\SigmaPlus-" + Guid.NewGuid().ToString("N");

            using (RegistryKey entry = Registry.CurrentUser.CreateSubKey(keyPath))
            {
                entry.SetValue("DisplayName", "SigmaPlus");
                entry.SetValue("DisplayVersion", "99.1");
            }

            try
            {
                Click("btnCheckFiles");
            }
            finally
            {
                Registry.CurrentUser.DeleteSubKeyTree(keyPath);
            }

            Assert.Matches(@"Sigma Plus: FOUND  \|  Version \d", Log);
            Assert.Contains("USB over Network: NOT FOUND", Log);
            Assert.Contains("Rechecking installations...", Log);
            Assert.True(Find<Button>("btnOpenSigma").Enabled);
            Assert.False(Find<Button>("btnOpenUsb").Enabled);
            Assert.False(Find<Button>("btnOpenRadmin").Enabled);
            Assert.Equal("Check completed. Still missing: USB over Network, Radmin VPN", LastLine);
        }

        [Fact]
        public void OpenButtons_StartTheToolOrSayItsExecutableIsMissing()
        {
            string marker = Path.Combine(root, "opened");
            WriteScript(Path.Combine(root, "SigmaPlus", "SigmaPlus.exe"), $"touch '{marker}'");

            Click("btnOpenSigma");
            Assert.Equal("Opened Sigma Plus.", LastLine);
            PumpUntil(() => File.Exists(marker));

            Click("btnOpenRadmin");
            Assert.Equal("Radmin VPN could not be opened because its executable was not found.", LastLine);
        }

        [Theory]
        [InlineData("btnInstallVisualC", "visual_c_runtimes.zip", "Cached ZIP is invalid", "Visual C++ runtime installation failed:")]
        [InlineData("btnZadig", "zadig.exe", "Cached Zadig is invalid", "Zadig failed:")]
        [InlineData("btnSamsDriver", "SamsungDriver.exe", "Cached Samsung Driver is invalid", "Samsung Driver installation failed:")]
        [InlineData("btnKirin", "kirin.zip", "Cached Kirin Driver is invalid", "Kirin Driver installation failed:")]
        public void DownloadedTools_DeleteAWrongCachedFileAndLogTheFailedDownload(
            string button,
            string cachedFile,
            string invalidLine,
            string failureLine)
        {
            string cachedPath = Path.Combine(root, "SigmaPlusToolKit", "Downloads", cachedFile);
            Directory.CreateDirectory(Path.GetDirectoryName(cachedPath));
            File.WriteAllText(cachedPath, "not the real file");

            Click(button);

            Assert.Contains(invalidLine, Log);
            Assert.False(File.Exists(cachedPath));
            Assert.StartsWith(failureLine, LastLine);
        }

        [Fact]
        public void AlcorDriver_ReportsTheSetupsExitCodeOrThatItIsMissing()
        {
            // Exit codes such as 3010 don't fit in a Linux exit status, which is eight bits.
            WriteScript(Path.Combine(root, "SigmaPlus", "Drivers", "Alcor", "setup.exe"), "exit 5");

            Click("btnAlcorDriver");
            Assert.Equal("Alcor Driver installer exited with code 5.", LastLine);
            Assert.Equal("Alcor Driver installation failed", Find<Label>("lblMessage").Text);

            Directory.Delete(Path.Combine(root, "SigmaPlus"), true);
            Click("btnAlcorDriver");
            Assert.Contains("The Alcor Driver installer was not found.", LastLine);
        }

        [Fact]
        public void ClearLogs_EmptiesTheLog()
        {
            Click("btnOpenRadmin");
            Assert.NotEmpty(Log);

            Find<RichTextBox>("richTextLogs").ContextMenuStrip.Items.Cast<ToolStripItem>()
                .Single(item => item.Text == "Clear Logs").PerformClick();

            Assert.Empty(Log);
        }

        [Fact]
        public void Exit_ClosesTheWindow()
        {
            Find<Button>("btnExit").PerformClick();

            Assert.True(window.IsDisposed);
        }

        internal static string WriteScript(string path, string body)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, "#!/bin/sh\n" + body + "\n");
            Process.Start("chmod", $"+x \"{path}\"").WaitForExit();
            return path;
        }

        private T Find<T>(string name) where T : Control
        {
            return (T)window.Controls.Find(name, true).Single();
        }

        private void Click(string buttonName)
        {
            Button button = Find<Button>(buttonName);
            button.Enabled = true;
            button.PerformClick();
            PumpUntil(() => button.Enabled);
        }

        private static void PumpUntil(Func<bool> condition)
        {
            Stopwatch stopwatch = Stopwatch.StartNew();

            while (!condition())
            {
                Assert.True(stopwatch.Elapsed < TimeSpan.FromSeconds(60), "The job did not finish in time.");
                Application.DoEvents();
                Thread.Sleep(20);
            }
        }
    }
}
