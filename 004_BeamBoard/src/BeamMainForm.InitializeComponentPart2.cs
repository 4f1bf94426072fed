/*
 * Sets up the main window's ribbon: each button gets an image, caption and click handler, buttons
 * are grouped into ribbon bars, and the bars are placed on ribbon panels that start hidden.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using System.Data.OleDb;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;


using System.Data.SqlClient;
using System.Xml.Xsl;
using System.Xml.XPath;

using System.Windows.Forms;
using Tao.OpenGl;
using Tao.Platform.Windows;
using RalneVo;


using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;
using Dundas.Gauges.WinControl;
using System.Diagnostics.Eventing.Reader;
using System.Security.Cryptography;
using RalneVo.SelveZo;
using System.Resources;
using BeamBoard.Properties;
using DevComponents.DotNetBar;


namespace BeamBoard
{
    public partial class BeamMainForm : Office2007RibbonForm 
	{



        /// <summary>
        /// Start, cut navigation and the cut index box begin disabled, and the forcing and speed
        /// bars begin hidden, so other code must enable or show them.
        /// </summary>
        private void InitializeComponentPart2()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BeamMainForm));
            this.btnCutLines.CanCustomize = false;
            this.btnCutLines.Image = ((System.Drawing.Image)(resources.GetObject("btnCutLines.Image")));
            this.btnCutLines.ImagePosition = DevComponents.DotNetBar.eImagePosition.Top;
            this.btnCutLines.Name = "btnCutLines";
            this.btnCutLines.SubItemsExpandWidth = 14;
            this.btnCutLines.Text = "Cut";
            // 
            // btnCopyLines
            // 
            this.btnCopyLines.CanCustomize = false;
            this.btnCopyLines.Image = ((System.Drawing.Image)(resources.GetObject("btnCopyLines.Image")));
            this.btnCopyLines.ImagePosition = DevComponents.DotNetBar.eImagePosition.Top;
            this.btnCopyLines.Name = "btnCopyLines";
            this.btnCopyLines.SubItemsExpandWidth = 14;
            this.btnCopyLines.Text = "Copy";
            this.btnCopyLines.Click += new System.EventHandler(this.btnCopyLines_Click);
            // 
            // btnPasteLines
            // 
            this.btnPasteLines.CanCustomize = false;
            this.btnPasteLines.Image = ((System.Drawing.Image)(resources.GetObject("btnPasteLines.Image")));
            this.btnPasteLines.ImagePosition = DevComponents.DotNetBar.eImagePosition.Top;
            this.btnPasteLines.Name = "btnPasteLines";
            this.btnPasteLines.SubItemsExpandWidth = 14;
            this.btnPasteLines.Text = "Paste";
            // 
            // itemContainer7
            // 
            // 
            // 
            // 
            this.itemContainer7.BackgroundStyle.Class = "";
            this.itemContainer7.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.itemContainer7.LayoutOrientation = DevComponents.DotNetBar.eOrientation.Vertical;
            this.itemContainer7.Name = "itemContainer7";
            this.itemContainer7.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.btnAddLineBefore,
            this.btnAddLineAfter});
            // 
            // btnAddLineBefore
            // 
            this.btnAddLineBefore.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.btnAddLineBefore.CanCustomize = false;
            this.btnAddLineBefore.Image = global::BeamBoard.Properties.Resources.AddBefore_32x32;
            this.btnAddLineBefore.Name = "btnAddLineBefore";
            this.btnAddLineBefore.Text = "Add Line Before";
            // 
            // btnAddLineAfter
            // 
            this.btnAddLineAfter.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.btnAddLineAfter.CanCustomize = false;
            this.btnAddLineAfter.Image = global::BeamBoard.Properties.Resources.AddAfter_32x32;
            this.btnAddLineAfter.Name = "btnAddLineAfter";
            this.btnAddLineAfter.Text = "Add Line After";
            // 
            // ribbonBar7
            // 
            this.ribbonBar7.AutoOverflowEnabled = false;
            // 
            // 
            // 
            this.ribbonBar7.BackgroundMouseOverStyle.Class = "";
            this.ribbonBar7.BackgroundMouseOverStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            // 
            // 
            // 
            this.ribbonBar7.BackgroundStyle.Class = "";
            this.ribbonBar7.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.ribbonBar7.CanCustomize = false;
            this.ribbonBar7.ContainerControlProcessDialogKey = true;
            this.ribbonBar7.Dock = System.Windows.Forms.DockStyle.Left;
            this.ribbonBar7.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.btnNewList,
            this.btnOpenList,
            this.btnCloseList,
            this.btnSaveList,
            this.btnSaveListAs});
            this.ribbonBar7.LicenseKey = "F962CEC7-CD8F-4911-A9E9-CAB39962FC1F";
            this.ribbonBar7.Location = new System.Drawing.Point(247, 0);
            this.ribbonBar7.Name = "ribbonBar7";
            this.ribbonBar7.Size = new System.Drawing.Size(298, 93);
            this.ribbonBar7.Style = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this.ribbonBar7.TabIndex = 3;
            this.ribbonBar7.Text = "Lists";
            // 
            // 
            // 
            this.ribbonBar7.TitleStyle.Class = "";
            this.ribbonBar7.TitleStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            // 
            // 
            // 
            this.ribbonBar7.TitleStyleMouseOver.Class = "";
            this.ribbonBar7.TitleStyleMouseOver.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            // 
            // btnNewList
            // 
            this.btnNewList.CanCustomize = false;
            this.btnNewList.Image = global::BeamBoard.Properties.Resources.New_48x48;
            this.btnNewList.ImagePosition = DevComponents.DotNetBar.eImagePosition.Top;
            this.btnNewList.Name = "btnNewList";
            this.btnNewList.SubItemsExpandWidth = 14;
            this.btnNewList.Text = "New";
            this.btnNewList.Click += new System.EventHandler(this.btnNewList_Click);
            // 
            // btnOpenList
            // 
            this.btnOpenList.CanCustomize = false;
            this.btnOpenList.Image = global::BeamBoard.Properties.Resources.Open_48x48;
            this.btnOpenList.ImagePosition = DevComponents.DotNetBar.eImagePosition.Top;
            this.btnOpenList.Name = "btnOpenList";
            this.btnOpenList.SubItemsExpandWidth = 14;
            this.btnOpenList.Text = "Open";
            this.btnOpenList.Click += new System.EventHandler(this.btnOpenList_Click);
            // 
            // btnCloseList
            // 
            this.btnCloseList.CanCustomize = false;
            this.btnCloseList.Image = global::BeamBoard.Properties.Resources.Close_48x48;
            this.btnCloseList.ImagePosition = DevComponents.DotNetBar.eImagePosition.Top;
            this.btnCloseList.Name = "btnCloseList";
            this.btnCloseList.SubItemsExpandWidth = 14;
            this.btnCloseList.Text = "Close";
            this.btnCloseList.Click += new System.EventHandler(this.btnCloseList_Click);
            // 
            // btnSaveList
            // 
            this.btnSaveList.CanCustomize = false;
            this.btnSaveList.Image = global::BeamBoard.Properties.Resources.Save_48x48;
            this.btnSaveList.ImagePosition = DevComponents.DotNetBar.eImagePosition.Top;
            this.btnSaveList.Name = "btnSaveList";
            this.btnSaveList.SubItemsExpandWidth = 14;
            this.btnSaveList.Text = "Save";
            this.btnSaveList.Click += new System.EventHandler(this.btnSaveList_Click);
            // 
            // btnSaveListAs
            // 
            this.btnSaveListAs.CanCustomize = false;
            this.btnSaveListAs.Image = global::BeamBoard.Properties.Resources.SaveAs_48x48;
            this.btnSaveListAs.ImagePosition = DevComponents.DotNetBar.eImagePosition.Top;
            this.btnSaveListAs.Name = "btnSaveListAs";
            this.btnSaveListAs.Text = "Save As";
            this.btnSaveListAs.Click += new System.EventHandler(this.btnSaveListAs_Click);
            // 
            // ribbonBar1
            // 
            this.ribbonBar1.AutoOverflowEnabled = false;
            // 
            // 
            // 
            this.ribbonBar1.BackgroundMouseOverStyle.Class = "";
            this.ribbonBar1.BackgroundMouseOverStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            // 
            // 
            // 
            this.ribbonBar1.BackgroundStyle.Class = "";
            this.ribbonBar1.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.ribbonBar1.CanCustomize = false;
            this.ribbonBar1.ContainerControlProcessDialogKey = true;
            this.ribbonBar1.Dock = System.Windows.Forms.DockStyle.Left;
            this.ribbonBar1.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.btnStart,
            this.btnHold,
            this.btnEnd,
            this.btnSetPoint});
            this.ribbonBar1.LicenseKey = "F962CEC7-CD8F-4911-A9E9-CAB39962FC1F";
            this.ribbonBar1.Location = new System.Drawing.Point(3, 0);
            this.ribbonBar1.Name = "ribbonBar1";
            this.ribbonBar1.Size = new System.Drawing.Size(244, 93);
            this.ribbonBar1.Style = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this.ribbonBar1.TabIndex = 0;
            this.ribbonBar1.Text = "Machine State";
            // 
            // 
            // 
            this.ribbonBar1.TitleStyle.Class = "";
            this.ribbonBar1.TitleStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            // 
            // 
            // 
            this.ribbonBar1.TitleStyleMouseOver.Class = "";
            this.ribbonBar1.TitleStyleMouseOver.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            // 
            // btnStart
            // 
            this.btnStart.CanCustomize = false;
            this.btnStart.Enabled = false;
            this.btnStart.Image = global::BeamBoard.Properties.Resources.PlayerStart_48x48;
            this.btnStart.ImagePosition = DevComponents.DotNetBar.eImagePosition.Top;
            this.btnStart.Name = "btnStart";
            this.btnStart.SubItemsExpandWidth = 14;
            this.btnStart.Text = "Start";
            this.btnStart.Click += new System.EventHandler(this.btnStart_Click);
            // 
            // btnHold
            // 
            this.btnHold.CanCustomize = false;
            this.btnHold.Image = global::BeamBoard.Properties.Resources.PlayerPause_48x48;
            this.btnHold.ImagePosition = DevComponents.DotNetBar.eImagePosition.Top;
            this.btnHold.Name = "btnHold";
            this.btnHold.SubItemsExpandWidth = 14;
            this.btnHold.Text = "Hold";
            // 
            // btnEnd
            // 
            this.btnEnd.CanCustomize = false;
            this.btnEnd.Image = global::BeamBoard.Properties.Resources.PlayerStop_48x48;
            this.btnEnd.ImagePosition = DevComponents.DotNetBar.eImagePosition.Top;
            this.btnEnd.Name = "btnEnd";
            this.btnEnd.SubItemsExpandWidth = 14;
            this.btnEnd.Text = "End";
            // 
            // btnSetPoint
            // 
            this.btnSetPoint.CanCustomize = false;
            this.btnSetPoint.Image = global::BeamBoard.Properties.Resources.SetPoint_48x48;
            this.btnSetPoint.ImagePosition = DevComponents.DotNetBar.eImagePosition.Top;
            this.btnSetPoint.Name = "btnSetPoint";
            this.btnSetPoint.SubItemsExpandWidth = 14;
            this.btnSetPoint.Text = "SetPoint";
            this.btnSetPoint.Click += new System.EventHandler(this.btnSetPoint_Click);
            // 
            // ribbonPanel4
            // 
            this.ribbonPanel4.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this.ribbonPanel4.Controls.Add(this.rbForcing4);
            this.ribbonPanel4.Controls.Add(this.ribbonBar4);
            this.ribbonPanel4.Controls.Add(this.rbLaserSimul);
            this.ribbonPanel4.Controls.Add(this.rbTagliRip);
            this.ribbonPanel4.Controls.Add(this.rbLaser);
            this.ribbonPanel4.Controls.Add(this.RibFile);
            this.ribbonPanel4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ribbonPanel4.Location = new System.Drawing.Point(0, 56);
            this.ribbonPanel4.Name = "ribbonPanel4";
            this.ribbonPanel4.Padding = new System.Windows.Forms.Padding(3, 0, 3, 3);
            this.ribbonPanel4.Size = new System.Drawing.Size(893, 96);
            // 
            // 
            // 
            this.ribbonPanel4.Style.Class = "";
            this.ribbonPanel4.Style.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            // 
            // 
            // 
            this.ribbonPanel4.StyleMouseDown.Class = "";
            this.ribbonPanel4.StyleMouseDown.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            // 
            // 
            // 
            this.ribbonPanel4.StyleMouseOver.Class = "";
            this.ribbonPanel4.StyleMouseOver.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.ribbonPanel4.TabIndex = 4;
            this.ribbonPanel4.Visible = false;
            // 
            // rbForcing4
            // 
            this.rbForcing4.AutoOverflowEnabled = true;
            this.rbForcing4.AutoSizeItems = false;
            // 
            // 
            // 
            this.rbForcing4.BackgroundMouseOverStyle.Class = "";
            this.rbForcing4.BackgroundMouseOverStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            // 
            // 
            // 
            this.rbForcing4.BackgroundStyle.Class = "";
            this.rbForcing4.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.rbForcing4.CanCustomize = false;
            this.rbForcing4.ContainerControlProcessDialogKey = true;
            this.rbForcing4.Dock = System.Windows.Forms.DockStyle.Left;
            this.rbForcing4.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.gcForcing4});
            this.rbForcing4.LayoutOrientation = DevComponents.DotNetBar.eOrientation.Vertical;
            this.rbForcing4.LicenseKey = "F962CEC7-CD8F-4911-A9E9-CAB39962FC1F";
            this.rbForcing4.Location = new System.Drawing.Point(790, 0);
            this.rbForcing4.Name = "rbForcing4";
            this.rbForcing4.Size = new System.Drawing.Size(152, 93);
            this.rbForcing4.Style = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this.rbForcing4.TabIndex = 27;
            this.rbForcing4.Text = "Forcing";
            // 
            // 
            // 
            this.rbForcing4.TitleStyle.Class = "";
            this.rbForcing4.TitleStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            // 
            // 
            // 
            this.rbForcing4.TitleStyleMouseOver.Class = "";
            this.rbForcing4.TitleStyleMouseOver.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.rbForcing4.Visible = false;
            this.rbForcing4.VerticalItemAlignment = DevComponents.DotNetBar.eVerticalItemsAlignment.Middle;
            this.rbForcing4.OverflowButtonSetup += new DevComponents.DotNetBar.OverflowButtonEventHandler(this.rbForcing4_OverflowButtonSetup);
            // 
            // gcForcing4
            // 
            // 
            // 
            // 
            this.gcForcing4.BackgroundStyle.Class = "";
            this.gcForcing4.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.gcForcing4.MinimumSize = new System.Drawing.Size(58, 58);
            this.gcForcing4.Name = "gcForcing4";
            // 
            // ribbonBar4
            // 
            this.ribbonBar4.AutoOverflowEnabled = false;
            this.ribbonBar4.AutoSizeItems = false;
            // 
            // 
            // 
            this.ribbonBar4.BackgroundMouseOverStyle.Class = "";
            this.ribbonBar4.BackgroundMouseOverStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            // 
            // 
            // 
            this.ribbonBar4.BackgroundStyle.Class = "";
            this.ribbonBar4.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.ribbonBar4.CanCustomize = false;
            this.ribbonBar4.ContainerControlProcessDialogKey = true;
            this.ribbonBar4.Dock = System.Windows.Forms.DockStyle.Left;
            this.ribbonBar4.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.btnTabPezzi});
            this.ribbonBar4.LicenseKey = "F962CEC7-CD8F-4911-A9E9-CAB39962FC1F";
            this.ribbonBar4.Location = new System.Drawing.Point(724, 0);
            this.ribbonBar4.Name = "ribbonBar4";
            this.ribbonBar4.Size = new System.Drawing.Size(66, 93);
            this.ribbonBar4.Style = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this.ribbonBar4.TabIndex = 26;
            this.ribbonBar4.Text = "Part";
            // 
            // 
            // 
            this.ribbonBar4.TitleStyle.Class = "";
            this.ribbonBar4.TitleStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            // 
            // 
            // 
            this.ribbonBar4.TitleStyleMouseOver.Class = "";
            this.ribbonBar4.TitleStyleMouseOver.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            // 
            // btnTabPezzi
            // 
            this.btnTabPezzi.CanCustomize = false;
            this.btnTabPezzi.Image = global::BeamBoard.Properties.Resources._1455555015_f_table_row_128;
            this.btnTabPezzi.ImagePosition = DevComponents.DotNetBar.eImagePosition.Top;
            this.btnTabPezzi.Name = "btnTabPezzi";
            this.btnTabPezzi.SubItemsExpandWidth = 14;
            this.btnTabPezzi.Text = "Pieces";
            this.btnTabPezzi.Tooltip = "Pieces list";
            this.btnTabPezzi.Click += new System.EventHandler(this.btnTabPezzi_Click);
            // 
            // rbLaserSimul
            // 
            this.rbLaserSimul.AutoOverflowEnabled = false;
            this.rbLaserSimul.AutoSizeItems = false;
            // 
            // 
            // 
            this.rbLaserSimul.BackgroundMouseOverStyle.Class = "";
            this.rbLaserSimul.BackgroundMouseOverStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            // 
            // 
            // 
            this.rbLaserSimul.BackgroundStyle.Class = "";
            this.rbLaserSimul.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.rbLaserSimul.CanCustomize = false;
            this.rbLaserSimul.ContainerControlProcessDialogKey = true;
            this.rbLaserSimul.Dock = System.Windows.Forms.DockStyle.Left;
            this.rbLaserSimul.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.btnSimul5,
            this.btnSimul5Pause,
            this.btnSimul5Stop});
            this.rbLaserSimul.LicenseKey = "F962CEC7-CD8F-4911-A9E9-CAB39962FC1F";
            this.rbLaserSimul.Location = new System.Drawing.Point(539, 0);
            this.rbLaserSimul.Name = "rbLaserSimul";
            this.rbLaserSimul.Size = new System.Drawing.Size(185, 93);
            this.rbLaserSimul.Style = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this.rbLaserSimul.TabIndex = 20;
            this.rbLaserSimul.Text = "Simulation 2D";
            // 
            // 
            // 
            this.rbLaserSimul.TitleStyle.Class = "";
            this.rbLaserSimul.TitleStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            // 
            // 
            // 
            this.rbLaserSimul.TitleStyleMouseOver.Class = "";
            this.rbLaserSimul.TitleStyleMouseOver.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            // 
            // btnSimul5
            // 
            this.btnSimul5.AutoCheckOnClick = true;
            this.btnSimul5.CanCustomize = false;
            this.btnSimul5.Image = global::BeamBoard.Properties.Resources.PlayerStart_48x48;
            this.btnSimul5.ImagePosition = DevComponents.DotNetBar.eImagePosition.Top;
            this.btnSimul5.Name = "btnSimul5";
            this.btnSimul5.SubItemsExpandWidth = 14;
            this.btnSimul5.Text = "Start";
            this.btnSimul5.Tooltip = "Inizia Simulazione";
            this.btnSimul5.Click += new System.EventHandler(this.btnSimul5_Click);
            // 
            // btnSimul5Pause
            // 
            this.btnSimul5Pause.AutoCheckOnClick = true;
            this.btnSimul5Pause.CanCustomize = false;
            this.btnSimul5Pause.Image = global::BeamBoard.Properties.Resources.PlayerPause_48x48;
            this.btnSimul5Pause.ImagePosition = DevComponents.DotNetBar.eImagePosition.Top;
            this.btnSimul5Pause.Name = "btnSimul5Pause";
            this.btnSimul5Pause.SubItemsExpandWidth = 14;
            this.btnSimul5Pause.Text = "Hold";
            this.btnSimul5Pause.Tooltip = "Pausa simulazione";
            this.btnSimul5Pause.Click += new System.EventHandler(this.btnSimul5Pause_Click);
            // 
            // btnSimul5Stop
            // 
            this.btnSimul5Stop.AutoCheckOnClick = true;
            this.btnSimul5Stop.CanCustomize = false;
            this.btnSimul5Stop.Image = global::BeamBoard.Properties.Resources.PlayerStop_48x48;
            this.btnSimul5Stop.ImagePosition = DevComponents.DotNetBar.eImagePosition.Top;
            this.btnSimul5Stop.Name = "btnSimul5Stop";
            this.btnSimul5Stop.SubItemsExpandWidth = 14;
            this.btnSimul5Stop.Text = "End";
            this.btnSimul5Stop.Tooltip = "Ferma simulazione";
            this.btnSimul5Stop.Click += new System.EventHandler(this.btnSimul5Stop_Click);
            // 
            // rbTagliRip
            // 
            this.rbTagliRip.AutoOverflowEnabled = false;
            this.rbTagliRip.AutoSizeItems = false;
            // 
            // 
            // 
            this.rbTagliRip.BackgroundMouseOverStyle.Class = "";
            this.rbTagliRip.BackgroundMouseOverStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            // 
            // 
            // 
            this.rbTagliRip.BackgroundStyle.Class = "";
            this.rbTagliRip.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.rbTagliRip.CanCustomize = false;
            this.rbTagliRip.ContainerControlProcessDialogKey = true;
            this.rbTagliRip.Dock = System.Windows.Forms.DockStyle.Left;
            this.rbTagliRip.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.btnTagli,
            this.btnTagliRip,
            this.btnSemiAut});
            this.rbTagliRip.LicenseKey = "F962CEC7-CD8F-4911-A9E9-CAB39962FC1F";
            this.rbTagliRip.Location = new System.Drawing.Point(364, 0);
            this.rbTagliRip.Name = "rbTagliRip";
            this.rbTagliRip.Size = new System.Drawing.Size(175, 93);
            this.rbTagliRip.Style = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this.rbTagliRip.TabIndex = 19;
            this.rbTagliRip.Text = "Cutting";
            // 
            // 
            // 
            this.rbTagliRip.TitleStyle.Class = "";
            this.rbTagliRip.TitleStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            // 
            // 
            // 
            this.rbTagliRip.TitleStyleMouseOver.Class = "";
            this.rbTagliRip.TitleStyleMouseOver.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            // 
            // btnTagli
            // 
            this.btnTagli.AutoCheckOnClick = true;
            this.btnTagli.CanCustomize = false;
            this.btnTagli.Image = global::BeamBoard.Properties.Resources.corr;
            this.btnTagli.ImagePosition = DevComponents.DotNetBar.eImagePosition.Top;
            this.btnTagli.Name = "btnTagli";
            this.btnTagli.SubItemsExpandWidth = 14;
            this.btnTagli.Text = "Editor";
            this.btnTagli.Click += new System.EventHandler(this.btnTagli_Click);
            // 
            // btnTagliRip
            // 
            this.btnTagliRip.AutoCheckOnClick = true;
            this.btnTagliRip.CanCustomize = false;
            this.btnTagliRip.Image = global::BeamBoard.Properties.Resources.Matrix_48x481;
            this.btnTagliRip.ImagePosition = DevComponents.DotNetBar.eImagePosition.Top;
            this.btnTagliRip.Name = "btnTagliRip";
            this.btnTagliRip.SubItemsExpandWidth = 14;
            this.btnTagliRip.Text = "Repetitive";
            this.btnTagliRip.Click += new System.EventHandler(this.btnTagliRip_Click);
            // 
            // btnSemiAut
            // 
            this.btnSemiAut.AutoCheckOnClick = true;
            this.btnSemiAut.CanCustomize = false;
            this.btnSemiAut.Image = global::BeamBoard.Properties.Resources.SemiAutomatici5;
            this.btnSemiAut.ImagePosition = DevComponents.DotNetBar.eImagePosition.Top;
            this.btnSemiAut.Name = "btnSemiAut";
            this.btnSemiAut.SubItemsExpandWidth = 14;
            this.btnSemiAut.Text = "Semi automatici";
            this.btnSemiAut.Click += new System.EventHandler(this.btnSemiAut_Click);
            // 
            // rbLaser
            // 
            this.rbLaser.AutoOverflowEnabled = false;
            this.rbLaser.AutoSizeItems = false;
            // 
            // 
            // 
            this.rbLaser.BackgroundMouseOverStyle.Class = "";
            this.rbLaser.BackgroundMouseOverStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            // 
            // 
            // 
            this.rbLaser.BackgroundStyle.Class = "";
            this.rbLaser.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.rbLaser.CanCustomize = false;
            this.rbLaser.ContainerControlProcessDialogKey = true;
            this.rbLaser.Dock = System.Windows.Forms.DockStyle.Left;
            this.rbLaser.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.btnLaser});
            this.rbLaser.LicenseKey = "F962CEC7-CD8F-4911-A9E9-CAB39962FC1F";
            this.rbLaser.Location = new System.Drawing.Point(297, 0);
            this.rbLaser.Name = "rbLaser";
            this.rbLaser.Size = new System.Drawing.Size(67, 93);
            this.rbLaser.Style = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this.rbLaser.TabIndex = 18;
            this.rbLaser.Text = "Dimension";
            // 
            // 
            // 
            this.rbLaser.TitleStyle.Class = "";
            this.rbLaser.TitleStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            // 
            // 
            // 
            this.rbLaser.TitleStyleMouseOver.Class = "";
            this.rbLaser.TitleStyleMouseOver.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            // 
            // btnLaser
            // 
            this.btnLaser.AutoCheckOnClick = true;
            this.btnLaser.CanCustomize = false;
            this.btnLaser.Image = global::BeamBoard.Properties.Resources.LASER_DIMENSIONAMENTO;
            this.btnLaser.ImagePosition = DevComponents.DotNetBar.eImagePosition.Top;
            this.btnLaser.Name = "btnLaser";
            this.btnLaser.SubItemsExpandWidth = 14;
            this.btnLaser.Text = "Laser";
            this.btnLaser.Click += new System.EventHandler(this.btnLaser_Click);
            // 
            // RibFile
            // 
            this.RibFile.AutoOverflowEnabled = false;
            // 
            // 
            // 
            this.RibFile.BackgroundMouseOverStyle.Class = "";
            this.RibFile.BackgroundMouseOverStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            // 
            // 
            // 
            this.RibFile.BackgroundStyle.Class = "";
            this.RibFile.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.RibFile.CanCustomize = false;
            this.RibFile.ContainerControlProcessDialogKey = true;
            this.RibFile.Dock = System.Windows.Forms.DockStyle.Left;
            this.RibFile.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.btnNew,
            this.btnOpen,
            this.btnSave,
            this.btnSaveAs,
            this.btnClose});
            this.RibFile.LicenseKey = "F962CEC7-CD8F-4911-A9E9-CAB39962FC1F";
            this.RibFile.Location = new System.Drawing.Point(3, 0);
            this.RibFile.Name = "RibFile";
            this.RibFile.Size = new System.Drawing.Size(294, 93);
            this.RibFile.Style = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this.RibFile.TabIndex = 2;
            this.RibFile.Text = "File";
            // 
            // 
            // 
            this.RibFile.TitleStyle.Class = "";
            this.RibFile.TitleStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            // 
            // 
            // 
            this.RibFile.TitleStyleMouseOver.Class = "";
            this.RibFile.TitleStyleMouseOver.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            // 
            // btnNew
            // 
            this.btnNew.CanCustomize = false;
			
            this.btnNew.Image = global::BeamBoard.Properties.Resources.New_48x48;
            this.btnNew.ImagePosition = DevComponents.DotNetBar.eImagePosition.Top;
            this.btnNew.Name = "btnNew";
            this.btnNew.SubItemsExpandWidth = 14;
            this.btnNew.Text = "New";
            this.btnNew.Click += new System.EventHandler(this.btnNew_Click);
            // 
            // btnOpen
            // 
            this.btnOpen.CanCustomize = false;
            this.btnOpen.Image = global::BeamBoard.Properties.Resources.Open_48x48;
            this.btnOpen.ImagePosition = DevComponents.DotNetBar.eImagePosition.Top;
            this.btnOpen.Name = "btnOpen";
            this.btnOpen.SubItemsExpandWidth = 14;
            this.btnOpen.Text = "Open";
            this.btnOpen.Click += new System.EventHandler(this.btnOpen_Click);
            // 
            // btnSave
            // 
            this.btnSave.CanCustomize = false;
            this.btnSave.Image = global::BeamBoard.Properties.Resources.Save_48x48;
            this.btnSave.ImagePosition = DevComponents.DotNetBar.eImagePosition.Top;
            this.btnSave.Name = "btnSave";
            this.btnSave.SubItemsExpandWidth = 14;
            this.btnSave.Text = "Save";
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // btnSaveAs
            // 
            this.btnSaveAs.CanCustomize = false;
            this.btnSaveAs.Image = global::BeamBoard.Properties.Resources.SaveAs_48x48;
            this.btnSaveAs.ImagePosition = DevComponents.DotNetBar.eImagePosition.Top;
            this.btnSaveAs.Name = "btnSaveAs";
            this.btnSaveAs.SubItemsExpandWidth = 14;
            this.btnSaveAs.Text = "Save As";
            this.btnSaveAs.Click += new System.EventHandler(this.btnSaveAs_Click);
            // 
            // btnClose
            // 
            this.btnClose.CanCustomize = false;
            this.btnClose.Image = global::BeamBoard.Properties.Resources.Close_48x48;
            this.btnClose.ImagePosition = DevComponents.DotNetBar.eImagePosition.Top;
            this.btnClose.Name = "btnClose";
            this.btnClose.SubItemsExpandWidth = 14;
            this.btnClose.Text = "Close";
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // ribbonPanel7
            // 
            this.ribbonPanel7.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this.ribbonPanel7.Controls.Add(this.rbEdit);
            this.ribbonPanel7.Controls.Add(this.ribbonBar3);
            this.ribbonPanel7.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ribbonPanel7.Location = new System.Drawing.Point(0, 46);
            this.ribbonPanel7.Name = "ribbonPanel7";
            this.ribbonPanel7.Padding = new System.Windows.Forms.Padding(3, 0, 3, 3);
            this.ribbonPanel7.Size = new System.Drawing.Size(938, 107);
            // 
            // 
            // 
            this.ribbonPanel7.Style.Class = "";
            this.ribbonPanel7.Style.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            // 
            // 
            // 
            this.ribbonPanel7.StyleMouseDown.Class = "";
            this.ribbonPanel7.StyleMouseDown.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            // 
            // 
            // 
            this.ribbonPanel7.StyleMouseOver.Class = "";
            this.ribbonPanel7.StyleMouseOver.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.ribbonPanel7.TabIndex = 6;
            this.ribbonPanel7.Visible = false;
            // 
            // rbEdit
            // 
            this.rbEdit.AutoOverflowEnabled = false;
            // 
            // 
            // 
            this.rbEdit.BackgroundMouseOverStyle.Class = "";
            this.rbEdit.BackgroundMouseOverStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            // 
            // 
            // 
            this.rbEdit.BackgroundStyle.Class = "";
            this.rbEdit.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.rbEdit.CanCustomize = false;
            this.rbEdit.ContainerControlProcessDialogKey = true;
            this.rbEdit.Dock = System.Windows.Forms.DockStyle.Left;
            this.rbEdit.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.btnOptimCut,
            this.btnOptimCopy,
            this.btnOptimPaste});
            this.rbEdit.LicenseKey = "F962CEC7-CD8F-4911-A9E9-CAB39962FC1F";
            this.rbEdit.Location = new System.Drawing.Point(306, 0);
            this.rbEdit.Name = "rbEdit";
            this.rbEdit.Size = new System.Drawing.Size(188, 104);
            this.rbEdit.Style = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this.rbEdit.TabIndex = 9;
            this.rbEdit.Text = "Edit";
            // 
            // 
            // 
            this.rbEdit.TitleStyle.Class = "";
            this.rbEdit.TitleStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            // 
            // 
            // 
            this.rbEdit.TitleStyleMouseOver.Class = "";
            this.rbEdit.TitleStyleMouseOver.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            // 
            // btnOptimCut
            // 
            this.btnOptimCut.CanCustomize = false;
            this.btnOptimCut.Image = ((System.Drawing.Image)(resources.GetObject("btnOptimCut.Image")));
            this.btnOptimCut.ImagePosition = DevComponents.DotNetBar.eImagePosition.Top;
            this.btnOptimCut.Name = "btnOptimCut";
            this.btnOptimCut.SubItemsExpandWidth = 14;
            this.btnOptimCut.Text = "Cut";
            this.btnOptimCut.Click += new System.EventHandler(this.btnOptimCut_Click);
            // 
            // btnOptimCopy
            // 
            this.btnOptimCopy.CanCustomize = false;
            this.btnOptimCopy.Image = ((System.Drawing.Image)(resources.GetObject("btnOptimCopy.Image")));
            this.btnOptimCopy.ImagePosition = DevComponents.DotNetBar.eImagePosition.Top;
            this.btnOptimCopy.Name = "btnOptimCopy";
            this.btnOptimCopy.SubItemsExpandWidth = 14;
            this.btnOptimCopy.Text = "Copy";
            this.btnOptimCopy.Click += new System.EventHandler(this.btnOptimCopy_Click);
            // 
            // btnOptimPaste
            // 
            this.btnOptimPaste.CanCustomize = false;
            this.btnOptimPaste.Image = ((System.Drawing.Image)(resources.GetObject("btnOptimPaste.Image")));
            this.btnOptimPaste.ImagePosition = DevComponents.DotNetBar.eImagePosition.Top;
            this.btnOptimPaste.Name = "btnOptimPaste";
            this.btnOptimPaste.SubItemsExpandWidth = 14;
            this.btnOptimPaste.Text = "Paste";
            this.btnOptimPaste.Click += new System.EventHandler(this.btnOptimPaste_Click);
            // 
            // ribbonBar3
            // 
            this.ribbonBar3.AutoOverflowEnabled = false;
            // 
            // 
            // 
            this.ribbonBar3.BackgroundMouseOverStyle.Class = "";
            this.ribbonBar3.BackgroundMouseOverStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            // 
            // 
            // 
            this.ribbonBar3.BackgroundStyle.Class = "";
            this.ribbonBar3.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.ribbonBar3.CanCustomize = false;
            this.ribbonBar3.ContainerControlProcessDialogKey = true;
            this.ribbonBar3.Dock = System.Windows.Forms.DockStyle.Left;
            this.ribbonBar3.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.btnNuovoOttim,
            this.btnApreOttim,
            this.btnSalvaOttim5,
            this.btnSalvaOttim,
            this.btnImport});
            this.ribbonBar3.LicenseKey = "F962CEC7-CD8F-4911-A9E9-CAB39962FC1F";
            this.ribbonBar3.Location = new System.Drawing.Point(3, 0);
            this.ribbonBar3.Name = "ribbonBar3";
            this.ribbonBar3.Size = new System.Drawing.Size(303, 104);
            this.ribbonBar3.Style = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this.ribbonBar3.TabIndex = 3;
            this.ribbonBar3.Text = "Pieces";
            // 
            // 
            // 
            this.ribbonBar3.TitleStyle.Class = "";
            this.ribbonBar3.TitleStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            // 
            // 
            // 
            this.ribbonBar3.TitleStyleMouseOver.Class = "";
            this.ribbonBar3.TitleStyleMouseOver.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            // 
            // btnNuovoOttim
            // 
            this.btnNuovoOttim.CanCustomize = false;
            this.btnNuovoOttim.Image = global::BeamBoard.Properties.Resources.New_48x48;
            this.btnNuovoOttim.ImagePosition = DevComponents.DotNetBar.eImagePosition.Top;
            this.btnNuovoOttim.Name = "btnNuovoOttim";
            this.btnNuovoOttim.SubItemsExpandWidth = 14;
            this.btnNuovoOttim.Text = "New";
            this.btnNuovoOttim.Click += new System.EventHandler(this.btnNuovoOttim_Click);
            // 
            // btnApreOttim
            // 
            this.btnApreOttim.CanCustomize = false;
            this.btnApreOttim.Image = global::BeamBoard.Properties.Resources.Open_48x48;
            this.btnApreOttim.ImagePosition = DevComponents.DotNetBar.eImagePosition.Top;
            this.btnApreOttim.Name = "btnApreOttim";
            this.btnApreOttim.SubItemsExpandWidth = 14;
            this.btnApreOttim.Text = "Open";
            this.btnApreOttim.Click += new System.EventHandler(this.btnApreOttim_Click);
            // 
            // btnSalvaOttim5
            // 
            this.btnSalvaOttim5.CanCustomize = false;
            this.btnSalvaOttim5.Image = global::BeamBoard.Properties.Resources.SaveAs_48x48;
            this.btnSalvaOttim5.ImagePosition = DevComponents.DotNetBar.eImagePosition.Top;
            this.btnSalvaOttim5.Name = "btnSalvaOttim5";
            this.btnSalvaOttim5.SubItemsExpandWidth = 14;
            this.btnSalvaOttim5.Text = "Save As";
            this.btnSalvaOttim5.Click += new System.EventHandler(this.btnSalvaOttim5_Click);
            // 
            // btnSalvaOttim
            // 
            this.btnSalvaOttim.CanCustomize = false;
            this.btnSalvaOttim.Image = global::BeamBoard.Properties.Resources.PlayerStart_48x48;
            this.btnSalvaOttim.ImagePosition = DevComponents.DotNetBar.eImagePosition.Top;
            this.btnSalvaOttim.Name = "btnSalvaOttim";
            this.btnSalvaOttim.SubItemsExpandWidth = 14;
            this.btnSalvaOttim.Text = "Optimize";
            this.btnSalvaOttim.Click += new System.EventHandler(this.btnSalvaOttim_Click);
            // 
            // btnImport
            // 
            this.btnImport.CanCustomize = false;
            this.btnImport.Image = global::BeamBoard.Properties.Resources.Rigenera;
            this.btnImport.ImagePosition = DevComponents.DotNetBar.eImagePosition.Top;
            this.btnImport.Name = "btnImport";
            this.btnImport.SubItemsExpandWidth = 14;
            this.btnImport.Text = "Regenerate";
            this.btnImport.Click += new System.EventHandler(this.btnImport_Click);
            // 
            // ribbonPanel5
            // 
            this.ribbonPanel5.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this.ribbonPanel5.Controls.Add(this.rbForcing6);
            this.ribbonPanel5.Controls.Add(this.rbCutsMan);
            this.ribbonPanel5.Controls.Add(this.ribBarSimulSpeed);
            this.ribbonPanel5.Controls.Add(this.ribBarSimulaView);
            this.ribbonPanel5.Controls.Add(this.ribbonBar6);
            this.ribbonPanel5.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ribbonPanel5.Location = new System.Drawing.Point(0, 46);
            this.ribbonPanel5.Name = "ribbonPanel5";
            this.ribbonPanel5.Padding = new System.Windows.Forms.Padding(3, 0, 3, 3);
            this.ribbonPanel5.Size = new System.Drawing.Size(1087, 107);
            // 
            // 
            // 
            this.ribbonPanel5.Style.Class = "";
            this.ribbonPanel5.Style.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            // 
            // 
            // 
            this.ribbonPanel5.StyleMouseDown.Class = "";
            this.ribbonPanel5.StyleMouseDown.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            // 
            // 
            // 
            this.ribbonPanel5.StyleMouseOver.Class = "";
            this.ribbonPanel5.StyleMouseOver.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.ribbonPanel5.TabIndex = 5;
            this.ribbonPanel5.Visible = false;
            // 
            // rbForcing6
            // 
            this.rbForcing6.AutoOverflowEnabled = true;
            this.rbForcing6.AutoSizeItems = false;
            // 
            // 
            // 
            this.rbForcing6.BackgroundMouseOverStyle.Class = "";
            this.rbForcing6.BackgroundMouseOverStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            // 
            // 
            // 
            this.rbForcing6.BackgroundStyle.Class = "";
            this.rbForcing6.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.rbForcing6.CanCustomize = false;
            this.rbForcing6.ContainerControlProcessDialogKey = true;
            this.rbForcing6.Dock = System.Windows.Forms.DockStyle.Left;
            this.rbForcing6.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.gcForcing6});
            this.rbForcing6.LayoutOrientation = DevComponents.DotNetBar.eOrientation.Vertical;
            this.rbForcing6.LicenseKey = "F962CEC7-CD8F-4911-A9E9-CAB39962FC1F";
            this.rbForcing6.Location = new System.Drawing.Point(694, 0);
            this.rbForcing6.Name = "rbForcing6";
            this.rbForcing6.Size = new System.Drawing.Size(152, 104);
            this.rbForcing6.Style = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this.rbForcing6.TabIndex = 22;
            this.rbForcing6.Text = "Forcing";
            // 
            // 
            // 
            this.rbForcing6.TitleStyle.Class = "";
            this.rbForcing6.TitleStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            // 
            // 
            // 
            this.rbForcing6.TitleStyleMouseOver.Class = "";
            this.rbForcing6.TitleStyleMouseOver.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.rbForcing6.Visible = false;
            this.rbForcing6.VerticalItemAlignment = DevComponents.DotNetBar.eVerticalItemsAlignment.Middle;
            // 
            // gcForcing6
            // 
            // 
            // 
            // 
            this.gcForcing6.BackgroundStyle.Class = "";
            this.gcForcing6.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.gcForcing6.MinimumSize = new System.Drawing.Size(58, 58);
            this.gcForcing6.Name = "gcForcing6";
            // 
            // rbCutsMan
            // 
            this.rbCutsMan.AutoOverflowEnabled = false;
            // 
            // 
            // 
            this.rbCutsMan.BackgroundMouseOverStyle.Class = "";
            this.rbCutsMan.BackgroundMouseOverStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            // 
            // 
            // 
            this.rbCutsMan.BackgroundStyle.Class = "";
            this.rbCutsMan.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.rbCutsMan.CanCustomize = false;
            this.rbCutsMan.ContainerControlProcessDialogKey = true;
            this.rbCutsMan.Dock = System.Windows.Forms.DockStyle.Left;
            this.rbCutsMan.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.btnCutsManBack,
            this.btnCutsManForward,
            this.txtCutsManIndex});
            this.rbCutsMan.LicenseKey = "F962CEC7-CD8F-4911-A9E9-CAB39962FC1F";
            this.rbCutsMan.Location = new System.Drawing.Point(530, 0);
            this.rbCutsMan.Name = "rbCutsMan";
            this.rbCutsMan.Size = new System.Drawing.Size(164, 104);
            this.rbCutsMan.Style = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this.rbCutsMan.TabIndex = 21;
            this.rbCutsMan.Text = "Cuts";
            // 
            // 
            // 
            this.rbCutsMan.TitleStyle.Class = "";
            this.rbCutsMan.TitleStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            // 
            // 
            // 
            this.rbCutsMan.TitleStyleMouseOver.Class = "";
            this.rbCutsMan.TitleStyleMouseOver.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            // 
            // btnCutsManBack
            // 
            this.btnCutsManBack.CanCustomize = false;
            this.btnCutsManBack.Enabled = false;
            this.btnCutsManBack.Image = global::BeamBoard.Properties.Resources.icons8_go_back_40;
            this.btnCutsManBack.ImagePosition = DevComponents.DotNetBar.eImagePosition.Top;
            this.btnCutsManBack.Name = "btnCutsManBack";
            this.btnCutsManBack.SubItemsExpandWidth = 14;
            this.btnCutsManBack.Text = "Back";
            this.btnCutsManBack.Click += new System.EventHandler(this.btnCutsManBack_Click);
            // 
            // btnCutsManForward
            // 
            this.btnCutsManForward.CanCustomize = false;
            this.btnCutsManForward.Enabled = false;
            this.btnCutsManForward.Image = global::BeamBoard.Properties.Resources.icons8_circled_right_40;
            this.btnCutsManForward.ImagePosition = DevComponents.DotNetBar.eImagePosition.Top;
            this.btnCutsManForward.Name = "btnCutsManForward";
            this.btnCutsManForward.SubItemsExpandWidth = 14;
            this.btnCutsManForward.Text = "Forward";
            this.btnCutsManForward.Click += new System.EventHandler(this.btnCutsManForward_Click);
            // 
            // txtCutsManIndex
            // 
            this.txtCutsManIndex.Caption = "Cut";
            this.txtCutsManIndex.Enabled = false;
            this.txtCutsManIndex.Name = "txtCutsManIndex";
            this.txtCutsManIndex.Text = "0";
            this.txtCutsManIndex.TextBoxWidth = 40;
            this.txtCutsManIndex.Visible = false;
            this.txtCutsManIndex.WatermarkColor = System.Drawing.SystemColors.GrayText;
            this.txtCutsManIndex.WatermarkImageAlignment = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // ribBarSimulSpeed
            // 
            this.ribBarSimulSpeed.AutoOverflowEnabled = false;
            // 
            // 
            // 
            this.ribBarSimulSpeed.BackgroundMouseOverStyle.Class = "";
            this.ribBarSimulSpeed.BackgroundMouseOverStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            // 
            // 
            // 
            this.ribBarSimulSpeed.BackgroundStyle.Class = "";
            this.ribBarSimulSpeed.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.ribBarSimulSpeed.CanCustomize = false;
            this.ribBarSimulSpeed.ContainerControlProcessDialogKey = true;
            this.ribBarSimulSpeed.Dock = System.Windows.Forms.DockStyle.Left;
            this.ribBarSimulSpeed.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.btnSpeedX1,
            this.btnSpeedX2,
            this.btnSpeedX5,
            this.btnSpeedX10});
            this.ribBarSimulSpeed.LicenseKey = "F962CEC7-CD8F-4911-A9E9-CAB39962FC1F";
            this.ribBarSimulSpeed.Location = new System.Drawing.Point(284, 0);
            this.ribBarSimulSpeed.Name = "ribBarSimulSpeed";
            this.ribBarSimulSpeed.Size = new System.Drawing.Size(246, 104);
            this.ribBarSimulSpeed.Style = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this.ribBarSimulSpeed.TabIndex = 7;
            this.ribBarSimulSpeed.Text = "Speed simulation";
            // 
            // 
            // 
            this.ribBarSimulSpeed.TitleStyle.Class = "";
            this.ribBarSimulSpeed.TitleStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            // 
            // 
            // 
            this.ribBarSimulSpeed.TitleStyleMouseOver.Class = "";
            this.ribBarSimulSpeed.TitleStyleMouseOver.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.ribBarSimulSpeed.Visible = false;
            // 
            // btnSpeedX1
            // 
            this.btnSpeedX1.CanCustomize = false;
            this.btnSpeedX1.Image = global::BeamBoard.Properties.Resources._1rightarrow;
            this.btnSpeedX1.ImagePosition = DevComponents.DotNetBar.eImagePosition.Top;
            this.btnSpeedX1.Name = "btnSpeedX1";
            this.btnSpeedX1.SubItemsExpandWidth = 14;
            this.btnSpeedX1.Text = "1X";
            this.btnSpeedX1.Click += new System.EventHandler(this.btnSpeedX1_Click);
            // 
            // btnSpeedX2
            // 
            this.btnSpeedX2.CanCustomize = false;
            this.btnSpeedX2.Image = global::BeamBoard.Properties.Resources._2rightarrow;
            this.btnSpeedX2.ImagePosition = DevComponents.DotNetBar.eImagePosition.Top;
            this.btnSpeedX2.Name = "btnSpeedX2";
            this.btnSpeedX2.SubItemsExpandWidth = 14;
            this.btnSpeedX2.Text = "2X";
            this.btnSpeedX2.Click += new System.EventHandler(this.btnSpeedX2_Click);
            // 
            // btnSpeedX5
            // 
            this.btnSpeedX5.CanCustomize = false;
            this.btnSpeedX5.Image = global::BeamBoard.Properties.Resources._3rightarrow;
            this.btnSpeedX5.ImagePosition = DevComponents.DotNetBar.eImagePosition.Top;
            this.btnSpeedX5.Name = "btnSpeedX5";
            this.btnSpeedX5.SubItemsExpandWidth = 14;
            this.btnSpeedX5.Text = "5X";
            this.btnSpeedX5.Click += new System.EventHandler(this.btnSpeedX5_Click);
            // 
            // btnSpeedX10
            // 
            this.btnSpeedX10.CanCustomize = false;
            this.btnSpeedX10.Image = global::BeamBoard.Properties.Resources._4rightarrow;
            this.btnSpeedX10.ImagePosition = DevComponents.DotNetBar.eImagePosition.Top;
            this.btnSpeedX10.Name = "btnSpeedX10";
            this.btnSpeedX10.SubItemsExpandWidth = 14;
            this.btnSpeedX10.Text = "10X";
            this.btnSpeedX10.Click += new System.EventHandler(this.btnSpeedX10_Click);
            // 
            // ribBarSimulaView
            // 
            this.ribBarSimulaView.AutoOverflowEnabled = false;
            // 
            // 
            // 
            this.ribBarSimulaView.BackgroundMouseOverStyle.Class = "";
            this.ribBarSimulaView.BackgroundMouseOverStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            // 
            // 
            // 
            this.ribBarSimulaView.BackgroundStyle.Class = "";
            this.ribBarSimulaView.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.ribBarSimulaView.CanCustomize = false;
            this.ribBarSimulaView.ContainerControlProcessDialogKey = true;
            this.ribBarSimulaView.Dock = System.Windows.Forms.DockStyle.Left;
        }
    }
}
