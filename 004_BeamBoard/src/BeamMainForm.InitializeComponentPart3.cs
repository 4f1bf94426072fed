/*
 * Configures part of the main window: the 3D view buttons, machine-state and forcing ribbon bars,
 * the panel behind each tab, the file menu, the dock sites and the bottom bar with the logo, and
 * the status strip.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using DevComponents.DotNetBar;
using System.Windows.Forms;
using System.IO;
using Microsoft.Win32;
using RalneVo.CadLibrary.v2;
using RalneVo.ProgList.v2;
using System.Reflection.Emit;


#pragma warning disable 612, 618
namespace BeamBoard
{
	public partial class BeamMainForm :  Office2007RibbonForm
	{

		/// <summary>
		/// Only the front and top view buttons start visible, and every ribbon panel and forcing
		/// bar set here starts hidden.
		/// </summary>
		private void InitializeComponentPart3()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BeamMainForm));
            this.ribBarSimulaView.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.itemContSimulaView});
            this.ribBarSimulaView.LicenseKey = "F962CEC7-CD8F-4911-A9E9-CAB39962FC1F";
            this.ribBarSimulaView.Location = new System.Drawing.Point(184, 0);
            this.ribBarSimulaView.Name = "ribBarSimulaView";
            this.ribBarSimulaView.Size = new System.Drawing.Size(100, 104);
            this.ribBarSimulaView.Style = DevComponents.DotNetBar.eDotNetBarStyle.Windows7;
            this.ribBarSimulaView.TabIndex = 6;
            this.ribBarSimulaView.Text = "Views";
            this.ribBarSimulaView.TitleStyle.Class = "";
            this.ribBarSimulaView.TitleStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.ribBarSimulaView.TitleStyleMouseOver.Class = "";
            this.ribBarSimulaView.TitleStyleMouseOver.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            // 
            // itemContSimulaView
            // 
            this.itemContSimulaView.BackgroundStyle.Class = "";
            this.itemContSimulaView.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.itemContSimulaView.LayoutOrientation = DevComponents.DotNetBar.eOrientation.Vertical;
            this.itemContSimulaView.MultiLine = true;
            this.itemContSimulaView.Name = "itemContSimulaView";
            this.itemContSimulaView.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.btnSimulFront,
            this.btnSimulRight,
            this.btnSimulUp,
            this.btnSimulBack,
            this.btnSimulLeft,
            this.btnSimulDown});
            // 
            // btnSimulFront
            // 
            this.btnSimulFront.CanCustomize = false;
            this.btnSimulFront.Image = global::BeamBoard.Properties.Resources.cubeFr;
            this.btnSimulFront.Name = "btnSimulFront";
            this.btnSimulFront.Click += new System.EventHandler(this.btnSimulFront_Click);
            // 
            // btnSimulRight
            // 
            this.btnSimulRight.CanCustomize = false;
            this.btnSimulRight.Image = global::BeamBoard.Properties.Resources.cubeR;
            this.btnSimulRight.Name = "btnSimulRight";
            this.btnSimulRight.Visible = false;
            this.btnSimulRight.Click += new System.EventHandler(this.btnSimulRight_Click);
            // 
            // btnSimulUp
            // 
            this.btnSimulUp.CanCustomize = false;
            this.btnSimulUp.Image = global::BeamBoard.Properties.Resources.cubeT;
            this.btnSimulUp.Name = "btnSimulUp";
            this.btnSimulUp.Text = "btnViewTop";
            this.btnSimulUp.Click += new System.EventHandler(this.btnSimulUp_Click);
            // 
            // btnSimulBack
            // 
            this.btnSimulBack.CanCustomize = false;
            this.btnSimulBack.Image = global::BeamBoard.Properties.Resources.cubeBa;
            this.btnSimulBack.Name = "btnSimulBack";
            this.btnSimulBack.Text = "btnViewBack";
            this.btnSimulBack.Visible = false;
            this.btnSimulBack.Click += new System.EventHandler(this.btnSimulBack_Click);
            // 
            // btnSimulLeft
            // 
            this.btnSimulLeft.CanCustomize = false;
            this.btnSimulLeft.Image = global::BeamBoard.Properties.Resources.cubeL;
            this.btnSimulLeft.Name = "btnSimulLeft";
            this.btnSimulLeft.Text = "btnViewLeft";
            this.btnSimulLeft.Visible = false;
            this.btnSimulLeft.Click += new System.EventHandler(this.btnSimulLeft_Click);
            // 
            // btnSimulDown
            // 
            this.btnSimulDown.CanCustomize = false;
            this.btnSimulDown.Image = global::BeamBoard.Properties.Resources.cubeBo;
            this.btnSimulDown.Name = "btnSimulDown";
            this.btnSimulDown.Text = "btnViewBottom";
            this.btnSimulDown.Visible = false;
            this.btnSimulDown.Click += new System.EventHandler(this.btnSimulDown_Click);
            // 
            // ribbonBar6
            // 
            this.ribbonBar6.AutoOverflowEnabled = false;
            this.ribbonBar6.BackgroundMouseOverStyle.Class = "";
            this.ribbonBar6.BackgroundMouseOverStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.ribbonBar6.BackgroundStyle.Class = "";
            this.ribbonBar6.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.ribbonBar6.CanCustomize = false;
            this.ribbonBar6.ContainerControlProcessDialogKey = true;
            this.ribbonBar6.Dock = System.Windows.Forms.DockStyle.Left;
            this.ribbonBar6.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.btnStart5,
            this.btnHold5,
            this.btnEnd5});
            this.ribbonBar6.LicenseKey = "F962CEC7-CD8F-4911-A9E9-CAB39962FC1F";
            this.ribbonBar6.Location = new System.Drawing.Point(3, 0);
            this.ribbonBar6.Name = "ribbonBar6";
            this.ribbonBar6.Size = new System.Drawing.Size(181, 104);
            this.ribbonBar6.Style = DevComponents.DotNetBar.eDotNetBarStyle.Windows7;
            this.ribbonBar6.TabIndex = 2;
            this.ribbonBar6.Text = "Machine State";
            this.ribbonBar6.TitleStyle.Class = "";
            this.ribbonBar6.TitleStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.ribbonBar6.TitleStyleMouseOver.Class = "";
            this.ribbonBar6.TitleStyleMouseOver.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            // 
            // btnStart5
            // 
            this.btnStart5.CanCustomize = false;
            this.btnStart5.Image = global::BeamBoard.Properties.Resources.PlayerStart_48x48;
            this.btnStart5.ImagePosition = DevComponents.DotNetBar.eImagePosition.Top;
            this.btnStart5.Name = "btnStart5";
            this.btnStart5.SubItemsExpandWidth = 14;
            this.btnStart5.Text = "Start";
            // 
            // btnHold5
            // 
            this.btnHold5.CanCustomize = false;
            this.btnHold5.Image = global::BeamBoard.Properties.Resources.PlayerPause_48x48;
            this.btnHold5.ImagePosition = DevComponents.DotNetBar.eImagePosition.Top;
            this.btnHold5.Name = "btnHold5";
            this.btnHold5.SubItemsExpandWidth = 14;
            this.btnHold5.Text = "Hold";
            this.btnHold5.Click += new System.EventHandler(this.btnHold5_Click);
            // 
            // btnEnd5
            // 
            this.btnEnd5.CanCustomize = false;
            this.btnEnd5.Image = global::BeamBoard.Properties.Resources.PlayerStop_48x48;
            this.btnEnd5.ImagePosition = DevComponents.DotNetBar.eImagePosition.Top;
            this.btnEnd5.Name = "btnEnd5";
            this.btnEnd5.SubItemsExpandWidth = 14;
            this.btnEnd5.Text = "End";
            this.btnEnd5.Click += new System.EventHandler(this.btnEnd5_Click);
            // 
            // ribbonPanel8
            // 
            this.ribbonPanel8.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.Windows7;
            this.ribbonPanel8.Controls.Add(this.rbForcing7);
            this.ribbonPanel8.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ribbonPanel8.Location = new System.Drawing.Point(0, 56);
            this.ribbonPanel8.Name = "ribbonPanel8";
            this.ribbonPanel8.Padding = new System.Windows.Forms.Padding(3, 0, 3, 3);
            this.ribbonPanel8.Size = new System.Drawing.Size(1102, 96);
            this.ribbonPanel8.Style.Class = "";
            this.ribbonPanel8.Style.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.ribbonPanel8.StyleMouseDown.Class = "";
            this.ribbonPanel8.StyleMouseDown.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.ribbonPanel8.StyleMouseOver.Class = "";
            this.ribbonPanel8.StyleMouseOver.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.ribbonPanel8.TabIndex = 7;
            this.ribbonPanel8.Visible = false;
            // 
            // rbForcing7
            // 
            this.rbForcing7.AutoOverflowEnabled = true;
            this.rbForcing7.AutoSizeItems = false;
            this.rbForcing7.BackgroundMouseOverStyle.Class = "";
            this.rbForcing7.BackgroundMouseOverStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.rbForcing7.BackgroundStyle.Class = "";
            this.rbForcing7.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.rbForcing7.CanCustomize = false;
            this.rbForcing7.ContainerControlProcessDialogKey = true;
            this.rbForcing7.Dock = System.Windows.Forms.DockStyle.Left;
            this.rbForcing7.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.galleryContainer1});
            this.rbForcing7.LayoutOrientation = DevComponents.DotNetBar.eOrientation.Vertical;
            this.rbForcing7.LicenseKey = "F962CEC7-CD8F-4911-A9E9-CAB39962FC1F";
            this.rbForcing7.Location = new System.Drawing.Point(3, 0);
            this.rbForcing7.Name = "rbForcing7";
            this.rbForcing7.Size = new System.Drawing.Size(152, 93);
            this.rbForcing7.Style = DevComponents.DotNetBar.eDotNetBarStyle.Windows7;
            this.rbForcing7.TabIndex = 14;
            this.rbForcing7.Text = "Forcing";
            this.rbForcing7.TitleStyle.Class = "";
            this.rbForcing7.TitleStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.rbForcing7.TitleStyleMouseOver.Class = "";
            this.rbForcing7.TitleStyleMouseOver.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.rbForcing7.VerticalItemAlignment = DevComponents.DotNetBar.eVerticalItemsAlignment.Middle;
            this.rbForcing7.Visible = false;
            // 
            // galleryContainer1
            // 
            this.galleryContainer1.BackgroundStyle.Class = "";
            this.galleryContainer1.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.galleryContainer1.ItemSpacing = 10;
            this.galleryContainer1.MinimumSize = new System.Drawing.Size(58, 58);
            this.galleryContainer1.Name = "galleryContainer1";
            // 
            // ribbonPanel6
            // 
            this.ribbonPanel6.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.Windows7;
            this.ribbonPanel6.Controls.Add(this.rbForcing1);
            this.ribbonPanel6.Controls.Add(this.rbEnable);
            this.ribbonPanel6.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ribbonPanel6.Location = new System.Drawing.Point(0, 56);
            this.ribbonPanel6.Name = "ribbonPanel6";
            this.ribbonPanel6.Padding = new System.Windows.Forms.Padding(3, 0, 3, 3);
            this.ribbonPanel6.Size = new System.Drawing.Size(1102, 96);
            this.ribbonPanel6.Style.Class = "";
            this.ribbonPanel6.Style.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.ribbonPanel6.StyleMouseDown.Class = "";
            this.ribbonPanel6.StyleMouseDown.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.ribbonPanel6.StyleMouseOver.Class = "";
            this.ribbonPanel6.StyleMouseOver.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.ribbonPanel6.TabIndex = 4;
            this.ribbonPanel6.Visible = false;
            // 
            // rbForcing1
            // 
            this.rbForcing1.AutoOverflowEnabled = true;
            this.rbForcing1.AutoSizeItems = false;
            this.rbForcing1.BackgroundMouseOverStyle.Class = "";
            this.rbForcing1.BackgroundMouseOverStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.rbForcing1.BackgroundStyle.Class = "";
            this.rbForcing1.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.rbForcing1.CanCustomize = false;
            this.rbForcing1.ContainerControlProcessDialogKey = true;
            this.rbForcing1.Dock = System.Windows.Forms.DockStyle.Left;
            this.rbForcing1.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.gcForcing1});
            this.rbForcing1.LayoutOrientation = DevComponents.DotNetBar.eOrientation.Vertical;
            this.rbForcing1.LicenseKey = "F962CEC7-CD8F-4911-A9E9-CAB39962FC1F";
            this.rbForcing1.Location = new System.Drawing.Point(155, 0);
            this.rbForcing1.Name = "rbForcing1";
            this.rbForcing1.Size = new System.Drawing.Size(152, 93);
            this.rbForcing1.Style = DevComponents.DotNetBar.eDotNetBarStyle.Windows7;
            this.rbForcing1.TabIndex = 13;
            this.rbForcing1.Text = "Forcing";
            this.rbForcing1.TitleStyle.Class = "";
            this.rbForcing1.TitleStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.rbForcing1.TitleStyleMouseOver.Class = "";
            this.rbForcing1.TitleStyleMouseOver.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.rbForcing1.VerticalItemAlignment = DevComponents.DotNetBar.eVerticalItemsAlignment.Middle;
            this.rbForcing1.Visible = false;
            // 
            // gcForcing1
            // 
            this.gcForcing1.BackgroundStyle.Class = "";
            this.gcForcing1.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.gcForcing1.ItemSpacing = 10;
            this.gcForcing1.MinimumSize = new System.Drawing.Size(58, 58);
            this.gcForcing1.Name = "gcForcing1";
            // 
            // rbEnable
            // 
            this.rbEnable.AutoOverflowEnabled = false;
            this.rbEnable.BackgroundMouseOverStyle.Class = "";
            this.rbEnable.BackgroundMouseOverStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.rbEnable.BackgroundStyle.Class = "";
            this.rbEnable.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.rbEnable.CanCustomize = false;
            this.rbEnable.ContainerControlProcessDialogKey = true;
            this.rbEnable.Dock = System.Windows.Forms.DockStyle.Left;
            this.rbEnable.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.buttonItem27,
            this.buttonItem21});
            this.rbEnable.LicenseKey = "F962CEC7-CD8F-4911-A9E9-CAB39962FC1F";
            this.rbEnable.Location = new System.Drawing.Point(3, 0);
            this.rbEnable.Name = "rbEnable";
            this.rbEnable.Size = new System.Drawing.Size(152, 93);
            this.rbEnable.Style = DevComponents.DotNetBar.eDotNetBarStyle.Windows7;
            this.rbEnable.TabIndex = 1;
            this.rbEnable.Text = "Enable";
            this.rbEnable.TitleStyle.Class = "";
            this.rbEnable.TitleStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.rbEnable.TitleStyleMouseOver.Class = "";
            this.rbEnable.TitleStyleMouseOver.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            // 
            // buttonItem27
            // 
            this.buttonItem27.CanCustomize = false;
            this.buttonItem27.Image = global::BeamBoard.Properties.Resources.Add_48x48;
            this.buttonItem27.ImagePosition = DevComponents.DotNetBar.eImagePosition.Top;
            this.buttonItem27.Name = "buttonItem27";
            this.buttonItem27.SubItemsExpandWidth = 14;
            this.buttonItem27.Text = "Add";
            this.buttonItem27.Click += new System.EventHandler(this.buttonItem27_Click);
            // 
            // buttonItem21
            // 
            this.buttonItem21.CanCustomize = false;
            this.buttonItem21.Image = global::BeamBoard.Properties.Resources.Delete_48x48;
            this.buttonItem21.ImagePosition = DevComponents.DotNetBar.eImagePosition.Top;
            this.buttonItem21.Name = "buttonItem21";
            this.buttonItem21.SubItemsExpandWidth = 14;
            this.buttonItem21.Text = "Delete";
            this.buttonItem21.Click += new System.EventHandler(this.buttonItem21_Click);
            // 
            // ribbonPanel3
            // 
            this.ribbonPanel3.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.Windows7;
            this.ribbonPanel3.Controls.Add(this.rbForcing2);
            this.ribbonPanel3.Controls.Add(this.rbEnd10);
            this.ribbonPanel3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ribbonPanel3.Location = new System.Drawing.Point(0, 56);
            this.ribbonPanel3.Name = "ribbonPanel3";
            this.ribbonPanel3.Padding = new System.Windows.Forms.Padding(3, 0, 3, 3);
            this.ribbonPanel3.Size = new System.Drawing.Size(1102, 96);
            this.ribbonPanel3.Style.Class = "";
            this.ribbonPanel3.Style.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.ribbonPanel3.StyleMouseDown.Class = "";
            this.ribbonPanel3.StyleMouseDown.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.ribbonPanel3.StyleMouseOver.Class = "";
            this.ribbonPanel3.StyleMouseOver.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.ribbonPanel3.TabIndex = 3;
            this.ribbonPanel3.Visible = false;
            // 
            // rbForcing2
            // 
            this.rbForcing2.AutoOverflowEnabled = true;
            this.rbForcing2.AutoSizeItems = false;
            this.rbForcing2.BackgroundMouseOverStyle.Class = "";
            this.rbForcing2.BackgroundMouseOverStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.rbForcing2.BackgroundStyle.Class = "";
            this.rbForcing2.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.rbForcing2.CanCustomize = false;
            this.rbForcing2.ContainerControlProcessDialogKey = true;
            this.rbForcing2.Dock = System.Windows.Forms.DockStyle.Left;
            this.rbForcing2.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.gcForcing2});
            this.rbForcing2.LayoutOrientation = DevComponents.DotNetBar.eOrientation.Vertical;
            this.rbForcing2.LicenseKey = "F962CEC7-CD8F-4911-A9E9-CAB39962FC1F";
            this.rbForcing2.Location = new System.Drawing.Point(71, 0);
            this.rbForcing2.Name = "rbForcing2";
            this.rbForcing2.Size = new System.Drawing.Size(152, 93);
            this.rbForcing2.Style = DevComponents.DotNetBar.eDotNetBarStyle.Windows7;
            this.rbForcing2.TabIndex = 14;
            this.rbForcing2.Text = "Forcing";
            this.rbForcing2.TitleStyle.Class = "";
            this.rbForcing2.TitleStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.rbForcing2.TitleStyleMouseOver.Class = "";
            this.rbForcing2.TitleStyleMouseOver.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.rbForcing2.VerticalItemAlignment = DevComponents.DotNetBar.eVerticalItemsAlignment.Middle;
            this.rbForcing2.Visible = false;
            // 
            // gcForcing2
            // 
            this.gcForcing2.BackgroundStyle.Class = "";
            this.gcForcing2.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.gcForcing2.MinimumSize = new System.Drawing.Size(58, 58);
            this.gcForcing2.Name = "gcForcing2";
            // 
            // rbEnd10
            // 
            this.rbEnd10.AutoOverflowEnabled = false;
            this.rbEnd10.BackgroundMouseOverStyle.Class = "";
            this.rbEnd10.BackgroundMouseOverStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.rbEnd10.BackgroundStyle.Class = "";
            this.rbEnd10.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.rbEnd10.CanCustomize = false;
            this.rbEnd10.ContainerControlProcessDialogKey = true;
            this.rbEnd10.Dock = System.Windows.Forms.DockStyle.Left;
            this.rbEnd10.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.btnEnd10});
            this.rbEnd10.LicenseKey = "F962CEC7-CD8F-4911-A9E9-CAB39962FC1F";
            this.rbEnd10.Location = new System.Drawing.Point(3, 0);
            this.rbEnd10.Name = "rbEnd10";
            this.rbEnd10.Size = new System.Drawing.Size(68, 93);
            this.rbEnd10.Style = DevComponents.DotNetBar.eDotNetBarStyle.Windows7;
            this.rbEnd10.TabIndex = 13;
            this.rbEnd10.Text = "Machine State";
            this.rbEnd10.TitleStyle.Class = "";
            this.rbEnd10.TitleStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.rbEnd10.TitleStyleMouseOver.Class = "";
            this.rbEnd10.TitleStyleMouseOver.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            // 
            // btnEnd10
            // 
            this.btnEnd10.CanCustomize = false;
            this.btnEnd10.Image = global::BeamBoard.Properties.Resources.PlayerStop_48x48;
            this.btnEnd10.ImagePosition = DevComponents.DotNetBar.eImagePosition.Top;
            this.btnEnd10.Name = "btnEnd10";
            this.btnEnd10.SubItemsExpandWidth = 14;
            this.btnEnd10.Text = "End";
            // 
            // ribbonPanel2
            // 
            this.ribbonPanel2.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.Windows7;
            this.ribbonPanel2.Controls.Add(this.rbForcing3);
            this.ribbonPanel2.Controls.Add(this.ribbonBar2);
            this.ribbonPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ribbonPanel2.Location = new System.Drawing.Point(0, 56);
            this.ribbonPanel2.Name = "ribbonPanel2";
            this.ribbonPanel2.Padding = new System.Windows.Forms.Padding(3, 0, 3, 3);
            this.ribbonPanel2.Size = new System.Drawing.Size(1102, 96);
            this.ribbonPanel2.Style.Class = "";
            this.ribbonPanel2.Style.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.ribbonPanel2.StyleMouseDown.Class = "";
            this.ribbonPanel2.StyleMouseDown.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.ribbonPanel2.StyleMouseOver.Class = "";
            this.ribbonPanel2.StyleMouseOver.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.ribbonPanel2.TabIndex = 2;
            this.ribbonPanel2.Visible = false;
            // 
            // rbForcing3
            // 
            this.rbForcing3.AutoOverflowEnabled = true;
            this.rbForcing3.AutoSizeItems = false;
            this.rbForcing3.BackgroundMouseOverStyle.Class = "";
            this.rbForcing3.BackgroundMouseOverStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.rbForcing3.BackgroundStyle.Class = "";
            this.rbForcing3.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.rbForcing3.CanCustomize = false;
            this.rbForcing3.ContainerControlProcessDialogKey = true;
            this.rbForcing3.Dock = System.Windows.Forms.DockStyle.Left;
            this.rbForcing3.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.gcForcing3});
            this.rbForcing3.LayoutOrientation = DevComponents.DotNetBar.eOrientation.Vertical;
            this.rbForcing3.LicenseKey = "F962CEC7-CD8F-4911-A9E9-CAB39962FC1F";
            this.rbForcing3.Location = new System.Drawing.Point(71, 0);
            this.rbForcing3.Name = "rbForcing3";
            this.rbForcing3.Size = new System.Drawing.Size(152, 93);
            this.rbForcing3.Style = DevComponents.DotNetBar.eDotNetBarStyle.Windows7;
            this.rbForcing3.TabIndex = 14;
            this.rbForcing3.Text = "Forcing";
            this.rbForcing3.TitleStyle.Class = "";
            this.rbForcing3.TitleStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.rbForcing3.TitleStyleMouseOver.Class = "";
            this.rbForcing3.TitleStyleMouseOver.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.rbForcing3.VerticalItemAlignment = DevComponents.DotNetBar.eVerticalItemsAlignment.Middle;
            this.rbForcing3.Visible = false;
            // 
            // gcForcing3
            // 
            this.gcForcing3.BackgroundStyle.Class = "";
            this.gcForcing3.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.gcForcing3.MinimumSize = new System.Drawing.Size(58, 58);
            this.gcForcing3.Name = "gcForcing3";
            // 
            // ribbonBar2
            // 
            this.ribbonBar2.AutoOverflowEnabled = false;
            this.ribbonBar2.BackgroundMouseOverStyle.Class = "";
            this.ribbonBar2.BackgroundMouseOverStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.ribbonBar2.BackgroundStyle.Class = "";
            this.ribbonBar2.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.ribbonBar2.CanCustomize = false;
            this.ribbonBar2.ContainerControlProcessDialogKey = true;
            this.ribbonBar2.Dock = System.Windows.Forms.DockStyle.Left;
            this.ribbonBar2.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.btnMelvara});
            this.ribbonBar2.LicenseKey = "F962CEC7-CD8F-4911-A9E9-CAB39962FC1F";
            this.ribbonBar2.Location = new System.Drawing.Point(3, 0);
            this.ribbonBar2.Name = "ribbonBar2";
            this.ribbonBar2.Size = new System.Drawing.Size(68, 93);
            this.ribbonBar2.Style = DevComponents.DotNetBar.eDotNetBarStyle.Windows7;
            this.ribbonBar2.TabIndex = 13;
            this.ribbonBar2.Text = "Show ...";
            this.ribbonBar2.TitleStyle.Class = "";
            this.ribbonBar2.TitleStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.ribbonBar2.TitleStyleMouseOver.Class = "";
            this.ribbonBar2.TitleStyleMouseOver.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            // 
            // btnMelvara
            // 
            this.btnMelvara.CanCustomize = false;
            this.btnMelvara.Image = global::BeamBoard.Properties.Resources.Melvara_48x48;
            this.btnMelvara.ImagePosition = DevComponents.DotNetBar.eImagePosition.Top;
            this.btnMelvara.Name = "btnMelvara";
            this.btnMelvara.SubItemsExpandWidth = 14;
            this.btnMelvara.Text = "Albatros";
            // 
            // TabMachine
            // 
            this.TabMachine.CanCustomize = false;
            this.TabMachine.Checked = true;
            this.TabMachine.Name = "TabMachine";
            this.TabMachine.Panel = this.ribbonPanel1;
            this.TabMachine.Text = "Lister";
            // 
            // TabEditor
            // 
            this.TabEditor.Name = "TabEditor";
            this.TabEditor.Panel = this.ribbonPanel4;
            this.TabEditor.Text = "Editor";
            // 
            // TabDiagnostic
            // 
            this.TabDiagnostic.Name = "TabDiagnostic";
            this.TabDiagnostic.Panel = this.ribbonPanel2;
            this.TabDiagnostic.Text = "Diagnostic";
            // 
            // TabSynoptic
            // 
            this.TabSynoptic.Name = "TabSynoptic";
            this.TabSynoptic.Panel = this.ribbonPanel3;
            this.TabSynoptic.Text = "Manual";
            // 
            // tabForcing
            // 
            this.tabForcing.Name = "tabForcing";
            this.tabForcing.Panel = this.ribbonPanel6;
            this.tabForcing.Text = "Forcing";
            // 
            // TabSimulator
            // 
            this.TabSimulator.Name = "TabSimulator";
            this.TabSimulator.Panel = this.ribbonPanel5;
            this.TabSimulator.Text = "Simulator 3D";
            // 
            // tabOptim
            // 
            this.tabOptim.Name = "tabOptim";
            this.tabOptim.Panel = this.ribbonPanel7;
            this.tabOptim.Text = "Optimizer";
            // 
            // tabManutenzione
            // 
            this.tabManutenzione.Name = "tabManutenzione";
            this.tabManutenzione.Panel = this.ribbonPanel8;
            this.tabManutenzione.StopPulseOnMouseOver = false;
            this.tabManutenzione.Text = "Manutenzione";
            // 
            // btnConf
            // 
            this.btnConf.AutoExpandOnClick = true;
            this.btnConf.ItemAlignment = DevComponents.DotNetBar.eItemAlignment.Far;
            this.btnConf.Name = "btnConf";
            this.btnConf.Text = "Setting";
            this.btnConf.Click += new System.EventHandler(this.buttonItem8_Click);
            // 
            // office2007StartButton1
            // 
            this.office2007StartButton1.AutoExpandOnClick = true;
            this.office2007StartButton1.BackstageTab = this.superTabControl1;
            this.office2007StartButton1.CanCustomize = false;
            this.office2007StartButton1.HotTrackingStyle = DevComponents.DotNetBar.eHotTrackingStyle.Image;
            this.office2007StartButton1.Image = global::BeamBoard.Properties.Resources._00___ICONA_HOME_38X38;
            this.office2007StartButton1.ImagePaddingHorizontal = 2;
            this.office2007StartButton1.ImagePaddingVertical = 2;
            this.office2007StartButton1.Name = "office2007StartButton1";
            this.office2007StartButton1.ShowSubItems = false;
            this.office2007StartButton1.Text = "&File";
            this.office2007StartButton1.PopupOpen += new DevComponents.DotNetBar.DotNetBarManager.PopupOpenEventHandler(this.office2007StartButton1_PopupOpen);
            this.office2007StartButton1.PopupClose += new System.EventHandler(this.office2007StartButton1_PopupClose);
            // 
            // buttonItem1
            // 
            this.buttonItem1.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.buttonItem1.ForeColor = System.Drawing.Color.Blue;
            this.buttonItem1.Image = global::BeamBoard.Properties.Resources._00___ICONA_TPA_38X382;
            this.buttonItem1.Name = "buttonItem1";
            this.buttonItem1.SubItemsExpandWidth = 15;
            // 
            // buttonItem6
            // 
            this.buttonItem6.Name = "buttonItem6";
            this.buttonItem6.Text = "buttonItem3";
            // 
            // itemContainer2
            // 
            this.itemContainer2.BackgroundStyle.Class = "RibbonFileMenuTwoColumnContainer";
            this.itemContainer2.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.itemContainer2.ItemSpacing = 0;
            this.itemContainer2.Name = "itemContainer2";
            this.itemContainer2.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.itemContainer3});
            // 
            // itemContainer3
            // 
            this.itemContainer3.BackgroundStyle.Class = "RibbonFileMenuColumnOneContainer";
            this.itemContainer3.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.itemContainer3.LayoutOrientation = DevComponents.DotNetBar.eOrientation.Vertical;
            this.itemContainer3.MinimumSize = new System.Drawing.Size(120, 0);
            this.itemContainer3.Name = "itemContainer3";
            this.itemContainer3.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.buttonItem2});
            // 
            // buttonItem2
            // 
            this.buttonItem2.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.buttonItem2.Image = global::BeamBoard.Properties.Resources._1452281475_options;
            this.buttonItem2.Name = "buttonItem2";
            this.buttonItem2.SubItemsExpandWidth = 24;
            this.buttonItem2.Text = "&Configurazione";
            this.buttonItem2.Click += new System.EventHandler(this.buttonItem2_Click);
            // 
            // itemContainer4
            // 
            this.itemContainer4.BackgroundStyle.Class = "RibbonFileMenuBottomContainer";
            this.itemContainer4.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.itemContainer4.HorizontalItemAlignment = DevComponents.DotNetBar.eHorizontalItemsAlignment.Right;
            this.itemContainer4.Name = "itemContainer4";
            this.itemContainer4.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.buttonItem13});
            // 
            // buttonItem13
            // 
            this.buttonItem13.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.buttonItem13.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.buttonItem13.Name = "buttonItem13";
            this.buttonItem13.SubItemsExpandWidth = 24;
            this.buttonItem13.Text = "E&xit";
            this.buttonItem13.Click += new System.EventHandler(this.buttonItem13_Click);
            // 
            // styleManager1
            // 
            this.styleManager1.ManagerStyle = DevComponents.DotNetBar.eStyle.Office2007Black;
            // 
            // dotNetBarManager1
            // 
            this.dotNetBarManager1.AutoDispatchShortcuts.Add(DevComponents.DotNetBar.eShortcut.F1);
            this.dotNetBarManager1.AutoDispatchShortcuts.Add(DevComponents.DotNetBar.eShortcut.CtrlC);
            this.dotNetBarManager1.AutoDispatchShortcuts.Add(DevComponents.DotNetBar.eShortcut.CtrlA);
            this.dotNetBarManager1.AutoDispatchShortcuts.Add(DevComponents.DotNetBar.eShortcut.CtrlV);
            this.dotNetBarManager1.AutoDispatchShortcuts.Add(DevComponents.DotNetBar.eShortcut.CtrlX);
            this.dotNetBarManager1.AutoDispatchShortcuts.Add(DevComponents.DotNetBar.eShortcut.CtrlZ);
            this.dotNetBarManager1.AutoDispatchShortcuts.Add(DevComponents.DotNetBar.eShortcut.CtrlY);
            this.dotNetBarManager1.AutoDispatchShortcuts.Add(DevComponents.DotNetBar.eShortcut.Del);
            this.dotNetBarManager1.AutoDispatchShortcuts.Add(DevComponents.DotNetBar.eShortcut.Ins);
            this.dotNetBarManager1.BottomDockSite = this.dockSite4;
            this.dotNetBarManager1.EnableFullSizeDock = false;
            this.dotNetBarManager1.LeftDockSite = this.dockSite1;
            this.dotNetBarManager1.LicenseKey = "F962CEC7-CD8F-4911-A9E9-CAB39962FC1F";
            this.dotNetBarManager1.ParentForm = this;
            this.dotNetBarManager1.RightDockSite = this.dockSite2;
            this.dotNetBarManager1.Style = DevComponents.DotNetBar.eDotNetBarStyle.Windows7;
            this.dotNetBarManager1.ToolbarBottomDockSite = this.dockSite8;
            this.dotNetBarManager1.ToolbarLeftDockSite = this.dockSite5;
            this.dotNetBarManager1.ToolbarRightDockSite = this.dockSite6;
            this.dotNetBarManager1.ToolbarTopDockSite = this.dockSite7;
            this.dotNetBarManager1.TopDockSite = this.dockSite3;
            // 
            // dockSite4
            // 
            this.dockSite4.AccessibleRole = System.Windows.Forms.AccessibleRole.Window;
            this.dockSite4.Controls.Add(this.bar1);
            this.dockSite4.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.dockSite4.DocumentDockContainer = new DevComponents.DotNetBar.DocumentDockContainer(new DevComponents.DotNetBar.DocumentBaseContainer[] {
            new DevComponents.DotNetBar.DocumentBarContainer(this.bar1, 893, 64)}, DevComponents.DotNetBar.eOrientation.Vertical);
            this.dockSite4.Location = new System.Drawing.Point(5, 186);
            this.dockSite4.Name = "dockSite4";
            this.dockSite4.Size = new System.Drawing.Size(893, 67);
            this.dockSite4.TabIndex = 4;
            this.dockSite4.TabStop = false;
            // 
            // bar1
            // 
            this.bar1.AccessibleDescription = "DotNetBar Bar (bar1)";
            this.bar1.AccessibleName = "DotNetBar Bar";
            this.bar1.AccessibleRole = System.Windows.Forms.AccessibleRole.ToolBar;
            this.bar1.AutoCreateCaptionMenu = false;
            this.bar1.CanAutoHide = false;
            this.bar1.CanDockBottom = false;
            this.bar1.CanDockLeft = false;
            this.bar1.CanDockRight = false;
            this.bar1.CanDockTab = false;
            this.bar1.CanDockTop = false;
            this.bar1.CanReorderTabs = false;
            this.bar1.CanUndock = false;
            this.bar1.CloseSingleTab = true;
            this.bar1.Controls.Add(this.panelDockContainer1);
            this.bar1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.bar1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bar1.GrabHandleStyle = DevComponents.DotNetBar.eGrabHandleStyle.ResizeHandle;
            this.bar1.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.dockContainerItem1});
            this.bar1.LayoutType = DevComponents.DotNetBar.eLayoutType.DockContainer;
            this.bar1.Location = new System.Drawing.Point(0, 3);
            this.bar1.Name = "bar1";
            this.bar1.ShowToolTips = false;
            this.bar1.Size = new System.Drawing.Size(893, 64);
            this.bar1.Stretch = true;
            this.bar1.Style = DevComponents.DotNetBar.eDotNetBarStyle.Windows7;
            this.bar1.TabIndex = 0;
            this.bar1.TabStop = false;
            this.bar1.Text = "Machine ";
            // 
            // panelDockContainer1
            // 
            this.panelDockContainer1.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.Windows7;
            this.panelDockContainer1.Controls.Add(this.pbLogo);
            this.panelDockContainer1.Location = new System.Drawing.Point(3, 23);
            this.panelDockContainer1.Name = "panelDockContainer1";
            this.panelDockContainer1.Size = new System.Drawing.Size(887, 38);
            this.panelDockContainer1.Style.Alignment = System.Drawing.StringAlignment.Center;
            this.panelDockContainer1.Style.BackColor1.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.BarBackground;
            this.panelDockContainer1.Style.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemBorder;
            this.panelDockContainer1.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemPressedText;
            this.panelDockContainer1.Style.GradientAngle = 90;
            this.panelDockContainer1.TabIndex = 0;
            this.panelDockContainer1.Resize += new System.EventHandler(panelDockContainer1_Resize);
            // 
            // pbLogo
            // 
            this.pbLogo.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.pbLogo.BackColor = System.Drawing.SystemColors.Control;
            this.pbLogo.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pbLogo.BackgroundImage")));
            this.pbLogo.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.pbLogo.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.pbLogo.ErrorImage = null;
            this.pbLogo.InitialImage = null;
            this.pbLogo.Location = new System.Drawing.Point(740, -62);
            this.pbLogo.Name = "pbLogo";
            this.pbLogo.Size = new System.Drawing.Size(150, 150);
            this.pbLogo.TabIndex = 8;
            this.pbLogo.TabStop = false;
            // 
            // dockContainerItem1
            // 
            this.dockContainerItem1.Control = this.panelDockContainer1;
            this.dockContainerItem1.Name = "dockContainerItem1";
            this.dockContainerItem1.Text = "dockContainerItem1";
            // 
            // dockSite1
            // 
            this.dockSite1.AccessibleRole = System.Windows.Forms.AccessibleRole.Window;
            this.dockSite1.Dock = System.Windows.Forms.DockStyle.Left;
            this.dockSite1.DocumentDockContainer = new DevComponents.DotNetBar.DocumentDockContainer();
            this.dockSite1.Location = new System.Drawing.Point(5, 155);
            this.dockSite1.Name = "dockSite1";
            this.dockSite1.Size = new System.Drawing.Size(0, 31);
            this.dockSite1.TabIndex = 1;
            this.dockSite1.TabStop = false;
            // 
            // dockSite2
            // 
            this.dockSite2.AccessibleRole = System.Windows.Forms.AccessibleRole.Window;
            this.dockSite2.Dock = System.Windows.Forms.DockStyle.Right;
            this.dockSite2.DocumentDockContainer = new DevComponents.DotNetBar.DocumentDockContainer();
            this.dockSite2.Location = new System.Drawing.Point(898, 155);
            this.dockSite2.Name = "dockSite2";
            this.dockSite2.Size = new System.Drawing.Size(0, 31);
            this.dockSite2.TabIndex = 2;
            this.dockSite2.TabStop = false;
            // 
            // dockSite8
            // 
            this.dockSite8.AccessibleRole = System.Windows.Forms.AccessibleRole.Window;
            this.dockSite8.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.dockSite8.Location = new System.Drawing.Point(5, 253);
            this.dockSite8.Name = "dockSite8";
            this.dockSite8.Size = new System.Drawing.Size(893, 0);
            this.dockSite8.TabIndex = 8;
            this.dockSite8.TabStop = false;
            // 
            // dockSite5
            // 
            this.dockSite5.AccessibleRole = System.Windows.Forms.AccessibleRole.Window;
            this.dockSite5.Dock = System.Windows.Forms.DockStyle.Left;
            this.dockSite5.Location = new System.Drawing.Point(5, 1);
            this.dockSite5.Name = "dockSite5";
            this.dockSite5.Size = new System.Drawing.Size(0, 252);
            this.dockSite5.TabIndex = 5;
            this.dockSite5.TabStop = false;
            // 
            // dockSite6
            // 
            this.dockSite6.AccessibleRole = System.Windows.Forms.AccessibleRole.Window;
            this.dockSite6.Dock = System.Windows.Forms.DockStyle.Right;
            this.dockSite6.Location = new System.Drawing.Point(898, 1);
            this.dockSite6.Name = "dockSite6";
            this.dockSite6.Size = new System.Drawing.Size(0, 252);
            this.dockSite6.TabIndex = 6;
            this.dockSite6.TabStop = false;
            // 
            // dockSite7
            // 
            this.dockSite7.AccessibleRole = System.Windows.Forms.AccessibleRole.Window;
            this.dockSite7.Dock = System.Windows.Forms.DockStyle.Top;
            this.dockSite7.Location = new System.Drawing.Point(5, 1);
            this.dockSite7.Name = "dockSite7";
            this.dockSite7.Size = new System.Drawing.Size(893, 0);
            this.dockSite7.TabIndex = 7;
            this.dockSite7.TabStop = false;
            // 
            // dockSite3
            // 
            this.dockSite3.AccessibleRole = System.Windows.Forms.AccessibleRole.Window;
            this.dockSite3.Dock = System.Windows.Forms.DockStyle.Top;
            this.dockSite3.DocumentDockContainer = new DevComponents.DotNetBar.DocumentDockContainer();
            this.dockSite3.Location = new System.Drawing.Point(5, 1);
            this.dockSite3.Name = "dockSite3";
            this.dockSite3.Size = new System.Drawing.Size(893, 0);
            this.dockSite3.TabIndex = 3;
            this.dockSite3.TabStop = false;
            // 
            // statusStrip1
            // 
            this.statusStrip1.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatusLabel1});
            this.statusStrip1.Location = new System.Drawing.Point(0, 85);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new System.Drawing.Size(1044, 29);
            this.statusStrip1.TabIndex = 12;
            this.statusStrip1.Text = "statusStrip1";
            this.statusStrip1.DoubleClick += new System.EventHandler(this.statusStrip1_DoubleClick);
            // 
            // toolStripStatusLabel1
            // 
            this.toolStripStatusLabel1.AutoSize = false;
            this.toolStripStatusLabel1.Name = "toolStripStatusLabel1";
            this.toolStripStatusLabel1.Size = new System.Drawing.Size(1060, 17);
            this.toolStripStatusLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // mainPanel
            // 
            this.mainPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mainPanel.Location = new System.Drawing.Point(5, 155);
            this.mainPanel.Name = "mainPanel";
            this.mainPanel.Size = new System.Drawing.Size(893, 31);
            this.mainPanel.TabIndex = 9;
            // 
            // splitListe
            // 
            this.splitListe.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitListe.Location = new System.Drawing.Point(5, 155);
            this.splitListe.Name = "splitListe";
            this.splitListe.Size = new System.Drawing.Size(893, 31);
            this.splitListe.SplitterDistance = 293;
            this.splitListe.TabIndex = 10;
            // 
            // itemContainer6
            // 
            this.itemContainer6.BackgroundStyle.Class = "";
            this.itemContainer6.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.itemContainer6.LayoutOrientation = DevComponents.DotNetBar.eOrientation.Vertical;
            this.itemContainer6.Name = "itemContainer6";
            this.itemContainer6.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.buttonItem22,
            this.buttonItem24});
            // 
            // buttonItem22
            // 
            this.buttonItem22.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.buttonItem22.Image = global::BeamBoard.Properties.Resources.AddBefore_32x32;
            this.buttonItem22.Name = "buttonItem22";
            this.buttonItem22.Text = "Add Line Before";
            // 
            // buttonItem24
            // 
            this.buttonItem24.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.buttonItem24.Image = global::BeamBoard.Properties.Resources.AddAfter_32x32;
            this.buttonItem24.Name = "buttonItem24";
            this.buttonItem24.Text = "Add Line After";
            // 
            // splitForzature
            // 
            this.splitForzature.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitForzature.Location = new System.Drawing.Point(5, 155);
            this.splitForzature.Name = "splitForzature";
            this.splitForzature.Size = new System.Drawing.Size(1050, 261);
            this.splitForzature.SplitterDistance = 550;
            this.splitForzature.TabIndex = 11;
            // 
            // btnTastiFunP1R1F3_Pagina1
            // 
            this.btnTastiFunP1R1F3_Pagina1.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnTastiFunP1R1F3_Pagina1.Name = "btnTastiFunP1R1F3_Pagina1";
            // 
            // btnTastiFunP1R1F5_Pagina1
            // 
            this.btnTastiFunP1R1F5_Pagina1.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnTastiFunP1R1F5_Pagina1.Name = "btnTastiFunP1R1F5_Pagina1";
            // 
            // btnTastiFunP1R1F6_Pagina1
            // 
            this.btnTastiFunP1R1F6_Pagina1.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnTastiFunP1R1F6_Pagina1.Name = "btnTastiFunP1R1F6_Pagina1";
            // 
            // btnTastiFunP1R1F7_Pagina1
            // 
            this.btnTastiFunP1R1F7_Pagina1.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnTastiFunP1R1F7_Pagina1.Name = "btnTastiFunP1R1F7_Pagina1";
            // 
            // btnTastiFunP1R1F8_Pagina1
            // 
            this.btnTastiFunP1R1F8_Pagina1.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnTastiFunP1R1F8_Pagina1.Name = "btnTastiFunP1R1F8_Pagina1";
            // 
            // btnTastiFunP1R1F9_Pagina1
            // 
            this.btnTastiFunP1R1F9_Pagina1.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnTastiFunP1R1F9_Pagina1.Name = "btnTastiFunP1R1F9_Pagina1";
            // 
            // btnTastiFunP1R2F2_Pagina1
            // 
            this.btnTastiFunP1R2F2_Pagina1.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnTastiFunP1R2F2_Pagina1.Name = "btnTastiFunP1R2F2_Pagina1";
            // 
            // btnTastiFunP1R2F3_Pagina1
            // 
            this.btnTastiFunP1R2F3_Pagina1.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnTastiFunP1R2F3_Pagina1.Name = "btnTastiFunP1R2F3_Pagina1";
            // 
            // btnTastiFunP1R2F4_Pagina1
            // 
            this.btnTastiFunP1R2F4_Pagina1.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnTastiFunP1R2F4_Pagina1.Name = "btnTastiFunP1R2F4_Pagina1";
            // 
            // btnTastiFunP1R2F5_Pagina1
            // 
            this.btnTastiFunP1R2F5_Pagina1.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnTastiFunP1R2F5_Pagina1.Name = "btnTastiFunP1R2F5_Pagina1";
            // 
            // btnTastiFunP1R2F6_Pagina1
            // 
            this.btnTastiFunP1R2F6_Pagina1.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnTastiFunP1R2F6_Pagina1.Name = "btnTastiFunP1R2F6_Pagina1";
            // 
            // btnTastiFunP1R2F8_Pagina1
            // 
            this.btnTastiFunP1R2F8_Pagina1.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnTastiFunP1R2F8_Pagina1.Name = "btnTastiFunP1R2F8_Pagina1";
            // 
            // btnTastiFunP1R2F9_Pagina1
            // 
            this.btnTastiFunP1R2F9_Pagina1.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;

        }
	}
}
#pragma warning restore 612, 618
