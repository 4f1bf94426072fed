/*
 * Runs once when the main ribbon form loads and turns the AG_ settings into visible state. It
 * chooses and sizes the logo, wires images and Click handlers onto the _Forzature and
 * _Manutenzione buttons named in the AG_aForzature and AG_aManutenzione lists, fills in localized
 * descriptions, sets tab captions and creates the cutter. Layout sizes and every _Pagina_Click
 * initializer run only when TestIpc returns true, and AG_bManutenzione, reset there, then picks
 * the starting tab. AG_dLogoRatioX and AG_dLogoRatioY are both read and written here. Everything
 * sits in one try block, so any exception skips the remaining steps and leaves _loaded false.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Net.Sockets;

using System.Windows.Forms; 
using Tao.OpenGl;
using DevComponents.DotNetBar; 

using RalneVo.ProgList.v2;
using RalneVo.CadLibrary.v2;
using RalneVo.DigitalSynoptic.v2;
using RalneVo.DBConf.v2;
using RalneVo.CncInizialization.v2;
using RalneVo.SelveZo;
using RalneVo.OptiCutterBase;  
using Infragistics.Win;

namespace BeamBoard
{
    public partial class BeamMainForm : Office2007RibbonForm 
    {        
        #region events  
 
        /// <summary>
        /// Load handler for the form, and its steps run strictly top to bottom. The logo layout
        /// needs the panel sizes, and the button wiring needs the configuration lists already
        /// filled. The tab selection at the end depends on AG_bManutenzione as the TestIpc block
        /// leaves it. Nothing is returned; success shows only as _loaded becoming true on the last
        /// line of the try block.
        /// </summary>
        private void BeamMainForm_Load(object sender, System.EventArgs e)
        {
            // One try covers the whole body. An exception at any step jumps straight to the catch,
            // for example from a non-numeric sMsg, a bad cast from a configuration list or a
            // failing image load. The captions, handlers, window state and _loaded that come after
            // that point are then never set, yet the form still opens.
            try
            {
                string sTmp = "";
                // The form stores itself in Funzioni.frmMain1 before any other Funzioni call in
                // this handler runs, so that static reference is already set whenever those calls
                // execute.
                Funzioni.frmMain1 = this;

                // Debug checkpoints are written only when AG_bDebug is true. They pass increasing
                // numbers, 1 to 6 and then 8, as the second argument, so the last number in the
                // log shows how far the load got. The call that passes 7 and the call in the catch
                // are written whether or not AG_bDebug is set.
                if (AG_bDebug) Funzioni.ScriveDebug("BeamMainForm", 1, 0, "BeamMainForm_Load", "", "", 1, AG_sLingua, false);

                // Local copies of the icon and maintenance directories are passed by ref to
                // AggiungeSep, and the AG_ fields themselves stay unchanged. Every path below is
                // built by plain concatenation, such as sDirIcone + z.Name, so each file load
                // depends on the string exactly as AggiungeSep leaves it.
                string sDirIcone = AG_sDirIcone;
                Funzioni.AggiungeSep(ref sDirIcone);
                string sDirManuten = AG_sDirManuten;
                Funzioni.AggiungeSep(ref sDirManuten);

                // PuliziaReport runs before the logo scan and before any button is wired. If it
                // throws, none of the following setup happens and control goes to the catch.
                PuliziaReport();

                if (AG_bDebug) Funzioni.ScriveDebug("BeamMainForm", 2, 0, "BeamMainForm_Load", "", "", 1, AG_sLingua, false);

                if (AG_bDebug) Funzioni.ScriveDebug("BeamMainForm", 3, 0, "BeamMainForm_Load", "", "", 1, AG_sLingua, false);

                // sFileName and ok carry the result of the logo search into the layout branches.
                // ok stays false when the directory is missing or has no matching file, which
                // sends every AG_bLogo value to the final else branch.
                string sFileName = "";
                bool ok = false;
                // The search order is fixed: all .jpg files first, then .png, then .bmp. Within
                // each extension, the first file whose upper-cased name contains LOGO anywhere
                // wins. For example, MyLogo.png becomes MYLOGO.PNG, where LOGO is found at index
                // 2, so it matches. A Logo.jpg in the same folder would still be chosen instead,
                // because the jpg pass runs first.
                if (System.IO.Directory.Exists(sDirIcone))
                {
                    System.IO.DirectoryInfo di = new System.IO.DirectoryInfo(sDirIcone);
                    // GetFiles does not promise any order, so when two .jpg files both match, this
                    // code does not fix which one is picked. The break stops at the first match
                    // the enumeration returns.
                    foreach (System.IO.FileInfo z in di.GetFiles("*.jpg"))
                    {
                        // The test is a substring search on the upper-cased name, so LOGO, logo
                        // and Logo all match, at the start, middle or end of the name.
                        if (z.Name.ToUpperInvariant().IndexOf("LOGO") >= 0)
                        {
                            sFileName = z.Name;
                            ok = true;
                            break;
                        }
                    }
                    // The png pass runs only while ok is still false, so a hit among the jpg files
                    // is never replaced.
                    if (!ok)
                    {
                        System.IO.DirectoryInfo di2 = new System.IO.DirectoryInfo(sDirIcone);
                        foreach (System.IO.FileInfo z in di2.GetFiles("*.png"))
                        {
                            if (z.Name.ToUpperInvariant().IndexOf("LOGO") >= 0)
                            {
                                sFileName = z.Name;
                                ok = true;
                                break;
                            }
                        }
                    }
                    // The bmp pass is the last one. If it also finds nothing, ok stays false and
                    // the built-in tpa image is used further down.
                    if (!ok)
                    {
                        System.IO.DirectoryInfo di3 = new System.IO.DirectoryInfo(sDirIcone);
                        foreach (System.IO.FileInfo z in di3.GetFiles("*.bmp"))
                        {
                            if (z.Name.ToUpperInvariant().IndexOf("LOGO") >= 0)
                            {
                                sFileName = z.Name;
                                ok = true;
                                break;
                            }
                        }
                    }
                }

                if (AG_bDebug) Funzioni.ScriveDebug("BeamMainForm", 4, 0, "BeamMainForm_Load", "", "", 1, AG_sLingua, false);

                // AG_bLogo selects one of three sizing modes. Any other value, and every value
                // when no logo file was found, falls to the final else. Each of the three modes
                // stores its box-to-image ratios back into AG_dLogoRatioX and AG_dLogoRatioY, the
                // same fields the final branch reads to scale a found image.
                if ((AG_bLogo == 1) && (ok))
                {
                    // Mode 1 keeps the designer size of the picture box and only records the
                    // scale. For example, a box of 200 by 100 and an image of 400 by 100 give
                    // AG_dLogoRatioX 0.5 and AG_dLogoRatioY 1.0. Both operands are cast to double,
                    // which keeps the fraction; integer division would give 0 in the first case.
                    if (System.IO.Directory.Exists(sDirIcone))
                    {
                        // The bitmap from MainPreview.LoadBMP becomes the BackgroundImage, so how
                        // it fills the box depends on the control's BackgroundImageLayout, not on
                        // the ratios computed next. The same loader is used for jpg, png and bmp
                        // names.
                        Bitmap b = MainPreview.LoadBMP(sDirIcone + sFileName);
                        this.pbLogo.BackgroundImage = b;
                        AG_dLogoRatioX = (double)this.pbLogo.Width / (double)b.Width;
                        AG_dLogoRatioY = (double)this.pbLogo.Height / (double)b.Height;
                        // The box is pinned to the bottom of panelDockContainer1, just above the
                        // message bar. With a panel height of 800, a box height of 100 and
                        // AG_nAltezzaBarraMessaggi of 30, Top is 670. Left is not changed in this
                        // mode.
                        this.pbLogo.Top = (this.panelDockContainer1.Height - this.pbLogo.Height - AG_nAltezzaBarraMessaggi);
                    }
                }
                else if ((AG_bLogo == 2) && (ok))
                {
                    // Mode 2 takes the image height but keeps the designer width. Once the new
                    // height is in place, AG_dLogoRatioY comes out as 1.0, while AG_dLogoRatioX
                    // still records the horizontal scale.
                    if (System.IO.Directory.Exists(sDirIcone))
                    {
                        Bitmap b = MainPreview.LoadBMP(sDirIcone + sFileName);
                        this.pbLogo.BackgroundImage = b;

                        int nH = b.Height;
                        // Height must be set before the ratios and Top are computed, because both
                        // read pbLogo.Height. In the other order, the old ratio would be stored
                        // and the box would be placed for its old height.
                        this.pbLogo.Height = nH;

                        AG_dLogoRatioX = (double)this.pbLogo.Width / (double)b.Width;
                        AG_dLogoRatioY = (double)this.pbLogo.Height / (double)b.Height;
                        this.pbLogo.Top = (this.panelDockContainer1.Height - this.pbLogo.Height - AG_nAltezzaBarraMessaggi);
                    }
                }
                else if ((AG_bLogo == 3) && (ok))
                {
                    // Mode 3 sizes the box to the image on both axes, so both ratios become 1.0,
                    // and it anchors the box to the bottom-right corner of the panel.
                    if (System.IO.Directory.Exists(sDirIcone))
                    {
                        Bitmap b = MainPreview.LoadBMP(sDirIcone + sFileName);
                        this.pbLogo.BackgroundImage = b;

                        int nW = b.Width;
                        int nH = b.Height;

                        this.pbLogo.Width = nW;
                        this.pbLogo.Height = nH;

                        AG_dLogoRatioX = (double)this.pbLogo.Width / (double)b.Width;
                        AG_dLogoRatioY = (double)this.pbLogo.Height / (double)b.Height;
                        this.pbLogo.Top = (this.panelDockContainer1.Height - this.pbLogo.Height - AG_nAltezzaBarraMessaggi);
                        // Right alignment: a panel width of 1024 and an image width of 300 give
                        // Left 724, so the right edge of the logo meets the right edge of the
                        // panel.
                        this.pbLogo.Left = (this.panelDockContainer1.Width - this.pbLogo.Width);
                    }
                }
                else
                {
                    // In this branch a found file is scaled with the ratios already held in
                    // AG_dLogoRatioX and AG_dLogoRatioY instead of new ones. For example, an image
                    // of 301 by 120 with both ratios at 0.5 gives 150.5, which the int cast
                    // truncates to 150, and 60, so the box becomes 150 by 60. If those fields
                    // still hold 0, the box ends up 0 by 0.
                    if (ok)
                    {
                        Bitmap b = MainPreview.LoadBMP(sDirIcone + sFileName);
                        this.pbLogo.BackgroundImage = b;
                        this.pbLogo.Width = (int)(b.Width * AG_dLogoRatioX);
                        this.pbLogo.Height = (int)(b.Height * AG_dLogoRatioY);

                        // Left is computed from the new width, so the right edges of logo and
                        // panel line up. Top is set after the inner if and else, once the size is
                        // final.
                        this.pbLogo.Left = (this.panelDockContainer1.Width - this.pbLogo.Width);
                    }
                    else
                    {
                        // When no logo file was found, the built-in tpa resource is shown and the
                        // box keeps its designer size and its Left.
                        this.pbLogo.BackgroundImage = BeamBoard.Properties.Resources.tpa;
                    }

                    // Top is recomputed here for both inner cases, after any size change, so the
                    // box sits directly on the message bar in this branch too.
                    this.pbLogo.Top = (this.panelDockContainer1.Height - this.pbLogo.Height - AG_nAltezzaBarraMessaggi);
                }

                if (AG_bDebug) Funzioni.ScriveDebug("BeamMainForm", 5, 0, "BeamMainForm_Load", "", "", 1, AG_sLingua, false);
                
                // Button setup for _Forzature runs only when that object exists. The png list is
                // read once and reused for every entry. If sDirIcone is missing, filez stays null
                // and each button skips the file lookup, but the resource fallbacks still apply.
                if (_Forzature != null)
                {
                    System.IO.FileInfo[] filez = null;

                    if (System.IO.Directory.Exists(sDirIcone))
                    {
                        System.IO.DirectoryInfo di = new System.IO.DirectoryInfo(sDirIcone);
                        // Only .png files are considered for button images, unlike the logo
                        // search, which also accepts jpg and bmp.
                        filez = di.GetFiles("*.png");                        
                    }

                    // Each AG_aForzature entry names one button through sNomeTasto. Names that are
                    // not listed in the switch are ignored by the default case. A name that
                    // appears twice is processed twice.
                    for (int i = 0; i < AG_aForzature.Count; i++)
                    {
                        // The element is cast out of the list to stForzatura. An element of any
                        // other type throws InvalidCastException and ends the load in the catch.
                        BeamMainForm.stForzatura fz = (BeamMainForm.stForzatura)AG_aForzature[i];

                        // Each case with a fallback image runs three steps in this order: an
                        // optional image from a png whose name starts with sBmp, the resource
                        // fallback, then an optional Click handler. The order matters because the
                        // fallback test reads the Image that the first step may have just set.
                        switch (fz.sNomeTasto)
                        {
                            // Example: with sBmp ABC, the files ABC.PNG, ABC_ON.PNG and XABC.PNG
                            // give IndexOf 0, 0 and 1, so only the first two match. The loop has
                            // no break, so each match loads a new bitmap, and the last match in
                            // enumeration order is the one left on the button.
                            case "btnTastiFunP1R2F3":  
                                // filez is null only when sDirIcone does not exist. An existing
                                // but empty folder gives an empty array, and the loop simply finds
                                // nothing.
                                if ((fz.sBmp != "") && (filez != null))
                                {
                                    foreach (System.IO.FileInfo z in filez)
                                    {
                                        // Only the file name is upper-cased, not sBmp. An sBmp
                                        // that contains lower-case letters therefore matches no
                                        // file, and the button goes to its resource fallback.
                                        if (z.Name.ToUpperInvariant().IndexOf(fz.sBmp) == 0)
                                            _Forzature.btnTastiFunP1R2F3.Image = MainPreview.LoadBMP(sDirIcone + z.Name);
                                    }
                                }

                                // The fallback runs only when sBmp is set and the button still has
                                // no image. An empty sBmp skips both the file lookup and this
                                // fallback, so the button keeps whatever Image it already had.
                                if ((fz.sBmp != "") && (_Forzature.btnTastiFunP1R2F3.Image == null)) _Forzature.btnTastiFunP1R2F3.Image = BeamBoard.Properties.Resources._10___LAMA_OFF;

                                // The handler is added only when nTipo is 1; other values leave
                                // the button without this handler. Events accumulate with +=, so
                                // two entries for the same button with nTipo 1 make a single click
                                // run the handler twice.
                                if (fz.nTipo == 1) _Forzature.btnTastiFunP1R2F3.Click += new System.EventHandler(this._Forzature.btnTastiFunP1R2F3_Click);

                                break;

                            case "btnTastiFunP1R1F6":
                                // This case and those that follow down to btnTastiFunP1R1F3 repeat
                                // the pattern of btnTastiFunP1R2F3. Only the button, its handler
                                // and its built-in fallback image differ.
                                if ((fz.sBmp != "") && (filez != null))
                                {
                                    foreach (System.IO.FileInfo z in filez)
                                    {
                                        if (z.Name.ToUpperInvariant().IndexOf(fz.sBmp) == 0)
                                            _Forzature.btnTastiFunP1R1F6.Image = MainPreview.LoadBMP(sDirIcone + z.Name);
                                    }
                                }

                                if ((fz.sBmp != "") && (_Forzature.btnTastiFunP1R1F6.Image == null)) _Forzature.btnTastiFunP1R1F6.Image = BeamBoard.Properties.Resources._5___LAMA_MAX;

                                // In every case the button is paired with the _Forzature handler
                                // of the same name, so adding a button here means adding a
                                // matching field and handler method with that name.
                                if (fz.nTipo == 1) _Forzature.btnTastiFunP1R1F6.Click += new System.EventHandler(this._Forzature.btnTastiFunP1R1F6_Click);
                                break;

                            case "btnTastiFunP1R1F7":
                                if ((fz.sBmp != "") && (filez != null))
                                {
                                    foreach (System.IO.FileInfo z in filez)
                                    {
                                        if (z.Name.ToUpperInvariant().IndexOf(fz.sBmp) == 0)
                                            _Forzature.btnTastiFunP1R1F7.Image = MainPreview.LoadBMP(sDirIcone + z.Name);
                                    }
                                }

                                if ((fz.sBmp != "") && (_Forzature.btnTastiFunP1R1F7.Image == null)) _Forzature.btnTastiFunP1R1F7.Image = BeamBoard.Properties.Resources._6___SOLCHI;

                                if (fz.nTipo == 1) _Forzature.btnTastiFunP1R1F7.Click += new System.EventHandler(this._Forzature.btnTastiFunP1R1F7_Click);
                                break;

                            case "btnTastiFunP1R1F9":
                                if ((fz.sBmp != "") && (filez != null))
                                {
                                    foreach (System.IO.FileInfo z in filez)
                                    {
                                        if (z.Name.ToUpperInvariant().IndexOf(fz.sBmp) == 0)
                                            _Forzature.btnTastiFunP1R1F9.Image = MainPreview.LoadBMP(sDirIcone + z.Name);
                                    }
                                }

                                if ((fz.sBmp != "") && (_Forzature.btnTastiFunP1R1F9.Image == null)) _Forzature.btnTastiFunP1R1F9.Image = BeamBoard.Properties.Resources._8___INCISORE_OFF;

                                if (fz.nTipo == 1) _Forzature.btnTastiFunP1R1F9.Click += new System.EventHandler(this._Forzature.btnTastiFunP1R1F9_Click);
                                break;

                            case "btnTastiFunP1R2F5":
                                if ((fz.sBmp != "") && (filez != null))
                                {
                                    foreach (System.IO.FileInfo z in filez)
                                    {
                                        if (z.Name.ToUpperInvariant().IndexOf(fz.sBmp) == 0)
                                            _Forzature.btnTastiFunP1R2F5.Image = MainPreview.LoadBMP(sDirIcone + z.Name);
                                    }
                                }

                                if ((fz.sBmp != "") && (_Forzature.btnTastiFunP1R2F5.Image == null)) _Forzature.btnTastiFunP1R2F5.Image = BeamBoard.Properties.Resources._12___CSTT;

                                if (fz.nTipo == 1) _Forzature.btnTastiFunP1R2F5.Click += new System.EventHandler(this._Forzature.btnTastiFunP1R2F5_Click);
                                break;

                            case "btnTastiFunP1R2F2":
                                if ((fz.sBmp != "") && (filez != null))
                                {
                                    foreach (System.IO.FileInfo z in filez)
                                    {
                                        if (z.Name.ToUpperInvariant().IndexOf(fz.sBmp) == 0)
                                            _Forzature.btnTastiFunP1R2F2.Image = MainPreview.LoadBMP(sDirIcone + z.Name);
                                    }
                                }

                                if ((fz.sBmp != "") && (_Forzature.btnTastiFunP1R2F2.Image == null)) _Forzature.btnTastiFunP1R2F2.Image = BeamBoard.Properties.Resources._9___POST_FORMING;

                                if (fz.nTipo == 1) _Forzature.btnTastiFunP1R2F2.Click += new System.EventHandler(this._Forzature.btnTastiFunP1R2F2_Click);
                                break;

                            case "btnTastiFunP1R1F5":
                                if ((fz.sBmp != "") && (filez != null))
                                {
                                    foreach (System.IO.FileInfo z in filez)
                                    {
                                        if (z.Name.ToUpperInvariant().IndexOf(fz.sBmp) == 0)
                                            _Forzature.btnTastiFunP1R1F5.Image = MainPreview.LoadBMP(sDirIcone + z.Name);
                                    }
                                }

                                if ((fz.sBmp != "") && (_Forzature.btnTastiFunP1R1F5.Image == null)) _Forzature.btnTastiFunP1R1F5.Image = BeamBoard.Properties.Resources._4___BORDI_SPORGENTI;

                                if (fz.nTipo == 1) _Forzature.btnTastiFunP1R1F5.Click += new System.EventHandler(this._Forzature.btnTastiFunP1R1F5_Click);
                                break;

                            case "btnTastiFunP1R2F4":
                                if ((fz.sBmp != "") && (filez != null))
                                {
                                    foreach (System.IO.FileInfo z in filez)
                                    {
                                        if (z.Name.ToUpperInvariant().IndexOf(fz.sBmp) == 0)
                                            _Forzature.btnTastiFunP1R2F4.Image = MainPreview.LoadBMP(sDirIcone + z.Name);
                                    }
                                }

                                if ((fz.sBmp != "") && (_Forzature.btnTastiFunP1R2F4.Image == null)) _Forzature.btnTastiFunP1R2F4.Image = BeamBoard.Properties.Resources._11___PINZE_APERTE_CHIUSE;

                                if (fz.nTipo == 1) _Forzature.btnTastiFunP1R2F4.Click += new System.EventHandler(this._Forzature.btnTastiFunP1R2F4_Click);
                                break;

                            case "btnTastiFunP1R1F8":
                                if ((fz.sBmp != "") && (filez != null))
                                {
                                    foreach (System.IO.FileInfo z in filez)
                                    {
                                        if (z.Name.ToUpperInvariant().IndexOf(fz.sBmp) == 0)
                                            _Forzature.btnTastiFunP1R1F8.Image = MainPreview.LoadBMP(sDirIcone + z.Name);
                                    }
                                }

                                if ((fz.sBmp != "") && (_Forzature.btnTastiFunP1R1F8.Image == null)) _Forzature.btnTastiFunP1R1F8.Image = BeamBoard.Properties.Resources._7___ALLINEATORE_ON_OFF;

                                if (fz.nTipo == 1) _Forzature.btnTastiFunP1R1F8.Click += new System.EventHandler(this._Forzature.btnTastiFunP1R1F8_Click);
                                break;

                            case "btnTastiFunP1R4F7":
                                if ((fz.sBmp != "") && (filez != null))
                                {
                                    foreach (System.IO.FileInfo z in filez)
                                    {
                                        if (z.Name.ToUpperInvariant().IndexOf(fz.sBmp) == 0)
                                            _Forzature.btnTastiFunP1R4F7.Image = MainPreview.LoadBMP(sDirIcone + z.Name);
                                    }
                                }

                                // The built-in fallback image is fixed in code for each button.
                                // Changing which resource a button shows means editing its case
                                // here, not the configuration entry.
                                if ((fz.sBmp != "") && (_Forzature.btnTastiFunP1R4F7.Image == null)) _Forzature.btnTastiFunP1R4F7.Image = BeamBoard.Properties.Resources._30___PRESSORE;

                                if (fz.nTipo == 1) _Forzature.btnTastiFunP1R4F7.Click += new System.EventHandler(this._Forzature.btnTastiFunP1R4F7_Click);
                                break;

                            case "btnTastiFunP1R4F6":
                                if ((fz.sBmp != "") && (filez != null))
                                {
                                    foreach (System.IO.FileInfo z in filez)
                                    {
                                        if (z.Name.ToUpperInvariant().IndexOf(fz.sBmp) == 0)
                                            _Forzature.btnTastiFunP1R4F6.Image = MainPreview.LoadBMP(sDirIcone + z.Name);
                                    }
                                }

                                if ((fz.sBmp != "") && (_Forzature.btnTastiFunP1R4F6.Image == null)) _Forzature.btnTastiFunP1R4F6.Image = BeamBoard.Properties.Resources._29___BANDELLE;

                                if (fz.nTipo == 1) _Forzature.btnTastiFunP1R4F6.Click += new System.EventHandler(this._Forzature.btnTastiFunP1R4F6_Click);
                                break;

                            case "btnTastiFunP1R2F6":
                                if ((fz.sBmp != "") && (filez != null))
                                {
                                    foreach (System.IO.FileInfo z in filez)
                                    {
                                        if (z.Name.ToUpperInvariant().IndexOf(fz.sBmp) == 0)
                                            _Forzature.btnTastiFunP1R2F6.Image = MainPreview.LoadBMP(sDirIcone + z.Name);
                                    }
                                }

                                if ((fz.sBmp != "") && (_Forzature.btnTastiFunP1R2F6.Image == null)) _Forzature.btnTastiFunP1R2F6.Image = BeamBoard.Properties.Resources._13___LASER_RECUPERO_TEMPO;

                                if (fz.nTipo == 1) _Forzature.btnTastiFunP1R2F6.Click += new System.EventHandler(this._Forzature.btnTastiFunP1R2F6_Click);
                                break;

                            case "btnTastiFunP1R3F4":
                                if ((fz.sBmp != "") && (filez != null))
                                {
                                    foreach (System.IO.FileInfo z in filez)
                                    {
                                        if (z.Name.ToUpperInvariant().IndexOf(fz.sBmp) == 0)
                                            _Forzature.btnTastiFunP1R3F4.Image = MainPreview.LoadBMP(sDirIcone + z.Name);
                                    }
                                }

                                if ((fz.sBmp != "") && (_Forzature.btnTastiFunP1R3F4.Image == null)) _Forzature.btnTastiFunP1R3F4.Image = BeamBoard.Properties.Resources._15___CARICO_FRONTALE;

                                if (fz.nTipo == 1) _Forzature.btnTastiFunP1R3F4.Click += new System.EventHandler(this._Forzature.btnTastiFunP1R3F4_Click);
                                break;

                            case "btnTastiFunP1R1F3":
                                if ((fz.sBmp != "") && (filez != null))
                                {
                                    foreach (System.IO.FileInfo z in filez)
                                    {
                                        if (z.Name.ToUpperInvariant().IndexOf(fz.sBmp) == 0)
                                            _Forzature.btnTastiFunP1R1F3.Image = MainPreview.LoadBMP(sDirIcone + z.Name);
                                    }
                                }

                                // btnTastiFunP1R1F3 is the last case in the first group with a
                                // built-in fallback image.
                                if ((fz.sBmp != "") && (_Forzature.btnTastiFunP1R1F3.Image == null)) _Forzature.btnTastiFunP1R1F3.Image = BeamBoard.Properties.Resources.STEP_BY_STEP;

                                if (fz.nTipo == 1) _Forzature.btnTastiFunP1R1F3.Click += new System.EventHandler(this._Forzature.btnTastiFunP1R1F3_Click);
                                break;

                            case "btnTastiFunP1R2F8":
                                if ((fz.sBmp != "") && (filez != null))
                                {
                                    foreach (System.IO.FileInfo z in filez)
                                    {
                                        if (z.Name.ToUpperInvariant().IndexOf(fz.sBmp) == 0)
                                            _Forzature.btnTastiFunP1R2F8.Image = MainPreview.LoadBMP(sDirIcone + z.Name);
                                    }
                                }

                                // From btnTastiFunP1R2F8 through btnTastiFunP2R1F5 there is no
                                // resource fallback. If sBmp is set but no png matches, the button
                                // keeps its previous image, which may be none.
                                if (fz.nTipo == 1) _Forzature.btnTastiFunP1R2F8.Click += new System.EventHandler(this._Forzature.btnTastiFunP1R2F8_Click);
                                break;

                            case "btnTastiFunP1R2F9":
                                if ((fz.sBmp != "") && (filez != null))
                                {
                                    foreach (System.IO.FileInfo z in filez)
                                    {
                                        if (z.Name.ToUpperInvariant().IndexOf(fz.sBmp) == 0)
                                            _Forzature.btnTastiFunP1R2F9.Image = MainPreview.LoadBMP(sDirIcone + z.Name);
                                    }
                                }

                                if (fz.nTipo == 1) _Forzature.btnTastiFunP1R2F9.Click += new System.EventHandler(this._Forzature.btnTastiFunP1R2F9_Click);
                                break;

                            case "btnTastiFunP1R3F2":
                                if ((fz.sBmp != "") && (filez != null))
                                {
                                    foreach (System.IO.FileInfo z in filez)
                                    {
                                        if (z.Name.ToUpperInvariant().IndexOf(fz.sBmp) == 0)
                                            _Forzature.btnTastiFunP1R3F2.Image = MainPreview.LoadBMP(sDirIcone + z.Name);
                                    }
                                }

                                if (fz.nTipo == 1) _Forzature.btnTastiFunP1R3F2.Click += new System.EventHandler(this._Forzature.btnTastiFunP1R3F2_Click);
                                break;

                            case "btnTastiFunP1R3F3":
                                if ((fz.sBmp != "") && (filez != null))
                                {
                                    foreach (System.IO.FileInfo z in filez)
                                    {
                                        if (z.Name.ToUpperInvariant().IndexOf(fz.sBmp) == 0)
                                            _Forzature.btnTastiFunP1R3F3.Image = MainPreview.LoadBMP(sDirIcone + z.Name);
                                    }
                                }

                                if (fz.nTipo == 1) _Forzature.btnTastiFunP1R3F3.Click += new System.EventHandler(this._Forzature.btnTastiFunP1R3F3_Click);
                                break;

                            case "btnTastiFunP1R3F5":
                                if ((fz.sBmp != "") && (filez != null))
                                {
                                    foreach (System.IO.FileInfo z in filez)
                                    {
                                        if (z.Name.ToUpperInvariant().IndexOf(fz.sBmp) == 0)
                                            _Forzature.btnTastiFunP1R3F5.Image = MainPreview.LoadBMP(sDirIcone + z.Name);
                                    }
                                }

                                if (fz.nTipo == 1) _Forzature.btnTastiFunP1R3F5.Click += new System.EventHandler(this._Forzature.btnTastiFunP1R3F5_Click);
                                break;

                            case "btnTastiFunP1R4F2":
                                if ((fz.sBmp != "") && (filez != null))
                                {
                                    foreach (System.IO.FileInfo z in filez)
                                    {
                                        if (z.Name.ToUpperInvariant().IndexOf(fz.sBmp) == 0)
                                            _Forzature.btnTastiFunP1R4F2.Image = MainPreview.LoadBMP(sDirIcone + z.Name);
                                    }
                                }

                                if (fz.nTipo == 1) _Forzature.btnTastiFunP1R4F2.Click += new System.EventHandler(this._Forzature.btnTastiFunP1R4F2_Click);
                                break;

                            case "btnTastiFunP1R4F5":
                                if ((fz.sBmp != "") && (filez != null))
                                {
                                    foreach (System.IO.FileInfo z in filez)
                                    {
                                        if (z.Name.ToUpperInvariant().IndexOf(fz.sBmp) == 0)
                                            _Forzature.btnTastiFunP1R4F5.Image = MainPreview.LoadBMP(sDirIcone + z.Name);
                                    }
                                }

                                if (fz.nTipo == 1) _Forzature.btnTastiFunP1R4F5.Click += new System.EventHandler(this._Forzature.btnTastiFunP1R4F5_Click);
                                break;

                            case "btnTastiFunP1R4F3":
                                if ((fz.sBmp != "") && (filez != null))
                                {
                                    foreach (System.IO.FileInfo z in filez)
                                    {
                                        if (z.Name.ToUpperInvariant().IndexOf(fz.sBmp) == 0)
                                            _Forzature.btnTastiFunP1R4F3.Image = MainPreview.LoadBMP(sDirIcone + z.Name);
                                    }
                                }

                                if (fz.nTipo == 1) _Forzature.btnTastiFunP1R4F3.Click += new System.EventHandler(this._Forzature.btnTastiFunP1R4F3_Click);
                                break;

                            case "btnTastiFunP1R4F4":
                                if ((fz.sBmp != "") && (filez != null))
                                {
                                    foreach (System.IO.FileInfo z in filez)
                                    {
                                        if (z.Name.ToUpperInvariant().IndexOf(fz.sBmp) == 0)
                                            _Forzature.btnTastiFunP1R4F4.Image = MainPreview.LoadBMP(sDirIcone + z.Name);
                                    }
                                }

                                if (fz.nTipo == 1) _Forzature.btnTastiFunP1R4F4.Click += new System.EventHandler(this._Forzature.btnTastiFunP1R4F4_Click);
                                break;

                            case "btnTastiFunP2R1F2":
                                if ((fz.sBmp != "") && (filez != null))
                                {
                                    foreach (System.IO.FileInfo z in filez)
                                    {
                                        if (z.Name.ToUpperInvariant().IndexOf(fz.sBmp) == 0)
                                            _Forzature.btnTastiFunP2R1F2.Image = MainPreview.LoadBMP(sDirIcone + z.Name);
                                    }
                                }

                                // The btnTastiFunP2 entries follow the same rules as the P1
                                // entries just before them: a png lookup when sBmp is set, then a
                                // handler when nTipo is 1.
                                if (fz.nTipo == 1) _Forzature.btnTastiFunP2R1F2.Click += new System.EventHandler(this._Forzature.btnTastiFunP2R1F2_Click);
                                break;

                            case "btnTastiFunP2R1F3":
                                if ((fz.sBmp != "") && (filez != null))
                                {
                                    foreach (System.IO.FileInfo z in filez)
                                    {
                                        if (z.Name.ToUpperInvariant().IndexOf(fz.sBmp) == 0)
                                            _Forzature.btnTastiFunP2R1F3.Image = MainPreview.LoadBMP(sDirIcone + z.Name);
                                    }
                                }

                                if (fz.nTipo == 1) _Forzature.btnTastiFunP2R1F3.Click += new System.EventHandler(this._Forzature.btnTastiFunP2R1F3_Click);
                                break;

                            case "btnTastiFunP2R1F4":
                                if ((fz.sBmp != "") && (filez != null))
                                {
                                    foreach (System.IO.FileInfo z in filez)
                                    {
                                        if (z.Name.ToUpperInvariant().IndexOf(fz.sBmp) == 0)
                                            _Forzature.btnTastiFunP2R1F4.Image = MainPreview.LoadBMP(sDirIcone + z.Name);
                                    }
                                }

                                if (fz.nTipo == 1) _Forzature.btnTastiFunP2R1F4.Click += new System.EventHandler(this._Forzature.btnTastiFunP2R1F4_Click);
                                break;

                            case "btnTastiFunP2R1F5":
                                if ((fz.sBmp != "") && (filez != null))
                                {
                                    foreach (System.IO.FileInfo z in filez)
                                    {
                                        if (z.Name.ToUpperInvariant().IndexOf(fz.sBmp) == 0)
                                            _Forzature.btnTastiFunP2R1F5.Image = MainPreview.LoadBMP(sDirIcone + z.Name);
                                    }
                                }

                                if (fz.nTipo == 1) _Forzature.btnTastiFunP2R1F5.Click += new System.EventHandler(this._Forzature.btnTastiFunP2R1F5_Click);
                                break;

                            // ------------- Estensione NewF Staffe nel Pulpito - Gestione Aggiuntiva ------------ //
                            case "btnTastiFunNewP1R3F4":                              
                                // btnTastiFunNewP1R3F4 is the only button in the second group with
                                // a resource fallback. The other New buttons behave like
                                // btnTastiFunP1R2F8: no match leaves the image as it was.
                                if ((fz.sBmp != "") && (filez != null))
                                {
                                    foreach (System.IO.FileInfo z in filez)
                                    {
                                        if (z.Name.ToUpperInvariant().IndexOf(fz.sBmp) == 0)
                                            _Forzature.btnTastiFunNewP1R3F4.Image = MainPreview.LoadBMP(sDirIcone + z.Name);
                                    }
                                }

                                // The fallback for btnTastiFunNewP1R3F4 uses its own resource and
                                // is set only when sBmp is non-empty and no png matched.
                                if ((fz.sBmp != "") && (_Forzature.btnTastiFunNewP1R3F4.Image == null)) _Forzature.btnTastiFunNewP1R3F4.Image = BeamBoard.Properties.Resources._14___PIANI_A_VELO;

                                if (fz.nTipo == 1) _Forzature.btnTastiFunNewP1R3F4.Click += new System.EventHandler(this._Forzature.btnTastiFunNewP1R3F4_Click);
                                break;

                            case "btnTastiFunNewP1R1F7":
                                if ((fz.sBmp != "") && (filez != null))
                                {
                                    foreach (System.IO.FileInfo z in filez)
                                    {
                                        if (z.Name.ToUpperInvariant().IndexOf(fz.sBmp) == 0)
                                            _Forzature.btnTastiFunNewP1R1F7.Image = MainPreview.LoadBMP(sDirIcone + z.Name);
                                    }
                                }
 
                                if (fz.nTipo == 1) _Forzature.btnTastiFunNewP1R1F7.Click += new System.EventHandler(this._Forzature.btnTastiFunNewP1R1F7_Click);
                                break;

                            case "btnTastiFunNewP1R2F6":
                                if ((fz.sBmp != "") && (filez != null))
                                {
                                    foreach (System.IO.FileInfo z in filez)
                                    {
                                        if (z.Name.ToUpperInvariant().IndexOf(fz.sBmp) == 0)
                                            _Forzature.btnTastiFunNewP1R2F6.Image = MainPreview.LoadBMP(sDirIcone + z.Name);
                                    }
                                }

                                if (fz.nTipo == 1) _Forzature.btnTastiFunNewP1R2F6.Click += new System.EventHandler(this._Forzature.btnTastiFunNewP1R2F6_Click);
                                break;

                            case "btnTastiFunNewP1R2F7":
                                if ((fz.sBmp != "") && (filez != null))
                                {
                                    foreach (System.IO.FileInfo z in filez)
                                    {
                                        if (z.Name.ToUpperInvariant().IndexOf(fz.sBmp) == 0)
                                            _Forzature.btnTastiFunNewP1R2F7.Image = MainPreview.LoadBMP(sDirIcone + z.Name);
                                    }
                                }

                                if (fz.nTipo == 1) _Forzature.btnTastiFunNewP1R2F7.Click += new System.EventHandler(this._Forzature.btnTastiFunNewP1R2F7_Click);
                                break;

                            case "btnTastiFunNewP1R3F5":
                                if ((fz.sBmp != "") && (filez != null))
                                {
                                    foreach (System.IO.FileInfo z in filez)
                                    {
                                        if (z.Name.ToUpperInvariant().IndexOf(fz.sBmp) == 0)
                                            _Forzature.btnTastiFunNewP1R3F5.Image = MainPreview.LoadBMP(sDirIcone + z.Name);
                                    }
                                }

                                if (fz.nTipo == 1) _Forzature.btnTastiFunNewP1R3F5.Click += new System.EventHandler(this._Forzature.btnTastiFunNewP1R3F5_Click);
                                break;

                            case "btnTastiFunNewP1R3F6":
                                if ((fz.sBmp != "") && (filez != null))
                                {
                                    foreach (System.IO.FileInfo z in filez)
                                    {
                                        if (z.Name.ToUpperInvariant().IndexOf(fz.sBmp) == 0)
                                            _Forzature.btnTastiFunNewP1R3F6.Image = MainPreview.LoadBMP(sDirIcone + z.Name);
                                    }
                                }

                                if (fz.nTipo == 1) _Forzature.btnTastiFunNewP1R3F6.Click += new System.EventHandler(this._Forzature.btnTastiFunNewP1R3F6_Click);
                                break;

                            case "btnTastiFunNewP1R3F7":
                                if ((fz.sBmp != "") && (filez != null))
                                {
                                    foreach (System.IO.FileInfo z in filez)
                                    {
                                        if (z.Name.ToUpperInvariant().IndexOf(fz.sBmp) == 0)
                                            _Forzature.btnTastiFunNewP1R3F7.Image = MainPreview.LoadBMP(sDirIcone + z.Name);
                                    }
                                }

                                if (fz.nTipo == 1) _Forzature.btnTastiFunNewP1R3F7.Click += new System.EventHandler(this._Forzature.btnTastiFunNewP1R3F7_Click);
                                break;

                            case "btnTastiFunNewP1R5F7":
                                if ((fz.sBmp != "") && (filez != null))
                                {
                                    foreach (System.IO.FileInfo z in filez)
                                    {
                                        if (z.Name.ToUpperInvariant().IndexOf(fz.sBmp) == 0)
                                            _Forzature.btnTastiFunNewP1R5F7.Image = MainPreview.LoadBMP(sDirIcone + z.Name);
                                    }
                                } 

                                if (fz.nTipo == 1) _Forzature.btnTastiFunNewP1R5F7.Click += new System.EventHandler(this._Forzature.btnTastiFunNewP1R5F7_Click);
                                break;

                            case "btnTastiFunNewP1R6F1":
                                if ((fz.sBmp != "") && (filez != null))
                                {
                                    foreach (System.IO.FileInfo z in filez)
                                    {
                                        if (z.Name.ToUpperInvariant().IndexOf(fz.sBmp) == 0)
                                            _Forzature.btnTastiFunNewP1R6F1.Image = MainPreview.LoadBMP(sDirIcone + z.Name);
                                    }
                                }

                                if (fz.nTipo == 1) _Forzature.btnTastiFunNewP1R6F1.Click += new System.EventHandler(this._Forzature.btnTastiFunNewP1R6F1_Click);
                                break;

                            case "btnTastiFunNewP1R6F2":
                                if ((fz.sBmp != "") && (filez != null))
                                {
                                    foreach (System.IO.FileInfo z in filez)
                                    {
                                        if (z.Name.ToUpperInvariant().IndexOf(fz.sBmp) == 0)
                                            _Forzature.btnTastiFunNewP1R6F2.Image = MainPreview.LoadBMP(sDirIcone + z.Name);
                                    }
                                }

                                if (fz.nTipo == 1) _Forzature.btnTastiFunNewP1R6F2.Click += new System.EventHandler(this._Forzature.btnTastiFunNewP1R6F2_Click);
                                break;

                            case "btnTastiFunNewP1R6F3":
                                if ((fz.sBmp != "") && (filez != null))
                                {
                                    foreach (System.IO.FileInfo z in filez)
                                    {
                                        if (z.Name.ToUpperInvariant().IndexOf(fz.sBmp) == 0)
                                            _Forzature.btnTastiFunNewP1R6F3.Image = MainPreview.LoadBMP(sDirIcone + z.Name);
                                    }
                                }

                                if (fz.nTipo == 1) _Forzature.btnTastiFunNewP1R6F3.Click += new System.EventHandler(this._Forzature.btnTastiFunNewP1R6F3_Click);
                                break;

                            case "btnTastiFunNewP1R6F4":
                                if ((fz.sBmp != "") && (filez != null))
                                {
                                    foreach (System.IO.FileInfo z in filez)
                                    {
                                        if (z.Name.ToUpperInvariant().IndexOf(fz.sBmp) == 0)
                                            _Forzature.btnTastiFunNewP1R6F4.Image = MainPreview.LoadBMP(sDirIcone + z.Name);
                                    }
                                }

                                if (fz.nTipo == 1) _Forzature.btnTastiFunNewP1R6F4.Click += new System.EventHandler(this._Forzature.btnTastiFunNewP1R6F4_Click);
                                break;

                            case "btnTastiFunNewP1R6F5":
                                if ((fz.sBmp != "") && (filez != null))
                                {
                                    foreach (System.IO.FileInfo z in filez)
                                    {
                                        if (z.Name.ToUpperInvariant().IndexOf(fz.sBmp) == 0)
                                            _Forzature.btnTastiFunNewP1R6F5.Image = MainPreview.LoadBMP(sDirIcone + z.Name);
                                    }
                                }

                                if (fz.nTipo == 1) _Forzature.btnTastiFunNewP1R6F5.Click += new System.EventHandler(this._Forzature.btnTastiFunNewP1R6F5_Click);
                                break;

                            case "btnTastiFunNewP1R6F6":
                                if ((fz.sBmp != "") && (filez != null))
                                {
                                    foreach (System.IO.FileInfo z in filez)
                                    {
                                        if (z.Name.ToUpperInvariant().IndexOf(fz.sBmp) == 0)
                                            _Forzature.btnTastiFunNewP1R6F6.Image = MainPreview.LoadBMP(sDirIcone + z.Name);
                                    }
                                }

                                if (fz.nTipo == 1) _Forzature.btnTastiFunNewP1R6F6.Click += new System.EventHandler(this._Forzature.btnTastiFunNewP1R6F6_Click);
                                break;

                            case "btnTastiFunNewP1R6F7":
                                if ((fz.sBmp != "") && (filez != null))
                                {
                                    foreach (System.IO.FileInfo z in filez)
                                    {
                                        if (z.Name.ToUpperInvariant().IndexOf(fz.sBmp) == 0)
                                            _Forzature.btnTastiFunNewP1R6F7.Image = MainPreview.LoadBMP(sDirIcone + z.Name);
                                    }
                                }

                                if (fz.nTipo == 1) _Forzature.btnTastiFunNewP1R6F7.Click += new System.EventHandler(this._Forzature.btnTastiFunNewP1R6F7_Click);
                                break;

                            case "btnTastiFunNewP1R7F1":
                                if ((fz.sBmp != "") && (filez != null))
                                {
                                    foreach (System.IO.FileInfo z in filez)
                                    {
                                        if (z.Name.ToUpperInvariant().IndexOf(fz.sBmp) == 0)
                                            _Forzature.btnTastiFunNewP1R7F1.Image = MainPreview.LoadBMP(sDirIcone + z.Name);
                                    }
                                }

                                if (fz.nTipo == 1) _Forzature.btnTastiFunNewP1R7F1.Click += new System.EventHandler(this._Forzature.btnTastiFunNewP1R7F1_Click);
                                break;

                            case "btnTastiFunNewP1R7F2":
                                if ((fz.sBmp != "") && (filez != null))
                                {
                                    foreach (System.IO.FileInfo z in filez)
                                    {
                                        if (z.Name.ToUpperInvariant().IndexOf(fz.sBmp) == 0)
                                            _Forzature.btnTastiFunNewP1R7F2.Image = MainPreview.LoadBMP(sDirIcone + z.Name);
                                    }
                                }

                                if (fz.nTipo == 1) _Forzature.btnTastiFunNewP1R7F2.Click += new System.EventHandler(this._Forzature.btnTastiFunNewP1R7F2_Click);
                                break;

                            case "btnTastiFunNewP1R7F3":
                                if ((fz.sBmp != "") && (filez != null))
                                {
                                    foreach (System.IO.FileInfo z in filez)
                                    {
                                        if (z.Name.ToUpperInvariant().IndexOf(fz.sBmp) == 0)
                                            _Forzature.btnTastiFunNewP1R7F3.Image = MainPreview.LoadBMP(sDirIcone + z.Name);
                                    }
                                }

                                if (fz.nTipo == 1) _Forzature.btnTastiFunNewP1R7F3.Click += new System.EventHandler(this._Forzature.btnTastiFunNewP1R7F3_Click);
                                break;

                            case "btnTastiFunNewP1R7F4":
                                if ((fz.sBmp != "") && (filez != null))
                                {
                                    foreach (System.IO.FileInfo z in filez)
                                    {
                                        if (z.Name.ToUpperInvariant().IndexOf(fz.sBmp) == 0)
                                            _Forzature.btnTastiFunNewP1R7F4.Image = MainPreview.LoadBMP(sDirIcone + z.Name);
                                    }
                                }

                                if (fz.nTipo == 1) _Forzature.btnTastiFunNewP1R7F4.Click += new System.EventHandler(this._Forzature.btnTastiFunNewP1R7F4_Click);
                                break;

                            case "btnTastiFunNewP1R7F5":
                                if ((fz.sBmp != "") && (filez != null))
                                {
                                    foreach (System.IO.FileInfo z in filez)
                                    {
                                        if (z.Name.ToUpperInvariant().IndexOf(fz.sBmp) == 0)
                                            _Forzature.btnTastiFunNewP1R7F5.Image = MainPreview.LoadBMP(sDirIcone + z.Name);
                                    }
                                }

                                if (fz.nTipo == 1) _Forzature.btnTastiFunNewP1R7F5.Click += new System.EventHandler(this._Forzature.btnTastiFunNewP1R7F5_Click);
                                break;

                            case "btnTastiFunNewP1R7F6":
                                if ((fz.sBmp != "") && (filez != null))
                                {
                                    foreach (System.IO.FileInfo z in filez)
                                    {
                                        if (z.Name.ToUpperInvariant().IndexOf(fz.sBmp) == 0)
                                            _Forzature.btnTastiFunNewP1R7F6.Image = MainPreview.LoadBMP(sDirIcone + z.Name);
                                    }
                                }

                                if (fz.nTipo == 1) _Forzature.btnTastiFunNewP1R7F6.Click += new System.EventHandler(this._Forzature.btnTastiFunNewP1R7F6_Click);
                                break;

                            case "btnTastiFunNewP1R7F7":
                                if ((fz.sBmp != "") && (filez != null))
                                {
                                    foreach (System.IO.FileInfo z in filez)
                                    {
                                        if (z.Name.ToUpperInvariant().IndexOf(fz.sBmp) == 0)
                                            _Forzature.btnTastiFunNewP1R7F7.Image = MainPreview.LoadBMP(sDirIcone + z.Name);
                                    }
                                }

                                if (fz.nTipo == 1) _Forzature.btnTastiFunNewP1R7F7.Click += new System.EventHandler(this._Forzature.btnTastiFunNewP1R7F7_Click);
                                break;
                            // Unknown sNomeTasto values reach this default and have no effect. A
                            // misspelled name in the configuration leaves that button without an
                            // image or handler and raises no error.
                            default:
                                break;
                        }

                    }

                    // A second pass over the same list fills sDescr from the numeric id in sMsg,
                    // in the language AG_sLingua. It runs after the wiring loop, so the
                    // descriptions are still unset while the switch above runs.
                    sTmp = "";
                    for (int i = 0; i < AG_aForzature.Count; i++)
                    {
                        BeamMainForm.stForzatura fz = (BeamMainForm.stForzatura)AG_aForzature[i];
                        // Convert.ToInt32 turns a null sMsg into 0. It throws FormatException on
                        // text such as 12a and OverflowException on values outside the int range,
                        // and either exception aborts the load in the catch.
                        Funzioni.RisorsaStringa2(Convert.ToInt32(fz.sMsg), AG_sLingua, out sTmp);
                        fz.sDescr = sTmp;
                        // The updated copy is stored back at index i. When stForzatura is a value
                        // type, fz is a copy of the boxed element, and without this store the new
                        // sDescr would be lost.
                        AG_aForzature[i] = fz;
                    }
                }

                // The _Manutenzione setup mirrors the wiring above but only attaches Click
                // handlers. No images are loaded and nTipo is not checked, so every recognised
                // name gets its handler.
                if (_Manutenzione != null)
                {
                    for (int i = 0; i < AG_aManutenzione.Count; i++)
                    {
                        BeamMainForm.stManutenzione mz = (BeamMainForm.stManutenzione)AG_aManutenzione[i];

                        // Forty-nine names are recognised, btnTastiManR1C1 through
                        // btnTastiManR7C7, each paired with the _Manutenzione handler of the same
                        // name. Any other name falls to the default case and is ignored.
                        switch (mz.sNomeTasto)
                        {
                            case "btnTastiManR1C1":
                                // As with the _Forzature buttons, a duplicated entry attaches the
                                // same handler again, so one click then runs it twice.
                                _Manutenzione.btnTastiManR1C1.Click += new System.EventHandler(this._Manutenzione.btnTastiManR1C1_Click);
                                break;

                            case "btnTastiManR1C2":
                                _Manutenzione.btnTastiManR1C2.Click += new System.EventHandler(this._Manutenzione.btnTastiManR1C2_Click);
                                break;

                            case "btnTastiManR1C3":
                                _Manutenzione.btnTastiManR1C3.Click += new System.EventHandler(this._Manutenzione.btnTastiManR1C3_Click);
                                break;

                            case "btnTastiManR1C4":
                                _Manutenzione.btnTastiManR1C4.Click += new System.EventHandler(this._Manutenzione.btnTastiManR1C4_Click);
                                break;

                            case "btnTastiManR1C5":
                                _Manutenzione.btnTastiManR1C5.Click += new System.EventHandler(this._Manutenzione.btnTastiManR1C5_Click);
                                break;

                            case "btnTastiManR1C6":
                                _Manutenzione.btnTastiManR1C6.Click += new System.EventHandler(this._Manutenzione.btnTastiManR1C6_Click);
                                break;

                            case "btnTastiManR1C7":
                                _Manutenzione.btnTastiManR1C7.Click += new System.EventHandler(this._Manutenzione.btnTastiManR1C7_Click);
                                break;

                            case "btnTastiManR2C1":
                                _Manutenzione.btnTastiManR2C1.Click += new System.EventHandler(this._Manutenzione.btnTastiManR2C1_Click);
                                break;

                            case "btnTastiManR2C2":
                                _Manutenzione.btnTastiManR2C2.Click += new System.EventHandler(this._Manutenzione.btnTastiManR2C2_Click);
                                break;

                            case "btnTastiManR2C3":
                                _Manutenzione.btnTastiManR2C3.Click += new System.EventHandler(this._Manutenzione.btnTastiManR2C3_Click);
                                break;

                            case "btnTastiManR2C4":
                                _Manutenzione.btnTastiManR2C4.Click += new System.EventHandler(this._Manutenzione.btnTastiManR2C4_Click);
                                break;

                            case "btnTastiManR2C5":
                                _Manutenzione.btnTastiManR2C5.Click += new System.EventHandler(this._Manutenzione.btnTastiManR2C5_Click);
                                break;

                            case "btnTastiManR2C6":
                                _Manutenzione.btnTastiManR2C6.Click += new System.EventHandler(this._Manutenzione.btnTastiManR2C6_Click);
                                break;

                            case "btnTastiManR2C7":
                                _Manutenzione.btnTastiManR2C7.Click += new System.EventHandler(this._Manutenzione.btnTastiManR2C7_Click);
                                break;

                            case "btnTastiManR3C1":
                                _Manutenzione.btnTastiManR3C1.Click += new System.EventHandler(this._Manutenzione.btnTastiManR3C1_Click);
                                break;

                            case "btnTastiManR3C2":
                                _Manutenzione.btnTastiManR3C2.Click += new System.EventHandler(this._Manutenzione.btnTastiManR3C2_Click);
                                break;

                            case "btnTastiManR3C3":
                                _Manutenzione.btnTastiManR3C3.Click += new System.EventHandler(this._Manutenzione.btnTastiManR3C3_Click);
                                break;

                            case "btnTastiManR3C4":
                                _Manutenzione.btnTastiManR3C4.Click += new System.EventHandler(this._Manutenzione.btnTastiManR3C4_Click);
                                break;

                            case "btnTastiManR3C5":
                                _Manutenzione.btnTastiManR3C5.Click += new System.EventHandler(this._Manutenzione.btnTastiManR3C5_Click);
                                break;

                            case "btnTastiManR3C6":
                                _Manutenzione.btnTastiManR3C6.Click += new System.EventHandler(this._Manutenzione.btnTastiManR3C6_Click);
                                break;

                            case "btnTastiManR3C7":
                                _Manutenzione.btnTastiManR3C7.Click += new System.EventHandler(this._Manutenzione.btnTastiManR3C7_Click);
                                break;

                            case "btnTastiManR4C1":
                                _Manutenzione.btnTastiManR4C1.Click += new System.EventHandler(this._Manutenzione.btnTastiManR4C1_Click);
                                break;

                            case "btnTastiManR4C2":
                                _Manutenzione.btnTastiManR4C2.Click += new System.EventHandler(this._Manutenzione.btnTastiManR4C2_Click);
                                break;

                            case "btnTastiManR4C3":
                                _Manutenzione.btnTastiManR4C3.Click += new System.EventHandler(this._Manutenzione.btnTastiManR4C3_Click);
                                break;

                            case "btnTastiManR4C4":
                                _Manutenzione.btnTastiManR4C4.Click += new System.EventHandler(this._Manutenzione.btnTastiManR4C4_Click);
                                break;

                            case "btnTastiManR4C5":
                                _Manutenzione.btnTastiManR4C5.Click += new System.EventHandler(this._Manutenzione.btnTastiManR4C5_Click);
                                break;

                            case "btnTastiManR4C6":
                                _Manutenzione.btnTastiManR4C6.Click += new System.EventHandler(this._Manutenzione.btnTastiManR4C6_Click);
                                break;

                            case "btnTastiManR4C7":
                                _Manutenzione.btnTastiManR4C7.Click += new System.EventHandler(this._Manutenzione.btnTastiManR4C7_Click);
                                break;

                            case "btnTastiManR5C1":
                                _Manutenzione.btnTastiManR5C1.Click += new System.EventHandler(this._Manutenzione.btnTastiManR5C1_Click);
                                break;

                            case "btnTastiManR5C2":
                                _Manutenzione.btnTastiManR5C2.Click += new System.EventHandler(this._Manutenzione.btnTastiManR5C2_Click);
                                break;

                            case "btnTastiManR5C3":
                                _Manutenzione.btnTastiManR5C3.Click += new System.EventHandler(this._Manutenzione.btnTastiManR5C3_Click);
                                break;

                            case "btnTastiManR5C4":
                                _Manutenzione.btnTastiManR5C4.Click += new System.EventHandler(this._Manutenzione.btnTastiManR5C4_Click);
                                break;

                            case "btnTastiManR5C5":
                                _Manutenzione.btnTastiManR5C5.Click += new System.EventHandler(this._Manutenzione.btnTastiManR5C5_Click);
                                break;

                            case "btnTastiManR5C6":
                                _Manutenzione.btnTastiManR5C6.Click += new System.EventHandler(this._Manutenzione.btnTastiManR5C6_Click);
                                break;

                            case "btnTastiManR5C7":
                                _Manutenzione.btnTastiManR5C7.Click += new System.EventHandler(this._Manutenzione.btnTastiManR5C7_Click);
                                break;

                            case "btnTastiManR6C1":
                                _Manutenzione.btnTastiManR6C1.Click += new System.EventHandler(this._Manutenzione.btnTastiManR6C1_Click);
                                break;

                            case "btnTastiManR6C2":
                                _Manutenzione.btnTastiManR6C2.Click += new System.EventHandler(this._Manutenzione.btnTastiManR6C2_Click);
                                break;

                            case "btnTastiManR6C3":
                                _Manutenzione.btnTastiManR6C3.Click += new System.EventHandler(this._Manutenzione.btnTastiManR6C3_Click);
                                break;

                            case "btnTastiManR6C4":
                                _Manutenzione.btnTastiManR6C4.Click += new System.EventHandler(this._Manutenzione.btnTastiManR6C4_Click);
                                break;

                            case "btnTastiManR6C5":
                                _Manutenzione.btnTastiManR6C5.Click += new System.EventHandler(this._Manutenzione.btnTastiManR6C5_Click);
                                break;

                            case "btnTastiManR6C6":
                                _Manutenzione.btnTastiManR6C6.Click += new System.EventHandler(this._Manutenzione.btnTastiManR6C6_Click);
                                break;

                            case "btnTastiManR6C7":
                                _Manutenzione.btnTastiManR6C7.Click += new System.EventHandler(this._Manutenzione.btnTastiManR6C7_Click);
                                break;

                            case "btnTastiManR7C1":
                                _Manutenzione.btnTastiManR7C1.Click += new System.EventHandler(this._Manutenzione.btnTastiManR7C1_Click);
                                break;

                            case "btnTastiManR7C2":
                                _Manutenzione.btnTastiManR7C2.Click += new System.EventHandler(this._Manutenzione.btnTastiManR7C2_Click);
                                break;

                            case "btnTastiManR7C3":
                                _Manutenzione.btnTastiManR7C3.Click += new System.EventHandler(this._Manutenzione.btnTastiManR7C3_Click);
                                break;

                            case "btnTastiManR7C4":
                                _Manutenzione.btnTastiManR7C4.Click += new System.EventHandler(this._Manutenzione.btnTastiManR7C4_Click);
                                break;

                            case "btnTastiManR7C5":
                                _Manutenzione.btnTastiManR7C5.Click += new System.EventHandler(this._Manutenzione.btnTastiManR7C5_Click);
                                break;

                            case "btnTastiManR7C6":
                                _Manutenzione.btnTastiManR7C6.Click += new System.EventHandler(this._Manutenzione.btnTastiManR7C6_Click);
                                break;

                            case "btnTastiManR7C7":
                                _Manutenzione.btnTastiManR7C7.Click += new System.EventHandler(this._Manutenzione.btnTastiManR7C7_Click);
                                break;

                            default:
                                break;
                        }

                    }

                    // Maintenance descriptions come from RisorsaStringa3, while the _Forzature and
                    // axis entries use RisorsaStringa2. The same rules apply: sMsg must parse as
                    // an int, and the updated element is stored back.
                    sTmp = "";
                    for (int i = 0; i < AG_aManutenzione.Count; i++)
                    {
                        BeamMainForm.stManutenzione mz = (BeamMainForm.stManutenzione)AG_aManutenzione[i];
                        Funzioni.RisorsaStringa3(Convert.ToInt32(mz.sMsg), AG_sLingua, out sTmp);
                        mz.sDescr = sTmp;
                        AG_aManutenzione[i] = mz;
                    }

                    // The background image is loaded only when a file name is configured and the
                    // file exists under the maintenance directory. Otherwise the panel keeps its
                    // current background.
                    if ((AG_sImmagineManuten != "") && (System.IO.File.Exists(sDirManuten + AG_sImmagineManuten)))
                    {
                        _Manutenzione.panel.BackgroundImage = MainPreview.LoadBMP(sDirManuten + AG_sImmagineManuten);
                    }
                }

                // Axis descriptions in AG_aManualeAssi are filled only when
                // _devicesAndMsgTaglioManuale exists; otherwise their sDescr values stay as they
                // were.
                if (_devicesAndMsgTaglioManuale != null)
                {
                    sTmp = "";
                    for (int i = 0; i < AG_aManualeAssi.Count; i++)
                    {
                        BeamMainForm.stManualeAsse ma = (BeamMainForm.stManualeAsse)AG_aManualeAssi[i];
                        // The parsing is the same as for AG_aForzature: sMsg must hold an int, and
                        // the updated ma is stored back at index i so the description is kept.
                        Funzioni.RisorsaStringa2(Convert.ToInt32(ma.sMsg), AG_sLingua, out sTmp);
                        ma.sDescr = sTmp;
                        AG_aManualeAssi[i] = ma;
                    }
                }

                // Tab and button captions are looked up by fixed numeric ids in the language
                // AG_sLingua. Each call overwrites szTmp, so each assignment must come directly
                // after its own lookup.
                string szTmp = "";
                Funzioni.RisorsaStringa(97, AG_sLingua, out szTmp);
                this.TabMachine.Text = szTmp;
                Funzioni.RisorsaStringa(98, AG_sLingua, out szTmp);
                this.TabEditor.Text = szTmp;
                Funzioni.RisorsaStringa(99, AG_sLingua, out szTmp);
                this.TabSynoptic.Text = szTmp;
                Funzioni.RisorsaStringa(100, AG_sLingua, out szTmp);
                this.TabDiagnostic.Text = szTmp;
                Funzioni.RisorsaStringa(101, AG_sLingua, out szTmp);
                this.tabForcing.Text = szTmp;
                Funzioni.RisorsaStringa(102, AG_sLingua, out szTmp);
                this.TabSimulator.Text = szTmp;
                Funzioni.RisorsaStringa(103, AG_sLingua, out szTmp);
                this.tabOptim.Text = szTmp;
                Funzioni.RisorsaStringa(206, AG_sLingua, out szTmp);
                this.btnConf.Text = szTmp;
                Funzioni.RisorsaStringa(281, AG_sLingua, out szTmp);
                // tabManutenzione gets its caption here whether or not _Manutenzione exists.
                this.tabManutenzione.Text = szTmp;
                
                // The simulator button is enabled only when both AG_bSimulatore and
                // Program.AG_bChiave3D are true. If either is false the button is disabled,
                // whatever its designer state.
                if ((AG_bSimulatore) && (Program.AG_bChiave3D))
                {
                    this.btnSimul.Enabled = true;
                }
                else
                {
                    this.btnSimul.Enabled = false;
                }

                if (AG_bDebug) Funzioni.ScriveDebug("BeamMainForm", 6, 0, "BeamMainForm_Load", "", "", 1, AG_sLingua, false);

                // A new ElaCutter replaces any AG_Cutter already held. A failure text returned in
                // sTmp by Inizializza is logged under number 7, even with AG_bDebug off, and the
                // load carries on.
                sTmp = "";
                AG_Cutter = new RalneVo.OptiCutter.v2.ElaCutter();
                AG_Cutter.Inizializza(ref sTmp);
                if (sTmp != "") Funzioni.ScriveDebug("BeamMainForm", 7, 0, "BeamMainForm_Load-" + sTmp, "", "", 1, AG_sLingua, false);

                // The editor, simulator and optimizer views each get a back-reference to this
                // form, but only the ones that already exist; null ones are skipped.
                if (_edt != null) _edt.BeamMainForm1 = this;
                if (_simul != null) _simul.BeamMainForm1 = this;
                if (_optimize != null) _optimize.BeamMainForm1 = this;

                // btnLaser is disabled only when AG_sPresenzaLaser is exactly the string 0. Any
                // other value leaves Enabled as it was.
                if (AG_sPresenzaLaser == "0") this.btnLaser.Enabled = false;

                // Layout sizes and all page initializers depend on TestIpc returning true here.
                // When it is false, this whole block is skipped, AG_bManutenzione keeps its
                // previous value, and TestIpc is called again near the end to show the error.
                if (TestIpc())
                {
                    // The first entry of the synoptics list is cast to SynopticPage, so an empty
                    // list or an entry of another type throws and ends the load. The MinSize of
                    // its splitter becomes twice the form width, for example 2560 for a form 1280
                    // wide.
                    if (_devicesAndMsgTaglioManuale != null)
                    {
                        ((SynopticPage)_devicesAndMsgTaglioManuale.synoptics[0]).BeamMainForm1 = this;
                        ((SynopticPage)_devicesAndMsgTaglioManuale.synoptics[0]).splitter1.MinSize = (this.Width * 2);
                        ((SynopticPage)_devicesAndMsg.synoptics[0]).splitter1.SplitPosition = AG_nSplitterDigitale;
                    }                   

                    // The splitter distance, ribbon height, status bar height and status font come
                    // from the stored settings. The status bar height uses the same
                    // AG_nAltezzaBarraMessaggi that placed the logo, so the logo sits directly
                    // above the bar.
                    this.splitListe.SplitterDistance = AG_nSplitterListe;
                    this.ribbonControl1.Height = AG_nAltezzaRibbon;
                    if (this.statusStrip1 != null) this.statusStrip1.Height = AG_nAltezzaBarraMessaggi;
                    this.toolStripStatusLabel1.Font = AG_fontBarraMessaggi;

                    // Each _Pagina_Click method is called once, directly, in the listed order,
                    // after the Click handlers above have been attached. The calls are
                    // unconditional, so they also run for buttons that had no entry in
                    // AG_aForzature.
                    btnTastiFunP1R1F3_Pagina_Click();
                    btnTastiFunP1R1F5_Pagina_Click();
                    btnTastiFunP1R1F6_Pagina_Click();
                    btnTastiFunP1R1F7_Pagina_Click();
                    btnTastiFunP1R1F8_Pagina_Click();
                    btnTastiFunP1R1F9_Pagina_Click();
                    btnTastiFunP1R2F2_Pagina_Click();
                    btnTastiFunP1R2F3_Pagina_Click();
                    btnTastiFunP1R2F4_Pagina_Click();
                    btnTastiFunP1R2F5_Pagina_Click();
                    btnTastiFunP1R2F6_Pagina_Click();
                    btnTastiFunP1R2F8_Pagina_Click();
                    btnTastiFunP1R2F9_Pagina_Click();
                    btnTastiFunP1R3F2_Pagina_Click();
                    btnTastiFunP1R3F3_Pagina_Click();
                    btnTastiFunP1R3F4_Pagina_Click();
                    btnTastiFunP1R3F5_Pagina_Click();
                    btnTastiFunP1R4F2_Pagina_Click();
                    btnTastiFunP1R4F3_Pagina_Click();
                    btnTastiFunP1R4F4_Pagina_Click();
                    btnTastiFunP1R4F5_Pagina_Click();
                    btnTastiFunP1R4F6_Pagina_Click();
                    btnTastiFunP1R4F7_Pagina_Click();
                    btnTastiFunP2R1F2_Pagina_Click();
                    btnTastiFunP2R1F3_Pagina_Click();
                    btnTastiFunP2R1F4_Pagina_Click();
                    btnTastiFunP2R1F5_Pagina_Click();

                    // ------------- Estensione NewF Staffe nel Pulpito - Gestione Aggiuntiva ------------ //

                    btnTastiFunNewP1R3F4_Pagina_Click();
                    // Together with the call just before, these cover the 22 New buttons handled
                    // in the second part of the switch above.
                    btnTastiFunNewP1R1F7_Pagina_Click();
                    btnTastiFunNewP1R2F6_Pagina_Click();
                    btnTastiFunNewP1R2F7_Pagina_Click();
                    btnTastiFunNewP1R3F5_Pagina_Click();
                    btnTastiFunNewP1R3F6_Pagina_Click();
                    btnTastiFunNewP1R3F7_Pagina_Click();
                    btnTastiFunNewP1R5F7_Pagina_Click();
                    btnTastiFunNewP1R6F1_Pagina_Click();
                    btnTastiFunNewP1R6F2_Pagina_Click();
                    btnTastiFunNewP1R6F3_Pagina_Click();
                    btnTastiFunNewP1R6F4_Pagina_Click();
                    btnTastiFunNewP1R6F5_Pagina_Click();
                    btnTastiFunNewP1R6F6_Pagina_Click();
                    btnTastiFunNewP1R6F7_Pagina_Click();
                    btnTastiFunNewP1R7F1_Pagina_Click();
                    btnTastiFunNewP1R7F2_Pagina_Click();
                    btnTastiFunNewP1R7F3_Pagina_Click();
                    btnTastiFunNewP1R7F4_Pagina_Click();
                    btnTastiFunNewP1R7F5_Pagina_Click();
                    btnTastiFunNewP1R7F6_Pagina_Click();
                    btnTastiFunNewP1R7F7_Pagina_Click();

                    // AG_bManutenzione is cleared just before the maintenance initializers run,
                    // and the tab choice below reads it. Any of these 49 calls that sets the flag
                    // therefore makes the form open on tabManutenzione.
                    AG_bManutenzione = false;

                    // All 49 maintenance initializers run unconditionally, whether or not
                    // _Manutenzione was set up above or the button had an entry in
                    // AG_aManutenzione.
                    btnTastiManR1C1_Pagina_Click();
                    btnTastiManR1C2_Pagina_Click();
                    btnTastiManR1C3_Pagina_Click();
                    btnTastiManR1C4_Pagina_Click();
                    btnTastiManR1C5_Pagina_Click();
                    btnTastiManR1C6_Pagina_Click();
                    btnTastiManR1C7_Pagina_Click();
                    btnTastiManR2C1_Pagina_Click();
                    btnTastiManR2C2_Pagina_Click();
                    btnTastiManR2C3_Pagina_Click();
                    btnTastiManR2C4_Pagina_Click();
                    btnTastiManR2C5_Pagina_Click();
                    btnTastiManR2C6_Pagina_Click();
                    btnTastiManR2C7_Pagina_Click();
                    btnTastiManR3C1_Pagina_Click();
                    btnTastiManR3C2_Pagina_Click();
                    btnTastiManR3C3_Pagina_Click();
                    btnTastiManR3C4_Pagina_Click();
                    btnTastiManR3C5_Pagina_Click();
                    btnTastiManR3C6_Pagina_Click();
                    btnTastiManR3C7_Pagina_Click();
                    btnTastiManR4C1_Pagina_Click();
                    btnTastiManR4C2_Pagina_Click();
                    btnTastiManR4C3_Pagina_Click();
                    btnTastiManR4C4_Pagina_Click();
                    btnTastiManR4C5_Pagina_Click();
                    btnTastiManR4C6_Pagina_Click();
                    btnTastiManR4C7_Pagina_Click();
                    btnTastiManR5C1_Pagina_Click();
                    btnTastiManR5C2_Pagina_Click();
                    btnTastiManR5C3_Pagina_Click();
                    btnTastiManR5C4_Pagina_Click();
                    btnTastiManR5C5_Pagina_Click();
                    btnTastiManR5C6_Pagina_Click();
                    btnTastiManR5C7_Pagina_Click();
                    btnTastiManR6C1_Pagina_Click();
                    btnTastiManR6C2_Pagina_Click();
                    btnTastiManR6C3_Pagina_Click();
                    btnTastiManR6C4_Pagina_Click();
                    btnTastiManR6C5_Pagina_Click();
                    btnTastiManR6C6_Pagina_Click();
                    btnTastiManR6C7_Pagina_Click();
                    btnTastiManR7C1_Pagina_Click();
                    btnTastiManR7C2_Pagina_Click();
                    btnTastiManR7C3_Pagina_Click();
                    btnTastiManR7C4_Pagina_Click();
                    btnTastiManR7C5_Pagina_Click();
                    btnTastiManR7C6_Pagina_Click();
                    btnTastiManR7C7_Pagina_Click();
                }

                // The start tab is chosen by AG_bManutenzione first, then by AG_bNoHomePage. After
                // SelectedRibbonTabItem is set, ribbonControl1_SelectedRibbonTabChanged is called
                // directly with a null sender and null arguments, so that handler must not use
                // them.
                if (AG_bManutenzione)
                {
                    // The start button popup is closed only when a home page is in use; when
                    // AG_bNoHomePage is set it is left alone.
                    if (!AG_bNoHomePage) this.office2007StartButton1.ClosePopup();
                    this.ribbonControl1.SelectedRibbonTabItem = this.tabManutenzione;
                    ribbonControl1_SelectedRibbonTabChanged(null, null);
                }
                else if (AG_bNoHomePage)
                {
                    // With AG_bNoHomePage set and the maintenance flag clear, the result is the
                    // same as the last branch: TabMachine is selected and the tab handler runs.
                    this.ribbonControl1.SelectedRibbonTabItem = this.TabMachine;
                    ribbonControl1_SelectedRibbonTabChanged(null, null);
                }
                else
                {
                    this.ribbonControl1.SelectedRibbonTabItem = this.TabMachine;
                    ribbonControl1_SelectedRibbonTabChanged(null, null);
                }

                // Refresh repaints the ribbon after the tab change and the caption updates made
                // above.
                this.ribbonControl1.Refresh();

                if (AG_bDebug) Funzioni.ScriveDebug("BeamMainForm", 8, 0, "BeamMainForm_Load", "", "", 1, AG_sLingua, false);

                // The window is maximized only after all layout values have been set.
                this.WindowState = FormWindowState.Maximized;

                // SetForegroundWindow receives the handle of this form, which brings it to the
                // front once it is maximized.
                SetForegroundWindow(this.Handle);

                // TestIpc is called a second time here, separately from the first call. A false
                // result now shows an error box but does not stop the load, and _loaded is still
                // set.
                if (!TestIpc())
                {
                    System.Windows.Forms.MessageBox.Show(this, "Ipc error !", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }

                // _loaded becomes true only when every step above has finished without an
                // exception.
                _loaded = true;
            }
            catch (Exception ex)
            {
                // The exception is logged with its message and stack trace, whatever AG_bDebug is,
                // and with 0 instead of 1 as the seventh argument. It is then swallowed, so the
                // form keeps running with only the steps before the failure applied and _loaded
                // still false.
                Funzioni.ScriveDebug("BeamMainForm", 1, 0, "BeamMainForm_Load-" + ex.Message.ToString() + ex.StackTrace.ToString(), "", "", 0, AG_sLingua, false);
            }
        }

        #endregion events
    }
}
