/*
 * Builds the preview's execution record from the first cut-matrix entry, ranks cut types against
 * one another, loads two bitmap textures into OpenGL and keeps the orthographic viewport and
 * drawing scale matched to the control size. ReceiveMxExec5 replaces _mxExec and resets
 * _rowSelectedId and _mxLoaded, the state that ReDraw reads when it paints. GL_Resize calls
 * RiduzioneInScala to turn the frame size fields into _scale. It then rebuilds the projection so
 * the origin sits at the viewport centre. The Gl and Glu calls act on whatever OpenGL context is
 * current, so LoadGLTextures, GL_Init, UnProject and GL_Resize need the control's context made
 * current first.
 */
using Tao.OpenGl;
using Tao.Platform.Windows; // SimpleOpenGlControl
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.IO;

namespace BeamBoard
{
    // -----------------------------------------------------------------------------
    // Gestisce lettura da mx, creazione del viewport e creazione del rettangolo pezzo

    public partial class MainPreview : System.Windows.Forms.UserControl
    {

        /// <summary>
        /// Rebuilds _mxExec as a one-element list made from NewMx[0] only, so any later entries of
        /// NewMx are ignored. It then asks for a repaint. Any exception, such as grdTagli having no
        /// rows, is logged and swallowed. In that case _mxExec stays empty and _mxLoaded stays
        /// false.
        /// </summary>
        public void ReceiveMxExec5(ref List<MxRecord> NewMx, ref DataGridView grdTagli)
        {
            try
            {
                // The reset happens before the null and empty checks, so a null or empty NewMx
                // still leaves the preview with no records and _mxLoaded false.
                _mxExec = new List<MxRecord>();
                // int.MaxValue means no row is selected: ReDraw stops at the first record whose
                // IdRow is at or past this value, so with MaxValue every record is processed.
                _rowSelectedId = int.MaxValue;
                _mxLoaded = false;
                string strUnpickableMessage = "";
                // Full extents of the panel. For XMin 0, XMax 2800, YMin 10 and YMax 2080 this
                // gives 2800 and 2070.
                double xMaxLengthRecord = Math.Abs(_piece.XMax - _piece.XMin);
                double yMaxLengthRecord = Math.Abs(_piece.YMax - _piece.YMin);

                double xLengthRecord = Math.Abs(_piece.XMax - _piece.XMin);
                // The X length equals the full X extent, but the Y length uses only the distance
                // of YMin from zero. With the numbers above it is 10, not 2070, and the two Y
                // values match only when YMax is 0.
                double yLengthRecord = Math.Abs(_piece.YMin);

                if (NewMx == null) return; 
                if (NewMx.Count <= 0) return;


                // VERIFICA se prima riga di mx e' msg di fuorimisura posizionato su riga tagli.
                int bIsGrdTagliFirstRowMessageFuoriMisuraQuotaX = 0;
                int bIsGrdTagliFirstRowMessageFuoriMisuraQuotaY = 0;

                // Cell 5 is checked only when cell 4's Tag is null. A non-null Tag on cell 4, even
                // an empty one, leaves the Y flag at 0. A non-empty Tag sets the matching flag to
                // 1.
                if (grdTagli.Rows[0].Cells[4].Tag != null)
                {
                    if (grdTagli.Rows[0].Cells[4].Tag.ToString() != "")
                        bIsGrdTagliFirstRowMessageFuoriMisuraQuotaX = 1;
                }
                else if (grdTagli.Rows[0].Cells[5].Tag != null)
                {
                    if (grdTagli.Rows[0].Cells[5].Tag.ToString() != "")
                        bIsGrdTagliFirstRowMessageFuoriMisuraQuotaY = 1;
                }

                int spessoreTaglioX = 0;
                double spessoreTaglioY = 0;

                int GDX_nSpessoreTaglioTrasversaleEscluso = 0;

                _pieceRifiloCodaX = new Piece();
                _pieceRifiloCodaY = new Piece();
                // After these two assignments both fields refer to the same Piece object as
                // _piece, so a change made through either one also changes _piece.
                _pieceRifiloCodaX = _piece;
                _pieceRifiloCodaY = _piece;

                // The colour arguments hand the control's current piece palette to the record, so
                // a palette change only reaches records built after it.
                _mxExec.Add(new MxRecord(
                    NewMx[0],
                    null,
                    strUnpickableMessage,
                    bIsGrdTagliFirstRowMessageFuoriMisuraQuotaX,
                    bIsGrdTagliFirstRowMessageFuoriMisuraQuotaY,
                    0,
                    xMaxLengthRecord,  
                    yMaxLengthRecord,  
                    AG_dSpessore,
                    xLengthRecord,
                    yLengthRecord,
                    AG_sRifiloPretaglio,
                    AG_sRifiloLongitudinale,
                    AG_sRifiloTrasversale,
                    AG_sRifiloZeta,
                    AG_sSpessoreLama,
                    _edt.AG_nRifiloCoda,
                    GDX_nSpessoreTaglioTrasversaleEscluso,
                    0.0,
                    spessoreTaglioX,
                    spessoreTaglioY,                 
                    _pieceRifiloCodaX,
                    _pieceRifiloCodaY,
                    //colori
                    _pieceDumpColor,
                    _pieceDumpEdgeColor,
                    _pieceDumpFontColor,
                    _pieceDumpHighlightColor,
                    _pieceOkColor,
                    _pieceOkEdgeColor,
                    _pieceOkFontColor,
                    _pieceOkHighlightColor,
                    _pieceSolchiOkColor,
                    _pieceSolchiOkEdgeColor,
                    _pieceSolchiOkHighlightColor,
                    _pieceFinestreOkColor,
                    _pieceFinestreOkEdgeColor,
                    _pieceFinestreOkHighlightColor,
                    _pieceRifiliOkColor,
                    _pieceRifiliOkEdgeColor,
                    _pieceRifiliOkHighlightColor
                ));

                // Invalidate only queues a repaint of the OpenGL control; the drawing happens
                // later on the UI thread.
                ctrOGL.Invalidate();
                
                // Set last, so the flag becomes true only if every earlier step in the try block
                // completed.
                _mxLoaded = true;

            }
            catch (Exception ex)
            {
                // The message carries the exception text and its stack trace. The exception is not
                // rethrown to the caller.
                Funzioni.ScriveDebug("MainPreview" , 1, 0, "ReceiveMxExec5-" + ex.Message.ToString() + ex.StackTrace.ToString(), "", "", 0, _edt.BeamMainForm1.AG_sLingua,false);
            }
        }

 #region ordine tagli

        //---------------------------------------------------

        /// <summary>
        /// Identifica per ogni taglio quale sta SOPRA (TRUE) o SOTTO (FALSE)
        /// </summary>
        /// <param name="ctTaglio1"></param>
        /// <param name="ctTaglio2"></param>
        /// <returns></returns>
        private bool TaglioSuperiore(CuttingType ctTaglio1, CuttingType ctTaglio2)
        {
            // ordine tagli

            switch (ctTaglio1)
            {
                // Encodes two top-down chains and returns true when ctTaglio1 comes earlier than
                // ctTaglio2 in its chain, at any distance. The first chain is Pretaglio,
                // LongitudinaleP, TrasversaleP, ZetaP, WP. The second is Longitudinale, then
                // Trasversale or TrasversaleSB, then Zeta, then W. Example: (LongitudinaleP, WP)
                // is true, while (WP, LongitudinaleP) and (Zeta, Zeta) are false. Pretaglio ranks
                // only above the P chain, never above Longitudinale.
                case CuttingType.Pretaglio:
                    switch (ctTaglio2)
                    {
                        case CuttingType.LongitudinaleP:
                        case CuttingType.TrasversaleP:
                        case CuttingType.ZetaP:
                        case CuttingType.WP:
                            return true;
                    }
                    break;

                case CuttingType.LongitudinaleP:
                    switch (ctTaglio2)
                    {
                        case CuttingType.TrasversaleP:
                        case CuttingType.ZetaP:
                        case CuttingType.WP:
                            return true;
                    }
                    break;

                case CuttingType.TrasversaleP:
                    switch (ctTaglio2)
                    {
                        case CuttingType.ZetaP:
                        case CuttingType.WP:
                            return true;
                    }
                    break;

                case CuttingType.ZetaP:
                    switch (ctTaglio2)
                    {
                        case CuttingType.WP:
                            return true;
                    }
                    break;

                case CuttingType.Longitudinale:
                    switch (ctTaglio2)
                    {
                        case CuttingType.Trasversale:
                        case CuttingType.TrasversaleSB:
                        case CuttingType.Zeta:
                        case CuttingType.W:
                            return true;
                    }
                    break;

                // Trasversale and TrasversaleSB share one rank, so neither is above the other.
                case CuttingType.TrasversaleSB:
                case CuttingType.Trasversale:
                    switch (ctTaglio2)
                    {
                        case CuttingType.Zeta:
                        case CuttingType.W:
                            return true;
                    }
                    break;

                case CuttingType.Zeta:
                    switch (ctTaglio2)
                    {
                        case CuttingType.W:
                            return true;
                    }
                    break;
            }
            // Reached for pairs on different chains, equal types, reversed order, and for W or WP
            // as the first argument.
            return false;
        }


        /// <summary>
        /// Identifica per ogni taglio quale sta SOTTO a piu' taglio
        /// restituisce true se ctTaglio1 sta sotto a ctTaglio2
        /// </summary>
        /// <param name="ctTaglio1"></param>
        /// <param name="ctTaglio2"></param>
        /// <returns></returns>
        private bool TaglioInferiore(CuttingType ctTaglio1, CuttingType ctTaglio2)
        {
            // ordine tagli

            switch (ctTaglio1)
            {

                // Unlike TaglioSuperiore, this only recognises the level directly above. For
                // example, TrasversaleP is below LongitudinaleP, but (TrasversaleP, Pretaglio)
                // returns false. Pretaglio as ctTaglio1 has no case and always yields false.
                case CuttingType.LongitudinaleP:
                    switch (ctTaglio2)
                    {
                        case CuttingType.Pretaglio:
                            return true;
                    }
                    return false;

                case CuttingType.TrasversaleP:
                    switch (ctTaglio2)
                    {
                        case CuttingType.LongitudinaleP:
                            return true;
                    }
                    return false;

                case CuttingType.ZetaP:
                    switch (ctTaglio2)
                    {
                        case CuttingType.TrasversaleP:
                            return true;
                    }
                    return false;

                case CuttingType.WP:
                    switch (ctTaglio2)
                    {
                        case CuttingType.ZetaP:
                            return true;
                    }
                    return false;

                // Longitudinale is placed directly under Pretaglio here, linking the second chain
                // to the top of the first.
                case CuttingType.Longitudinale:
                    switch (ctTaglio2)
                    {
                        case CuttingType.Pretaglio:
                            return true;
                    }
                    return false;

                case CuttingType.TrasversaleSB:
                case CuttingType.Trasversale:
                    switch (ctTaglio2)
                    {
                        case CuttingType.Longitudinale:
                            return true;
                    }
                    return false;               
    
                case CuttingType.Zeta:
                    switch (ctTaglio2)
                    {
                        case CuttingType.Trasversale:
                        case CuttingType.TrasversaleSB:
                            return true;
                    }
                    return false;
                    
                
                case CuttingType.W:
                    switch (ctTaglio2)
                    {
                        case CuttingType.Zeta:
                            return true;
                    }
                    return false;
                    
            }

            return false;
        }


        /// <summary>
        /// Reverse of TaglioSuperiore: it returns true when ctTaglio1 lies anywhere below ctTaglio2
        /// in its chain. Example: (WP, Pretaglio) is true here but false in TaglioInferiore. Unlike
        /// TaglioInferiore, Longitudinale has no case, so (Longitudinale, Pretaglio) returns false.
        /// </summary>
        private bool TaglioInferiore5(CuttingType ctTaglio1, CuttingType ctTaglio2)
        {
            
            switch (ctTaglio1)
            {

                case CuttingType.LongitudinaleP:
                    switch (ctTaglio2)
                    {
                        case CuttingType.Pretaglio:
                            return true;
                    }
                    return false;

                case CuttingType.TrasversaleP:
                    switch (ctTaglio2)
                    {
                        case CuttingType.LongitudinaleP:
                        case CuttingType.Pretaglio:
                            return true;
                    }
                    return false;

                case CuttingType.ZetaP:
                    switch (ctTaglio2)
                    {
                        case CuttingType.TrasversaleP:
                        case CuttingType.LongitudinaleP:
                        case CuttingType.Pretaglio:
                            return true;
                    }
                    return false;

                case CuttingType.WP:
                    switch (ctTaglio2)
                    {
                        case CuttingType.ZetaP:
                        case CuttingType.TrasversaleP:
                        case CuttingType.LongitudinaleP:
                        case CuttingType.Pretaglio:
                            return true;
                    }
                    return false;

                // In the second chain, comparisons stop at Longitudinale. Pretaglio does not count
                // as above Trasversale, Zeta or W.
                case CuttingType.TrasversaleSB:
                case CuttingType.Trasversale:
                    switch (ctTaglio2)
                    {
                        case CuttingType.Longitudinale:
                            return true;
                    }
                    return false;


                case CuttingType.Zeta:
                    switch (ctTaglio2)
                    {
                        case CuttingType.Trasversale:
                        case CuttingType.TrasversaleSB:
                        case CuttingType.Longitudinale:
                            return true;
                    }
                    return false;


                case CuttingType.W:
                    switch (ctTaglio2)
                    {
                        case CuttingType.Zeta:
                        case CuttingType.Trasversale:
                        case CuttingType.TrasversaleSB:
                        case CuttingType.Longitudinale:
                            return true;
                    }
                    return false;
            }
            return false;
        }
        #endregion




        #region ######## GESTIONE TEXTURE ########

        //-----------------------------------------
        static public System.Drawing.Bitmap LoadBMP(string fileName)
        {
            // Returns null for a null or empty name and when no candidate file exists. Otherwise
            // it opens the first file found.
            if (fileName == null || fileName == String.Empty)
                return null;

            // Candidate paths are relative to the process working directory. For "wood.bmp" on
            // Windows they are "wood.bmp", "Data\wood.bmp" and "..\..\Data\wood.bmp", tried in
            // that order.
            string _dataDir = String.Format("Data{0}{1}", Path.DirectorySeparatorChar, fileName);
            string _dataDir2 = String.Format("{0}{1}{0}{1}Data{1}{2}", "..", Path.DirectorySeparatorChar, fileName);
            if (File.Exists(fileName) == false && File.Exists(_dataDir) == false && File.Exists(_dataDir2) == false)
                return null;

            if (File.Exists(fileName))
                return new System.Drawing.Bitmap(fileName);
            if (File.Exists(_dataDir))
                return new System.Drawing.Bitmap(_dataDir);
            if (File.Exists(_dataDir2))
                return new System.Drawing.Bitmap(_dataDir2);

            return null;
        }

        //-----------------------------------------
        private static void LoadGLTextures()
        {
            // Fills the static texture array from the first two names in _textureFileName, so both
            // arrays need at least two entries.
            if (_textureFileName == null)
                return;

            for (int ix = 0; ix < 2; ix++)
            {
                // Carica formato .bmp
                System.Drawing.Bitmap bmp = LoadBMP(_textureFileName[ix]);
                // Stops at the first missing bitmap. If entry 0 is missing, neither texture is
                // created and texture[1] keeps its previous value.
                if (bmp == null)
                    return;

                // Rotate180FlipX gives the same result as a vertical flip. It turns the GDI+
                // top-down row order into the bottom-up order OpenGL expects for texture rows.
                bmp.RotateFlip(System.Drawing.RotateFlipType.Rotate180FlipX); // Le texture avanzano a ritroso

                // CallBack device context come bitmap
                System.Drawing.Rectangle rect = new System.Drawing.Rectangle(0, 0, bmp.Width, bmp.Height);
                // Locking as 24bpp stores each pixel as blue, green, red bytes, which is why the
                // upload below declares GL_BGR_EXT. GDI+ pads each row to 4 bytes, which matches
                // OpenGL's default unpack alignment of 4.
                System.Drawing.Imaging.BitmapData bmpData = bmp.LockBits(rect, System.Drawing.Imaging.ImageLockMode.ReadOnly, System.Drawing.Imaging.PixelFormat.Format24bppRgb);

                // Genera textures
                Gl.glGenTextures(1, out texture[ix]);
                Gl.glBindTexture(Gl.GL_TEXTURE_2D, texture[ix]);
                // GL_MODULATE multiplies texel colours by the current vertex colour and alpha, so
                // the blending set in GL_Init also applies to textured faces.
                Gl.glTexEnvf(Gl.GL_TEXTURE_ENV, Gl.GL_TEXTURE_ENV_MODE, Gl.GL_MODULATE);
                Gl.glTexParameteri(Gl.GL_TEXTURE_2D, Gl.GL_TEXTURE_MIN_FILTER, Gl.GL_LINEAR_MIPMAP_NEAREST);
                Gl.glTexParameteri(Gl.GL_TEXTURE_2D, Gl.GL_TEXTURE_MAG_FILTER, Gl.GL_LINEAR);
                // The minification filter samples mipmaps, so the levels must be built here.
                // gluBuild2DMipmaps also rescales images whose sides are not powers of two. The
                // data must be uploaded before UnlockBits, because Scan0 is valid only while the
                // bits are locked.
                Glu.gluBuild2DMipmaps(Gl.GL_TEXTURE_2D, 3, bmp.Width, bmp.Height, Gl.GL_BGR_EXT, Gl.GL_UNSIGNED_BYTE, bmpData.Scan0);

                // Libera risorse
                bmp.UnlockBits(bmpData);
                bmp.Dispose();
            }
        }

        #endregion



        #region #### GESTIONE RENDERING ####

        //-----------------------------------------
        private void GL_Init()
        {
            // Abilita aplha
            Gl.glEnable(Gl.GL_BLEND);
            // Standard alpha blending: the result is source times alpha plus destination times one
            // minus alpha. Colours with alpha below 255 show the pieces underneath.
            Gl.glBlendFunc(Gl.GL_SRC_ALPHA, Gl.GL_ONE_MINUS_SRC_ALPHA);

            // Abilita smooth shading
            Gl.glShadeModel(Gl.GL_SMOOTH);

            // Valore di pulizia del buffer di profondità
            Gl.glClearDepth(1.0f);

            // Abilita test di profondità
            Gl.glEnable(Gl.GL_DEPTH_TEST); 

            // Migliora correzzione prospettica
            Gl.glHint(Gl.GL_PERSPECTIVE_CORRECTION_HINT, Gl.GL_NICEST);
        }

        //-----------------------------------------
        private void UnProject(double X, double Y, out double retX, out double retY)
        {
            // Converts a window point to model coordinates using the matrices and viewport current
            // at the time of the call. Call it after GL_Resize and the frame translation, or the
            // result is in the wrong space.
            double[] mvmatrix = new double[16];
            double[] projmatrix = new double[16];
            int[] viewport = new int[4];
            Gl.glGetDoublev(Gl.GL_MODELVIEW_MATRIX, mvmatrix);
            Gl.glGetDoublev(Gl.GL_PROJECTION_MATRIX, projmatrix);
            Gl.glGetIntegerv(Gl.GL_VIEWPORT, viewport);

            Double wz;
            // A window depth of 0 maps to the near plane. Under the orthographic projection from
            // GL_Resize, depth does not change X and Y. Y is measured from the bottom edge of the
            // viewport, as OpenGL counts it. The returned Z is discarded.
            Glu.gluUnProject(X, Y, 0.0, mvmatrix, projmatrix, viewport, out retX, out retY, out wz);
        }

        //-----------------------------------------
        private void GL_Resize(int Width, int Height)
        {
            // Does nothing until _loaded is set, so _scale and the projection keep their previous
            // values before then.
            if (_loaded == false) return;

            // Ridimensiona la finestra OpenGL
            Gl.glViewport(0, 0, Width, Height);

            // Calcola coefficiente di scala
            _scale = RiduzioneInScala(Width, Height);

            // Imposta aspetto viewport
            viewportRect = new RectangleF(0.0f, 0.0f, Width, Height);
            // The float cast keeps the division fractional. A zero height gives infinity rather
            // than an exception.
            ViewportAspect = (float)Width / (float)Height;


            // Imposta projection matrix OpenGL: l'origine a centro viewport [da -(widt/2) a +(width/2)]([da -(height/2) a (+height/2)]) 
            Gl.glMatrixMode(Gl.GL_PROJECTION);
            Gl.glLoadIdentity();
            // Integer halves put the origin at the viewport centre, with one unit per pixel. An
            // odd width such as 801 gives -400..400, so 800 units are stretched over 801 pixels.
            Gl.glOrtho(-(Width/2), (Width/2), -(Height/2), (Height/2), -200.0, 200.0);

            Gl.glMatrixMode(Gl.GL_MODELVIEW);
            // The model-view matrix is reset here. ReDraw calls this method every frame, so its
            // translation is applied to a fresh identity each time instead of adding up.
            Gl.glLoadIdentity();
            
        }

        //-----------------------------------------
        private double RiduzioneInScala(int Width, int Height)
        {
            // Chooses how many pixels one frame unit takes so that the whole frame fits the
            // viewport minus MARGINE_VIEWPORT.
            double scale = 1.0f;

            if (_dimensionFrameSet == true)
            {        
                // Scala di massima in base alle dimensioni del viewport
                if (_lengthTotalFrame >= _heightTotalFrame)
                {
                    // The starting guess depends only on which frame side is longer, not on the
                    // viewport's shape, so the other side may still overflow. The loop below
                    // corrects that case.
                    scale = ((Width - MARGINE_VIEWPORT) / _lengthTotalFrame);
                }
                else
                {
                    scale = ((Height - MARGINE_VIEWPORT) / _heightTotalFrame);
                }

                // Ritocco scala di massima diretta arrotondata per gestire la stampa
                double newXmax = _lengthTotalFrame * scale;
                double newYmax = _heightTotalFrame * scale;

                // Shrinks the scale in steps of 0.001 until both sides fit. Example, ignoring the
                // margin: a 3000 x 2000 frame in an 800 x 400 viewport starts at 800/3000 ≈
                // 0.2667. That makes the height about 533, so the loop steps down to about 0.1997,
                // where the height is about 399.3.
                while (newXmax > (Width - MARGINE_VIEWPORT) || newYmax > (Height - MARGINE_VIEWPORT))
                {
                    scale = scale - 0.001;

                    newXmax = _lengthTotalFrame * scale;
                    newYmax = _heightTotalFrame * scale;
                }

                
            }
            else
            {
                // With no frame dimensions set, the fixed NO_SCALA value is used and the viewport
                // size plays no part.
                scale = NO_SCALA;
            }

            return scale;
        }

        #endregion

    }
}
