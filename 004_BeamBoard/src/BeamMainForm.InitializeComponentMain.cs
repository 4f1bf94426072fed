/*
 * Builds the form's whole control tree in a fixed order. Every component is constructed first.
 * Layout is then suspended on the ribbon, its eight panels, the dock site, bar, status strip and
 * the three split containers, and bar1, pbLogo and the super tab control get BeginInit. Properties
 * are assigned next, and the rest of the setup runs through InitializeComponentPart2 to
 * InitializeComponentPart5 in that order. The ribbon docks at the top; each ribbon panel lines up
 * its ribbon bars by docking them to the left. A hidden super tab control holds a vertical start
 * menu of 100×100 image buttons whose clicks go to the form's own handlers.
 */
namespace BeamBoard {
public partial class BeamMainForm : DevComponents.DotNetBar.Office2007RibbonForm {
// CODICE GENERATO DALLA PROGETTAZIONE DE WINDOWS FORM.
private void InitializeComponent() {
    this.components = new System.ComponentModel.Container();
    this.itemContainer8 = new DevComponents.DotNetBar.ItemContainer();
    this.btnLister = new DevComponents.DotNetBar.ButtonItem();
    this.btnEditor = new DevComponents.DotNetBar.ButtonItem();
    this.btnDiagn = new DevComponents.DotNetBar.ButtonItem();
    this.btnManual = new DevComponents.DotNetBar.ButtonItem();
    this.btnForcing5 = new DevComponents.DotNetBar.ButtonItem();
    this.btnSimul = new DevComponents.DotNetBar.ButtonItem();
    this.btnOptim = new DevComponents.DotNetBar.ButtonItem();
    this.btnUscita = new DevComponents.DotNetBar.ButtonItem();
    this.superTabControl1 = new DevComponents.DotNetBar.SuperTabControl();
    this.itemContainer1 = new DevComponents.DotNetBar.ItemContainer();
    this.ribbonControl1 = new DevComponents.DotNetBar.RibbonControl();
    this.ribbonPanel1 = new DevComponents.DotNetBar.RibbonPanel();
    this.rbForcing5 = new DevComponents.DotNetBar.RibbonBar();
    this.gcForcing5 = new DevComponents.DotNetBar.GalleryContainer();
    this.ribClipBoard = new DevComponents.DotNetBar.RibbonBar();
    this.btnCutLines = new DevComponents.DotNetBar.ButtonItem();
    this.btnCopyLines = new DevComponents.DotNetBar.ButtonItem();
    this.btnPasteLines = new DevComponents.DotNetBar.ButtonItem();
    this.itemContainer7 = new DevComponents.DotNetBar.ItemContainer();
    this.btnAddLineBefore = new DevComponents.DotNetBar.ButtonItem();
    this.btnAddLineAfter = new DevComponents.DotNetBar.ButtonItem();
    this.ribbonBar7 = new DevComponents.DotNetBar.RibbonBar();
    this.btnNewList = new DevComponents.DotNetBar.ButtonItem();
    this.btnOpenList = new DevComponents.DotNetBar.ButtonItem();
    this.btnCloseList = new DevComponents.DotNetBar.ButtonItem();
    this.btnSaveList = new DevComponents.DotNetBar.ButtonItem();
    this.btnSaveListAs = new DevComponents.DotNetBar.ButtonItem();
    this.ribbonBar1 = new DevComponents.DotNetBar.RibbonBar();
    this.btnStart = new DevComponents.DotNetBar.ButtonItem();
    this.btnHold = new DevComponents.DotNetBar.ButtonItem();
    this.btnEnd = new DevComponents.DotNetBar.ButtonItem();
    this.btnSetPoint = new DevComponents.DotNetBar.ButtonItem();
    this.ribbonPanel4 = new DevComponents.DotNetBar.RibbonPanel();
    this.rbForcing4 = new DevComponents.DotNetBar.RibbonBar();
    this.gcForcing4 = new DevComponents.DotNetBar.GalleryContainer();
    this.ribbonBar4 = new DevComponents.DotNetBar.RibbonBar();
    this.btnTabPezzi = new DevComponents.DotNetBar.ButtonItem();
    this.rbLaserSimul = new DevComponents.DotNetBar.RibbonBar();
    this.btnSimul5 = new DevComponents.DotNetBar.ButtonItem();
    this.btnSimul5Pause = new DevComponents.DotNetBar.ButtonItem();
    this.btnSimul5Stop = new DevComponents.DotNetBar.ButtonItem();
    this.rbTagliRip = new DevComponents.DotNetBar.RibbonBar();
    this.btnTagli = new DevComponents.DotNetBar.ButtonItem();
    this.btnTagliRip = new DevComponents.DotNetBar.ButtonItem();
    this.btnSemiAut = new DevComponents.DotNetBar.ButtonItem();
    this.rbLaser = new DevComponents.DotNetBar.RibbonBar();
    this.btnLaser = new DevComponents.DotNetBar.ButtonItem();
    this.RibFile = new DevComponents.DotNetBar.RibbonBar();
    this.btnNew = new DevComponents.DotNetBar.ButtonItem();
    this.btnOpen = new DevComponents.DotNetBar.ButtonItem();
    this.btnSave = new DevComponents.DotNetBar.ButtonItem();
    this.btnSaveAs = new DevComponents.DotNetBar.ButtonItem();
    this.btnClose = new DevComponents.DotNetBar.ButtonItem();
    this.ribbonPanel7 = new DevComponents.DotNetBar.RibbonPanel();
    this.rbEdit = new DevComponents.DotNetBar.RibbonBar();
    this.btnOptimCut = new DevComponents.DotNetBar.ButtonItem();
    this.btnOptimCopy = new DevComponents.DotNetBar.ButtonItem();
    this.btnOptimPaste = new DevComponents.DotNetBar.ButtonItem();
    this.ribbonBar3 = new DevComponents.DotNetBar.RibbonBar();
    this.btnNuovoOttim = new DevComponents.DotNetBar.ButtonItem();
    this.btnApreOttim = new DevComponents.DotNetBar.ButtonItem();
    this.btnSalvaOttim5 = new DevComponents.DotNetBar.ButtonItem();
    this.btnSalvaOttim = new DevComponents.DotNetBar.ButtonItem();
    this.btnImport = new DevComponents.DotNetBar.ButtonItem();
    this.ribbonPanel5 = new DevComponents.DotNetBar.RibbonPanel();
    this.rbForcing6 = new DevComponents.DotNetBar.RibbonBar();
    this.gcForcing6 = new DevComponents.DotNetBar.GalleryContainer();
    this.rbCutsMan = new DevComponents.DotNetBar.RibbonBar();
    this.btnCutsManBack = new DevComponents.DotNetBar.ButtonItem();
    this.btnCutsManForward = new DevComponents.DotNetBar.ButtonItem();
    this.txtCutsManIndex = new DevComponents.DotNetBar.TextBoxItem();
    this.ribBarSimulSpeed = new DevComponents.DotNetBar.RibbonBar();
    this.btnSpeedX1 = new DevComponents.DotNetBar.ButtonItem();
    this.btnSpeedX2 = new DevComponents.DotNetBar.ButtonItem();
    this.btnSpeedX5 = new DevComponents.DotNetBar.ButtonItem();
    this.btnSpeedX10 = new DevComponents.DotNetBar.ButtonItem();
    this.ribBarSimulaView = new DevComponents.DotNetBar.RibbonBar();
    this.itemContSimulaView = new DevComponents.DotNetBar.ItemContainer();
    this.btnSimulFront = new DevComponents.DotNetBar.ButtonItem();
    this.btnSimulRight = new DevComponents.DotNetBar.ButtonItem();
    this.btnSimulUp = new DevComponents.DotNetBar.ButtonItem();
    this.btnSimulBack = new DevComponents.DotNetBar.ButtonItem();
    this.btnSimulLeft = new DevComponents.DotNetBar.ButtonItem();
    this.btnSimulDown = new DevComponents.DotNetBar.ButtonItem();
    this.ribbonBar6 = new DevComponents.DotNetBar.RibbonBar();
    this.btnStart5 = new DevComponents.DotNetBar.ButtonItem();
    this.btnHold5 = new DevComponents.DotNetBar.ButtonItem();
    this.btnEnd5 = new DevComponents.DotNetBar.ButtonItem();
    this.ribbonPanel8 = new DevComponents.DotNetBar.RibbonPanel();
    this.rbForcing7 = new DevComponents.DotNetBar.RibbonBar();
    this.galleryContainer1 = new DevComponents.DotNetBar.GalleryContainer();
    this.ribbonPanel6 = new DevComponents.DotNetBar.RibbonPanel();
    this.rbForcing1 = new DevComponents.DotNetBar.RibbonBar();
    this.gcForcing1 = new DevComponents.DotNetBar.GalleryContainer();
    this.rbEnable = new DevComponents.DotNetBar.RibbonBar();
    this.buttonItem27 = new DevComponents.DotNetBar.ButtonItem();
    this.buttonItem21 = new DevComponents.DotNetBar.ButtonItem();
    this.ribbonPanel3 = new DevComponents.DotNetBar.RibbonPanel();
    this.rbForcing2 = new DevComponents.DotNetBar.RibbonBar();
    this.gcForcing2 = new DevComponents.DotNetBar.GalleryContainer();
    this.rbEnd10 = new DevComponents.DotNetBar.RibbonBar();
    this.btnEnd10 = new DevComponents.DotNetBar.ButtonItem();
    this.ribbonPanel2 = new DevComponents.DotNetBar.RibbonPanel();
    this.rbForcing3 = new DevComponents.DotNetBar.RibbonBar();
    this.gcForcing3 = new DevComponents.DotNetBar.GalleryContainer();
    this.ribbonBar2 = new DevComponents.DotNetBar.RibbonBar();
    this.btnMelvara = new DevComponents.DotNetBar.ButtonItem();
    this.TabMachine = new DevComponents.DotNetBar.RibbonTabItem();
    this.TabEditor = new DevComponents.DotNetBar.RibbonTabItem();
    this.TabDiagnostic = new DevComponents.DotNetBar.RibbonTabItem();
    this.TabSynoptic = new DevComponents.DotNetBar.RibbonTabItem();
    this.tabForcing = new DevComponents.DotNetBar.RibbonTabItem();
    this.TabSimulator = new DevComponents.DotNetBar.RibbonTabItem();
    this.tabOptim = new DevComponents.DotNetBar.RibbonTabItem();
    this.tabManutenzione = new DevComponents.DotNetBar.RibbonTabItem();
    this.btnConf = new DevComponents.DotNetBar.ButtonItem();
    this.office2007StartButton1 = new DevComponents.DotNetBar.Office2007StartButton();
    this.buttonItem1 = new DevComponents.DotNetBar.ButtonItem();
    this.buttonItem6 = new DevComponents.DotNetBar.ButtonItem();
    this.itemContainer2 = new DevComponents.DotNetBar.ItemContainer();
    this.itemContainer3 = new DevComponents.DotNetBar.ItemContainer();
    this.buttonItem2 = new DevComponents.DotNetBar.ButtonItem();
    this.itemContainer4 = new DevComponents.DotNetBar.ItemContainer();
    this.buttonItem13 = new DevComponents.DotNetBar.ButtonItem();
    this.styleManager1 = new DevComponents.DotNetBar.StyleManager(this.components);
    this.dotNetBarManager1 = new DevComponents.DotNetBar.DotNetBarManager(this.components);
    this.dockSite4 = new DevComponents.DotNetBar.DockSite();
    this.bar1 = new DevComponents.DotNetBar.Bar();
    this.panelDockContainer1 = new DevComponents.DotNetBar.PanelDockContainer();
    this.pbLogo = new System.Windows.Forms.PictureBox();
    this.dockContainerItem1 = new DevComponents.DotNetBar.DockContainerItem();
    this.dockSite1 = new DevComponents.DotNetBar.DockSite();
    this.dockSite2 = new DevComponents.DotNetBar.DockSite();
    this.dockSite8 = new DevComponents.DotNetBar.DockSite();
    this.dockSite5 = new DevComponents.DotNetBar.DockSite();
    this.dockSite6 = new DevComponents.DotNetBar.DockSite();
    this.dockSite7 = new DevComponents.DotNetBar.DockSite();
    this.dockSite3 = new DevComponents.DotNetBar.DockSite();
    this.statusStrip1 = new System.Windows.Forms.StatusStrip();
    this.toolStripStatusLabel1 = new System.Windows.Forms.ToolStripStatusLabel();
    this.mainPanel = new System.Windows.Forms.Panel();
    this.splitListe = new System.Windows.Forms.SplitContainer();
    this.itemContainer6 = new DevComponents.DotNetBar.ItemContainer();
    this.buttonItem22 = new DevComponents.DotNetBar.ButtonItem();
    this.buttonItem24 = new DevComponents.DotNetBar.ButtonItem();
    this.splitForzature = new System.Windows.Forms.SplitContainer();
    this.btnTastiFunP1R1F3_Pagina1 = new DevComponents.DotNetBar.ButtonItem();
    this.btnTastiFunP1R1F5_Pagina1 = new DevComponents.DotNetBar.ButtonItem();
    this.btnTastiFunP1R1F6_Pagina1 = new DevComponents.DotNetBar.ButtonItem();
    this.btnTastiFunP1R1F7_Pagina1 = new DevComponents.DotNetBar.ButtonItem();
    this.btnTastiFunP1R1F8_Pagina1 = new DevComponents.DotNetBar.ButtonItem();
    this.btnTastiFunP1R1F9_Pagina1 = new DevComponents.DotNetBar.ButtonItem();
    this.btnTastiFunP1R2F2_Pagina1 = new DevComponents.DotNetBar.ButtonItem();
    this.btnTastiFunP1R2F3_Pagina1 = new DevComponents.DotNetBar.ButtonItem();
    this.btnTastiFunP1R2F4_Pagina1 = new DevComponents.DotNetBar.ButtonItem();
    this.btnTastiFunP1R2F5_Pagina1 = new DevComponents.DotNetBar.ButtonItem();
    this.btnTastiFunP1R2F6_Pagina1 = new DevComponents.DotNetBar.ButtonItem();
    this.btnTastiFunP1R2F8_Pagina1 = new DevComponents.DotNetBar.ButtonItem();
    this.btnTastiFunP1R2F9_Pagina1 = new DevComponents.DotNetBar.ButtonItem();
    this.btnTastiFunP1R3F2_Pagina1 = new DevComponents.DotNetBar.ButtonItem();
    this.btnTastiFunP1R3F3_Pagina1 = new DevComponents.DotNetBar.ButtonItem();
    this.btnTastiFunP1R3F4_Pagina1 = new DevComponents.DotNetBar.ButtonItem();
    this.btnTastiFunP1R3F5_Pagina1 = new DevComponents.DotNetBar.ButtonItem();
    this.btnTastiFunNewP1R3F4_Pagina1 = new DevComponents.DotNetBar.ButtonItem();
    this.btnTastiFunNewP1R1F7_Pagina1 = new DevComponents.DotNetBar.ButtonItem();
    this.btnTastiFunNewP1R2F6_Pagina1 = new DevComponents.DotNetBar.ButtonItem();
    this.btnTastiFunNewP1R2F7_Pagina1 = new DevComponents.DotNetBar.ButtonItem();
    this.btnTastiFunNewP1R3F5_Pagina1 = new DevComponents.DotNetBar.ButtonItem();
    this.btnTastiFunNewP1R3F6_Pagina1 = new DevComponents.DotNetBar.ButtonItem();
    this.btnTastiFunNewP1R3F7_Pagina1 = new DevComponents.DotNetBar.ButtonItem();
    this.btnTastiFunNewP1R5F7_Pagina1 = new DevComponents.DotNetBar.ButtonItem();
    this.btnTastiFunNewP1R6F1_Pagina1 = new DevComponents.DotNetBar.ButtonItem();
    this.btnTastiFunNewP1R6F2_Pagina1 = new DevComponents.DotNetBar.ButtonItem();
    this.btnTastiFunNewP1R6F3_Pagina1 = new DevComponents.DotNetBar.ButtonItem();
    this.btnTastiFunNewP1R6F4_Pagina1 = new DevComponents.DotNetBar.ButtonItem();
    this.btnTastiFunNewP1R6F5_Pagina1 = new DevComponents.DotNetBar.ButtonItem();
    this.btnTastiFunNewP1R6F6_Pagina1 = new DevComponents.DotNetBar.ButtonItem();
    this.btnTastiFunNewP1R6F7_Pagina1 = new DevComponents.DotNetBar.ButtonItem();
    this.btnTastiFunNewP1R7F1_Pagina1 = new DevComponents.DotNetBar.ButtonItem();
    this.btnTastiFunNewP1R7F2_Pagina1 = new DevComponents.DotNetBar.ButtonItem();
    this.btnTastiFunNewP1R7F3_Pagina1 = new DevComponents.DotNetBar.ButtonItem();
    this.btnTastiFunNewP1R7F4_Pagina1 = new DevComponents.DotNetBar.ButtonItem();
    this.btnTastiFunNewP1R7F5_Pagina1 = new DevComponents.DotNetBar.ButtonItem();
    this.btnTastiFunNewP1R7F6_Pagina1 = new DevComponents.DotNetBar.ButtonItem();
    this.btnTastiFunNewP1R7F7_Pagina1 = new DevComponents.DotNetBar.ButtonItem();
    this.btnTastiFunP1R4F2_Pagina1 = new DevComponents.DotNetBar.ButtonItem();
    this.btnTastiFunP1R4F3_Pagina1 = new DevComponents.DotNetBar.ButtonItem();
    this.btnTastiFunP1R4F4_Pagina1 = new DevComponents.DotNetBar.ButtonItem();
    this.btnTastiFunP1R4F5_Pagina1 = new DevComponents.DotNetBar.ButtonItem();
    this.btnTastiFunP1R4F6_Pagina1 = new DevComponents.DotNetBar.ButtonItem();
    this.btnTastiFunP1R4F7_Pagina1 = new DevComponents.DotNetBar.ButtonItem();
    this.btnTastiFunP2R1F2_Pagina1 = new DevComponents.DotNetBar.ButtonItem();
    this.btnTastiFunP2R1F3_Pagina1 = new DevComponents.DotNetBar.ButtonItem();
    this.btnTastiFunP2R1F4_Pagina1 = new DevComponents.DotNetBar.ButtonItem();
    this.btnTastiFunP2R1F5_Pagina1 = new DevComponents.DotNetBar.ButtonItem();
    this.btnTastiFunP1R1F3_Pagina2 = new DevComponents.DotNetBar.ButtonItem();
    this.btnTastiFunP1R1F5_Pagina2 = new DevComponents.DotNetBar.ButtonItem();
    this.btnTastiFunP1R1F6_Pagina2 = new DevComponents.DotNetBar.ButtonItem();
    this.btnTastiFunP1R1F7_Pagina2 = new DevComponents.DotNetBar.ButtonItem();
    this.btnTastiFunP1R1F8_Pagina2 = new DevComponents.DotNetBar.ButtonItem();
    this.btnTastiFunP1R1F9_Pagina2 = new DevComponents.DotNetBar.ButtonItem();
    this.btnTastiFunP1R2F2_Pagina2 = new DevComponents.DotNetBar.ButtonItem();
    this.btnTastiFunP1R2F3_Pagina2 = new DevComponents.DotNetBar.ButtonItem();
    this.btnTastiFunP1R2F4_Pagina2 = new DevComponents.DotNetBar.ButtonItem();
    this.btnTastiFunP1R2F5_Pagina2 = new DevComponents.DotNetBar.ButtonItem();
    this.btnTastiFunP1R2F6_Pagina2 = new DevComponents.DotNetBar.ButtonItem();
    this.btnTastiFunP1R2F8_Pagina2 = new DevComponents.DotNetBar.ButtonItem();
    this.btnTastiFunP1R2F9_Pagina2 = new DevComponents.DotNetBar.ButtonItem();
    this.btnTastiFunP1R3F2_Pagina2 = new DevComponents.DotNetBar.ButtonItem();
    this.btnTastiFunP1R3F3_Pagina2 = new DevComponents.DotNetBar.ButtonItem();
    this.btnTastiFunP1R3F4_Pagina2 = new DevComponents.DotNetBar.ButtonItem();
    this.btnTastiFunP1R3F5_Pagina2 = new DevComponents.DotNetBar.ButtonItem();
    this.btnTastiFunNewP1R3F4_Pagina2 = new DevComponents.DotNetBar.ButtonItem();
    this.btnTastiFunNewP1R1F7_Pagina2 = new DevComponents.DotNetBar.ButtonItem();
    this.btnTastiFunNewP1R2F6_Pagina2 = new DevComponents.DotNetBar.ButtonItem();
    this.btnTastiFunNewP1R2F7_Pagina2 = new DevComponents.DotNetBar.ButtonItem();
    this.btnTastiFunNewP1R3F5_Pagina2 = new DevComponents.DotNetBar.ButtonItem();
    this.btnTastiFunNewP1R3F6_Pagina2 = new DevComponents.DotNetBar.ButtonItem();
    this.btnTastiFunNewP1R3F7_Pagina2 = new DevComponents.DotNetBar.ButtonItem();
    this.btnTastiFunNewP1R5F7_Pagina2 = new DevComponents.DotNetBar.ButtonItem();
    this.btnTastiFunNewP1R6F1_Pagina2 = new DevComponents.DotNetBar.ButtonItem();
    this.btnTastiFunNewP1R6F2_Pagina2 = new DevComponents.DotNetBar.ButtonItem();
    this.btnTastiFunNewP1R6F3_Pagina2 = new DevComponents.DotNetBar.ButtonItem();
    this.btnTastiFunNewP1R6F4_Pagina2 = new DevComponents.DotNetBar.ButtonItem();
    this.btnTastiFunNewP1R6F5_Pagina2 = new DevComponents.DotNetBar.ButtonItem();
    this.btnTastiFunNewP1R6F6_Pagina2 = new DevComponents.DotNetBar.ButtonItem();
    this.btnTastiFunNewP1R6F7_Pagina2 = new DevComponents.DotNetBar.ButtonItem();
    this.btnTastiFunNewP1R7F1_Pagina2 = new DevComponents.DotNetBar.ButtonItem();
    this.btnTastiFunNewP1R7F2_Pagina2 = new DevComponents.DotNetBar.ButtonItem();
    this.btnTastiFunNewP1R7F3_Pagina2 = new DevComponents.DotNetBar.ButtonItem();
    this.btnTastiFunNewP1R7F4_Pagina2 = new DevComponents.DotNetBar.ButtonItem();
    this.btnTastiFunNewP1R7F5_Pagina2 = new DevComponents.DotNetBar.ButtonItem();
    this.btnTastiFunNewP1R7F6_Pagina2 = new DevComponents.DotNetBar.ButtonItem();
    this.btnTastiFunNewP1R7F7_Pagina2 = new DevComponents.DotNetBar.ButtonItem();
    this.btnTastiFunP1R4F2_Pagina2 = new DevComponents.DotNetBar.ButtonItem();
    this.btnTastiFunP1R4F3_Pagina2 = new DevComponents.DotNetBar.ButtonItem();
    this.btnTastiFunP1R4F4_Pagina2 = new DevComponents.DotNetBar.ButtonItem();
    this.btnTastiFunP1R4F5_Pagina2 = new DevComponents.DotNetBar.ButtonItem();
    this.btnTastiFunP1R4F6_Pagina2 = new DevComponents.DotNetBar.ButtonItem();
    this.btnTastiFunP1R4F7_Pagina2 = new DevComponents.DotNetBar.ButtonItem();
    this.btnTastiFunP2R1F2_Pagina2 = new DevComponents.DotNetBar.ButtonItem();
    this.btnTastiFunP2R1F3_Pagina2 = new DevComponents.DotNetBar.ButtonItem();
    this.btnTastiFunP2R1F4_Pagina2 = new DevComponents.DotNetBar.ButtonItem();
    this.btnTastiFunP2R1F5_Pagina2 = new DevComponents.DotNetBar.ButtonItem();
    this.btnTastiFunP1R1F3_Pagina3 = new DevComponents.DotNetBar.ButtonItem();
    this.btnTastiFunP1R1F5_Pagina3 = new DevComponents.DotNetBar.ButtonItem();
    this.btnTastiFunP1R1F6_Pagina3 = new DevComponents.DotNetBar.ButtonItem();
    this.btnTastiFunP1R1F7_Pagina3 = new DevComponents.DotNetBar.ButtonItem();
    this.btnTastiFunP1R1F8_Pagina3 = new DevComponents.DotNetBar.ButtonItem();
    this.btnTastiFunP1R1F9_Pagina3 = new DevComponents.DotNetBar.ButtonItem();
    this.btnTastiFunP1R2F2_Pagina3 = new DevComponents.DotNetBar.ButtonItem();
    this.btnTastiFunP1R2F3_Pagina3 = new DevComponents.DotNetBar.ButtonItem();
    this.btnTastiFunP1R2F4_Pagina3 = new DevComponents.DotNetBar.ButtonItem();
    this.btnTastiFunP1R2F5_Pagina3 = new DevComponents.DotNetBar.ButtonItem();
    this.btnTastiFunP1R2F6_Pagina3 = new DevComponents.DotNetBar.ButtonItem();
    this.btnTastiFunP1R2F8_Pagina3 = new DevComponents.DotNetBar.ButtonItem();
    this.btnTastiFunP1R2F9_Pagina3 = new DevComponents.DotNetBar.ButtonItem();
    this.btnTastiFunP1R3F2_Pagina3 = new DevComponents.DotNetBar.ButtonItem();
    this.btnTastiFunP1R3F3_Pagina3 = new DevComponents.DotNetBar.ButtonItem();
    this.btnTastiFunP1R3F4_Pagina3 = new DevComponents.DotNetBar.ButtonItem();
    this.btnTastiFunP1R3F5_Pagina3 = new DevComponents.DotNetBar.ButtonItem();
    this.btnTastiFunNewP1R3F4_Pagina3 = new DevComponents.DotNetBar.ButtonItem();
    this.btnTastiFunNewP1R1F7_Pagina3 = new DevComponents.DotNetBar.ButtonItem();
    this.btnTastiFunNewP1R2F6_Pagina3 = new DevComponents.DotNetBar.ButtonItem();
    this.btnTastiFunNewP1R2F7_Pagina3 = new DevComponents.DotNetBar.ButtonItem();
    this.btnTastiFunNewP1R3F5_Pagina3 = new DevComponents.DotNetBar.ButtonItem();
    this.btnTastiFunNewP1R3F6_Pagina3 = new DevComponents.DotNetBar.ButtonItem();
    this.btnTastiFunNewP1R3F7_Pagina3 = new DevComponents.DotNetBar.ButtonItem();
    this.btnTastiFunNewP1R5F7_Pagina3 = new DevComponents.DotNetBar.ButtonItem();
    this.btnTastiFunNewP1R6F1_Pagina3 = new DevComponents.DotNetBar.ButtonItem();
    this.btnTastiFunNewP1R6F2_Pagina3 = new DevComponents.DotNetBar.ButtonItem();
    this.btnTastiFunNewP1R6F3_Pagina3 = new DevComponents.DotNetBar.ButtonItem();
    this.btnTastiFunNewP1R6F4_Pagina3 = new DevComponents.DotNetBar.ButtonItem();
    this.btnTastiFunNewP1R6F5_Pagina3 = new DevComponents.DotNetBar.ButtonItem();
    this.btnTastiFunNewP1R6F6_Pagina3 = new DevComponents.DotNetBar.ButtonItem();
    this.btnTastiFunNewP1R6F7_Pagina3 = new DevComponents.DotNetBar.ButtonItem();
    this.btnTastiFunNewP1R7F1_Pagina3 = new DevComponents.DotNetBar.ButtonItem();
    this.btnTastiFunNewP1R7F2_Pagina3 = new DevComponents.DotNetBar.ButtonItem();
    this.btnTastiFunNewP1R7F3_Pagina3 = new DevComponents.DotNetBar.ButtonItem();
    this.btnTastiFunNewP1R7F4_Pagina3 = new DevComponents.DotNetBar.ButtonItem();
    this.btnTastiFunNewP1R7F5_Pagina3 = new DevComponents.DotNetBar.ButtonItem();
    this.btnTastiFunNewP1R7F6_Pagina3 = new DevComponents.DotNetBar.ButtonItem();
    this.btnTastiFunNewP1R7F7_Pagina3 = new DevComponents.DotNetBar.ButtonItem();
    this.btnTastiFunP1R4F2_Pagina3 = new DevComponents.DotNetBar.ButtonItem();
    this.btnTastiFunP1R4F3_Pagina3 = new DevComponents.DotNetBar.ButtonItem();
    this.btnTastiFunP1R4F4_Pagina3 = new DevComponents.DotNetBar.ButtonItem();
    this.btnTastiFunP1R4F5_Pagina3 = new DevComponents.DotNetBar.ButtonItem();
    this.btnTastiFunP1R4F6_Pagina3 = new DevComponents.DotNetBar.ButtonItem();
    this.btnTastiFunP1R4F7_Pagina3 = new DevComponents.DotNetBar.ButtonItem();
    this.btnTastiFunP2R1F2_Pagina3 = new DevComponents.DotNetBar.ButtonItem();
    this.btnTastiFunP2R1F3_Pagina3 = new DevComponents.DotNetBar.ButtonItem();
    this.btnTastiFunP2R1F4_Pagina3 = new DevComponents.DotNetBar.ButtonItem();
    this.btnTastiFunP2R1F5_Pagina3 = new DevComponents.DotNetBar.ButtonItem();
    this.btnTastiFunP1R1F3_Pagina4 = new DevComponents.DotNetBar.ButtonItem();
    this.btnTastiFunP1R1F5_Pagina4 = new DevComponents.DotNetBar.ButtonItem();
    this.btnTastiFunP1R1F6_Pagina4 = new DevComponents.DotNetBar.ButtonItem();
    this.btnTastiFunP1R1F7_Pagina4 = new DevComponents.DotNetBar.ButtonItem();
    this.btnTastiFunP1R1F8_Pagina4 = new DevComponents.DotNetBar.ButtonItem();
    this.btnTastiFunP1R1F9_Pagina4 = new DevComponents.DotNetBar.ButtonItem();
    this.btnTastiFunP1R2F2_Pagina4 = new DevComponents.DotNetBar.ButtonItem();
    this.btnTastiFunP1R2F3_Pagina4 = new DevComponents.DotNetBar.ButtonItem();
    this.btnTastiFunP1R2F4_Pagina4 = new DevComponents.DotNetBar.ButtonItem();
    this.btnTastiFunP1R2F5_Pagina4 = new DevComponents.DotNetBar.ButtonItem();
    this.btnTastiFunP1R2F6_Pagina4 = new DevComponents.DotNetBar.ButtonItem();
    this.btnTastiFunP1R2F8_Pagina4 = new DevComponents.DotNetBar.ButtonItem();
    this.btnTastiFunP1R2F9_Pagina4 = new DevComponents.DotNetBar.ButtonItem();
    this.btnTastiFunP1R3F2_Pagina4 = new DevComponents.DotNetBar.ButtonItem();
    this.btnTastiFunP1R3F3_Pagina4 = new DevComponents.DotNetBar.ButtonItem();
    this.btnTastiFunP1R3F4_Pagina4 = new DevComponents.DotNetBar.ButtonItem();
    this.btnTastiFunP1R3F5_Pagina4 = new DevComponents.DotNetBar.ButtonItem();
    this.btnTastiFunNewP1R3F4_Pagina4 = new DevComponents.DotNetBar.ButtonItem();
    this.btnTastiFunNewP1R1F7_Pagina4 = new DevComponents.DotNetBar.ButtonItem();
    this.btnTastiFunNewP1R2F6_Pagina4 = new DevComponents.DotNetBar.ButtonItem();
    this.btnTastiFunNewP1R2F7_Pagina4 = new DevComponents.DotNetBar.ButtonItem();
    this.btnTastiFunNewP1R3F5_Pagina4 = new DevComponents.DotNetBar.ButtonItem();
    this.btnTastiFunNewP1R3F6_Pagina4 = new DevComponents.DotNetBar.ButtonItem();
    this.btnTastiFunNewP1R3F7_Pagina4 = new DevComponents.DotNetBar.ButtonItem();
    this.btnTastiFunNewP1R5F7_Pagina4 = new DevComponents.DotNetBar.ButtonItem();
    this.btnTastiFunNewP1R6F1_Pagina4 = new DevComponents.DotNetBar.ButtonItem();
    this.btnTastiFunNewP1R6F2_Pagina4 = new DevComponents.DotNetBar.ButtonItem();
    this.btnTastiFunNewP1R6F3_Pagina4 = new DevComponents.DotNetBar.ButtonItem();
    this.btnTastiFunNewP1R6F4_Pagina4 = new DevComponents.DotNetBar.ButtonItem();
    this.btnTastiFunNewP1R6F5_Pagina4 = new DevComponents.DotNetBar.ButtonItem();
    this.btnTastiFunNewP1R6F6_Pagina4 = new DevComponents.DotNetBar.ButtonItem();
    this.btnTastiFunNewP1R6F7_Pagina4 = new DevComponents.DotNetBar.ButtonItem();
    this.btnTastiFunNewP1R7F1_Pagina4 = new DevComponents.DotNetBar.ButtonItem();
    this.btnTastiFunNewP1R7F2_Pagina4 = new DevComponents.DotNetBar.ButtonItem();
    this.btnTastiFunNewP1R7F3_Pagina4 = new DevComponents.DotNetBar.ButtonItem();
    this.btnTastiFunNewP1R7F4_Pagina4 = new DevComponents.DotNetBar.ButtonItem();
    this.btnTastiFunNewP1R7F5_Pagina4 = new DevComponents.DotNetBar.ButtonItem();
    this.btnTastiFunNewP1R7F6_Pagina4 = new DevComponents.DotNetBar.ButtonItem();
    this.btnTastiFunNewP1R7F7_Pagina4 = new DevComponents.DotNetBar.ButtonItem();
    this.btnTastiFunP1R4F2_Pagina4 = new DevComponents.DotNetBar.ButtonItem();
    this.btnTastiFunP1R4F3_Pagina4 = new DevComponents.DotNetBar.ButtonItem();
    this.btnTastiFunP1R4F4_Pagina4 = new DevComponents.DotNetBar.ButtonItem();
    this.btnTastiFunP1R4F5_Pagina4 = new DevComponents.DotNetBar.ButtonItem();
    this.btnTastiFunP1R4F6_Pagina4 = new DevComponents.DotNetBar.ButtonItem();
    this.btnTastiFunP1R4F7_Pagina4 = new DevComponents.DotNetBar.ButtonItem();
    this.btnTastiFunP2R1F2_Pagina4 = new DevComponents.DotNetBar.ButtonItem();
    this.btnTastiFunP2R1F3_Pagina4 = new DevComponents.DotNetBar.ButtonItem();
    this.btnTastiFunP2R1F4_Pagina4 = new DevComponents.DotNetBar.ButtonItem();
    this.btnTastiFunP2R1F5_Pagina4 = new DevComponents.DotNetBar.ButtonItem();
    this.btnTastiFunP1R1F3_Pagina5 = new DevComponents.DotNetBar.ButtonItem();
    this.btnTastiFunP1R1F5_Pagina5 = new DevComponents.DotNetBar.ButtonItem();
    this.btnTastiFunP1R1F6_Pagina5 = new DevComponents.DotNetBar.ButtonItem();
    this.btnTastiFunP1R1F7_Pagina5 = new DevComponents.DotNetBar.ButtonItem();
    this.btnTastiFunP1R1F8_Pagina5 = new DevComponents.DotNetBar.ButtonItem();
    this.btnTastiFunP1R1F9_Pagina5 = new DevComponents.DotNetBar.ButtonItem();
    this.btnTastiFunP1R2F2_Pagina5 = new DevComponents.DotNetBar.ButtonItem();
    this.btnTastiFunP1R2F3_Pagina5 = new DevComponents.DotNetBar.ButtonItem();
    this.btnTastiFunP1R2F4_Pagina5 = new DevComponents.DotNetBar.ButtonItem();
    this.btnTastiFunP1R2F5_Pagina5 = new DevComponents.DotNetBar.ButtonItem();
    this.btnTastiFunP1R2F6_Pagina5 = new DevComponents.DotNetBar.ButtonItem();
    this.btnTastiFunP1R2F8_Pagina5 = new DevComponents.DotNetBar.ButtonItem();
    this.btnTastiFunP1R2F9_Pagina5 = new DevComponents.DotNetBar.ButtonItem();
    this.btnTastiFunP1R3F2_Pagina5 = new DevComponents.DotNetBar.ButtonItem();
    this.btnTastiFunP1R3F3_Pagina5 = new DevComponents.DotNetBar.ButtonItem();
    this.btnTastiFunP1R3F4_Pagina5 = new DevComponents.DotNetBar.ButtonItem();
    this.btnTastiFunP1R3F5_Pagina5 = new DevComponents.DotNetBar.ButtonItem();
    this.btnTastiFunNewP1R3F4_Pagina5 = new DevComponents.DotNetBar.ButtonItem();
    this.btnTastiFunNewP1R1F7_Pagina5 = new DevComponents.DotNetBar.ButtonItem();
    this.btnTastiFunNewP1R2F6_Pagina5 = new DevComponents.DotNetBar.ButtonItem();
    this.btnTastiFunNewP1R2F7_Pagina5 = new DevComponents.DotNetBar.ButtonItem();
    this.btnTastiFunNewP1R3F5_Pagina5 = new DevComponents.DotNetBar.ButtonItem();
    this.btnTastiFunNewP1R3F6_Pagina5 = new DevComponents.DotNetBar.ButtonItem();
    this.btnTastiFunNewP1R3F7_Pagina5 = new DevComponents.DotNetBar.ButtonItem();
    this.btnTastiFunNewP1R5F7_Pagina5 = new DevComponents.DotNetBar.ButtonItem();
    this.btnTastiFunNewP1R6F1_Pagina5 = new DevComponents.DotNetBar.ButtonItem();
    this.btnTastiFunNewP1R6F2_Pagina5 = new DevComponents.DotNetBar.ButtonItem();
    this.btnTastiFunNewP1R6F3_Pagina5 = new DevComponents.DotNetBar.ButtonItem();
    this.btnTastiFunNewP1R6F4_Pagina5 = new DevComponents.DotNetBar.ButtonItem();
    this.btnTastiFunNewP1R6F5_Pagina5 = new DevComponents.DotNetBar.ButtonItem();
    this.btnTastiFunNewP1R6F6_Pagina5 = new DevComponents.DotNetBar.ButtonItem();
    this.btnTastiFunNewP1R6F7_Pagina5 = new DevComponents.DotNetBar.ButtonItem();
    this.btnTastiFunNewP1R7F1_Pagina5 = new DevComponents.DotNetBar.ButtonItem();
    this.btnTastiFunNewP1R7F2_Pagina5 = new DevComponents.DotNetBar.ButtonItem();
    this.btnTastiFunNewP1R7F3_Pagina5 = new DevComponents.DotNetBar.ButtonItem();
    this.btnTastiFunNewP1R7F4_Pagina5 = new DevComponents.DotNetBar.ButtonItem();
    this.btnTastiFunNewP1R7F5_Pagina5 = new DevComponents.DotNetBar.ButtonItem();
    this.btnTastiFunNewP1R7F6_Pagina5 = new DevComponents.DotNetBar.ButtonItem();
    this.btnTastiFunNewP1R7F7_Pagina5 = new DevComponents.DotNetBar.ButtonItem();
    this.btnTastiFunP1R4F2_Pagina5 = new DevComponents.DotNetBar.ButtonItem();
    this.btnTastiFunP1R4F3_Pagina5 = new DevComponents.DotNetBar.ButtonItem();
    this.btnTastiFunP1R4F4_Pagina5 = new DevComponents.DotNetBar.ButtonItem();
    this.btnTastiFunP1R4F5_Pagina5 = new DevComponents.DotNetBar.ButtonItem();
    this.btnTastiFunP1R4F6_Pagina5 = new DevComponents.DotNetBar.ButtonItem();
    this.btnTastiFunP1R4F7_Pagina5 = new DevComponents.DotNetBar.ButtonItem();
    this.btnTastiFunP2R1F2_Pagina5 = new DevComponents.DotNetBar.ButtonItem();
    this.btnTastiFunP2R1F3_Pagina5 = new DevComponents.DotNetBar.ButtonItem();
    this.btnTastiFunP2R1F4_Pagina5 = new DevComponents.DotNetBar.ButtonItem();
    this.btnTastiFunP2R1F5_Pagina5 = new DevComponents.DotNetBar.ButtonItem();
    this.btnTastiFunP1R1F3_Pagina6 = new DevComponents.DotNetBar.ButtonItem();
    this.btnTastiFunP1R1F5_Pagina6 = new DevComponents.DotNetBar.ButtonItem();
    this.btnTastiFunP1R1F6_Pagina6 = new DevComponents.DotNetBar.ButtonItem();
    this.btnTastiFunP1R1F7_Pagina6 = new DevComponents.DotNetBar.ButtonItem();
    this.btnTastiFunP1R1F8_Pagina6 = new DevComponents.DotNetBar.ButtonItem();
    this.btnTastiFunP1R1F9_Pagina6 = new DevComponents.DotNetBar.ButtonItem();
    this.btnTastiFunP1R2F2_Pagina6 = new DevComponents.DotNetBar.ButtonItem();
    this.btnTastiFunP1R2F3_Pagina6 = new DevComponents.DotNetBar.ButtonItem();
    this.btnTastiFunP1R2F4_Pagina6 = new DevComponents.DotNetBar.ButtonItem();
    this.btnTastiFunP1R2F5_Pagina6 = new DevComponents.DotNetBar.ButtonItem();
    this.btnTastiFunP1R2F6_Pagina6 = new DevComponents.DotNetBar.ButtonItem();
    this.btnTastiFunP1R2F8_Pagina6 = new DevComponents.DotNetBar.ButtonItem();
    this.btnTastiFunP1R2F9_Pagina6 = new DevComponents.DotNetBar.ButtonItem();
    this.btnTastiFunP1R3F2_Pagina6 = new DevComponents.DotNetBar.ButtonItem();
    this.btnTastiFunP1R3F3_Pagina6 = new DevComponents.DotNetBar.ButtonItem();
    this.btnTastiFunP1R3F4_Pagina6 = new DevComponents.DotNetBar.ButtonItem();
    this.btnTastiFunP1R3F5_Pagina6 = new DevComponents.DotNetBar.ButtonItem();
    this.btnTastiFunNewP1R3F4_Pagina6 = new DevComponents.DotNetBar.ButtonItem();
    this.btnTastiFunNewP1R1F7_Pagina6 = new DevComponents.DotNetBar.ButtonItem();
    this.btnTastiFunNewP1R2F6_Pagina6 = new DevComponents.DotNetBar.ButtonItem();
    this.btnTastiFunNewP1R2F7_Pagina6 = new DevComponents.DotNetBar.ButtonItem();
    this.btnTastiFunNewP1R3F5_Pagina6 = new DevComponents.DotNetBar.ButtonItem();
    this.btnTastiFunNewP1R3F6_Pagina6 = new DevComponents.DotNetBar.ButtonItem();
    this.btnTastiFunNewP1R3F7_Pagina6 = new DevComponents.DotNetBar.ButtonItem();
    this.btnTastiFunNewP1R5F7_Pagina6 = new DevComponents.DotNetBar.ButtonItem();
    this.btnTastiFunNewP1R6F1_Pagina6 = new DevComponents.DotNetBar.ButtonItem();
    this.btnTastiFunNewP1R6F2_Pagina6 = new DevComponents.DotNetBar.ButtonItem();
    this.btnTastiFunNewP1R6F3_Pagina6 = new DevComponents.DotNetBar.ButtonItem();
    this.btnTastiFunNewP1R6F4_Pagina6 = new DevComponents.DotNetBar.ButtonItem();
    this.btnTastiFunNewP1R6F5_Pagina6 = new DevComponents.DotNetBar.ButtonItem();
    this.btnTastiFunNewP1R6F6_Pagina6 = new DevComponents.DotNetBar.ButtonItem();
    this.btnTastiFunNewP1R6F7_Pagina6 = new DevComponents.DotNetBar.ButtonItem();
    this.btnTastiFunNewP1R7F1_Pagina6 = new DevComponents.DotNetBar.ButtonItem();
    this.btnTastiFunNewP1R7F2_Pagina6 = new DevComponents.DotNetBar.ButtonItem();
    this.btnTastiFunNewP1R7F3_Pagina6 = new DevComponents.DotNetBar.ButtonItem();
    this.btnTastiFunNewP1R7F4_Pagina6 = new DevComponents.DotNetBar.ButtonItem();
    this.btnTastiFunNewP1R7F5_Pagina6 = new DevComponents.DotNetBar.ButtonItem();
    this.btnTastiFunNewP1R7F6_Pagina6 = new DevComponents.DotNetBar.ButtonItem();
    this.btnTastiFunNewP1R7F7_Pagina6 = new DevComponents.DotNetBar.ButtonItem();
    this.btnTastiFunP1R4F2_Pagina6 = new DevComponents.DotNetBar.ButtonItem();
    this.btnTastiFunP1R4F3_Pagina6 = new DevComponents.DotNetBar.ButtonItem();
    this.btnTastiFunP1R4F4_Pagina6 = new DevComponents.DotNetBar.ButtonItem();
    this.btnTastiFunP1R4F5_Pagina6 = new DevComponents.DotNetBar.ButtonItem();
    this.btnTastiFunP1R4F6_Pagina6 = new DevComponents.DotNetBar.ButtonItem();
    this.btnTastiFunP1R4F7_Pagina6 = new DevComponents.DotNetBar.ButtonItem();
    this.btnTastiFunP2R1F2_Pagina6 = new DevComponents.DotNetBar.ButtonItem();
    this.btnTastiFunP2R1F3_Pagina6 = new DevComponents.DotNetBar.ButtonItem();
    this.btnTastiFunP2R1F4_Pagina6 = new DevComponents.DotNetBar.ButtonItem();
    this.btnTastiFunP2R1F5_Pagina6 = new DevComponents.DotNetBar.ButtonItem();
    this.splitSimulator = new System.Windows.Forms.SplitContainer();
    this.buttonItem7 = new DevComponents.DotNetBar.ButtonItem();
    this.buttonItem3 = new DevComponents.DotNetBar.ButtonItem();
    this.buttonItem4 = new DevComponents.DotNetBar.ButtonItem();
    ((System.ComponentModel.ISupportInitialize)(this.superTabControl1)).BeginInit();
    this.ribbonControl1.SuspendLayout();
    this.ribbonPanel1.SuspendLayout();
    this.ribbonPanel4.SuspendLayout();
    this.ribbonPanel7.SuspendLayout();
    this.ribbonPanel5.SuspendLayout();
    this.ribbonPanel8.SuspendLayout();
    this.ribbonPanel6.SuspendLayout();
    this.ribbonPanel3.SuspendLayout();
    this.ribbonPanel2.SuspendLayout();
    this.dockSite4.SuspendLayout();
    ((System.ComponentModel.ISupportInitialize)(this.bar1)).BeginInit();
    this.bar1.SuspendLayout();
    this.panelDockContainer1.SuspendLayout();
    ((System.ComponentModel.ISupportInitialize)(this.pbLogo)).BeginInit();
    this.statusStrip1.SuspendLayout();
    this.splitListe.SuspendLayout();
    this.splitForzature.SuspendLayout();
    this.splitSimulator.SuspendLayout();
    this.SuspendLayout();
    // 
    // itemContainer8
    // 
    this.itemContainer8.BackgroundStyle.Class = "";
    this.itemContainer8.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
    this.itemContainer8.LayoutOrientation = DevComponents.DotNetBar.eOrientation.Vertical;
    this.itemContainer8.Name = "itemContainer8";
    this.itemContainer8.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.btnLister,
            this.btnEditor});
    // 
    // btnLister
    // 
    this.btnLister.Image = global::BeamBoard.Properties.Resources.ICONA_LISTER___eng;
    this.btnLister.ImageFixedSize = new System.Drawing.Size(100, 100);
    this.btnLister.Name = "btnLister";
    this.btnLister.Text = "buttonItem7";
    this.btnLister.Tooltip = "Lister";
    this.btnLister.Click += new System.EventHandler(this.btnLister_Click);
    // 
    // btnEditor
    // 
    this.btnEditor.Image = global::BeamBoard.Properties.Resources.ICONA_EDITOR___eng;
    this.btnEditor.ImageFixedSize = new System.Drawing.Size(100, 100);
    this.btnEditor.Name = "btnEditor";
    this.btnEditor.Stretch = true;
    this.btnEditor.Text = "buttonItem7";
    this.btnEditor.Tooltip = "Editor";
    this.btnEditor.Click += new System.EventHandler(this.btnEditor_Click);
    // 
    // btnDiagn
    // 
    this.btnDiagn.Image = global::BeamBoard.Properties.Resources.ICONA_DIAGNOSTIC___eng;
    this.btnDiagn.ImageFixedSize = new System.Drawing.Size(100, 100);
    this.btnDiagn.Name = "btnDiagn";
    this.btnDiagn.Stretch = true;
    this.btnDiagn.Text = "Diagnostic";
    this.btnDiagn.Tooltip = "Diagnostic";
    this.btnDiagn.Click += new System.EventHandler(this.btnDiagn_Click);
    // 
    // btnManual
    // 
    this.btnManual.Image = global::BeamBoard.Properties.Resources.ICONA_MANUAL___eng;
    this.btnManual.ImageFixedSize = new System.Drawing.Size(100, 100);
    this.btnManual.Name = "btnManual";
    this.btnManual.Stretch = true;
    this.btnManual.Text = "buttonItem2";
    this.btnManual.Tooltip = "Manual";
    this.btnManual.Click += new System.EventHandler(this.btnManual_Click);
    // 
    // btnForcing5
    // 
    this.btnForcing5.CanCustomize = false;
    this.btnForcing5.Image = global::BeamBoard.Properties.Resources.ICONA_FORCING___eng;
    this.btnForcing5.ImageFixedSize = new System.Drawing.Size(100, 100);
    this.btnForcing5.Name = "btnForcing5";
    this.btnForcing5.Stretch = true;
    this.btnForcing5.Text = "buttonItem2";
    this.btnForcing5.Tooltip = "Forcing";
    this.btnForcing5.Click += new System.EventHandler(this.btnForcing5_Click);
    // 
    // btnSimul
    // 
    this.btnSimul.Image = global::BeamBoard.Properties.Resources.ICONA_3D___eng;
    this.btnSimul.ImageFixedSize = new System.Drawing.Size(100, 100);
    this.btnSimul.Name = "btnSimul";
    this.btnSimul.Stretch = true;
    this.btnSimul.Text = "buttonItem2";
    this.btnSimul.Tooltip = "Simulator";
    this.btnSimul.Click += new System.EventHandler(this.btnSimul_Click);
    // 
    // btnOptim
    // 
    this.btnOptim.Enabled = false;
    this.btnOptim.Image = global::BeamBoard.Properties.Resources.ICONA_OPTIMIZER___eng;
    this.btnOptim.ImageFixedSize = new System.Drawing.Size(100, 100);
    this.btnOptim.Name = "btnOptim";
    this.btnOptim.Stretch = true;
    this.btnOptim.Text = "buttonItem2";
    this.btnOptim.Tooltip = "Optimizer";
    this.btnOptim.Click += new System.EventHandler(this.btnOptim_Click);
    // 
    // btnUscita
    // 
    this.btnUscita.Image = global::BeamBoard.Properties.Resources.ICONA_SPEGNIMENTO___eng;
    this.btnUscita.ImageFixedSize = new System.Drawing.Size(100, 100);
    this.btnUscita.Name = "btnUscita";
    this.btnUscita.Stretch = true;
    this.btnUscita.Text = "buttonItem2";
    this.btnUscita.Tooltip = "Exit";
    this.btnUscita.Click += new System.EventHandler(this.btnUscita_Click);
    // 
    // superTabControl1
    // 
    this.superTabControl1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                | System.Windows.Forms.AnchorStyles.Left)
                | System.Windows.Forms.AnchorStyles.Right)));
    this.superTabControl1.BackColor = System.Drawing.Color.White;
    this.superTabControl1.BackgroundImage = global::BeamBoard.Properties.Resources.tpabk;
    this.superTabControl1.ControlBox.CloseBox.Name = "superTabControl1ControlBoxCloseBox";
    this.superTabControl1.ControlBox.MenuBox.Name = "superTabControl1ControlBoxMenuBox";
    this.superTabControl1.ControlBox.Name = "superTabControl1ControlBox";
    this.superTabControl1.ControlBox.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.superTabControl1.ControlBox.MenuBox,
            this.superTabControl1.ControlBox.CloseBox});
    this.superTabControl1.ControlBox.Visible = false;
    this.superTabControl1.ItemPadding.Left = 6;
    this.superTabControl1.ItemPadding.Right = 4;
    this.superTabControl1.ItemPadding.Top = 4;
    this.superTabControl1.Location = new System.Drawing.Point(6, 47);
    this.superTabControl1.Name = "superTabControl1";
    this.superTabControl1.ReorderTabsEnabled = false;
    this.superTabControl1.SelectedTabFont = new System.Drawing.Font("Segoe UI", 9.75F);
    this.superTabControl1.SelectedTabIndex = -1;
    this.superTabControl1.Size = new System.Drawing.Size(1102, 529);
    this.superTabControl1.TabAlignment = DevComponents.DotNetBar.eTabStripAlignment.Top;
    this.superTabControl1.TabFont = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
    this.superTabControl1.TabHorizontalSpacing = 16;
    this.superTabControl1.TabIndex = 11;
    this.superTabControl1.Tabs.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.itemContainer1});
    this.superTabControl1.TabStyle = DevComponents.DotNetBar.eSuperTabStyle.OneNote2007;
    this.superTabControl1.TabVerticalSpacing = 8;
    this.superTabControl1.Visible = false;
    this.superTabControl1.VisibleChanged += new System.EventHandler(this.superTabControl1_VisibleChanged);
    // 
    // itemContainer1
    // 
    this.itemContainer1.BackgroundStyle.Class = "RibbonFileMenuContainer";
    this.itemContainer1.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
    this.itemContainer1.LayoutOrientation = DevComponents.DotNetBar.eOrientation.Vertical;
    this.itemContainer1.Name = "itemContainer1";
    this.itemContainer1.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.itemContainer8,
            this.btnDiagn,
            this.btnManual,
            this.btnForcing5,
            this.btnSimul,
            this.btnOptim,
            this.btnUscita});
    // 
    // ribbonControl1
    // 
    this.ribbonControl1.AutoExpand = false;
    this.ribbonControl1.BackgroundStyle.Class = "";
    this.ribbonControl1.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
    this.ribbonControl1.CaptionVisible = true;
    this.ribbonControl1.Controls.Add(this.ribbonPanel1);
    this.ribbonControl1.Controls.Add(this.ribbonPanel4);
    this.ribbonControl1.Controls.Add(this.ribbonPanel7);
    this.ribbonControl1.Controls.Add(this.ribbonPanel5);
    this.ribbonControl1.Controls.Add(this.ribbonPanel8);
    this.ribbonControl1.Controls.Add(this.ribbonPanel6);
    this.ribbonControl1.Controls.Add(this.ribbonPanel3);
    this.ribbonControl1.Controls.Add(this.ribbonPanel2);
    this.ribbonControl1.Dock = System.Windows.Forms.DockStyle.Top;
    this.ribbonControl1.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.TabMachine,
            this.TabEditor,
            this.TabDiagnostic,
            this.TabSynoptic,
            this.tabForcing,
            this.TabSimulator,
            this.tabOptim,
            this.tabManutenzione,
            this.btnConf});
    this.ribbonControl1.KeyTipsFont = new System.Drawing.Font("Tahoma", 7F);
    this.ribbonControl1.Location = new System.Drawing.Point(5, 1);
    this.ribbonControl1.MdiSystemItemVisible = false;
    this.ribbonControl1.Name = "ribbonControl1";
    this.ribbonControl1.Office2007ColorTable = DevComponents.DotNetBar.Rendering.eOffice2007ColorScheme.Silver;
    this.ribbonControl1.Padding = new System.Windows.Forms.Padding(0, 0, 0, 2);
    this.ribbonControl1.QuickToolbarItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.office2007StartButton1,
            this.buttonItem1});
    this.ribbonControl1.Size = new System.Drawing.Size(893, 154);
    this.ribbonControl1.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
    this.ribbonControl1.SystemText.MaximizeRibbonText = "&Maximize the Ribbon";
    this.ribbonControl1.SystemText.MinimizeRibbonText = "Mi&nimize the Ribbon";
    this.ribbonControl1.SystemText.QatAddItemText = "&Add to Quick Access Toolbar";
    this.ribbonControl1.SystemText.QatCustomizeMenuLabel = "<b>Customize Quick Access Toolbar</b>";
    this.ribbonControl1.SystemText.QatCustomizeText = "&Customize Quick Access Toolbar...";
    this.ribbonControl1.SystemText.QatDialogAddButton = "&Add >>";
    this.ribbonControl1.SystemText.QatDialogCancelButton = "Cancel";
    this.ribbonControl1.SystemText.QatDialogCaption = "Customize Quick Access Toolbar";
    this.ribbonControl1.SystemText.QatDialogCategoriesLabel = "&Choose commands from:";
    this.ribbonControl1.SystemText.QatDialogOkButton = "OK";
    this.ribbonControl1.SystemText.QatDialogPlacementCheckbox = "&Place Quick Access Toolbar below the Ribbon";
    this.ribbonControl1.SystemText.QatDialogRemoveButton = "&Remove";
    this.ribbonControl1.SystemText.QatPlaceAboveRibbonText = "&Place Quick Access Toolbar above the Ribbon";
    this.ribbonControl1.SystemText.QatPlaceBelowRibbonText = "&Place Quick Access Toolbar below the Ribbon";
    this.ribbonControl1.SystemText.QatRemoveItemText = "&Remove from Quick Access Toolbar";
    this.ribbonControl1.TabGroupHeight = 14;
    this.ribbonControl1.TabIndex = 0;
    this.ribbonControl1.Text = "ribbonControl1";
    this.ribbonControl1.SelectedRibbonTabChanged += new System.EventHandler(this.ribbonControl1_SelectedRibbonTabChanged);
    // 
    // ribbonPanel1
    // 
    this.ribbonPanel1.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
    this.ribbonPanel1.Controls.Add(this.rbForcing5);
    this.ribbonPanel1.Controls.Add(this.ribClipBoard);
    this.ribbonPanel1.Controls.Add(this.ribbonBar7);
    this.ribbonPanel1.Controls.Add(this.ribbonBar1);
    this.ribbonPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
    this.ribbonPanel1.Location = new System.Drawing.Point(0, 56);
    this.ribbonPanel1.Name = "ribbonPanel1";
    this.ribbonPanel1.Padding = new System.Windows.Forms.Padding(3, 0, 3, 3);
    this.ribbonPanel1.Size = new System.Drawing.Size(893, 96);
    this.ribbonPanel1.Style.Class = "";
    this.ribbonPanel1.Style.CornerType = DevComponents.DotNetBar.eCornerType.Square;
    this.ribbonPanel1.StyleMouseDown.Class = "";
    this.ribbonPanel1.StyleMouseDown.CornerType = DevComponents.DotNetBar.eCornerType.Square;
    this.ribbonPanel1.StyleMouseOver.Class = "";
    this.ribbonPanel1.StyleMouseOver.CornerType = DevComponents.DotNetBar.eCornerType.Square;
    this.ribbonPanel1.TabIndex = 1;
    // 
    // rbForcing5
    // 
    this.rbForcing5.AutoOverflowEnabled = true;
    this.rbForcing5.AutoSizeItems = false;
    this.rbForcing5.BackColor = System.Drawing.SystemColors.Control;
    this.rbForcing5.BackgroundMouseOverStyle.Class = "";
    this.rbForcing5.BackgroundMouseOverStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
    this.rbForcing5.BackgroundStyle.Class = "";
    this.rbForcing5.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
    this.rbForcing5.CanCustomize = false;
    this.rbForcing5.ContainerControlProcessDialogKey = true;
    this.rbForcing5.Dock = System.Windows.Forms.DockStyle.Left;
    this.rbForcing5.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.gcForcing5});
    this.rbForcing5.LayoutOrientation = DevComponents.DotNetBar.eOrientation.Vertical;
    this.rbForcing5.LicenseKey = "F962CEC7-CD8F-4911-A9E9-CAB39962FC1F";
    this.rbForcing5.Location = new System.Drawing.Point(846, 0);
    this.rbForcing5.Name = "rbForcing5";
    this.rbForcing5.Size = new System.Drawing.Size(57, 93);
    this.rbForcing5.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
    this.rbForcing5.TabIndex = 21;
    this.rbForcing5.Text = "Forcing";
    this.rbForcing5.TitleStyle.Class = "";
    this.rbForcing5.TitleStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
    this.rbForcing5.TitleStyleMouseOver.Class = "";
    this.rbForcing5.TitleStyleMouseOver.CornerType = DevComponents.DotNetBar.eCornerType.Square;
    this.rbForcing5.VerticalItemAlignment = DevComponents.DotNetBar.eVerticalItemsAlignment.Middle;
    this.rbForcing5.Visible = false;
    // 
    // gcForcing5
    // 
    this.gcForcing5.BackgroundStyle.Class = "";
    this.gcForcing5.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
    this.gcForcing5.MinimumSize = new System.Drawing.Size(58, 58);
    this.gcForcing5.Name = "gcForcing5";
    // 
    // ribClipBoard
    // 
    this.ribClipBoard.AutoOverflowEnabled = true;
    this.ribClipBoard.BackgroundMouseOverStyle.Class = "";
    this.ribClipBoard.BackgroundMouseOverStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
    this.ribClipBoard.BackgroundStyle.Class = "";
    this.ribClipBoard.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
    this.ribClipBoard.CanCustomize = false;
    this.ribClipBoard.ContainerControlProcessDialogKey = true;
    this.ribClipBoard.Dock = System.Windows.Forms.DockStyle.Left;
    this.ribClipBoard.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.btnCutLines,
            this.btnCopyLines,
            this.btnPasteLines,
            this.itemContainer7});
    this.ribClipBoard.LicenseKey = "F962CEC7-CD8F-4911-A9E9-CAB39962FC1F";
    this.ribClipBoard.Location = new System.Drawing.Point(545, 0);
    this.ribClipBoard.Name = "ribClipBoard";
    this.ribClipBoard.Size = new System.Drawing.Size(301, 93);
    this.ribClipBoard.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
    this.ribClipBoard.TabIndex = 8;
    this.ribClipBoard.Text = "Edit";
    this.ribClipBoard.TitleStyle.Class = "";
    this.ribClipBoard.TitleStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
    this.ribClipBoard.TitleStyleMouseOver.Class = "";
    this.ribClipBoard.TitleStyleMouseOver.CornerType = DevComponents.DotNetBar.eCornerType.Square;
    this.InitializeComponentPart2();
    this.InitializeComponentPart3();
    this.InitializeComponentPart4();
    this.InitializeComponentPart5();
}
/// <summary>
/// Vertical sub-container that stacks btnLister above btnEditor. It is itself the first entry of
/// itemContainer1, so these two buttons form the top block of the start menu, ahead of Diagnostic.
/// </summary>
private DevComponents.DotNetBar.ItemContainer itemContainer8;
/// <summary>
/// Its Text is a designer default and is not what the user reads: the button shows a 100×100 image,
/// with "Lister" as tooltip. Clicks go to btnLister_Click. Unlike btnEditor it has no Stretch
/// setting.
/// </summary>
private DevComponents.DotNetBar.ButtonItem btnLister;
/// <summary>
/// Stretch is set, so it takes the full width of itemContainer8 below btnLister. Clicks go to
/// btnEditor_Click.
/// </summary>
private DevComponents.DotNetBar.ButtonItem btnEditor;
/// <summary>
/// The only start-menu button whose Text matches its tooltip; the others carry designer default
/// texts and rely on the image and tooltip.
/// </summary>
private DevComponents.DotNetBar.ButtonItem btnDiagn;
/// <summary>
/// Third start-menu entry, after the itemContainer8 block and Diagnostic. It shows a 100×100 image
/// with Stretch set, so it spans the width of the vertical list. Its Text is "buttonItem2", the
/// same string given to btnForcing5, btnSimul, btnOptim and btnUscita, so searching for that text
/// finds five buttons at once. Clicks go to btnManual_Click.
/// </summary>
private DevComponents.DotNetBar.ButtonItem btnManual;
/// <summary>
/// CanCustomize is off, so it cannot be moved or removed through the library's customize features.
/// Clicks go to btnForcing5_Click.
/// </summary>
private DevComponents.DotNetBar.ButtonItem btnForcing5;
/// <summary>
/// Start-menu entry between Forcing and Optimizer, with tooltip "Simulator", a 100×100 image and
/// Stretch set. Clicks go to btnSimul_Click. Its Text "buttonItem2" is also the name of a private
/// field declared further down. Renaming that field leaves this text as it is, and editing this
/// text leaves the field as it is.
/// </summary>
private DevComponents.DotNetBar.ButtonItem btnSimul;
/// <summary>
/// Starts disabled. The optimiser entry stays greyed out and unclickable until code sets Enabled to
/// true, even though btnOptim_Click is already wired.
/// </summary>
private DevComponents.DotNetBar.ButtonItem btnOptim;
/// <summary>
/// Last entry of the start menu. Clicks go to btnUscita_Click, the handler behind the Exit tooltip.
/// </summary>
private DevComponents.DotNetBar.ButtonItem btnUscita;
/// <summary>
/// Starts hidden, and any change of visibility raises superTabControl1_VisibleChanged. It is
/// anchored on all four sides at (6,47), 1102×529, so it grows and shrinks with the form. The
/// control box is hidden, tab reordering is off, and SelectedTabIndex -1 means no tab is selected
/// at start. Its only tab entry is itemContainer1.
/// </summary>
private DevComponents.DotNetBar.SuperTabControl superTabControl1;
/// <summary>
/// Start-menu list drawn with the RibbonFileMenuContainer style and laid out vertically. Order is
/// itemContainer8, Diagnostic, Manual, Forcing, Simulator, Optimizer, Exit; changing the order of
/// SubItems changes the on-screen order directly.
/// </summary>
private DevComponents.DotNetBar.ItemContainer itemContainer1;
/// <summary>
/// Docked at the top, 893×154. ribbonPanel1 starts at y=56 and is 96 high, and the control has 2
/// pixels of bottom padding: 56 + 96 + 2 = 154. AutoExpand is off. Tab changes go to
/// ribbonControl1_SelectedRibbonTabChanged. Its Items order is the on-screen tab order, with
/// btnConf after the eight tabs. Being public, like most ribbon fields, it can be reached from
/// outside the form, so renaming it affects more than this class.
/// </summary>
public DevComponents.DotNetBar.RibbonControl ribbonControl1;
/// <summary>
/// Fills the ribbon below the tab row, 893×96, with 3 pixels of padding left, right and bottom. Its
/// four bars are added in the order rbForcing5, ribClipBoard, ribbonBar7, ribbonBar1. Windows Forms
/// docks from the end of the Controls collection, so the last one added takes the left edge, and
/// reordering the Add calls reorders the bars.
/// </summary>
public DevComponents.DotNetBar.RibbonPanel ribbonPanel1;
/// <summary>
/// Hidden at start, with vertical layout, AutoSizeItems off and size 57×93. The height is the
/// panel's 96 minus its 3 bottom padding. It sits at x=846, right after ribClipBoard: 545 + 301 =
/// 846. As the first control added it ends up rightmost. Its only item is gcForcing5.
/// </summary>
public DevComponents.DotNetBar.RibbonBar rbForcing5;
/// <summary>
/// Only item of rbForcing5, with a minimum size of 58×58. InitializeComponent gives it no
/// sub-items.
/// </summary>
public DevComponents.DotNetBar.GalleryContainer gcForcing5;
/// <summary>
/// Bar titled "Edit", 301 wide at x=545. It holds cut, copy and paste buttons, then itemContainer7
/// as its fourth item. AutoOverflowEnabled lets the bar collapse into one drop-down button when the
/// panel lacks the width to show it fully.
/// </summary>
public DevComponents.DotNetBar.RibbonBar ribClipBoard;
/// <summary>
/// First item of ribClipBoard. The three clipboard buttons are added as cut, copy, paste, and that
/// AddRange order is their order inside the bar.
/// </summary>
public DevComponents.DotNetBar.ButtonItem btnCutLines;
/// <summary>
/// Second item of ribClipBoard, between cut and paste. Moving it in the AddRange call moves it on
/// screen.
/// </summary>
public DevComponents.DotNetBar.ButtonItem btnCopyLines;
/// <summary>
/// Third item of ribClipBoard. itemContainer7 follows it as the bar's fourth and last item.
/// </summary>
public DevComponents.DotNetBar.ButtonItem btnPasteLines;
/// <summary>
/// Fourth item of ribClipBoard, after the three clipboard buttons.
/// </summary>
public DevComponents.DotNetBar.ItemContainer itemContainer7;
/// <summary>
/// Private, unlike the clipboard buttons declared next to it, so only code inside this form can
/// reach it.
/// </summary>
private DevComponents.DotNetBar.ButtonItem btnAddLineBefore;
/// <summary>
/// Private like btnAddLineBefore. Both are constructed right after itemContainer7 and before
/// ribbonBar7.
/// </summary>
private DevComponents.DotNetBar.ButtonItem btnAddLineAfter;
/// <summary>
/// Third control added to ribbonPanel1. With left docking it sits between ribbonBar1 on the far
/// left and ribClipBoard.
/// </summary>
public DevComponents.DotNetBar.RibbonBar ribbonBar7;
/// <summary>
/// First of five public list buttons constructed right after ribbonBar7, in the order new, open,
/// close, save, save as. Being public, they can be read or changed from outside the form.
/// </summary>
public DevComponents.DotNetBar.ButtonItem btnNewList;
/// <summary>
/// Second of the five list buttons, constructed after btnNewList.
/// </summary>
public DevComponents.DotNetBar.ButtonItem btnOpenList;
/// <summary>
/// Constructed between open and save. In the file group further down, the close button comes last
/// instead.
/// </summary>
public DevComponents.DotNetBar.ButtonItem btnCloseList;
/// <summary>
/// Fourth of the five list buttons. btnSaveListAs is a separate field, so changing one save button
/// leaves the other as it was.
/// </summary>
public DevComponents.DotNetBar.ButtonItem btnSaveList;
public DevComponents.DotNetBar.ButtonItem btnSaveListAs;
/// <summary>
/// Last control added to ribbonPanel1, so left docking gives it the leftmost place in the panel.
/// </summary>
public DevComponents.DotNetBar.RibbonBar ribbonBar1;
/// <summary>
/// First of four public buttons constructed right after ribbonBar1, the bar docked leftmost in
/// ribbonPanel1. The order is start, hold, end, set point.
/// </summary>
public DevComponents.DotNetBar.ButtonItem btnStart;
public DevComponents.DotNetBar.ButtonItem btnHold;
public DevComponents.DotNetBar.ButtonItem btnEnd;
/// <summary>
/// Last of the four buttons after ribbonBar1. btnStart5, btnHold5 and btnEnd5 repeat the first
/// three names with a 5 suffix, but no set-point field carries that suffix.
/// </summary>
public DevComponents.DotNetBar.ButtonItem btnSetPoint;
/// <summary>
/// Like every ribbon panel, it is public and has its layout suspended at the start of setup.
/// </summary>
public DevComponents.DotNetBar.RibbonPanel ribbonPanel4;
/// <summary>
/// Constructed right before gcForcing4. Every rbForcing bar is built just ahead of a gallery
/// container, as rbForcing5 is built ahead of gcForcing5, its only item.
/// </summary>
public DevComponents.DotNetBar.RibbonBar rbForcing4;
public DevComponents.DotNetBar.GalleryContainer gcForcing4;
/// <summary>
/// Constructed right before btnTabPezzi, the only button built between it and rbLaserSimul.
/// </summary>
public DevComponents.DotNetBar.RibbonBar ribbonBar4;
public DevComponents.DotNetBar.ButtonItem btnTabPezzi;
/// <summary>
/// Constructed before btnSimul5, btnSimul5Pause and btnSimul5Stop. These three are distinct from
/// btnSimul in the start menu, whose click goes to btnSimul_Click.
/// </summary>
public DevComponents.DotNetBar.RibbonBar rbLaserSimul;
/// <summary>
/// First of the three suffixed simulation buttons. Only the 5 suffix tells it apart from the
/// start-menu btnSimul.
/// </summary>
public DevComponents.DotNetBar.ButtonItem btnSimul5;
public DevComponents.DotNetBar.ButtonItem btnSimul5Pause;
/// <summary>
/// Last of the three buttons constructed after rbLaserSimul, before rbTagliRip.
/// </summary>
public DevComponents.DotNetBar.ButtonItem btnSimul5Stop;
/// <summary>
/// Constructed before btnTagli, btnTagliRip and btnSemiAut, in that order.
/// </summary>
public DevComponents.DotNetBar.RibbonBar rbTagliRip;
public DevComponents.DotNetBar.ButtonItem btnTagli;
/// <summary>
/// Differs from btnTagli only by the Rip suffix. The two are separate public fields, so setting one
/// has no effect on the other.
/// </summary>
public DevComponents.DotNetBar.ButtonItem btnTagliRip;
public DevComponents.DotNetBar.ButtonItem btnSemiAut;
/// <summary>
/// Constructed right before btnLaser, the only button built between it and RibFile.
/// </summary>
public DevComponents.DotNetBar.RibbonBar rbLaser;
public DevComponents.DotNetBar.ButtonItem btnLaser;
/// <summary>
/// Public bar whose field name starts with a capital letter, unlike most bars; searches by the rb
/// or rib prefix will not find it.
/// </summary>
public DevComponents.DotNetBar.RibbonBar RibFile;
/// <summary>
/// First of five public file buttons constructed after RibFile, in the order new, open, save, save
/// as, close. Here close comes last, while in the list group btnCloseList sits between open and
/// save.
/// </summary>
public DevComponents.DotNetBar.ButtonItem btnNew;
public DevComponents.DotNetBar.ButtonItem btnOpen;
public DevComponents.DotNetBar.ButtonItem btnSave;
public DevComponents.DotNetBar.ButtonItem btnSaveAs;
/// <summary>
/// Last of the five file buttons. ribbonPanel7 is constructed next, so nothing else follows in this
/// group.
/// </summary>
public DevComponents.DotNetBar.ButtonItem btnClose;
/// <summary>
/// Third panel added to ribbonControl1.Controls, after ribbonPanel1 and ribbonPanel4. Its layout is
/// suspended at the start of setup, together with the seven other panels.
/// </summary>
public DevComponents.DotNetBar.RibbonPanel ribbonPanel7;
/// <summary>
/// Constructed before btnOptimCut, btnOptimCopy and btnOptimPaste. This is a second cut, copy and
/// paste trio, held in its own fields apart from the three clipboard buttons of ribClipBoard.
/// </summary>
public DevComponents.DotNetBar.RibbonBar rbEdit;
public DevComponents.DotNetBar.ButtonItem btnOptimCut;
public DevComponents.DotNetBar.ButtonItem btnOptimCopy;
public DevComponents.DotNetBar.ButtonItem btnOptimPaste;
/// <summary>
/// Constructed before five buttons, in the order btnNuovoOttim, btnApreOttim, btnSalvaOttim5,
/// btnSalvaOttim, btnImport.
/// </summary>
public DevComponents.DotNetBar.RibbonBar ribbonBar3;
public DevComponents.DotNetBar.ButtonItem btnNuovoOttim;
public DevComponents.DotNetBar.ButtonItem btnApreOttim;
/// <summary>
/// Differs from btnSalvaOttim only by the 5 suffix and is constructed before it. Each is its own
/// field, so enabling, hiding or rewiring one leaves the other unchanged.
/// </summary>
public DevComponents.DotNetBar.ButtonItem btnSalvaOttim5;
public DevComponents.DotNetBar.ButtonItem btnSalvaOttim;
public DevComponents.DotNetBar.ButtonItem btnImport;
/// <summary>
/// Fourth panel added to ribbonControl1.Controls, between ribbonPanel7 and ribbonPanel8.
/// </summary>
public DevComponents.DotNetBar.RibbonPanel ribbonPanel5;
/// <summary>
/// Followed in construction by gcForcing6. This is the same bar-then-gallery pairing seen with
/// rbForcing5 and gcForcing5.
/// </summary>
public DevComponents.DotNetBar.RibbonBar rbForcing6;
public DevComponents.DotNetBar.GalleryContainer gcForcing6;
/// <summary>
/// Pairs back and forward buttons with txtCutsManIndex. The text box item holds free text typed by
/// the user, not a number.
/// </summary>
public DevComponents.DotNetBar.RibbonBar rbCutsMan;
/// <summary>
/// btnCutsManBack and btnCutsManForward are built just before txtCutsManIndex, and all three after
/// rbCutsMan.
/// </summary>
public DevComponents.DotNetBar.ButtonItem btnCutsManBack;
public DevComponents.DotNetBar.ButtonItem btnCutsManForward;
/// <summary>
/// The only TextBoxItem among the fields declared here. Code that reads it gets its text as a
/// string, and any numeric meaning has to be parsed from that string.
/// </summary>
public DevComponents.DotNetBar.TextBoxItem txtCutsManIndex;
/// <summary>
/// Holds four speed buttons, in the order x1, x2, x5, x10.
/// </summary>
public DevComponents.DotNetBar.RibbonBar ribBarSimulSpeed;
/// <summary>
/// First of the four speed buttons constructed after ribBarSimulSpeed.
/// </summary>
public DevComponents.DotNetBar.ButtonItem btnSpeedX1;
public DevComponents.DotNetBar.ButtonItem btnSpeedX2;
public DevComponents.DotNetBar.ButtonItem btnSpeedX5;
/// <summary>
/// Last of the speed buttons. ribBarSimulaView is constructed right after it.
/// </summary>
public DevComponents.DotNetBar.ButtonItem btnSpeedX10;
/// <summary>
/// Constructed right before itemContSimulaView, the container built next for the six fixed-view
/// buttons.
/// </summary>
public DevComponents.DotNetBar.RibbonBar ribBarSimulaView;
/// <summary>
/// Container for the six fixed-view buttons, in the order front, right, up, back, left, down.
/// </summary>
public DevComponents.DotNetBar.ItemContainer itemContSimulaView;
public DevComponents.DotNetBar.ButtonItem btnSimulFront;
public DevComponents.DotNetBar.ButtonItem btnSimulRight;
public DevComponents.DotNetBar.ButtonItem btnSimulUp;
public DevComponents.DotNetBar.ButtonItem btnSimulBack;
public DevComponents.DotNetBar.ButtonItem btnSimulLeft;
public DevComponents.DotNetBar.ButtonItem btnSimulDown;
/// <summary>
/// Constructed before btnStart5, btnHold5 and btnEnd5. These are the suffixed counterparts of
/// btnStart, btnHold and btnEnd, built after ribbonBar1.
/// </summary>
public DevComponents.DotNetBar.RibbonBar ribbonBar6;
public DevComponents.DotNetBar.ButtonItem btnStart5;
public DevComponents.DotNetBar.ButtonItem btnHold5;
/// <summary>
/// Last of the three suffixed run buttons. ribbonPanel8 is constructed next.
/// </summary>
public DevComponents.DotNetBar.ButtonItem btnEnd5;
/// <summary>
/// Fifth panel added to ribbonControl1.Controls, after ribbonPanel5 and before ribbonPanel6.
/// </summary>
public DevComponents.DotNetBar.RibbonPanel ribbonPanel8;
/// <summary>
/// Followed in construction by galleryContainer1 instead of a field named gcForcing7.
/// </summary>
public DevComponents.DotNetBar.RibbonBar rbForcing7;
/// <summary>
/// Declared next to rbForcing7 but named outside the gcForcingN pattern, so a search for gcForcing
/// misses it.
/// </summary>
public DevComponents.DotNetBar.GalleryContainer galleryContainer1;
/// <summary>
/// Sixth panel added to ribbonControl1.Controls. Panel numbers do not follow the Add order, which
/// runs 1, 4, 7, 5, 8, 6, 3, 2, so a panel's number does not tell its position in the collection.
/// </summary>
public DevComponents.DotNetBar.RibbonPanel ribbonPanel6;
/// <summary>
/// Constructed right before gcForcing1, following the same bar-then-gallery pattern as the other
/// forcing bars.
/// </summary>
public DevComponents.DotNetBar.RibbonBar rbForcing1;
public DevComponents.DotNetBar.GalleryContainer gcForcing1;
/// <summary>
/// Constructed before buttonItem27 and buttonItem21. Both are public buttons that keep designer
/// default names, so their fields say nothing of their role.
/// </summary>
public DevComponents.DotNetBar.RibbonBar rbEnable;
public DevComponents.DotNetBar.ButtonItem buttonItem27;
public DevComponents.DotNetBar.ButtonItem buttonItem21;
/// <summary>
/// Seventh panel added to ribbonControl1.Controls, after ribbonPanel6 and before ribbonPanel2.
/// </summary>
public DevComponents.DotNetBar.RibbonPanel ribbonPanel3;
/// <summary>
/// Constructed before gcForcing2, again pairing a forcing bar with a gallery container.
/// </summary>
public DevComponents.DotNetBar.RibbonBar rbForcing2;
public DevComponents.DotNetBar.GalleryContainer gcForcing2;
/// <summary>
/// Constructed right before btnEnd10, the only button built between it and ribbonPanel2.
/// </summary>
public DevComponents.DotNetBar.RibbonBar rbEnd10;
public DevComponents.DotNetBar.ButtonItem btnEnd10;
/// <summary>
/// Last panel added to ribbonControl1.Controls.
/// </summary>
public DevComponents.DotNetBar.RibbonPanel ribbonPanel2;
/// <summary>
/// Constructed before gcForcing3. It is the last of the seven forcing bars built by
/// InitializeComponent.
/// </summary>
public DevComponents.DotNetBar.RibbonBar rbForcing3;
public DevComponents.DotNetBar.GalleryContainer gcForcing3;
/// <summary>
/// Constructed right before btnMelvara, the only button built between it and the eight tab items.
/// </summary>
public DevComponents.DotNetBar.RibbonBar ribbonBar2;
public DevComponents.DotNetBar.ButtonItem btnMelvara;
/// <summary>
/// First of eight tab items. Their order in ribbonControl1.Items, not their order of declaration,
/// decides the order of tabs on screen.
/// </summary>
public DevComponents.DotNetBar.RibbonTabItem TabMachine;
/// <summary>
/// Second tab in ribbonControl1.Items, between TabMachine and TabDiagnostic.
/// </summary>
public DevComponents.DotNetBar.RibbonTabItem TabEditor;
public DevComponents.DotNetBar.RibbonTabItem TabDiagnostic;
public DevComponents.DotNetBar.RibbonTabItem TabSynoptic;
/// <summary>
/// Fifth tab in ribbonControl1.Items. Its field name, like tabOptim and tabManutenzione, starts
/// with a lower-case t, unlike the other five tab fields, so a case-sensitive search for "Tab"
/// misses these three.
/// </summary>
public DevComponents.DotNetBar.RibbonTabItem tabForcing;
public DevComponents.DotNetBar.RibbonTabItem TabSimulator;
/// <summary>
/// Seventh tab in ribbonControl1.Items, before tabManutenzione.
/// </summary>
public DevComponents.DotNetBar.RibbonTabItem tabOptim;
/// <summary>
/// Last of the eight tabs in ribbonControl1.Items. btnConf follows it in the same AddRange call.
/// </summary>
public DevComponents.DotNetBar.RibbonTabItem tabManutenzione;
/// <summary>
/// Sits in the ribbon's item row after the eight tabs instead of inside a ribbon panel.
/// </summary>
public DevComponents.DotNetBar.ButtonItem btnConf;
/// <summary>
/// First entry of the ribbon's quick-access toolbar, followed by buttonItem1.
/// </summary>
public DevComponents.DotNetBar.Office2007StartButton office2007StartButton1;
/// <summary>
/// Second entry of the quick-access toolbar, after office2007StartButton1. It keeps its designer
/// default name.
/// </summary>
public DevComponents.DotNetBar.ButtonItem buttonItem1;
/// <summary>
/// Public button constructed between buttonItem1 and itemContainer2.
/// </summary>
public DevComponents.DotNetBar.ButtonItem buttonItem6;
/// <summary>
/// itemContainer2, itemContainer3 and itemContainer4 are private. They are constructed in that
/// order, with buttonItem2 built between the last two and buttonItem13 after them.
/// </summary>
private DevComponents.DotNetBar.ItemContainer itemContainer2;
private DevComponents.DotNetBar.ItemContainer itemContainer3;
/// <summary>
/// A private field whose name is the same string used as Text by btnManual, btnForcing5, btnSimul,
/// btnOptim and btnUscita. That shared string links nothing: the field and those texts change
/// independently.
/// </summary>
private DevComponents.DotNetBar.ButtonItem buttonItem2;
private DevComponents.DotNetBar.ItemContainer itemContainer4;
/// <summary>
/// Public, unlike the three item containers and buttonItem2 constructed just before it.
/// styleManager1 is built right after it.
/// </summary>
public DevComponents.DotNetBar.ButtonItem buttonItem13;
/// <summary>
/// Created with this.components as its container, so it is disposed with the form's other
/// components. The ribbon, panels and bars whose Style is StyleManagerControlled take their look
/// from it.
/// </summary>
public DevComponents.DotNetBar.StyleManager styleManager1;
/// <summary>
/// Also created with this.components as its container, so it is disposed with them.
/// </summary>
private DevComponents.DotNetBar.DotNetBarManager dotNetBarManager1;
/// <summary>
/// Layout is suspended on it at the start of setup, together with bar1 and panelDockContainer1, so
/// its children are laid out once only after resuming.
/// </summary>
private DevComponents.DotNetBar.DockSite dockSite4;
/// <summary>
/// Gets both BeginInit, through ISupportInitialize, and SuspendLayout at the start of setup. The
/// matching EndInit and ResumeLayout must run only after all its properties are set, or it lays
/// itself out on half-set values.
/// </summary>
public DevComponents.DotNetBar.Bar bar1;
/// <summary>
/// Constructed between bar1 and pbLogo. Its layout is suspended at the start of setup, so its child
/// controls are laid out only once the matching resume runs.
/// </summary>
private DevComponents.DotNetBar.PanelDockContainer panelDockContainer1;
/// <summary>
/// Constructed right after pbLogo and before dockSite1. No BeginInit or SuspendLayout is applied to
/// it during setup.
/// </summary>
private DevComponents.DotNetBar.DockContainerItem dockContainerItem1;
/// <summary>
/// Among the eight dock sites, only dockSite4 has its layout suspended during setup; dockSite1 and
/// the rest do not. Construction order is 4, 1, 2, 8, 5, 6, 7, 3.
/// </summary>
private DevComponents.DotNetBar.DockSite dockSite1;
private DevComponents.DotNetBar.DockSite dockSite2;
private DevComponents.DotNetBar.DockSite dockSite8;
private DevComponents.DotNetBar.DockSite dockSite5;
private DevComponents.DotNetBar.DockSite dockSite6;
private DevComponents.DotNetBar.DockSite dockSite7;
private DevComponents.DotNetBar.DockSite dockSite3;
/// <summary>
/// Layout is suspended on it at the start of setup; it is the strip that holds
/// toolStripStatusLabel1.
/// </summary>
private System.Windows.Forms.StatusStrip statusStrip1;
/// <summary>
/// Constructed after toolStripStatusLabel1 and before splitListe. Unlike the three split
/// containers, it does not have its layout suspended during setup.
/// </summary>
private System.Windows.Forms.Panel mainPanel;
/// <summary>
/// A plain Windows Forms picture box; it also gets BeginInit at the start of setup, so EndInit has
/// to follow its property setup.
/// </summary>
private System.Windows.Forms.PictureBox pbLogo;
/// <summary>
/// Constructed right after statusStrip1. As a ToolStripItem rather than a Control, it is laid out
/// by the strip, whose layout is the one suspended.
/// </summary>
private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel1;
/// <summary>
/// One of three split containers whose layout is suspended during setup, together with
/// splitForzature and splitSimulator.
/// </summary>
public System.Windows.Forms.SplitContainer splitListe;
/// <summary>
/// Private, while splitListe is public, so only code in this form can reach it. Constructed after
/// itemContainer6, buttonItem22 and buttonItem24.
/// </summary>
private System.Windows.Forms.SplitContainer splitForzature;
/// <summary>
/// First of 49 function-key buttons for page 1. Each page from Pagina1 to Pagina6 declares the same
/// 49 names in the same order, 6 × 49 = 294 fields. A key added or removed on one page has no
/// counterpart on the others unless all six groups change together.
/// </summary>
public DevComponents.DotNetBar.ButtonItem btnTastiFunP1R1F3_Pagina1;
/// <summary>
/// Row R1 of the plain set runs F3, F5, F6, F7, F8, F9. There is no F4 field in this row, so a loop
/// over F3 to F9 would name a field that does not exist.
/// </summary>
public DevComponents.DotNetBar.ButtonItem btnTastiFunP1R1F5_Pagina1;
public DevComponents.DotNetBar.ButtonItem btnTastiFunP1R1F6_Pagina1;
public DevComponents.DotNetBar.ButtonItem btnTastiFunP1R1F7_Pagina1;
public DevComponents.DotNetBar.ButtonItem btnTastiFunP1R1F8_Pagina1;
public DevComponents.DotNetBar.ButtonItem btnTastiFunP1R1F9_Pagina1;
/// <summary>
/// Row R2 starts at F2 and runs F2 to F6, then F8 and F9. Its F7 exists only as the New-prefixed
/// field further down.
/// </summary>
public DevComponents.DotNetBar.ButtonItem btnTastiFunP1R2F2_Pagina1;
public DevComponents.DotNetBar.ButtonItem btnTastiFunP1R2F3_Pagina1;
public DevComponents.DotNetBar.ButtonItem btnTastiFunP1R2F4_Pagina1;
public DevComponents.DotNetBar.ButtonItem btnTastiFunP1R2F5_Pagina1;
public DevComponents.DotNetBar.ButtonItem btnTastiFunP1R2F6_Pagina1;
/// <summary>
/// Resumes row R2 after the gap at F7.
/// </summary>
public DevComponents.DotNetBar.ButtonItem btnTastiFunP1R2F8_Pagina1;
public DevComponents.DotNetBar.ButtonItem btnTastiFunP1R2F9_Pagina1;
/// <summary>
/// Row R3 of the plain set covers F2 to F5 only. Its F4 and F5 appear again in the New set,
/// alongside F6 and F7.
/// </summary>
public DevComponents.DotNetBar.ButtonItem btnTastiFunP1R3F2_Pagina1;
public DevComponents.DotNetBar.ButtonItem btnTastiFunP1R3F3_Pagina1;
public DevComponents.DotNetBar.ButtonItem btnTastiFunP1R3F4_Pagina1;
public DevComponents.DotNetBar.ButtonItem btnTastiFunP1R3F5_Pagina1;
/// <summary>
/// The New-prefixed names form a second set within each page and reuse some pairs of the plain set;
/// P1R3F4 appears both with and without the prefix. Only the New prefix tells the two buttons
/// apart.
/// </summary>
public DevComponents.DotNetBar.ButtonItem btnTastiFunNewP1R3F4_Pagina1;
/// <summary>
/// Shares row R1 and key F7 with btnTastiFunP1R1F7_Pagina1 declared above. Only the New prefix
/// keeps the two fields apart.
/// </summary>
public DevComponents.DotNetBar.ButtonItem btnTastiFunNewP1R1F7_Pagina1;
/// <summary>
/// Shares row R2 and key F6 with the plain btnTastiFunP1R2F6_Pagina1 field.
/// </summary>
public DevComponents.DotNetBar.ButtonItem btnTastiFunNewP1R2F6_Pagina1;
/// <summary>
/// Has no plain counterpart, because the plain row R2 skips F7.
/// </summary>
public DevComponents.DotNetBar.ButtonItem btnTastiFunNewP1R2F7_Pagina1;
public DevComponents.DotNetBar.ButtonItem btnTastiFunNewP1R3F5_Pagina1;
/// <summary>
/// R3F6 and R3F7 exist only in the New set, extending the plain row R3 beyond F5.
/// </summary>
public DevComponents.DotNetBar.ButtonItem btnTastiFunNewP1R3F6_Pagina1;
public DevComponents.DotNetBar.ButtonItem btnTastiFunNewP1R3F7_Pagina1;
/// <summary>
/// The only field in row R5 on each page. No other key of that row is declared.
/// </summary>
public DevComponents.DotNetBar.ButtonItem btnTastiFunNewP1R5F7_Pagina1;
/// <summary>
/// Start of row R6, which runs F1 to F7 without gaps. Row R7 after it does the same, and both rows
/// exist only in the New set.
/// </summary>
public DevComponents.DotNetBar.ButtonItem btnTastiFunNewP1R6F1_Pagina1;
public DevComponents.DotNetBar.ButtonItem btnTastiFunNewP1R6F2_Pagina1;
public DevComponents.DotNetBar.ButtonItem btnTastiFunNewP1R6F3_Pagina1;
public DevComponents.DotNetBar.ButtonItem btnTastiFunNewP1R6F4_Pagina1;
public DevComponents.DotNetBar.ButtonItem btnTastiFunNewP1R6F5_Pagina1;
public DevComponents.DotNetBar.ButtonItem btnTastiFunNewP1R6F6_Pagina1;
public DevComponents.DotNetBar.ButtonItem btnTastiFunNewP1R6F7_Pagina1;
/// <summary>
/// Row R7, F1 to F7, is the last run of the New set. The plain R4 keys follow it.
/// </summary>
public DevComponents.DotNetBar.ButtonItem btnTastiFunNewP1R7F1_Pagina1;
public DevComponents.DotNetBar.ButtonItem btnTastiFunNewP1R7F2_Pagina1;
public DevComponents.DotNetBar.ButtonItem btnTastiFunNewP1R7F3_Pagina1;
public DevComponents.DotNetBar.ButtonItem btnTastiFunNewP1R7F4_Pagina1;
public DevComponents.DotNetBar.ButtonItem btnTastiFunNewP1R7F5_Pagina1;
public DevComponents.DotNetBar.ButtonItem btnTastiFunNewP1R7F6_Pagina1;
public DevComponents.DotNetBar.ButtonItem btnTastiFunNewP1R7F7_Pagina1;
/// <summary>
/// Six P1R4 keys, F2 to F7, that come after the New set in every page.
/// </summary>
public DevComponents.DotNetBar.ButtonItem btnTastiFunP1R4F2_Pagina1;
/// <summary>
/// Second of the six R4 keys. Row R4 has no New-prefixed counterpart on any page.
/// </summary>
public DevComponents.DotNetBar.ButtonItem btnTastiFunP1R4F3_Pagina1;
public DevComponents.DotNetBar.ButtonItem btnTastiFunP1R4F4_Pagina1;
public DevComponents.DotNetBar.ButtonItem btnTastiFunP1R4F5_Pagina1;
public DevComponents.DotNetBar.ButtonItem btnTastiFunP1R4F6_Pagina1;
public DevComponents.DotNetBar.ButtonItem btnTastiFunP1R4F7_Pagina1;
/// <summary>
/// The last four keys of each page use the P2 prefix instead of P1, F2 to F5.
/// </summary>
public DevComponents.DotNetBar.ButtonItem btnTastiFunP2R1F2_Pagina1;
public DevComponents.DotNetBar.ButtonItem btnTastiFunP2R1F3_Pagina1;
public DevComponents.DotNetBar.ButtonItem btnTastiFunP2R1F4_Pagina1;
public DevComponents.DotNetBar.ButtonItem btnTastiFunP2R1F5_Pagina1;
/// <summary>
/// Page 2 begins here, with the same 49 names as page 1 in the same order.
/// </summary>
public DevComponents.DotNetBar.ButtonItem btnTastiFunP1R1F3_Pagina2;
public DevComponents.DotNetBar.ButtonItem btnTastiFunP1R1F5_Pagina2;
public DevComponents.DotNetBar.ButtonItem btnTastiFunP1R1F6_Pagina2;
public DevComponents.DotNetBar.ButtonItem btnTastiFunP1R1F7_Pagina2;
public DevComponents.DotNetBar.ButtonItem btnTastiFunP1R1F8_Pagina2;
public DevComponents.DotNetBar.ButtonItem btnTastiFunP1R1F9_Pagina2;
public DevComponents.DotNetBar.ButtonItem btnTastiFunP1R2F2_Pagina2;
public DevComponents.DotNetBar.ButtonItem btnTastiFunP1R2F3_Pagina2;
public DevComponents.DotNetBar.ButtonItem btnTastiFunP1R2F4_Pagina2;
public DevComponents.DotNetBar.ButtonItem btnTastiFunP1R2F5_Pagina2;
public DevComponents.DotNetBar.ButtonItem btnTastiFunP1R2F6_Pagina2;
public DevComponents.DotNetBar.ButtonItem btnTastiFunP1R2F8_Pagina2;
public DevComponents.DotNetBar.ButtonItem btnTastiFunP1R2F9_Pagina2;
public DevComponents.DotNetBar.ButtonItem btnTastiFunP1R3F2_Pagina2;
public DevComponents.DotNetBar.ButtonItem btnTastiFunP1R3F3_Pagina2;
public DevComponents.DotNetBar.ButtonItem btnTastiFunP1R3F4_Pagina2;
public DevComponents.DotNetBar.ButtonItem btnTastiFunP1R3F5_Pagina2;
/// <summary>
/// Holds the same position as on page 1: it opens the New set, directly after P1R3F5.
/// </summary>
public DevComponents.DotNetBar.ButtonItem btnTastiFunNewP1R3F4_Pagina2;
public DevComponents.DotNetBar.ButtonItem btnTastiFunNewP1R1F7_Pagina2;
public DevComponents.DotNetBar.ButtonItem btnTastiFunNewP1R2F6_Pagina2;
public DevComponents.DotNetBar.ButtonItem btnTastiFunNewP1R2F7_Pagina2;
public DevComponents.DotNetBar.ButtonItem btnTastiFunNewP1R3F5_Pagina2;
public DevComponents.DotNetBar.ButtonItem btnTastiFunNewP1R3F6_Pagina2;
public DevComponents.DotNetBar.ButtonItem btnTastiFunNewP1R3F7_Pagina2;
public DevComponents.DotNetBar.ButtonItem btnTastiFunNewP1R5F7_Pagina2;
public DevComponents.DotNetBar.ButtonItem btnTastiFunNewP1R6F1_Pagina2;
public DevComponents.DotNetBar.ButtonItem btnTastiFunNewP1R6F2_Pagina2;
public DevComponents.DotNetBar.ButtonItem btnTastiFunNewP1R6F3_Pagina2;
public DevComponents.DotNetBar.ButtonItem btnTastiFunNewP1R6F4_Pagina2;
public DevComponents.DotNetBar.ButtonItem btnTastiFunNewP1R6F5_Pagina2;
public DevComponents.DotNetBar.ButtonItem btnTastiFunNewP1R6F6_Pagina2;
public DevComponents.DotNetBar.ButtonItem btnTastiFunNewP1R6F7_Pagina2;
public DevComponents.DotNetBar.ButtonItem btnTastiFunNewP1R7F1_Pagina2;
public DevComponents.DotNetBar.ButtonItem btnTastiFunNewP1R7F2_Pagina2;
public DevComponents.DotNetBar.ButtonItem btnTastiFunNewP1R7F3_Pagina2;
public DevComponents.DotNetBar.ButtonItem btnTastiFunNewP1R7F4_Pagina2;
public DevComponents.DotNetBar.ButtonItem btnTastiFunNewP1R7F5_Pagina2;
public DevComponents.DotNetBar.ButtonItem btnTastiFunNewP1R7F6_Pagina2;
public DevComponents.DotNetBar.ButtonItem btnTastiFunNewP1R7F7_Pagina2;
/// <summary>
/// Start of page 2's six R4 keys, in the same place in the order as on page 1.
/// </summary>
public DevComponents.DotNetBar.ButtonItem btnTastiFunP1R4F2_Pagina2;
public DevComponents.DotNetBar.ButtonItem btnTastiFunP1R4F3_Pagina2;
public DevComponents.DotNetBar.ButtonItem btnTastiFunP1R4F4_Pagina2;
public DevComponents.DotNetBar.ButtonItem btnTastiFunP1R4F5_Pagina2;
public DevComponents.DotNetBar.ButtonItem btnTastiFunP1R4F6_Pagina2;
public DevComponents.DotNetBar.ButtonItem btnTastiFunP1R4F7_Pagina2;
public DevComponents.DotNetBar.ButtonItem btnTastiFunP2R1F2_Pagina2;
public DevComponents.DotNetBar.ButtonItem btnTastiFunP2R1F3_Pagina2;
public DevComponents.DotNetBar.ButtonItem btnTastiFunP2R1F4_Pagina2;
/// <summary>
/// Last key of page 2. The next field opens page 3.
/// </summary>
public DevComponents.DotNetBar.ButtonItem btnTastiFunP2R1F5_Pagina2;
/// <summary>
/// Page 3 begins here; same 49 names in the same order as the pages before.
/// </summary>
public DevComponents.DotNetBar.ButtonItem btnTastiFunP1R1F3_Pagina3;
public DevComponents.DotNetBar.ButtonItem btnTastiFunP1R1F5_Pagina3;
public DevComponents.DotNetBar.ButtonItem btnTastiFunP1R1F6_Pagina3;
public DevComponents.DotNetBar.ButtonItem btnTastiFunP1R1F7_Pagina3;
public DevComponents.DotNetBar.ButtonItem btnTastiFunP1R1F8_Pagina3;
public DevComponents.DotNetBar.ButtonItem btnTastiFunP1R1F9_Pagina3;
public DevComponents.DotNetBar.ButtonItem btnTastiFunP1R2F2_Pagina3;
public DevComponents.DotNetBar.ButtonItem btnTastiFunP1R2F3_Pagina3;
public DevComponents.DotNetBar.ButtonItem btnTastiFunP1R2F4_Pagina3;
public DevComponents.DotNetBar.ButtonItem btnTastiFunP1R2F5_Pagina3;
public DevComponents.DotNetBar.ButtonItem btnTastiFunP1R2F6_Pagina3;
public DevComponents.DotNetBar.ButtonItem btnTastiFunP1R2F8_Pagina3;
public DevComponents.DotNetBar.ButtonItem btnTastiFunP1R2F9_Pagina3;
public DevComponents.DotNetBar.ButtonItem btnTastiFunP1R3F2_Pagina3;
public DevComponents.DotNetBar.ButtonItem btnTastiFunP1R3F3_Pagina3;
public DevComponents.DotNetBar.ButtonItem btnTastiFunP1R3F4_Pagina3;
public DevComponents.DotNetBar.ButtonItem btnTastiFunP1R3F5_Pagina3;
/// <summary>
/// Opens page 3's New set, which repeats page 1's 22 New-prefixed names in the same order.
/// </summary>
public DevComponents.DotNetBar.ButtonItem btnTastiFunNewP1R3F4_Pagina3;
public DevComponents.DotNetBar.ButtonItem btnTastiFunNewP1R1F7_Pagina3;
public DevComponents.DotNetBar.ButtonItem btnTastiFunNewP1R2F6_Pagina3;
public DevComponents.DotNetBar.ButtonItem btnTastiFunNewP1R2F7_Pagina3;
public DevComponents.DotNetBar.ButtonItem btnTastiFunNewP1R3F5_Pagina3;
public DevComponents.DotNetBar.ButtonItem btnTastiFunNewP1R3F6_Pagina3;
public DevComponents.DotNetBar.ButtonItem btnTastiFunNewP1R3F7_Pagina3;
public DevComponents.DotNetBar.ButtonItem btnTastiFunNewP1R5F7_Pagina3;
public DevComponents.DotNetBar.ButtonItem btnTastiFunNewP1R6F1_Pagina3;
public DevComponents.DotNetBar.ButtonItem btnTastiFunNewP1R6F2_Pagina3;
public DevComponents.DotNetBar.ButtonItem btnTastiFunNewP1R6F3_Pagina3;
public DevComponents.DotNetBar.ButtonItem btnTastiFunNewP1R6F4_Pagina3;
public DevComponents.DotNetBar.ButtonItem btnTastiFunNewP1R6F5_Pagina3;
public DevComponents.DotNetBar.ButtonItem btnTastiFunNewP1R6F6_Pagina3;
public DevComponents.DotNetBar.ButtonItem btnTastiFunNewP1R6F7_Pagina3;
public DevComponents.DotNetBar.ButtonItem btnTastiFunNewP1R7F1_Pagina3;
public DevComponents.DotNetBar.ButtonItem btnTastiFunNewP1R7F2_Pagina3;
public DevComponents.DotNetBar.ButtonItem btnTastiFunNewP1R7F3_Pagina3;
public DevComponents.DotNetBar.ButtonItem btnTastiFunNewP1R7F4_Pagina3;
public DevComponents.DotNetBar.ButtonItem btnTastiFunNewP1R7F5_Pagina3;
public DevComponents.DotNetBar.ButtonItem btnTastiFunNewP1R7F6_Pagina3;
public DevComponents.DotNetBar.ButtonItem btnTastiFunNewP1R7F7_Pagina3;
public DevComponents.DotNetBar.ButtonItem btnTastiFunP1R4F2_Pagina3;
public DevComponents.DotNetBar.ButtonItem btnTastiFunP1R4F3_Pagina3;
public DevComponents.DotNetBar.ButtonItem btnTastiFunP1R4F4_Pagina3;
public DevComponents.DotNetBar.ButtonItem btnTastiFunP1R4F5_Pagina3;
public DevComponents.DotNetBar.ButtonItem btnTastiFunP1R4F6_Pagina3;
public DevComponents.DotNetBar.ButtonItem btnTastiFunP1R4F7_Pagina3;
public DevComponents.DotNetBar.ButtonItem btnTastiFunP2R1F2_Pagina3;
public DevComponents.DotNetBar.ButtonItem btnTastiFunP2R1F3_Pagina3;
public DevComponents.DotNetBar.ButtonItem btnTastiFunP2R1F4_Pagina3;
/// <summary>
/// Last key of page 3. The next field opens page 4.
/// </summary>
public DevComponents.DotNetBar.ButtonItem btnTastiFunP2R1F5_Pagina3;
/// <summary>
/// Page 4 begins here; the set is again 49 names long.
/// </summary>
public DevComponents.DotNetBar.ButtonItem btnTastiFunP1R1F3_Pagina4;
public DevComponents.DotNetBar.ButtonItem btnTastiFunP1R1F5_Pagina4;
public DevComponents.DotNetBar.ButtonItem btnTastiFunP1R1F6_Pagina4;
public DevComponents.DotNetBar.ButtonItem btnTastiFunP1R1F7_Pagina4;
public DevComponents.DotNetBar.ButtonItem btnTastiFunP1R1F8_Pagina4;
public DevComponents.DotNetBar.ButtonItem btnTastiFunP1R1F9_Pagina4;
public DevComponents.DotNetBar.ButtonItem btnTastiFunP1R2F2_Pagina4;
public DevComponents.DotNetBar.ButtonItem btnTastiFunP1R2F3_Pagina4;
public DevComponents.DotNetBar.ButtonItem btnTastiFunP1R2F4_Pagina4;
public DevComponents.DotNetBar.ButtonItem btnTastiFunP1R2F5_Pagina4;
public DevComponents.DotNetBar.ButtonItem btnTastiFunP1R2F6_Pagina4;
public DevComponents.DotNetBar.ButtonItem btnTastiFunP1R2F8_Pagina4;
public DevComponents.DotNetBar.ButtonItem btnTastiFunP1R2F9_Pagina4;
public DevComponents.DotNetBar.ButtonItem btnTastiFunP1R3F2_Pagina4;
public DevComponents.DotNetBar.ButtonItem btnTastiFunP1R3F3_Pagina4;
public DevComponents.DotNetBar.ButtonItem btnTastiFunP1R3F4_Pagina4;
public DevComponents.DotNetBar.ButtonItem btnTastiFunP1R3F5_Pagina4;
public DevComponents.DotNetBar.ButtonItem btnTastiFunNewP1R3F4_Pagina4;
public DevComponents.DotNetBar.ButtonItem btnTastiFunNewP1R1F7_Pagina4;
public DevComponents.DotNetBar.ButtonItem btnTastiFunNewP1R2F6_Pagina4;
public DevComponents.DotNetBar.ButtonItem btnTastiFunNewP1R2F7_Pagina4;
public DevComponents.DotNetBar.ButtonItem btnTastiFunNewP1R3F5_Pagina4;
public DevComponents.DotNetBar.ButtonItem btnTastiFunNewP1R3F6_Pagina4;
public DevComponents.DotNetBar.ButtonItem btnTastiFunNewP1R3F7_Pagina4;
public DevComponents.DotNetBar.ButtonItem btnTastiFunNewP1R5F7_Pagina4;
public DevComponents.DotNetBar.ButtonItem btnTastiFunNewP1R6F1_Pagina4;
public DevComponents.DotNetBar.ButtonItem btnTastiFunNewP1R6F2_Pagina4;
public DevComponents.DotNetBar.ButtonItem btnTastiFunNewP1R6F3_Pagina4;
public DevComponents.DotNetBar.ButtonItem btnTastiFunNewP1R6F4_Pagina4;
public DevComponents.DotNetBar.ButtonItem btnTastiFunNewP1R6F5_Pagina4;
public DevComponents.DotNetBar.ButtonItem btnTastiFunNewP1R6F6_Pagina4;
public DevComponents.DotNetBar.ButtonItem btnTastiFunNewP1R6F7_Pagina4;
public DevComponents.DotNetBar.ButtonItem btnTastiFunNewP1R7F1_Pagina4;
public DevComponents.DotNetBar.ButtonItem btnTastiFunNewP1R7F2_Pagina4;
public DevComponents.DotNetBar.ButtonItem btnTastiFunNewP1R7F3_Pagina4;
public DevComponents.DotNetBar.ButtonItem btnTastiFunNewP1R7F4_Pagina4;
public DevComponents.DotNetBar.ButtonItem btnTastiFunNewP1R7F5_Pagina4;
public DevComponents.DotNetBar.ButtonItem btnTastiFunNewP1R7F6_Pagina4;
public DevComponents.DotNetBar.ButtonItem btnTastiFunNewP1R7F7_Pagina4;
public DevComponents.DotNetBar.ButtonItem btnTastiFunP1R4F2_Pagina4;
public DevComponents.DotNetBar.ButtonItem btnTastiFunP1R4F3_Pagina4;
public DevComponents.DotNetBar.ButtonItem btnTastiFunP1R4F4_Pagina4;
public DevComponents.DotNetBar.ButtonItem btnTastiFunP1R4F5_Pagina4;
public DevComponents.DotNetBar.ButtonItem btnTastiFunP1R4F6_Pagina4;
public DevComponents.DotNetBar.ButtonItem btnTastiFunP1R4F7_Pagina4;
public DevComponents.DotNetBar.ButtonItem btnTastiFunP2R1F2_Pagina4;
public DevComponents.DotNetBar.ButtonItem btnTastiFunP2R1F3_Pagina4;
public DevComponents.DotNetBar.ButtonItem btnTastiFunP2R1F4_Pagina4;
/// <summary>
/// Last key of page 4. The next field opens page 5.
/// </summary>
public DevComponents.DotNetBar.ButtonItem btnTastiFunP2R1F5_Pagina4;
/// <summary>
/// Page 5 begins here; same order as the other pages.
/// </summary>
public DevComponents.DotNetBar.ButtonItem btnTastiFunP1R1F3_Pagina5;
public DevComponents.DotNetBar.ButtonItem btnTastiFunP1R1F5_Pagina5;
public DevComponents.DotNetBar.ButtonItem btnTastiFunP1R1F6_Pagina5;
public DevComponents.DotNetBar.ButtonItem btnTastiFunP1R1F7_Pagina5;
public DevComponents.DotNetBar.ButtonItem btnTastiFunP1R1F8_Pagina5;
public DevComponents.DotNetBar.ButtonItem btnTastiFunP1R1F9_Pagina5;
public DevComponents.DotNetBar.ButtonItem btnTastiFunP1R2F2_Pagina5;
public DevComponents.DotNetBar.ButtonItem btnTastiFunP1R2F3_Pagina5;
public DevComponents.DotNetBar.ButtonItem btnTastiFunP1R2F4_Pagina5;
public DevComponents.DotNetBar.ButtonItem btnTastiFunP1R2F5_Pagina5;
public DevComponents.DotNetBar.ButtonItem btnTastiFunP1R2F6_Pagina5;
public DevComponents.DotNetBar.ButtonItem btnTastiFunP1R2F8_Pagina5;
public DevComponents.DotNetBar.ButtonItem btnTastiFunP1R2F9_Pagina5;
public DevComponents.DotNetBar.ButtonItem btnTastiFunP1R3F2_Pagina5;
public DevComponents.DotNetBar.ButtonItem btnTastiFunP1R3F3_Pagina5;
public DevComponents.DotNetBar.ButtonItem btnTastiFunP1R3F4_Pagina5;
public DevComponents.DotNetBar.ButtonItem btnTastiFunP1R3F5_Pagina5;
public DevComponents.DotNetBar.ButtonItem btnTastiFunNewP1R3F4_Pagina5;
public DevComponents.DotNetBar.ButtonItem btnTastiFunNewP1R1F7_Pagina5;
public DevComponents.DotNetBar.ButtonItem btnTastiFunNewP1R2F6_Pagina5;
public DevComponents.DotNetBar.ButtonItem btnTastiFunNewP1R2F7_Pagina5;
public DevComponents.DotNetBar.ButtonItem btnTastiFunNewP1R3F5_Pagina5;
public DevComponents.DotNetBar.ButtonItem btnTastiFunNewP1R3F6_Pagina5;
public DevComponents.DotNetBar.ButtonItem btnTastiFunNewP1R3F7_Pagina5;
public DevComponents.DotNetBar.ButtonItem btnTastiFunNewP1R5F7_Pagina5;
public DevComponents.DotNetBar.ButtonItem btnTastiFunNewP1R6F1_Pagina5;
public DevComponents.DotNetBar.ButtonItem btnTastiFunNewP1R6F2_Pagina5;
public DevComponents.DotNetBar.ButtonItem btnTastiFunNewP1R6F3_Pagina5;
public DevComponents.DotNetBar.ButtonItem btnTastiFunNewP1R6F4_Pagina5;
public DevComponents.DotNetBar.ButtonItem btnTastiFunNewP1R6F5_Pagina5;
public DevComponents.DotNetBar.ButtonItem btnTastiFunNewP1R6F6_Pagina5;
public DevComponents.DotNetBar.ButtonItem btnTastiFunNewP1R6F7_Pagina5;
public DevComponents.DotNetBar.ButtonItem btnTastiFunNewP1R7F1_Pagina5;
public DevComponents.DotNetBar.ButtonItem btnTastiFunNewP1R7F2_Pagina5;
public DevComponents.DotNetBar.ButtonItem btnTastiFunNewP1R7F3_Pagina5;
public DevComponents.DotNetBar.ButtonItem btnTastiFunNewP1R7F4_Pagina5;
public DevComponents.DotNetBar.ButtonItem btnTastiFunNewP1R7F5_Pagina5;
public DevComponents.DotNetBar.ButtonItem btnTastiFunNewP1R7F6_Pagina5;
public DevComponents.DotNetBar.ButtonItem btnTastiFunNewP1R7F7_Pagina5;
public DevComponents.DotNetBar.ButtonItem btnTastiFunP1R4F2_Pagina5;
public DevComponents.DotNetBar.ButtonItem btnTastiFunP1R4F3_Pagina5;
public DevComponents.DotNetBar.ButtonItem btnTastiFunP1R4F4_Pagina5;
public DevComponents.DotNetBar.ButtonItem btnTastiFunP1R4F5_Pagina5;
public DevComponents.DotNetBar.ButtonItem btnTastiFunP1R4F6_Pagina5;
public DevComponents.DotNetBar.ButtonItem btnTastiFunP1R4F7_Pagina5;
public DevComponents.DotNetBar.ButtonItem btnTastiFunP2R1F2_Pagina5;
public DevComponents.DotNetBar.ButtonItem btnTastiFunP2R1F3_Pagina5;
public DevComponents.DotNetBar.ButtonItem btnTastiFunP2R1F4_Pagina5;
/// <summary>
/// Last key of page 5. The next field opens page 6.
/// </summary>
public DevComponents.DotNetBar.ButtonItem btnTastiFunP2R1F5_Pagina5;
/// <summary>
/// Page 6 begins here, the last of the six groups.
/// </summary>
public DevComponents.DotNetBar.ButtonItem btnTastiFunP1R1F3_Pagina6;
public DevComponents.DotNetBar.ButtonItem btnTastiFunP1R1F5_Pagina6;
public DevComponents.DotNetBar.ButtonItem btnTastiFunP1R1F6_Pagina6;
public DevComponents.DotNetBar.ButtonItem btnTastiFunP1R1F7_Pagina6;
public DevComponents.DotNetBar.ButtonItem btnTastiFunP1R1F8_Pagina6;
public DevComponents.DotNetBar.ButtonItem btnTastiFunP1R1F9_Pagina6;
public DevComponents.DotNetBar.ButtonItem btnTastiFunP1R2F2_Pagina6;
public DevComponents.DotNetBar.ButtonItem btnTastiFunP1R2F3_Pagina6;
public DevComponents.DotNetBar.ButtonItem btnTastiFunP1R2F4_Pagina6;
public DevComponents.DotNetBar.ButtonItem btnTastiFunP1R2F5_Pagina6;
public DevComponents.DotNetBar.ButtonItem btnTastiFunP1R2F6_Pagina6;
public DevComponents.DotNetBar.ButtonItem btnTastiFunP1R2F8_Pagina6;
public DevComponents.DotNetBar.ButtonItem btnTastiFunP1R2F9_Pagina6;
public DevComponents.DotNetBar.ButtonItem btnTastiFunP1R3F2_Pagina6;
public DevComponents.DotNetBar.ButtonItem btnTastiFunP1R3F3_Pagina6;
public DevComponents.DotNetBar.ButtonItem btnTastiFunP1R3F4_Pagina6;
public DevComponents.DotNetBar.ButtonItem btnTastiFunP1R3F5_Pagina6;
/// <summary>
/// Opens page 6's New set. As on every page, P1R3F4 appears here a second time, with the prefix.
/// </summary>
public DevComponents.DotNetBar.ButtonItem btnTastiFunNewP1R3F4_Pagina6;
public DevComponents.DotNetBar.ButtonItem btnTastiFunNewP1R1F7_Pagina6;
public DevComponents.DotNetBar.ButtonItem btnTastiFunNewP1R2F6_Pagina6;
public DevComponents.DotNetBar.ButtonItem btnTastiFunNewP1R2F7_Pagina6;
public DevComponents.DotNetBar.ButtonItem btnTastiFunNewP1R3F5_Pagina6;
public DevComponents.DotNetBar.ButtonItem btnTastiFunNewP1R3F6_Pagina6;
public DevComponents.DotNetBar.ButtonItem btnTastiFunNewP1R3F7_Pagina6;
public DevComponents.DotNetBar.ButtonItem btnTastiFunNewP1R5F7_Pagina6;
public DevComponents.DotNetBar.ButtonItem btnTastiFunNewP1R6F1_Pagina6;
public DevComponents.DotNetBar.ButtonItem btnTastiFunNewP1R6F2_Pagina6;
public DevComponents.DotNetBar.ButtonItem btnTastiFunNewP1R6F3_Pagina6;
public DevComponents.DotNetBar.ButtonItem btnTastiFunNewP1R6F4_Pagina6;
public DevComponents.DotNetBar.ButtonItem btnTastiFunNewP1R6F5_Pagina6;
public DevComponents.DotNetBar.ButtonItem btnTastiFunNewP1R6F6_Pagina6;
public DevComponents.DotNetBar.ButtonItem btnTastiFunNewP1R6F7_Pagina6;
public DevComponents.DotNetBar.ButtonItem btnTastiFunNewP1R7F1_Pagina6;
public DevComponents.DotNetBar.ButtonItem btnTastiFunNewP1R7F2_Pagina6;
public DevComponents.DotNetBar.ButtonItem btnTastiFunNewP1R7F3_Pagina6;
public DevComponents.DotNetBar.ButtonItem btnTastiFunNewP1R7F4_Pagina6;
public DevComponents.DotNetBar.ButtonItem btnTastiFunNewP1R7F5_Pagina6;
public DevComponents.DotNetBar.ButtonItem btnTastiFunNewP1R7F6_Pagina6;
public DevComponents.DotNetBar.ButtonItem btnTastiFunNewP1R7F7_Pagina6;
public DevComponents.DotNetBar.ButtonItem btnTastiFunP1R4F2_Pagina6;
public DevComponents.DotNetBar.ButtonItem btnTastiFunP1R4F3_Pagina6;
public DevComponents.DotNetBar.ButtonItem btnTastiFunP1R4F4_Pagina6;
public DevComponents.DotNetBar.ButtonItem btnTastiFunP1R4F5_Pagina6;
public DevComponents.DotNetBar.ButtonItem btnTastiFunP1R4F6_Pagina6;
public DevComponents.DotNetBar.ButtonItem btnTastiFunP1R4F7_Pagina6;
public DevComponents.DotNetBar.ButtonItem btnTastiFunP2R1F2_Pagina6;
public DevComponents.DotNetBar.ButtonItem btnTastiFunP2R1F3_Pagina6;
/// <summary>
/// Second-to-last function key of page 6. Only P2R1F5 follows in the set.
/// </summary>
public DevComponents.DotNetBar.ButtonItem btnTastiFunP2R1F4_Pagina6;
/// <summary>
/// Last of the 294 function-key buttons: page 6, key P2R1F5.
/// </summary>
public DevComponents.DotNetBar.ButtonItem btnTastiFunP2R1F5_Pagina6;
/// <summary>
/// The third split container whose layout is suspended during setup, declared apart from splitListe
/// and splitForzature.
/// </summary>
private System.Windows.Forms.SplitContainer splitSimulator;
/// <summary>
/// Private container constructed right after splitListe, followed by buttonItem22 and buttonItem24.
/// </summary>
private DevComponents.DotNetBar.ItemContainer itemContainer6;
/// <summary>
/// Private button built between itemContainer6 and buttonItem24, before splitForzature.
/// </summary>
private DevComponents.DotNetBar.ButtonItem buttonItem22;
private DevComponents.DotNetBar.ButtonItem buttonItem24;
/// <summary>
/// Its name is the same string as the Text of btnLister and btnEditor, so a text search for it also
/// lands on those two start-menu buttons. Field and texts change independently.
/// </summary>
private DevComponents.DotNetBar.ButtonItem buttonItem7;
/// <summary>
/// buttonItem3 and buttonItem4 are the last components constructed, after splitSimulator and before
/// any BeginInit or SuspendLayout call.
/// </summary>
private DevComponents.DotNetBar.ButtonItem buttonItem3;
/// <summary>
/// Private, like the other designer-named buttons constructed after splitSimulator.
/// </summary>
private DevComponents.DotNetBar.ButtonItem buttonItem4;
}
}
