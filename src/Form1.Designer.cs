using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Sigma_Plus_ToolKit
{
    partial class Form1
    {
        private IContainer components;

        private Guna.UI2.WinForms.Guna2BorderlessForm guna2BorderlessForm1;
        private Label lblMessage;
        private Guna.UI2.WinForms.Guna2ProgressBar guna2ProgressBar1;
        private Guna.UI2.WinForms.Guna2GradientButton btnOpenSigma;
        private Guna.UI2.WinForms.Guna2GradientButton btnCheckFiles;
        private Guna.UI2.WinForms.Guna2CircleButton btnExit;
        private Label label1;
        private Guna.UI2.WinForms.Guna2BorderlessForm guna2BorderlessForm2;
        private Guna.UI2.WinForms.Guna2GradientButton btnOpenRadmin;
        private Guna.UI2.WinForms.Guna2GradientButton btnOpenUsb;
        private Guna.UI2.WinForms.Guna2GradientButton btnInstallVisualC;
        private Guna.UI2.WinForms.Guna2GradientButton btnZadig;
        private Guna.UI2.WinForms.Guna2GradientButton btnSamsDriver;
        private Guna.UI2.WinForms.Guna2GradientButton btnKirin;
        private Guna.UI2.WinForms.Guna2GradientButton btnAlcorDriver;
        private RichTextBox richTextLogs;
        private Guna.UI2.WinForms.Guna2Panel guna2Panel1;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            components = new Container();
            guna2BorderlessForm1 = new Guna.UI2.WinForms.Guna2BorderlessForm(components);
            lblMessage = new Label();
            guna2ProgressBar1 = new Guna.UI2.WinForms.Guna2ProgressBar();
            btnOpenSigma = new Guna.UI2.WinForms.Guna2GradientButton();
            btnCheckFiles = new Guna.UI2.WinForms.Guna2GradientButton();
            guna2BorderlessForm2 = new Guna.UI2.WinForms.Guna2BorderlessForm(components);
            btnExit = new Guna.UI2.WinForms.Guna2CircleButton();
            label1 = new Label();
            btnOpenUsb = new Guna.UI2.WinForms.Guna2GradientButton();
            btnOpenRadmin = new Guna.UI2.WinForms.Guna2GradientButton();
            btnInstallVisualC = new Guna.UI2.WinForms.Guna2GradientButton();
            btnZadig = new Guna.UI2.WinForms.Guna2GradientButton();
            btnSamsDriver = new Guna.UI2.WinForms.Guna2GradientButton();
            btnKirin = new Guna.UI2.WinForms.Guna2GradientButton();
            btnAlcorDriver = new Guna.UI2.WinForms.Guna2GradientButton();
            richTextLogs = new RichTextBox();
            guna2Panel1 = new Guna.UI2.WinForms.Guna2Panel();
            guna2Panel1.SuspendLayout();
            SuspendLayout();
            // 
            // guna2BorderlessForm1
            // 
            guna2BorderlessForm1.ContainerControl = this;
            guna2BorderlessForm1.DockIndicatorTransparencyValue = 0.6D;
            guna2BorderlessForm1.TransparentWhileDrag = true;
            // 
            // lblMessage
            // 
            lblMessage.AutoSize = true;
            lblMessage.BackColor = Color.Transparent;
            lblMessage.ForeColor = Color.White;
            lblMessage.Location = new Point(242, 330);
            lblMessage.Name = "lblMessage";
            lblMessage.Padding = new Padding(5);
            lblMessage.Size = new Size(25, 30);
            lblMessage.TabIndex = 17;
            lblMessage.Text = "-";
            // 
            // guna2ProgressBar1
            // 
            guna2ProgressBar1.BorderRadius = 5;
            guna2ProgressBar1.FillColor = Color.FromArgb(64, 64, 64);
            guna2ProgressBar1.Location = new Point(246, 317);
            guna2ProgressBar1.Name = "guna2ProgressBar1";
            guna2ProgressBar1.ProgressColor = Color.FromArgb(124, 58, 237);
            guna2ProgressBar1.ProgressColor2 = Color.FromArgb(37, 99, 235);
            guna2ProgressBar1.Size = new Size(401, 10);
            guna2ProgressBar1.TabIndex = 16;
            guna2ProgressBar1.Text = "guna2ProgressBar1";
            guna2ProgressBar1.TextRenderingHint = System.Drawing.Text.TextRenderingHint.SystemDefault;
            // 
            // btnOpenSigma
            // 
            btnOpenSigma.BorderRadius = 5;
            btnOpenSigma.DisabledState.BorderColor = Color.DarkGray;
            btnOpenSigma.DisabledState.CustomBorderColor = Color.DarkGray;
            btnOpenSigma.DisabledState.FillColor = Color.FromArgb(169, 169, 169);
            btnOpenSigma.DisabledState.FillColor2 = Color.FromArgb(169, 169, 169);
            btnOpenSigma.DisabledState.ForeColor = Color.FromArgb(141, 141, 141);
            btnOpenSigma.FillColor = Color.FromArgb(124, 58, 237);
            btnOpenSigma.FillColor2 = Color.FromArgb(37, 99, 235);
            btnOpenSigma.Font = new Font("Segoe UI", 7.8F, FontStyle.Bold, GraphicsUnit.Point, 0);
            btnOpenSigma.ForeColor = Color.White;
            btnOpenSigma.Location = new Point(16, 113);
            btnOpenSigma.Name = "btnOpenSigma";
            btnOpenSigma.Size = new Size(105, 45);
            btnOpenSigma.TabIndex = 11;
            btnOpenSigma.Text = "Sigma Plus";
            btnOpenSigma.Click += btnOpenSigma_Click;
            // 
            // btnCheckFiles
            // 
            btnCheckFiles.BorderRadius = 5;
            btnCheckFiles.DisabledState.BorderColor = Color.DarkGray;
            btnCheckFiles.DisabledState.CustomBorderColor = Color.DarkGray;
            btnCheckFiles.DisabledState.FillColor = Color.FromArgb(169, 169, 169);
            btnCheckFiles.DisabledState.FillColor2 = Color.FromArgb(169, 169, 169);
            btnCheckFiles.DisabledState.ForeColor = Color.FromArgb(141, 141, 141);
            btnCheckFiles.FillColor = Color.FromArgb(124, 58, 237);
            btnCheckFiles.FillColor2 = Color.FromArgb(37, 99, 235);
            btnCheckFiles.Font = new Font("Segoe UI", 7.8F, FontStyle.Bold, GraphicsUnit.Point, 0);
            btnCheckFiles.ForeColor = Color.White;
            btnCheckFiles.Location = new Point(16, 62);
            btnCheckFiles.Name = "btnCheckFiles";
            btnCheckFiles.Size = new Size(216, 45);
            btnCheckFiles.TabIndex = 10;
            btnCheckFiles.Text = "Check Files";
            btnCheckFiles.Click += btnCheckFiles_Click;
            // 
            // guna2BorderlessForm2
            // 
            guna2BorderlessForm2.ContainerControl = this;
            guna2BorderlessForm2.DockIndicatorTransparencyValue = 0.6D;
            guna2BorderlessForm2.TransparentWhileDrag = true;
            // 
            // btnExit
            // 
            btnExit.DisabledState.BorderColor = Color.DarkGray;
            btnExit.DisabledState.CustomBorderColor = Color.DarkGray;
            btnExit.DisabledState.FillColor = Color.FromArgb(169, 169, 169);
            btnExit.DisabledState.ForeColor = Color.FromArgb(141, 141, 141);
            btnExit.FillColor = Color.Crimson;
            btnExit.Font = new Font("Segoe UI", 9F);
            btnExit.ForeColor = Color.White;
            btnExit.Location = new Point(636, 12);
            btnExit.Name = "btnExit";
            btnExit.ShadowDecoration.Mode = Guna.UI2.WinForms.Enums.ShadowMode.Circle;
            btnExit.Size = new Size(18, 18);
            btnExit.TabIndex = 19;
            btnExit.Click += btnExit_Click;
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.BackColor = Color.Transparent;
            label1.Font = new Font("Segoe UI Semibold", 10.2F, FontStyle.Bold, GraphicsUnit.Point, 0);
            label1.ForeColor = Color.White;
            label1.Location = new Point(12, 14);
            label1.Name = "label1";
            label1.Size = new Size(234, 23);
            label1.TabIndex = 18;
            label1.Text = "RenmeRo Sigma Plus ToolKit";
            // 
            // btnOpenUsb
            // 
            btnOpenUsb.BorderRadius = 5;
            btnOpenUsb.DisabledState.BorderColor = Color.DarkGray;
            btnOpenUsb.DisabledState.CustomBorderColor = Color.DarkGray;
            btnOpenUsb.DisabledState.FillColor = Color.FromArgb(169, 169, 169);
            btnOpenUsb.DisabledState.FillColor2 = Color.FromArgb(169, 169, 169);
            btnOpenUsb.DisabledState.ForeColor = Color.FromArgb(141, 141, 141);
            btnOpenUsb.FillColor = Color.FromArgb(124, 58, 237);
            btnOpenUsb.FillColor2 = Color.FromArgb(37, 99, 235);
            btnOpenUsb.Font = new Font("Segoe UI", 7.8F, FontStyle.Bold, GraphicsUnit.Point, 0);
            btnOpenUsb.ForeColor = Color.White;
            btnOpenUsb.Location = new Point(127, 113);
            btnOpenUsb.Name = "btnOpenUsb";
            btnOpenUsb.Size = new Size(105, 45);
            btnOpenUsb.TabIndex = 20;
            btnOpenUsb.Text = "Usb Over Network";
            btnOpenUsb.Click += btnOpenUsb_Click;
            // 
            // btnOpenRadmin
            // 
            btnOpenRadmin.BorderRadius = 5;
            btnOpenRadmin.DisabledState.BorderColor = Color.DarkGray;
            btnOpenRadmin.DisabledState.CustomBorderColor = Color.DarkGray;
            btnOpenRadmin.DisabledState.FillColor = Color.FromArgb(169, 169, 169);
            btnOpenRadmin.DisabledState.FillColor2 = Color.FromArgb(169, 169, 169);
            btnOpenRadmin.DisabledState.ForeColor = Color.FromArgb(141, 141, 141);
            btnOpenRadmin.FillColor = Color.FromArgb(124, 58, 237);
            btnOpenRadmin.FillColor2 = Color.FromArgb(37, 99, 235);
            btnOpenRadmin.Font = new Font("Segoe UI", 7.8F, FontStyle.Bold, GraphicsUnit.Point, 0);
            btnOpenRadmin.ForeColor = Color.White;
            btnOpenRadmin.Location = new Point(16, 164);
            btnOpenRadmin.Name = "btnOpenRadmin";
            btnOpenRadmin.Size = new Size(105, 45);
            btnOpenRadmin.TabIndex = 21;
            btnOpenRadmin.Text = "Radmin";
            btnOpenRadmin.Click += btnOpenRadmin_Click;
            // 
            // btnInstallVisualC
            // 
            btnInstallVisualC.BorderRadius = 5;
            btnInstallVisualC.DisabledState.BorderColor = Color.DarkGray;
            btnInstallVisualC.DisabledState.CustomBorderColor = Color.DarkGray;
            btnInstallVisualC.DisabledState.FillColor = Color.FromArgb(169, 169, 169);
            btnInstallVisualC.DisabledState.FillColor2 = Color.FromArgb(169, 169, 169);
            btnInstallVisualC.DisabledState.ForeColor = Color.FromArgb(141, 141, 141);
            btnInstallVisualC.FillColor = Color.FromArgb(124, 58, 237);
            btnInstallVisualC.FillColor2 = Color.FromArgb(37, 99, 235);
            btnInstallVisualC.Font = new Font("Segoe UI", 7.8F, FontStyle.Bold, GraphicsUnit.Point, 0);
            btnInstallVisualC.ForeColor = Color.White;
            btnInstallVisualC.Location = new Point(16, 215);
            btnInstallVisualC.Name = "btnInstallVisualC";
            btnInstallVisualC.Size = new Size(216, 45);
            btnInstallVisualC.TabIndex = 23;
            btnInstallVisualC.Text = "Install Visual C++";
            btnInstallVisualC.Click += btnInstallVisualC_Click;
            // 
            // btnZadig
            // 
            btnZadig.BorderRadius = 5;
            btnZadig.DisabledState.BorderColor = Color.DarkGray;
            btnZadig.DisabledState.CustomBorderColor = Color.DarkGray;
            btnZadig.DisabledState.FillColor = Color.FromArgb(169, 169, 169);
            btnZadig.DisabledState.FillColor2 = Color.FromArgb(169, 169, 169);
            btnZadig.DisabledState.ForeColor = Color.FromArgb(141, 141, 141);
            btnZadig.FillColor = Color.FromArgb(124, 58, 237);
            btnZadig.FillColor2 = Color.FromArgb(37, 99, 235);
            btnZadig.Font = new Font("Segoe UI", 7.8F, FontStyle.Bold, GraphicsUnit.Point, 0);
            btnZadig.ForeColor = Color.White;
            btnZadig.Location = new Point(127, 164);
            btnZadig.Name = "btnZadig";
            btnZadig.Size = new Size(105, 45);
            btnZadig.TabIndex = 24;
            btnZadig.Text = "Zadig";
            btnZadig.Click += btnZadig_Click;
            // 
            // btnSamsDriver
            // 
            btnSamsDriver.BorderRadius = 5;
            btnSamsDriver.DisabledState.BorderColor = Color.DarkGray;
            btnSamsDriver.DisabledState.CustomBorderColor = Color.DarkGray;
            btnSamsDriver.DisabledState.FillColor = Color.FromArgb(169, 169, 169);
            btnSamsDriver.DisabledState.FillColor2 = Color.FromArgb(169, 169, 169);
            btnSamsDriver.DisabledState.ForeColor = Color.FromArgb(141, 141, 141);
            btnSamsDriver.FillColor = Color.FromArgb(124, 58, 237);
            btnSamsDriver.FillColor2 = Color.FromArgb(37, 99, 235);
            btnSamsDriver.Font = new Font("Segoe UI", 7.8F, FontStyle.Bold, GraphicsUnit.Point, 0);
            btnSamsDriver.ForeColor = Color.White;
            btnSamsDriver.Location = new Point(16, 266);
            btnSamsDriver.Name = "btnSamsDriver";
            btnSamsDriver.Size = new Size(216, 45);
            btnSamsDriver.TabIndex = 25;
            btnSamsDriver.Text = "Samsung Driver";
            btnSamsDriver.Click += btnSamsDriver_Click;
            // 
            // btnKirin
            // 
            btnKirin.BorderRadius = 5;
            btnKirin.DisabledState.BorderColor = Color.DarkGray;
            btnKirin.DisabledState.CustomBorderColor = Color.DarkGray;
            btnKirin.DisabledState.FillColor = Color.FromArgb(169, 169, 169);
            btnKirin.DisabledState.FillColor2 = Color.FromArgb(169, 169, 169);
            btnKirin.DisabledState.ForeColor = Color.FromArgb(141, 141, 141);
            btnKirin.FillColor = Color.FromArgb(124, 58, 237);
            btnKirin.FillColor2 = Color.FromArgb(37, 99, 235);
            btnKirin.Font = new Font("Segoe UI", 7.8F, FontStyle.Bold, GraphicsUnit.Point, 0);
            btnKirin.ForeColor = Color.White;
            btnKirin.Location = new Point(16, 317);
            btnKirin.Name = "btnKirin";
            btnKirin.Size = new Size(105, 45);
            btnKirin.TabIndex = 26;
            btnKirin.Text = "Kirin Driver";
            btnKirin.Click += btnKirin_Click;
            // 
            // btnAlcorDriver
            // 
            btnAlcorDriver.BorderRadius = 5;
            btnAlcorDriver.DisabledState.BorderColor = Color.DarkGray;
            btnAlcorDriver.DisabledState.CustomBorderColor = Color.DarkGray;
            btnAlcorDriver.DisabledState.FillColor = Color.FromArgb(169, 169, 169);
            btnAlcorDriver.DisabledState.FillColor2 = Color.FromArgb(169, 169, 169);
            btnAlcorDriver.DisabledState.ForeColor = Color.FromArgb(141, 141, 141);
            btnAlcorDriver.FillColor = Color.FromArgb(124, 58, 237);
            btnAlcorDriver.FillColor2 = Color.FromArgb(37, 99, 235);
            btnAlcorDriver.Font = new Font("Segoe UI", 7.8F, FontStyle.Bold, GraphicsUnit.Point, 0);
            btnAlcorDriver.ForeColor = Color.White;
            btnAlcorDriver.Location = new Point(127, 317);
            btnAlcorDriver.Name = "btnAlcorDriver";
            btnAlcorDriver.Size = new Size(105, 45);
            btnAlcorDriver.TabIndex = 28;
            btnAlcorDriver.Text = "Alcor Driver";
            btnAlcorDriver.Click += btnAlcorDriver_Click;
            // 
            // richTextLogs
            // 
            richTextLogs.BackColor = Color.FromArgb(31, 31, 31);
            richTextLogs.BorderStyle = BorderStyle.None;
            richTextLogs.Location = new Point(6, 3);
            richTextLogs.Name = "richTextLogs";
            richTextLogs.Size = new Size(392, 243);
            richTextLogs.TabIndex = 22;
            richTextLogs.Text = "";
            // 
            // guna2Panel1
            // 
            guna2Panel1.BorderColor = Color.FromArgb(64, 64, 64);
            guna2Panel1.BorderRadius = 1;
            guna2Panel1.Controls.Add(richTextLogs);
            guna2Panel1.Location = new Point(246, 62);
            guna2Panel1.Name = "guna2Panel1";
            guna2Panel1.Size = new Size(401, 249);
            guna2Panel1.TabIndex = 27;
            // 
            // Form1
            // 
            AutoScaleDimensions = new SizeF(8F, 20F);
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = Color.FromArgb(31, 31, 31);
            ClientSize = new Size(666, 391);
            Controls.Add(guna2Panel1);
            Controls.Add(btnAlcorDriver);
            Controls.Add(btnKirin);
            Controls.Add(btnSamsDriver);
            Controls.Add(btnZadig);
            Controls.Add(btnInstallVisualC);
            Controls.Add(btnOpenRadmin);
            Controls.Add(btnOpenUsb);
            Controls.Add(lblMessage);
            Controls.Add(guna2ProgressBar1);
            Controls.Add(btnOpenSigma);
            Controls.Add(btnCheckFiles);
            Controls.Add(btnExit);
            Controls.Add(label1);
            Font = new Font("Segoe UI", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
            FormBorderStyle = FormBorderStyle.None;
            Margin = new Padding(3, 4, 3, 4);
            Name = "Form1";
            StartPosition = FormStartPosition.CenterScreen;
            Text = "Form1";
            guna2Panel1.ResumeLayout(false);
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion
    }
}
