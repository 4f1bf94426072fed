/*
 * Scales a fixed set of buttons on the Forzature control by the factor in
 * BeamMainForm1.AG_dRappFontAxis when the control is resized. Two flags gate the handler:
 * AG_bForzatureLoad must be true before anything happens, and AG_bResize must still be false for
 * the scaling block to run. Each listed button has its Left, Top, Width and Height multiplied by
 * the factor and truncated to int. After the block, AG_bResize is set to true only when
 * BeamMainForm1.AG_bRappFontAxis is true, and that is what stops later Resize events from scaling
 * the buttons again.
 */
using System;
using System.Windows.Forms;



namespace BeamBoard
{
     public partial class Forzature : UserControl
    {

         #region Form

          
          /// <summary>
          /// Runs on each Resize of this control, but the two flag checks decide whether anything
          /// changes. Scaling multiplies the values already on the buttons instead of recomputing
          /// them from stored originals, so the number of times the block runs sets the final
          /// layout.
          /// </summary>
          private void Forzature_Resize(object sender, EventArgs e)
          {
               // While AG_bForzatureLoad is false the handler leaves both the buttons and
               // AG_bResize untouched. Resize events raised before that flag is set are ignored
               // entirely, and the first scaling waits for a Resize that arrives after it becomes
               // true.
               if (!AG_bForzatureLoad)
               {
                    // Returning here also skips the latch check at the end, so an early return
                    // never uses up the one-shot scaling.
                    return;
               }

               // AG_bResize works as a latch: once it is true, every later Resize skips straight
               // to the final check and the buttons keep the bounds they have. While it is false,
               // each pass through this block compounds on the previous one, because every
               // assignment reads the current value, which may already be scaled.
               if (!AG_bResize)
               {
                    // Left and Top are measured from the top-left of the container's client area,
                    // so multiplying them stretches the whole layout away from that corner while
                    // Width and Height grow by the same factor. With a factor of 1.25, a button at
                    // Left 10 and Width 75 becomes Left 12 and Width 93, because the int cast
                    // truncates 12.5 and 93.75 toward zero instead of rounding them.
                    btnTastiFunP1R1F3.Left = (int)(btnTastiFunP1R1F3.Left * BeamMainForm1.AG_dRappFontAxis);
                    btnTastiFunP1R1F3.Top = (int)(btnTastiFunP1R1F3.Top * BeamMainForm1.AG_dRappFontAxis);
                    btnTastiFunP1R1F3.Width = (int)(btnTastiFunP1R1F3.Width * BeamMainForm1.AG_dRappFontAxis);
                    btnTastiFunP1R1F3.Height = (int)(btnTastiFunP1R1F3.Height * BeamMainForm1.AG_dRappFontAxis);
                                  
                    // Scaling positions and sizes separately keeps gaps proportional only up to
                    // truncation. Two neighbours at Left 10 and 90 with Width 75 leave a gap of 5.
                    // With factor 1.5 they become Left 15 and 135 with Width 112 (112.5
                    // truncated), so the first one ends at 127 and the gap becomes 8 instead of
                    // 7.5.
                    btnTastiFunP1R1F5.Left = (int)(btnTastiFunP1R1F5.Left * BeamMainForm1.AG_dRappFontAxis);
                    btnTastiFunP1R1F5.Top = (int)(btnTastiFunP1R1F5.Top * BeamMainForm1.AG_dRappFontAxis);
                    btnTastiFunP1R1F5.Width = (int)(btnTastiFunP1R1F5.Width * BeamMainForm1.AG_dRappFontAxis);
                    btnTastiFunP1R1F5.Height = (int)(btnTastiFunP1R1F5.Height * BeamMainForm1.AG_dRappFontAxis);
                                 
                    // Each assignment reads and writes only one property of the same button. The
                    // order of the blocks, and of the four lines within a block, does not change
                    // the final bounds: the right edge ends up at scaled Left plus scaled Width
                    // either way.
                    btnTastiFunP1R1F6.Left = (int)(btnTastiFunP1R1F6.Left * BeamMainForm1.AG_dRappFontAxis);
                    btnTastiFunP1R1F6.Top = (int)(btnTastiFunP1R1F6.Top * BeamMainForm1.AG_dRappFontAxis);
                    btnTastiFunP1R1F6.Width = (int)(btnTastiFunP1R1F6.Width * BeamMainForm1.AG_dRappFontAxis);
                    btnTastiFunP1R1F6.Height = (int)(btnTastiFunP1R1F6.Height * BeamMainForm1.AG_dRappFontAxis);
      
                    
                    // Truncation can lose up to one pixel per property on each pass. A factor of
                    // 1.1 on Height 23 gives 25.3, which is stored as 25.
                    btnTastiFunP1R1F7.Left = (int)(btnTastiFunP1R1F7.Left * BeamMainForm1.AG_dRappFontAxis);
                    btnTastiFunP1R1F7.Top = (int)(btnTastiFunP1R1F7.Top * BeamMainForm1.AG_dRappFontAxis);
                    btnTastiFunP1R1F7.Width = (int)(btnTastiFunP1R1F7.Width * BeamMainForm1.AG_dRappFontAxis);
                    btnTastiFunP1R1F7.Height = (int)(btnTastiFunP1R1F7.Height * BeamMainForm1.AG_dRappFontAxis);
                    
                    
                    // A factor of exactly 1.0 writes back every value unchanged, so the block then
                    // leaves the layout as it was, apart from the assignments themselves.
                    btnTastiFunP1R1F8.Left = (int)(btnTastiFunP1R1F8.Left * BeamMainForm1.AG_dRappFontAxis);
                    btnTastiFunP1R1F8.Top = (int)(btnTastiFunP1R1F8.Top * BeamMainForm1.AG_dRappFontAxis);
                    btnTastiFunP1R1F8.Width = (int)(btnTastiFunP1R1F8.Width * BeamMainForm1.AG_dRappFontAxis);
                    btnTastiFunP1R1F8.Height = (int)(btnTastiFunP1R1F8.Height * BeamMainForm1.AG_dRappFontAxis);
                                  
                    btnTastiFunP1R1F9.Left = (int)(btnTastiFunP1R1F9.Left * BeamMainForm1.AG_dRappFontAxis);
                    btnTastiFunP1R1F9.Top = (int)(btnTastiFunP1R1F9.Top * BeamMainForm1.AG_dRappFontAxis);
                    btnTastiFunP1R1F9.Width = (int)(btnTastiFunP1R1F9.Width * BeamMainForm1.AG_dRappFontAxis);
                    btnTastiFunP1R1F9.Height = (int)(btnTastiFunP1R1F9.Height * BeamMainForm1.AG_dRappFontAxis);
                                  

                    // Factors below 1 shrink the buttons the same way. With 0.8, Top 40 and Height
                    // 23 become 32 and 18, the second from 18.4 truncated.
                    btnTastiFunP1R2F2.Left = (int)(btnTastiFunP1R2F2.Left * BeamMainForm1.AG_dRappFontAxis);
                    btnTastiFunP1R2F2.Top = (int)(btnTastiFunP1R2F2.Top * BeamMainForm1.AG_dRappFontAxis);
                    btnTastiFunP1R2F2.Width = (int)(btnTastiFunP1R2F2.Width * BeamMainForm1.AG_dRappFontAxis);
                    btnTastiFunP1R2F2.Height = (int)(btnTastiFunP1R2F2.Height * BeamMainForm1.AG_dRappFontAxis);
                                 
                                 
                    btnTastiFunP1R2F3.Left = (int)(btnTastiFunP1R2F3.Left * BeamMainForm1.AG_dRappFontAxis);
                    btnTastiFunP1R2F3.Top = (int)(btnTastiFunP1R2F3.Top * BeamMainForm1.AG_dRappFontAxis);
                    btnTastiFunP1R2F3.Width = (int)(btnTastiFunP1R2F3.Width * BeamMainForm1.AG_dRappFontAxis);
                    btnTastiFunP1R2F3.Height = (int)(btnTastiFunP1R2F3.Height * BeamMainForm1.AG_dRappFontAxis);
                                 
                                 
                    btnTastiFunP1R2F4.Left = (int)(btnTastiFunP1R2F4.Left * BeamMainForm1.AG_dRappFontAxis);
                    btnTastiFunP1R2F4.Top = (int)(btnTastiFunP1R2F4.Top * BeamMainForm1.AG_dRappFontAxis);
                    btnTastiFunP1R2F4.Width = (int)(btnTastiFunP1R2F4.Width * BeamMainForm1.AG_dRappFontAxis);
                    btnTastiFunP1R2F4.Height = (int)(btnTastiFunP1R2F4.Height * BeamMainForm1.AG_dRappFontAxis);	       
                                 
                                 
                    // If the block runs twice with factor 1.2 while the latch is still open, a
                    // Width of 100 goes to 120 and then to 144, an overall 1.44. Only the latch
                    // set at the end prevents a further pass once it is true.
                    btnTastiFunP1R2F5.Left = (int)(btnTastiFunP1R2F5.Left * BeamMainForm1.AG_dRappFontAxis);
                    btnTastiFunP1R2F5.Top = (int)(btnTastiFunP1R2F5.Top * BeamMainForm1.AG_dRappFontAxis);
                    btnTastiFunP1R2F5.Width = (int)(btnTastiFunP1R2F5.Width * BeamMainForm1.AG_dRappFontAxis);
                    btnTastiFunP1R2F5.Height = (int)(btnTastiFunP1R2F5.Height * BeamMainForm1.AG_dRappFontAxis);	       
                                 
                                 
                    btnTastiFunP1R2F6.Left = (int)(btnTastiFunP1R2F6.Left * BeamMainForm1.AG_dRappFontAxis);
                    btnTastiFunP1R2F6.Top = (int)(btnTastiFunP1R2F6.Top * BeamMainForm1.AG_dRappFontAxis);
                    btnTastiFunP1R2F6.Width = (int)(btnTastiFunP1R2F6.Width * BeamMainForm1.AG_dRappFontAxis);
                    btnTastiFunP1R2F6.Height = (int)(btnTastiFunP1R2F6.Height * BeamMainForm1.AG_dRappFontAxis);	       
                    
                    
                    // Integer results feed the next pass unchanged, so truncation losses pile up
                    // while the latch is open. Left 9 with factor 1.5 becomes 13 (from 13.5) and
                    // then 19 (from 19.5), while one step of 2.25 would have given 20.
                    btnTastiFunP1R2F8.Left = (int)(btnTastiFunP1R2F8.Left * BeamMainForm1.AG_dRappFontAxis);
                    btnTastiFunP1R2F8.Top = (int)(btnTastiFunP1R2F8.Top * BeamMainForm1.AG_dRappFontAxis);
                    btnTastiFunP1R2F8.Width = (int)(btnTastiFunP1R2F8.Width * BeamMainForm1.AG_dRappFontAxis);
                    btnTastiFunP1R2F8.Height = (int)(btnTastiFunP1R2F8.Height * BeamMainForm1.AG_dRappFontAxis);
                    
                    
                    btnTastiFunP1R2F9.Left = (int)(btnTastiFunP1R2F9.Left * BeamMainForm1.AG_dRappFontAxis);
                    btnTastiFunP1R2F9.Top = (int)(btnTastiFunP1R2F9.Top * BeamMainForm1.AG_dRappFontAxis);
                    btnTastiFunP1R2F9.Width = (int)(btnTastiFunP1R2F9.Width * BeamMainForm1.AG_dRappFontAxis);
                    btnTastiFunP1R2F9.Height = (int)(btnTastiFunP1R2F9.Height * BeamMainForm1.AG_dRappFontAxis);	              
                    
                    
                    
                    // Nothing here iterates over Controls; only the buttons named in this block
                    // move. Any other control on Forzature keeps its designer bounds, so it is not
                    // repositioned relative to these buttons when they shift and grow.
                    btnTastiFunP1R3F2.Left = (int)(btnTastiFunP1R3F2.Left * BeamMainForm1.AG_dRappFontAxis);
                    btnTastiFunP1R3F2.Top = (int)(btnTastiFunP1R3F2.Top * BeamMainForm1.AG_dRappFontAxis);
                    btnTastiFunP1R3F2.Width = (int)(btnTastiFunP1R3F2.Width * BeamMainForm1.AG_dRappFontAxis);
                    btnTastiFunP1R3F2.Height = (int)(btnTastiFunP1R3F2.Height * BeamMainForm1.AG_dRappFontAxis);
                                 
                                 
                    btnTastiFunP1R3F3.Left = (int)(btnTastiFunP1R3F3.Left * BeamMainForm1.AG_dRappFontAxis);
                    btnTastiFunP1R3F3.Top = (int)(btnTastiFunP1R3F3.Top * BeamMainForm1.AG_dRappFontAxis);
                    btnTastiFunP1R3F3.Width = (int)(btnTastiFunP1R3F3.Width * BeamMainForm1.AG_dRappFontAxis);
                    btnTastiFunP1R3F3.Height = (int)(btnTastiFunP1R3F3.Height * BeamMainForm1.AG_dRappFontAxis);
                                 
                                 
                    btnTastiFunP1R3F4.Left = (int)(btnTastiFunP1R3F4.Left * BeamMainForm1.AG_dRappFontAxis);
                    btnTastiFunP1R3F4.Top = (int)(btnTastiFunP1R3F4.Top * BeamMainForm1.AG_dRappFontAxis);
                    btnTastiFunP1R3F4.Width = (int)(btnTastiFunP1R3F4.Width * BeamMainForm1.AG_dRappFontAxis);
                    btnTastiFunP1R3F4.Height = (int)(btnTastiFunP1R3F4.Height * BeamMainForm1.AG_dRappFontAxis);
                    
                    
                    
                    btnTastiFunP1R3F5.Left = (int)(btnTastiFunP1R3F5.Left * BeamMainForm1.AG_dRappFontAxis);
                    btnTastiFunP1R3F5.Top = (int)(btnTastiFunP1R3F5.Top * BeamMainForm1.AG_dRappFontAxis);
                    btnTastiFunP1R3F5.Width = (int)(btnTastiFunP1R3F5.Width * BeamMainForm1.AG_dRappFontAxis);
                    btnTastiFunP1R3F5.Height = (int)(btnTastiFunP1R3F5.Height * BeamMainForm1.AG_dRappFontAxis);
                                 
                    // Scaling does not check Visible or Enabled. These buttons are resized whether
                    // or not they are shown at the moment, and they already have the scaled bounds
                    // if they are shown later.
                    btnTastiFunNewP1R3F4.Left = (int)(btnTastiFunNewP1R3F4.Left * BeamMainForm1.AG_dRappFontAxis);
                    btnTastiFunNewP1R3F4.Top = (int)(btnTastiFunNewP1R3F4.Top * BeamMainForm1.AG_dRappFontAxis);
                    btnTastiFunNewP1R3F4.Width = (int)(btnTastiFunNewP1R3F4.Width * BeamMainForm1.AG_dRappFontAxis);
                    btnTastiFunNewP1R3F4.Height = (int)(btnTastiFunNewP1R3F4.Height * BeamMainForm1.AG_dRappFontAxis);
                    
                    
                    
                    // Each button needs its own four lines here. A button missing from this list
                    // keeps its unscaled bounds while the buttons around it move and grow.
                    btnTastiFunNewP1R1F7.Left = (int)(btnTastiFunNewP1R1F7.Left * BeamMainForm1.AG_dRappFontAxis);
                    btnTastiFunNewP1R1F7.Top = (int)(btnTastiFunNewP1R1F7.Top * BeamMainForm1.AG_dRappFontAxis);
                    btnTastiFunNewP1R1F7.Width = (int)(btnTastiFunNewP1R1F7.Width * BeamMainForm1.AG_dRappFontAxis);
                    btnTastiFunNewP1R1F7.Height = (int)(btnTastiFunNewP1R1F7.Height * BeamMainForm1.AG_dRappFontAxis);
                                 
                    btnTastiFunNewP1R2F6.Left = (int)(btnTastiFunNewP1R2F6.Left * BeamMainForm1.AG_dRappFontAxis);
                    btnTastiFunNewP1R2F6.Top = (int)(btnTastiFunNewP1R2F6.Top * BeamMainForm1.AG_dRappFontAxis);
                    btnTastiFunNewP1R2F6.Width = (int)(btnTastiFunNewP1R2F6.Width * BeamMainForm1.AG_dRappFontAxis);
                    btnTastiFunNewP1R2F6.Height = (int)(btnTastiFunNewP1R2F6.Height * BeamMainForm1.AG_dRappFontAxis);
                                 
                    btnTastiFunNewP1R2F7.Left = (int)(btnTastiFunNewP1R2F7.Left * BeamMainForm1.AG_dRappFontAxis);
                    btnTastiFunNewP1R2F7.Top = (int)(btnTastiFunNewP1R2F7.Top * BeamMainForm1.AG_dRappFontAxis);
                    btnTastiFunNewP1R2F7.Width = (int)(btnTastiFunNewP1R2F7.Width * BeamMainForm1.AG_dRappFontAxis);
                    btnTastiFunNewP1R2F7.Height = (int)(btnTastiFunNewP1R2F7.Height * BeamMainForm1.AG_dRappFontAxis);
                    
                    
                    btnTastiFunNewP1R3F5.Left = (int)(btnTastiFunNewP1R3F5.Left * BeamMainForm1.AG_dRappFontAxis);
                    btnTastiFunNewP1R3F5.Top = (int)(btnTastiFunNewP1R3F5.Top * BeamMainForm1.AG_dRappFontAxis);
                    btnTastiFunNewP1R3F5.Width = (int)(btnTastiFunNewP1R3F5.Width * BeamMainForm1.AG_dRappFontAxis);
                    btnTastiFunNewP1R3F5.Height = (int)(btnTastiFunNewP1R3F5.Height * BeamMainForm1.AG_dRappFontAxis);
                    
                    
                    btnTastiFunNewP1R3F6.Left = (int)(btnTastiFunNewP1R3F6.Left * BeamMainForm1.AG_dRappFontAxis);
                    btnTastiFunNewP1R3F6.Top = (int)(btnTastiFunNewP1R3F6.Top * BeamMainForm1.AG_dRappFontAxis);
                    btnTastiFunNewP1R3F6.Width = (int)(btnTastiFunNewP1R3F6.Width * BeamMainForm1.AG_dRappFontAxis);
                    btnTastiFunNewP1R3F6.Height = (int)(btnTastiFunNewP1R3F6.Height * BeamMainForm1.AG_dRappFontAxis);
                    
                    
                    btnTastiFunNewP1R3F7.Left = (int)(btnTastiFunNewP1R3F7.Left * BeamMainForm1.AG_dRappFontAxis);
                    btnTastiFunNewP1R3F7.Top = (int)(btnTastiFunNewP1R3F7.Top * BeamMainForm1.AG_dRappFontAxis);
                    btnTastiFunNewP1R3F7.Width = (int)(btnTastiFunNewP1R3F7.Width * BeamMainForm1.AG_dRappFontAxis);
                    btnTastiFunNewP1R3F7.Height = (int)(btnTastiFunNewP1R3F7.Height * BeamMainForm1.AG_dRappFontAxis);
                                 
                    btnTastiFunNewP1R5F7.Left = (int)(btnTastiFunNewP1R5F7.Left * BeamMainForm1.AG_dRappFontAxis);
                    btnTastiFunNewP1R5F7.Top = (int)(btnTastiFunNewP1R5F7.Top * BeamMainForm1.AG_dRappFontAxis);
                    btnTastiFunNewP1R5F7.Width = (int)(btnTastiFunNewP1R5F7.Width * BeamMainForm1.AG_dRappFontAxis);
                    btnTastiFunNewP1R5F7.Height = (int)(btnTastiFunNewP1R5F7.Height * BeamMainForm1.AG_dRappFontAxis);
                 
                    // Buttons that start with equal Top values end with equal Top values, because
                    // each gets the same multiplication and truncation. Aligned rows therefore
                    // stay aligned even when the gaps between them drift by a pixel.
                    btnTastiFunNewP1R6F1.Left = (int)(btnTastiFunNewP1R6F1.Left * BeamMainForm1.AG_dRappFontAxis);
                    btnTastiFunNewP1R6F1.Top = (int)(btnTastiFunNewP1R6F1.Top * BeamMainForm1.AG_dRappFontAxis);
                    btnTastiFunNewP1R6F1.Width = (int)(btnTastiFunNewP1R6F1.Width * BeamMainForm1.AG_dRappFontAxis);
                    btnTastiFunNewP1R6F1.Height = (int)(btnTastiFunNewP1R6F1.Height * BeamMainForm1.AG_dRappFontAxis);
                
                    btnTastiFunNewP1R6F2.Left = (int)(btnTastiFunNewP1R6F2.Left * BeamMainForm1.AG_dRappFontAxis);
                    btnTastiFunNewP1R6F2.Top = (int)(btnTastiFunNewP1R6F2.Top * BeamMainForm1.AG_dRappFontAxis);
                    btnTastiFunNewP1R6F2.Width = (int)(btnTastiFunNewP1R6F2.Width * BeamMainForm1.AG_dRappFontAxis);
                    btnTastiFunNewP1R6F2.Height = (int)(btnTastiFunNewP1R6F2.Height * BeamMainForm1.AG_dRappFontAxis);
                 
                    btnTastiFunNewP1R6F3.Left = (int)(btnTastiFunNewP1R6F3.Left * BeamMainForm1.AG_dRappFontAxis);
                    btnTastiFunNewP1R6F3.Top = (int)(btnTastiFunNewP1R6F3.Top * BeamMainForm1.AG_dRappFontAxis);
                    btnTastiFunNewP1R6F3.Width = (int)(btnTastiFunNewP1R6F3.Width * BeamMainForm1.AG_dRappFontAxis);
                    btnTastiFunNewP1R6F3.Height = (int)(btnTastiFunNewP1R6F3.Height * BeamMainForm1.AG_dRappFontAxis);
                 
                    btnTastiFunNewP1R6F4.Left = (int)(btnTastiFunNewP1R6F4.Left * BeamMainForm1.AG_dRappFontAxis);
                    btnTastiFunNewP1R6F4.Top = (int)(btnTastiFunNewP1R6F4.Top * BeamMainForm1.AG_dRappFontAxis);
                    btnTastiFunNewP1R6F4.Width = (int)(btnTastiFunNewP1R6F4.Width * BeamMainForm1.AG_dRappFontAxis);
                    btnTastiFunNewP1R6F4.Height = (int)(btnTastiFunNewP1R6F4.Height * BeamMainForm1.AG_dRappFontAxis);
                 
                    btnTastiFunNewP1R6F5.Left = (int)(btnTastiFunNewP1R6F5.Left * BeamMainForm1.AG_dRappFontAxis);
                    btnTastiFunNewP1R6F5.Top = (int)(btnTastiFunNewP1R6F5.Top * BeamMainForm1.AG_dRappFontAxis);
                    btnTastiFunNewP1R6F5.Width = (int)(btnTastiFunNewP1R6F5.Width * BeamMainForm1.AG_dRappFontAxis);
                    btnTastiFunNewP1R6F5.Height = (int)(btnTastiFunNewP1R6F5.Height * BeamMainForm1.AG_dRappFontAxis);
                 
                    btnTastiFunNewP1R6F6.Left = (int)(btnTastiFunNewP1R6F6.Left * BeamMainForm1.AG_dRappFontAxis);
                    btnTastiFunNewP1R6F6.Top = (int)(btnTastiFunNewP1R6F6.Top * BeamMainForm1.AG_dRappFontAxis);
                    btnTastiFunNewP1R6F6.Width = (int)(btnTastiFunNewP1R6F6.Width * BeamMainForm1.AG_dRappFontAxis);
                    btnTastiFunNewP1R6F6.Height = (int)(btnTastiFunNewP1R6F6.Height * BeamMainForm1.AG_dRappFontAxis);
                 
                    btnTastiFunNewP1R6F7.Left = (int)(btnTastiFunNewP1R6F7.Left * BeamMainForm1.AG_dRappFontAxis);
                    btnTastiFunNewP1R6F7.Top = (int)(btnTastiFunNewP1R6F7.Top * BeamMainForm1.AG_dRappFontAxis);
                    btnTastiFunNewP1R6F7.Width = (int)(btnTastiFunNewP1R6F7.Width * BeamMainForm1.AG_dRappFontAxis);
                    btnTastiFunNewP1R6F7.Height = (int)(btnTastiFunNewP1R6F7.Height * BeamMainForm1.AG_dRappFontAxis);
                 
                 
                    // Nothing here compares the new bounds with the size of Forzature. With a
                    // large factor, Left plus Width or Top plus Height of buttons near the far
                    // edges can exceed the client area.
                    btnTastiFunNewP1R7F1.Left = (int)(btnTastiFunNewP1R7F1.Left * BeamMainForm1.AG_dRappFontAxis);
                    btnTastiFunNewP1R7F1.Top = (int)(btnTastiFunNewP1R7F1.Top * BeamMainForm1.AG_dRappFontAxis);
                    btnTastiFunNewP1R7F1.Width = (int)(btnTastiFunNewP1R7F1.Width * BeamMainForm1.AG_dRappFontAxis);
                    btnTastiFunNewP1R7F1.Height = (int)(btnTastiFunNewP1R7F1.Height * BeamMainForm1.AG_dRappFontAxis);
                 
                    btnTastiFunNewP1R7F2.Left = (int)(btnTastiFunNewP1R7F2.Left * BeamMainForm1.AG_dRappFontAxis);
                    btnTastiFunNewP1R7F2.Top = (int)(btnTastiFunNewP1R7F2.Top * BeamMainForm1.AG_dRappFontAxis);
                    btnTastiFunNewP1R7F2.Width = (int)(btnTastiFunNewP1R7F2.Width * BeamMainForm1.AG_dRappFontAxis);
                    btnTastiFunNewP1R7F2.Height = (int)(btnTastiFunNewP1R7F2.Height * BeamMainForm1.AG_dRappFontAxis);
                 
                    btnTastiFunNewP1R7F3.Left = (int)(btnTastiFunNewP1R7F3.Left * BeamMainForm1.AG_dRappFontAxis);
                    btnTastiFunNewP1R7F3.Top = (int)(btnTastiFunNewP1R7F3.Top * BeamMainForm1.AG_dRappFontAxis);
                    btnTastiFunNewP1R7F3.Width = (int)(btnTastiFunNewP1R7F3.Width * BeamMainForm1.AG_dRappFontAxis);
                    btnTastiFunNewP1R7F3.Height = (int)(btnTastiFunNewP1R7F3.Height * BeamMainForm1.AG_dRappFontAxis);
                 
                    btnTastiFunNewP1R7F4.Left = (int)(btnTastiFunNewP1R7F4.Left * BeamMainForm1.AG_dRappFontAxis);
                    btnTastiFunNewP1R7F4.Top = (int)(btnTastiFunNewP1R7F4.Top * BeamMainForm1.AG_dRappFontAxis);
                    btnTastiFunNewP1R7F4.Width = (int)(btnTastiFunNewP1R7F4.Width * BeamMainForm1.AG_dRappFontAxis);
                    btnTastiFunNewP1R7F4.Height = (int)(btnTastiFunNewP1R7F4.Height * BeamMainForm1.AG_dRappFontAxis);
                 
                    btnTastiFunNewP1R7F5.Left = (int)(btnTastiFunNewP1R7F5.Left * BeamMainForm1.AG_dRappFontAxis);
                    btnTastiFunNewP1R7F5.Top = (int)(btnTastiFunNewP1R7F5.Top * BeamMainForm1.AG_dRappFontAxis);
                    btnTastiFunNewP1R7F5.Width = (int)(btnTastiFunNewP1R7F5.Width * BeamMainForm1.AG_dRappFontAxis);
                    btnTastiFunNewP1R7F5.Height = (int)(btnTastiFunNewP1R7F5.Height * BeamMainForm1.AG_dRappFontAxis);
                 
                    btnTastiFunNewP1R7F6.Left = (int)(btnTastiFunNewP1R7F6.Left * BeamMainForm1.AG_dRappFontAxis);
                    btnTastiFunNewP1R7F6.Top = (int)(btnTastiFunNewP1R7F6.Top * BeamMainForm1.AG_dRappFontAxis);
                    btnTastiFunNewP1R7F6.Width = (int)(btnTastiFunNewP1R7F6.Width * BeamMainForm1.AG_dRappFontAxis);
                    btnTastiFunNewP1R7F6.Height = (int)(btnTastiFunNewP1R7F6.Height * BeamMainForm1.AG_dRappFontAxis);
                 
                    btnTastiFunNewP1R7F7.Left = (int)(btnTastiFunNewP1R7F7.Left * BeamMainForm1.AG_dRappFontAxis);
                    btnTastiFunNewP1R7F7.Top = (int)(btnTastiFunNewP1R7F7.Top * BeamMainForm1.AG_dRappFontAxis);
                    btnTastiFunNewP1R7F7.Width = (int)(btnTastiFunNewP1R7F7.Width * BeamMainForm1.AG_dRappFontAxis);
                    btnTastiFunNewP1R7F7.Height = (int)(btnTastiFunNewP1R7F7.Height * BeamMainForm1.AG_dRappFontAxis);
                 
                    // Whole-number products come through exactly: with factor 1.25, Top 120 and
                    // Height 40 become 150 and 50. Any fractional product is cut down for positive
                    // values, never rounded up.
                    btnTastiFunP1R4F2.Left = (int)(btnTastiFunP1R4F2.Left * BeamMainForm1.AG_dRappFontAxis);
                    btnTastiFunP1R4F2.Top = (int)(btnTastiFunP1R4F2.Top * BeamMainForm1.AG_dRappFontAxis);
                    btnTastiFunP1R4F2.Width = (int)(btnTastiFunP1R4F2.Width * BeamMainForm1.AG_dRappFontAxis);
                    btnTastiFunP1R4F2.Height = (int)(btnTastiFunP1R4F2.Height * BeamMainForm1.AG_dRappFontAxis);
                 
                    btnTastiFunP1R4F3.Left = (int)(btnTastiFunP1R4F3.Left * BeamMainForm1.AG_dRappFontAxis);
                    btnTastiFunP1R4F3.Top = (int)(btnTastiFunP1R4F3.Top * BeamMainForm1.AG_dRappFontAxis);
                    btnTastiFunP1R4F3.Width = (int)(btnTastiFunP1R4F3.Width * BeamMainForm1.AG_dRappFontAxis);
                    btnTastiFunP1R4F3.Height = (int)(btnTastiFunP1R4F3.Height * BeamMainForm1.AG_dRappFontAxis);
                 
                    btnTastiFunP1R4F4.Left = (int)(btnTastiFunP1R4F4.Left * BeamMainForm1.AG_dRappFontAxis);
                    btnTastiFunP1R4F4.Top = (int)(btnTastiFunP1R4F4.Top * BeamMainForm1.AG_dRappFontAxis);
                    btnTastiFunP1R4F4.Width = (int)(btnTastiFunP1R4F4.Width * BeamMainForm1.AG_dRappFontAxis);
                    btnTastiFunP1R4F4.Height = (int)(btnTastiFunP1R4F4.Height * BeamMainForm1.AG_dRappFontAxis);
                 
                    btnTastiFunP1R4F5.Left = (int)(btnTastiFunP1R4F5.Left * BeamMainForm1.AG_dRappFontAxis);
                    btnTastiFunP1R4F5.Top = (int)(btnTastiFunP1R4F5.Top * BeamMainForm1.AG_dRappFontAxis);
                    btnTastiFunP1R4F5.Width = (int)(btnTastiFunP1R4F5.Width * BeamMainForm1.AG_dRappFontAxis);
                    btnTastiFunP1R4F5.Height = (int)(btnTastiFunP1R4F5.Height * BeamMainForm1.AG_dRappFontAxis);
                 
                    btnTastiFunP1R4F6.Left = (int)(btnTastiFunP1R4F6.Left * BeamMainForm1.AG_dRappFontAxis);
                    btnTastiFunP1R4F6.Top = (int)(btnTastiFunP1R4F6.Top * BeamMainForm1.AG_dRappFontAxis);
                    btnTastiFunP1R4F6.Width = (int)(btnTastiFunP1R4F6.Width * BeamMainForm1.AG_dRappFontAxis);
                    btnTastiFunP1R4F6.Height = (int)(btnTastiFunP1R4F6.Height * BeamMainForm1.AG_dRappFontAxis);
                
                    btnTastiFunP1R4F7.Left = (int)(btnTastiFunP1R4F7.Left * BeamMainForm1.AG_dRappFontAxis);
                    btnTastiFunP1R4F7.Top = (int)(btnTastiFunP1R4F7.Top * BeamMainForm1.AG_dRappFontAxis);
                    btnTastiFunP1R4F7.Width = (int)(btnTastiFunP1R4F7.Width * BeamMainForm1.AG_dRappFontAxis);
                    btnTastiFunP1R4F7.Height = (int)(btnTastiFunP1R4F7.Height * BeamMainForm1.AG_dRappFontAxis);
                    
                    
//Page 2
                
                    btnTastiFunP2R1F2.Left = (int)(btnTastiFunP2R1F2.Left * BeamMainForm1.AG_dRappFontAxis);
                    // BeamMainForm1.AG_dRappFontAxis is read afresh on every line and is not
                    // stored per button. These buttons get whatever value it holds when this pass
                    // runs, the same as the buttons above.
                    btnTastiFunP2R1F2.Top = (int)(btnTastiFunP2R1F2.Top * BeamMainForm1.AG_dRappFontAxis);
                    btnTastiFunP2R1F2.Width = (int)(btnTastiFunP2R1F2.Width * BeamMainForm1.AG_dRappFontAxis);
                    btnTastiFunP2R1F2.Height = (int)(btnTastiFunP2R1F2.Height * BeamMainForm1.AG_dRappFontAxis);
                
                    btnTastiFunP2R1F3.Left = (int)(btnTastiFunP2R1F3.Left * BeamMainForm1.AG_dRappFontAxis);
                    btnTastiFunP2R1F3.Top = (int)(btnTastiFunP2R1F3.Top * BeamMainForm1.AG_dRappFontAxis);
                    btnTastiFunP2R1F3.Width = (int)(btnTastiFunP2R1F3.Width * BeamMainForm1.AG_dRappFontAxis);
                    btnTastiFunP2R1F3.Height = (int)(btnTastiFunP2R1F3.Height * BeamMainForm1.AG_dRappFontAxis);
                
                                 
                    btnTastiFunP2R1F4.Left = (int)(btnTastiFunP2R1F4.Left * BeamMainForm1.AG_dRappFontAxis);
                    btnTastiFunP2R1F4.Top = (int)(btnTastiFunP2R1F4.Top * BeamMainForm1.AG_dRappFontAxis);
                    btnTastiFunP2R1F4.Width = (int)(btnTastiFunP2R1F4.Width * BeamMainForm1.AG_dRappFontAxis);
                    btnTastiFunP2R1F4.Height = (int)(btnTastiFunP2R1F4.Height * BeamMainForm1.AG_dRappFontAxis);
                
                                 
                    // This is the last button scaled in the block. Whatever the factor, the latch
                    // check below runs next on every pass that got past the load check.
                    btnTastiFunP2R1F5.Left = (int)(btnTastiFunP2R1F5.Left * BeamMainForm1.AG_dRappFontAxis);
                    btnTastiFunP2R1F5.Top = (int)(btnTastiFunP2R1F5.Top * BeamMainForm1.AG_dRappFontAxis);
                    btnTastiFunP2R1F5.Width = (int)(btnTastiFunP2R1F5.Width * BeamMainForm1.AG_dRappFontAxis);
                    btnTastiFunP2R1F5.Height = (int)(btnTastiFunP2R1F5.Height * BeamMainForm1.AG_dRappFontAxis);

               }

               // The latch depends on BeamMainForm1.AG_bRappFontAxis, not on whether scaling ran.
               // If that flag is false, AG_bResize stays false and the next Resize scales every
               // button again from its current bounds. If it is true, this line is also reached on
               // passes that skipped the block, where setting an already true AG_bResize changes
               // nothing.
               if (BeamMainForm1.AG_bRappFontAxis)
               {
                    // Once set, AG_bResize turns later calls of this handler into just the two
                    // flag checks. Nothing in this handler sets it back to false.
                    AG_bResize = true;
               }
          }
          #endregion


    }
}
