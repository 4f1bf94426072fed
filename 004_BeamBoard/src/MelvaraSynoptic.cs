/*
 * Hosts an ActiveX synoptic viewer inside a Windows Forms control and opens a MAIN.SYN file in it
 * at construction. The constructor runs InitializeComponent and then InstantiateSynoptic.
 * InstantiateSynoptic first finds tpa.ini through GetTpaIniDir. Only then does it build and dock
 * the viewer, restore its saved OcxState from resources, and call OpenSyn with the synoptic file
 * and the ini path. A missing ini file or a caught exception becomes text shown in a message box,
 * and the control is left without a working viewer.
 */
namespace BeamBoard
{
    using AxInterop.TpaViewSynLib;
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.IO;
    using System.Windows.Forms;
    using RalneVo.ClassLibraries;

    public class MelvaraSynoptic : Control
    {
        /// <summary>
        /// Created in InstantiateSynoptic, so it stays null when tpa.ini is not found.
        /// </summary>
        private AxTpaViewSyn synViewer;
        private IContainer components;

        public MelvaraSynoptic()
        {
            string errorMsg = string.Empty;
            this.InitializeComponent();
            // On a false return, errorMsg holds the reason, and it is shown in a modal box instead
            // of being thrown.
            if (!this.InstantiateSynoptic(ref errorMsg))
            {
                MessageBox.Show(errorMsg, "BeamBoard", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        /// <summary>
        /// Tries the ini under the bin directory first, then the fixed Windows path. When neither
        /// exists, path is left holding the second candidate.
        /// </summary>
        private bool GetTpaIniDir(out string path)
        {
            path = TpaIni.GetDirBin() + @"\Bin\tpa.ini";
            if (!File.Exists(path))
            {
                path = @"C:\Windows\Tpa.ini";
                if (!File.Exists(path))
                {
                    return false;
                }
            }
            return true;
        }

        private bool InstantiateSynoptic(ref string errorMsg)
        {
            string iniPath;
            if (!this.GetTpaIniDir(out iniPath))
            {
                errorMsg = "Tpa.ini file not found.";
                return false;
            }
            try
            {
                ComponentResourceManager resources = new ComponentResourceManager(typeof(MelvaraSynoptic));
                this.synViewer = new AxTpaViewSyn();
                // Properties, including OcxState, are set between BeginInit and EndInit, the
                // ISupportInitialize pair that brackets the viewer's setup, and the viewer joins
                // Controls before EndInit.
                this.synViewer.BeginInit();
                this.synViewer.Dock = DockStyle.Fill;
                this.synViewer.Enabled = true;
                this.synViewer.Location = new Point(0, 0);
                this.synViewer.Name = "synViewer";
                this.synViewer.OcxState = (AxHost.State) resources.GetObject("synViewer.OcxState");
                // 284 by 262 pixels; Dock Fill resizes it to the parent's client area once it is
                // added.
                this.synViewer.Size = new Size(0x11c, 0x106);
                this.synViewer.TabIndex = 0;
                this.Controls.Add(this.synViewer);
                this.synViewer.EndInit();
                string filePath = TpaIni.GetDirSynoptic() + @"\MAIN.SYN";
                // OpenSyn gets both the synoptic file and the ini path found above. Any exception
                // from here or from the setup lands in the catch and becomes errorMsg.
                this.synViewer.OpenSyn(filePath, iniPath);
                return true;
            }
            catch (Exception exception)
            {
                errorMsg = exception.Message;
                return false;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Sets a 925 by 525 client size and the control's name. It runs before the viewer is
        /// created, so the docked viewer fills that area.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.ClientSize = new Size(0x39d, 0x20d);
            this.Name = "MelvaraSynoptic";
            this.Text = "Form1";
            this.ResumeLayout(false);
        }
    }
}
