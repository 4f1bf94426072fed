/*
 * Scales the 49 btnTastiMan buttons of the Manutenzione control by the factor
 * BeamMainForm1.AG_dRappFontAxis, multiplying each button's position and size and truncating the
 * results to whole pixels. Two flags guard the work. AG_bManutenzioneLoad, raised by the Load
 * handler, holds the method off until the control has loaded. AG_bResize, raised after a pass when
 * BeamMainForm1.AG_bRappFontAxis is true, stops later calls from scaling again. Each pass
 * multiplies the current geometry, so this second flag is what keeps the scaling from compounding.
 * The method has an event-handler signature, which lets Load call it with null arguments.
 */
using System;
using System.Windows.Forms;
using System.IO.IsolatedStorage;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win;
using Tao.OpenGl;
using System.Drawing.Imaging;

namespace BeamBoard
{
	public partial class Manutenzione : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// Reads only the two flags, the buttons and two BeamMainForm1 members; sender and e are
		/// ignored, so any caller may pass null. BeamMainForm1 must be set by the time the control
		/// has loaded. After the load guard it is dereferenced without the null test that the click
		/// handlers use.
		/// </summary>
		private void Forzature_Resize(object sender, System.EventArgs e)
		{
			// Calls made before Load are dropped. AG_bManutenzioneLoad stays false until
			// Manutenzione_Load sets it, so any earlier call leaves the buttons at their designer
			// geometry. The scaling is applied once Load calls this method itself.
			if (AG_bManutenzioneLoad == false)
			{
				// Returning here also skips the AG_bResize update at the end. A call made before
				// Load can therefore never mark the buttons as already scaled.
				return;
			}
            //
            // MODIFICA RESIZE FORM + R2.0
            // 
            if (AG_bResize == false)
            {
                // Each property is replaced by its current value times the factor, cast to int,
                // which truncates toward zero. With a factor of 1.25, a Left of 37 becomes 46.25
                // and then 46. A factor of 1.0 leaves every value unchanged, and a factor below 1
                // shrinks the layout: 0.8 turns 37 into 29.
                btnTastiManR3C3.Left = (int)((btnTastiManR3C3.Left) * BeamMainForm1.AG_dRappFontAxis);
                // Left and Top are measured from the button's parent. Scaling them moves buttons
                // away from or toward the parent's top-left corner and keeps their relative
                // arrangement, while the corner itself stays fixed.
                btnTastiManR3C3.Top = (int)((btnTastiManR3C3.Top) * BeamMainForm1.AG_dRappFontAxis);
                // Width is truncated separately from Left, so right edges can drift by a pixel.
                // With factor 1.1, a Left of 15 and a Width of 15 become 16 and 16, giving a right
                // edge at 32. A neighbour that started at 30 moves to 33, which opens a one-pixel
                // gap that did not exist before.
                btnTastiManR3C3.Width = (int)((btnTastiManR3C3.Width) * BeamMainForm1.AG_dRappFontAxis);
                // Height gets the same factor as Width, so each button keeps its aspect ratio
                // apart from the truncation.
                btnTastiManR3C3.Height = (int)((btnTastiManR3C3.Height) * BeamMainForm1.AG_dRappFontAxis);
                // Every name from btnTastiManR1C1 to btnTastiManR7C7 appears exactly once in this
                // block, in no row or column order. Each button's four lines depend only on that
                // button, so the order of the blocks does not affect the result.
                btnTastiManR2C1.Left = (int)((btnTastiManR2C1.Left) * BeamMainForm1.AG_dRappFontAxis);
                btnTastiManR2C1.Top = (int)((btnTastiManR2C1.Top) * BeamMainForm1.AG_dRappFontAxis);
                btnTastiManR2C1.Width = (int)((btnTastiManR2C1.Width) * BeamMainForm1.AG_dRappFontAxis);
                btnTastiManR2C1.Height = (int)((btnTastiManR2C1.Height) * BeamMainForm1.AG_dRappFontAxis);
                btnTastiManR1C2.Left = (int)((btnTastiManR1C2.Left) * BeamMainForm1.AG_dRappFontAxis);
                btnTastiManR1C2.Top = (int)((btnTastiManR1C2.Top) * BeamMainForm1.AG_dRappFontAxis);
                btnTastiManR1C2.Width = (int)((btnTastiManR1C2.Width) * BeamMainForm1.AG_dRappFontAxis);
                btnTastiManR1C2.Height = (int)((btnTastiManR1C2.Height) * BeamMainForm1.AG_dRappFontAxis);
                btnTastiManR1C3.Left = (int)((btnTastiManR1C3.Left) * BeamMainForm1.AG_dRappFontAxis);
                btnTastiManR1C3.Top = (int)((btnTastiManR1C3.Top) * BeamMainForm1.AG_dRappFontAxis);
                btnTastiManR1C3.Width = (int)((btnTastiManR1C3.Width) * BeamMainForm1.AG_dRappFontAxis);
                btnTastiManR1C3.Height = (int)((btnTastiManR1C3.Height) * BeamMainForm1.AG_dRappFontAxis);
                // Every Left is scaled from its own current value, not from the previous button's
                // edge. The truncation error therefore stays under one pixel per button and does
                // not build up along a row.
                btnTastiManR2C3.Left = (int)((btnTastiManR2C3.Left) * BeamMainForm1.AG_dRappFontAxis);
                btnTastiManR2C3.Top = (int)((btnTastiManR2C3.Top) * BeamMainForm1.AG_dRappFontAxis);
                btnTastiManR2C3.Width = (int)((btnTastiManR2C3.Width) * BeamMainForm1.AG_dRappFontAxis);
                btnTastiManR2C3.Height = (int)((btnTastiManR2C3.Height) * BeamMainForm1.AG_dRappFontAxis);
                btnTastiManR1C4.Left = (int)((btnTastiManR1C4.Left) * BeamMainForm1.AG_dRappFontAxis);
                btnTastiManR1C4.Top = (int)((btnTastiManR1C4.Top) * BeamMainForm1.AG_dRappFontAxis);
                btnTastiManR1C4.Width = (int)((btnTastiManR1C4.Width) * BeamMainForm1.AG_dRappFontAxis);
                btnTastiManR1C4.Height = (int)((btnTastiManR1C4.Height) * BeamMainForm1.AG_dRappFontAxis);
                // Each of the four assignments reads only the property it writes. The Left, Top,
                // Width and Height lines of one button could be reordered without changing the
                // final geometry.
                btnTastiManR1C6.Left = (int)((btnTastiManR1C6.Left) * BeamMainForm1.AG_dRappFontAxis);
                btnTastiManR1C6.Top = (int)((btnTastiManR1C6.Top) * BeamMainForm1.AG_dRappFontAxis);
                btnTastiManR1C6.Width = (int)((btnTastiManR1C6.Width) * BeamMainForm1.AG_dRappFontAxis);
                btnTastiManR1C6.Height = (int)((btnTastiManR1C6.Height) * BeamMainForm1.AG_dRappFontAxis);
                btnTastiManR1C1.Left = (int)((btnTastiManR1C1.Left) * BeamMainForm1.AG_dRappFontAxis);
                btnTastiManR1C1.Top = (int)((btnTastiManR1C1.Top) * BeamMainForm1.AG_dRappFontAxis);
                btnTastiManR1C1.Width = (int)((btnTastiManR1C1.Width) * BeamMainForm1.AG_dRappFontAxis);
                btnTastiManR1C1.Height = (int)((btnTastiManR1C1.Height) * BeamMainForm1.AG_dRappFontAxis);
                btnTastiManR2C2.Left = (int)((btnTastiManR2C2.Left) * BeamMainForm1.AG_dRappFontAxis);
                btnTastiManR2C2.Top = (int)((btnTastiManR2C2.Top) * BeamMainForm1.AG_dRappFontAxis);
                btnTastiManR2C2.Width = (int)((btnTastiManR2C2.Width) * BeamMainForm1.AG_dRappFontAxis);
                btnTastiManR2C2.Height = (int)((btnTastiManR2C2.Height) * BeamMainForm1.AG_dRappFontAxis);
                // Values that the factor maps to whole numbers scale exactly. With factor 1.25, a
                // Width of 40 becomes exactly 50, so designer sizes divisible by 4 lose nothing to
                // truncation at that factor.
                btnTastiManR1C5.Left = (int)((btnTastiManR1C5.Left) * BeamMainForm1.AG_dRappFontAxis);
                btnTastiManR1C5.Top = (int)((btnTastiManR1C5.Top) * BeamMainForm1.AG_dRappFontAxis);
                btnTastiManR1C5.Width = (int)((btnTastiManR1C5.Width) * BeamMainForm1.AG_dRappFontAxis);
                btnTastiManR1C5.Height = (int)((btnTastiManR1C5.Height) * BeamMainForm1.AG_dRappFontAxis);
                btnTastiManR3C1.Left = (int)((btnTastiManR3C1.Left) * BeamMainForm1.AG_dRappFontAxis);
                btnTastiManR3C1.Top = (int)((btnTastiManR3C1.Top) * BeamMainForm1.AG_dRappFontAxis);
                btnTastiManR3C1.Width = (int)((btnTastiManR3C1.Width) * BeamMainForm1.AG_dRappFontAxis);
                btnTastiManR3C1.Height = (int)((btnTastiManR3C1.Height) * BeamMainForm1.AG_dRappFontAxis);
                // Negative positions, such as a button placed partly outside its parent, also
                // truncate toward zero. With factor 1.3, a Left of -5 gives -6.5 and then -6, not
                // -7.
                btnTastiManR4C1.Left = (int)((btnTastiManR4C1.Left) * BeamMainForm1.AG_dRappFontAxis);
                btnTastiManR4C1.Top = (int)((btnTastiManR4C1.Top) * BeamMainForm1.AG_dRappFontAxis);
                btnTastiManR4C1.Width = (int)((btnTastiManR4C1.Width) * BeamMainForm1.AG_dRappFontAxis);
                btnTastiManR4C1.Height = (int)((btnTastiManR4C1.Height) * BeamMainForm1.AG_dRappFontAxis);
                btnTastiManR4C2.Left = (int)((btnTastiManR4C2.Left) * BeamMainForm1.AG_dRappFontAxis);
                btnTastiManR4C2.Top = (int)((btnTastiManR4C2.Top) * BeamMainForm1.AG_dRappFontAxis);
                btnTastiManR4C2.Width = (int)((btnTastiManR4C2.Width) * BeamMainForm1.AG_dRappFontAxis);
                btnTastiManR4C2.Height = (int)((btnTastiManR4C2.Height) * BeamMainForm1.AG_dRappFontAxis);
                btnTastiManR4C3.Left = (int)((btnTastiManR4C3.Left) * BeamMainForm1.AG_dRappFontAxis);
                btnTastiManR4C3.Top = (int)((btnTastiManR4C3.Top) * BeamMainForm1.AG_dRappFontAxis);
                btnTastiManR4C3.Width = (int)((btnTastiManR4C3.Width) * BeamMainForm1.AG_dRappFontAxis);
                btnTastiManR4C3.Height = (int)((btnTastiManR4C3.Height) * BeamMainForm1.AG_dRappFontAxis);
                // With a factor of 0, all four values become 0 and each button collapses to an
                // empty box at its parent's top-left corner.
                btnTastiManR4C4.Left = (int)((btnTastiManR4C4.Left) * BeamMainForm1.AG_dRappFontAxis);
                btnTastiManR4C4.Top = (int)((btnTastiManR4C4.Top) * BeamMainForm1.AG_dRappFontAxis);
                btnTastiManR4C4.Width = (int)((btnTastiManR4C4.Width) * BeamMainForm1.AG_dRappFontAxis);
                btnTastiManR4C4.Height = (int)((btnTastiManR4C4.Height) * BeamMainForm1.AG_dRappFontAxis);
                btnTastiManR3C2.Left = (int)((btnTastiManR3C2.Left) * BeamMainForm1.AG_dRappFontAxis);
                btnTastiManR3C2.Top = (int)((btnTastiManR3C2.Top) * BeamMainForm1.AG_dRappFontAxis);
                btnTastiManR3C2.Width = (int)((btnTastiManR3C2.Width) * BeamMainForm1.AG_dRappFontAxis);
                btnTastiManR3C2.Height = (int)((btnTastiManR3C2.Height) * BeamMainForm1.AG_dRappFontAxis);
                btnTastiManR4C5.Left = (int)((btnTastiManR4C5.Left) * BeamMainForm1.AG_dRappFontAxis);
                btnTastiManR4C5.Top = (int)((btnTastiManR4C5.Top) * BeamMainForm1.AG_dRappFontAxis);
                btnTastiManR4C5.Width = (int)((btnTastiManR4C5.Width) * BeamMainForm1.AG_dRappFontAxis);
                btnTastiManR4C5.Height = (int)((btnTastiManR4C5.Height) * BeamMainForm1.AG_dRappFontAxis);
                btnTastiManR3C4.Left = (int)((btnTastiManR3C4.Left) * BeamMainForm1.AG_dRappFontAxis);
                btnTastiManR3C4.Top = (int)((btnTastiManR3C4.Top) * BeamMainForm1.AG_dRappFontAxis);
                btnTastiManR3C4.Width = (int)((btnTastiManR3C4.Width) * BeamMainForm1.AG_dRappFontAxis);
                btnTastiManR3C4.Height = (int)((btnTastiManR3C4.Height) * BeamMainForm1.AG_dRappFontAxis);
                // Only geometry changes in this block. This method leaves the buttons' fonts and
                // images as they are.
                btnTastiManR1C7.Left = (int)((btnTastiManR1C7.Left) * BeamMainForm1.AG_dRappFontAxis);
                btnTastiManR1C7.Top = (int)((btnTastiManR1C7.Top) * BeamMainForm1.AG_dRappFontAxis);
                btnTastiManR1C7.Width = (int)((btnTastiManR1C7.Width) * BeamMainForm1.AG_dRappFontAxis);
                btnTastiManR1C7.Height = (int)((btnTastiManR1C7.Height) * BeamMainForm1.AG_dRappFontAxis);
                btnTastiManR2C6.Left = (int)((btnTastiManR2C6.Left) * BeamMainForm1.AG_dRappFontAxis);
                btnTastiManR2C6.Top = (int)((btnTastiManR2C6.Top) * BeamMainForm1.AG_dRappFontAxis);
                btnTastiManR2C6.Width = (int)((btnTastiManR2C6.Width) * BeamMainForm1.AG_dRappFontAxis);
                btnTastiManR2C6.Height = (int)((btnTastiManR2C6.Height) * BeamMainForm1.AG_dRappFontAxis);
                btnTastiManR2C7.Left = (int)((btnTastiManR2C7.Left) * BeamMainForm1.AG_dRappFontAxis);
                btnTastiManR2C7.Top = (int)((btnTastiManR2C7.Top) * BeamMainForm1.AG_dRappFontAxis);
                btnTastiManR2C7.Width = (int)((btnTastiManR2C7.Width) * BeamMainForm1.AG_dRappFontAxis);
                btnTastiManR2C7.Height = (int)((btnTastiManR2C7.Height) * BeamMainForm1.AG_dRappFontAxis);
                btnTastiManR3C5.Left = (int)((btnTastiManR3C5.Left) * BeamMainForm1.AG_dRappFontAxis);
                btnTastiManR3C5.Top = (int)((btnTastiManR3C5.Top) * BeamMainForm1.AG_dRappFontAxis);
                btnTastiManR3C5.Width = (int)((btnTastiManR3C5.Width) * BeamMainForm1.AG_dRappFontAxis);
                btnTastiManR3C5.Height = (int)((btnTastiManR3C5.Height) * BeamMainForm1.AG_dRappFontAxis);
                btnTastiManR3C6.Left = (int)((btnTastiManR3C6.Left) * BeamMainForm1.AG_dRappFontAxis);
                btnTastiManR3C6.Top = (int)((btnTastiManR3C6.Top) * BeamMainForm1.AG_dRappFontAxis);
                btnTastiManR3C6.Width = (int)((btnTastiManR3C6.Width) * BeamMainForm1.AG_dRappFontAxis);
                btnTastiManR3C6.Height = (int)((btnTastiManR3C6.Height) * BeamMainForm1.AG_dRappFontAxis);
                btnTastiManR3C7.Left = (int)((btnTastiManR3C7.Left) * BeamMainForm1.AG_dRappFontAxis);
                btnTastiManR3C7.Top = (int)((btnTastiManR3C7.Top) * BeamMainForm1.AG_dRappFontAxis);
                btnTastiManR3C7.Width = (int)((btnTastiManR3C7.Width) * BeamMainForm1.AG_dRappFontAxis);
                btnTastiManR3C7.Height = (int)((btnTastiManR3C7.Height) * BeamMainForm1.AG_dRappFontAxis);
                btnTastiManR5C7.Left = (int)((btnTastiManR5C7.Left) * BeamMainForm1.AG_dRappFontAxis);
                btnTastiManR5C7.Top = (int)((btnTastiManR5C7.Top) * BeamMainForm1.AG_dRappFontAxis);
                btnTastiManR5C7.Width = (int)((btnTastiManR5C7.Width) * BeamMainForm1.AG_dRappFontAxis);
                btnTastiManR5C7.Height = (int)((btnTastiManR5C7.Height) * BeamMainForm1.AG_dRappFontAxis);
                // btnTastiManR6C1 also has a CheckedChanged handler in the Manutenzione code. It
                // is scaled here in the same way as the other buttons.
                btnTastiManR6C1.Left = (int)((btnTastiManR6C1.Left) * BeamMainForm1.AG_dRappFontAxis);
                btnTastiManR6C1.Top = (int)((btnTastiManR6C1.Top) * BeamMainForm1.AG_dRappFontAxis);
                btnTastiManR6C1.Width = (int)((btnTastiManR6C1.Width) * BeamMainForm1.AG_dRappFontAxis);
                btnTastiManR6C1.Height = (int)((btnTastiManR6C1.Height) * BeamMainForm1.AG_dRappFontAxis);
                btnTastiManR6C2.Left = (int)((btnTastiManR6C2.Left) * BeamMainForm1.AG_dRappFontAxis);
                btnTastiManR6C2.Top = (int)((btnTastiManR6C2.Top) * BeamMainForm1.AG_dRappFontAxis);
                btnTastiManR6C2.Width = (int)((btnTastiManR6C2.Width) * BeamMainForm1.AG_dRappFontAxis);
                btnTastiManR6C2.Height = (int)((btnTastiManR6C2.Height) * BeamMainForm1.AG_dRappFontAxis);
                btnTastiManR6C3.Left = (int)((btnTastiManR6C3.Left) * BeamMainForm1.AG_dRappFontAxis);
                btnTastiManR6C3.Top = (int)((btnTastiManR6C3.Top) * BeamMainForm1.AG_dRappFontAxis);
                btnTastiManR6C3.Width = (int)((btnTastiManR6C3.Width) * BeamMainForm1.AG_dRappFontAxis);
                btnTastiManR6C3.Height = (int)((btnTastiManR6C3.Height) * BeamMainForm1.AG_dRappFontAxis);
                // Nothing here limits the results to the parent's size. With a large factor,
                // buttons near the right or bottom edge can end up partly or wholly outside it: at
                // 1.5, a Left of 500 becomes 750.
                btnTastiManR6C4.Left = (int)((btnTastiManR6C4.Left) * BeamMainForm1.AG_dRappFontAxis);
                btnTastiManR6C4.Top = (int)((btnTastiManR6C4.Top) * BeamMainForm1.AG_dRappFontAxis);
                btnTastiManR6C4.Width = (int)((btnTastiManR6C4.Width) * BeamMainForm1.AG_dRappFontAxis);
                btnTastiManR6C4.Height = (int)((btnTastiManR6C4.Height) * BeamMainForm1.AG_dRappFontAxis);
                btnTastiManR6C5.Left = (int)((btnTastiManR6C5.Left) * BeamMainForm1.AG_dRappFontAxis);
                btnTastiManR6C5.Top = (int)((btnTastiManR6C5.Top) * BeamMainForm1.AG_dRappFontAxis);
                btnTastiManR6C5.Width = (int)((btnTastiManR6C5.Width) * BeamMainForm1.AG_dRappFontAxis);
                btnTastiManR6C5.Height = (int)((btnTastiManR6C5.Height) * BeamMainForm1.AG_dRappFontAxis);
                btnTastiManR6C6.Left = (int)((btnTastiManR6C6.Left) * BeamMainForm1.AG_dRappFontAxis);
                btnTastiManR6C6.Top = (int)((btnTastiManR6C6.Top) * BeamMainForm1.AG_dRappFontAxis);
                btnTastiManR6C6.Width = (int)((btnTastiManR6C6.Width) * BeamMainForm1.AG_dRappFontAxis);
                btnTastiManR6C6.Height = (int)((btnTastiManR6C6.Height) * BeamMainForm1.AG_dRappFontAxis);
                btnTastiManR6C7.Left = (int)((btnTastiManR6C7.Left) * BeamMainForm1.AG_dRappFontAxis);
                btnTastiManR6C7.Top = (int)((btnTastiManR6C7.Top) * BeamMainForm1.AG_dRappFontAxis);
                btnTastiManR6C7.Width = (int)((btnTastiManR6C7.Width) * BeamMainForm1.AG_dRappFontAxis);
                btnTastiManR6C7.Height = (int)((btnTastiManR6C7.Height) * BeamMainForm1.AG_dRappFontAxis);
                // The factor is applied to whatever values the buttons currently hold, so a second
                // pass compounds it. With factor 1.25, a Left of 37 goes to 46 and then to 57. The
                // flag handling after this block decides whether such a second pass can happen.
                btnTastiManR7C1.Left = (int)((btnTastiManR7C1.Left) * BeamMainForm1.AG_dRappFontAxis);
                btnTastiManR7C1.Top = (int)((btnTastiManR7C1.Top) * BeamMainForm1.AG_dRappFontAxis);
                btnTastiManR7C1.Width = (int)((btnTastiManR7C1.Width) * BeamMainForm1.AG_dRappFontAxis);
                btnTastiManR7C1.Height = (int)((btnTastiManR7C1.Height) * BeamMainForm1.AG_dRappFontAxis);
                btnTastiManR7C2.Left = (int)((btnTastiManR7C2.Left) * BeamMainForm1.AG_dRappFontAxis);
                btnTastiManR7C2.Top = (int)((btnTastiManR7C2.Top) * BeamMainForm1.AG_dRappFontAxis);
                btnTastiManR7C2.Width = (int)((btnTastiManR7C2.Width) * BeamMainForm1.AG_dRappFontAxis);
                btnTastiManR7C2.Height = (int)((btnTastiManR7C2.Height) * BeamMainForm1.AG_dRappFontAxis);
                btnTastiManR7C3.Left = (int)((btnTastiManR7C3.Left) * BeamMainForm1.AG_dRappFontAxis);
                btnTastiManR7C3.Top = (int)((btnTastiManR7C3.Top) * BeamMainForm1.AG_dRappFontAxis);
                btnTastiManR7C3.Width = (int)((btnTastiManR7C3.Width) * BeamMainForm1.AG_dRappFontAxis);
                btnTastiManR7C3.Height = (int)((btnTastiManR7C3.Height) * BeamMainForm1.AG_dRappFontAxis);
                btnTastiManR7C4.Left = (int)((btnTastiManR7C4.Left) * BeamMainForm1.AG_dRappFontAxis);
                btnTastiManR7C4.Top = (int)((btnTastiManR7C4.Top) * BeamMainForm1.AG_dRappFontAxis);
                btnTastiManR7C4.Width = (int)((btnTastiManR7C4.Width) * BeamMainForm1.AG_dRappFontAxis);
                btnTastiManR7C4.Height = (int)((btnTastiManR7C4.Height) * BeamMainForm1.AG_dRappFontAxis);
                btnTastiManR7C5.Left = (int)((btnTastiManR7C5.Left) * BeamMainForm1.AG_dRappFontAxis);
                btnTastiManR7C5.Top = (int)((btnTastiManR7C5.Top) * BeamMainForm1.AG_dRappFontAxis);
                btnTastiManR7C5.Width = (int)((btnTastiManR7C5.Width) * BeamMainForm1.AG_dRappFontAxis);
                btnTastiManR7C5.Height = (int)((btnTastiManR7C5.Height) * BeamMainForm1.AG_dRappFontAxis);
                btnTastiManR7C6.Left = (int)((btnTastiManR7C6.Left) * BeamMainForm1.AG_dRappFontAxis);
                btnTastiManR7C6.Top = (int)((btnTastiManR7C6.Top) * BeamMainForm1.AG_dRappFontAxis);
                btnTastiManR7C6.Width = (int)((btnTastiManR7C6.Width) * BeamMainForm1.AG_dRappFontAxis);
                btnTastiManR7C6.Height = (int)((btnTastiManR7C6.Height) * BeamMainForm1.AG_dRappFontAxis);
                btnTastiManR7C7.Left = (int)((btnTastiManR7C7.Left) * BeamMainForm1.AG_dRappFontAxis);
                btnTastiManR7C7.Top = (int)((btnTastiManR7C7.Top) * BeamMainForm1.AG_dRappFontAxis);
                btnTastiManR7C7.Width = (int)((btnTastiManR7C7.Width) * BeamMainForm1.AG_dRappFontAxis);
                btnTastiManR7C7.Height = (int)((btnTastiManR7C7.Height) * BeamMainForm1.AG_dRappFontAxis);
                btnTastiManR4C6.Left = (int)((btnTastiManR4C6.Left) * BeamMainForm1.AG_dRappFontAxis);
                btnTastiManR4C6.Top = (int)((btnTastiManR4C6.Top) * BeamMainForm1.AG_dRappFontAxis);
                btnTastiManR4C6.Width = (int)((btnTastiManR4C6.Width) * BeamMainForm1.AG_dRappFontAxis);
                btnTastiManR4C6.Height = (int)((btnTastiManR4C6.Height) * BeamMainForm1.AG_dRappFontAxis);
                // A button added to the designer grid needs its own four lines here. Otherwise it
                // keeps its unscaled position and size while its neighbours move, and it can end
                // up overlapped or out of line.
                btnTastiManR5C1.Left = (int)((btnTastiManR5C1.Left) * BeamMainForm1.AG_dRappFontAxis);
                btnTastiManR5C1.Top = (int)((btnTastiManR5C1.Top) * BeamMainForm1.AG_dRappFontAxis);
                btnTastiManR5C1.Width = (int)((btnTastiManR5C1.Width) * BeamMainForm1.AG_dRappFontAxis);
                btnTastiManR5C1.Height = (int)((btnTastiManR5C1.Height) * BeamMainForm1.AG_dRappFontAxis);
                btnTastiManR5C2.Left = (int)((btnTastiManR5C2.Left) * BeamMainForm1.AG_dRappFontAxis);
                btnTastiManR5C2.Top = (int)((btnTastiManR5C2.Top) * BeamMainForm1.AG_dRappFontAxis);
                btnTastiManR5C2.Width = (int)((btnTastiManR5C2.Width) * BeamMainForm1.AG_dRappFontAxis);
                btnTastiManR5C2.Height = (int)((btnTastiManR5C2.Height) * BeamMainForm1.AG_dRappFontAxis);
                btnTastiManR4C7.Left = (int)((btnTastiManR4C7.Left) * BeamMainForm1.AG_dRappFontAxis);
                btnTastiManR4C7.Top = (int)((btnTastiManR4C7.Top) * BeamMainForm1.AG_dRappFontAxis);
                btnTastiManR4C7.Width = (int)((btnTastiManR4C7.Width) * BeamMainForm1.AG_dRappFontAxis);
                btnTastiManR4C7.Height = (int)((btnTastiManR4C7.Height) * BeamMainForm1.AG_dRappFontAxis);
                btnTastiManR2C5.Left = (int)((btnTastiManR2C5.Left) * BeamMainForm1.AG_dRappFontAxis);
                btnTastiManR2C5.Top = (int)((btnTastiManR2C5.Top) * BeamMainForm1.AG_dRappFontAxis);
                btnTastiManR2C5.Width = (int)((btnTastiManR2C5.Width) * BeamMainForm1.AG_dRappFontAxis);
                btnTastiManR2C5.Height = (int)((btnTastiManR2C5.Height) * BeamMainForm1.AG_dRappFontAxis);
                btnTastiManR2C4.Left = (int)((btnTastiManR2C4.Left) * BeamMainForm1.AG_dRappFontAxis);
                btnTastiManR2C4.Top = (int)((btnTastiManR2C4.Top) * BeamMainForm1.AG_dRappFontAxis);
                btnTastiManR2C4.Width = (int)((btnTastiManR2C4.Width) * BeamMainForm1.AG_dRappFontAxis);
                btnTastiManR2C4.Height = (int)((btnTastiManR2C4.Height) * BeamMainForm1.AG_dRappFontAxis);
                // The blocks for R5C3 to R5C6 close the pass. R5C1, R5C2 and R5C7 are scaled
                // earlier in the list.
                btnTastiManR5C3.Left = (int)((btnTastiManR5C3.Left) * BeamMainForm1.AG_dRappFontAxis);
                btnTastiManR5C3.Top = (int)((btnTastiManR5C3.Top) * BeamMainForm1.AG_dRappFontAxis);
                btnTastiManR5C3.Width = (int)((btnTastiManR5C3.Width) * BeamMainForm1.AG_dRappFontAxis);
                btnTastiManR5C3.Height = (int)((btnTastiManR5C3.Height) * BeamMainForm1.AG_dRappFontAxis);
                btnTastiManR5C4.Left = (int)((btnTastiManR5C4.Left) * BeamMainForm1.AG_dRappFontAxis);
                btnTastiManR5C4.Top = (int)((btnTastiManR5C4.Top) * BeamMainForm1.AG_dRappFontAxis);
                btnTastiManR5C4.Width = (int)((btnTastiManR5C4.Width) * BeamMainForm1.AG_dRappFontAxis);
                btnTastiManR5C4.Height = (int)((btnTastiManR5C4.Height) * BeamMainForm1.AG_dRappFontAxis);
                btnTastiManR5C5.Left = (int)((btnTastiManR5C5.Left) * BeamMainForm1.AG_dRappFontAxis);
                btnTastiManR5C5.Top = (int)((btnTastiManR5C5.Top) * BeamMainForm1.AG_dRappFontAxis);
                btnTastiManR5C5.Width = (int)((btnTastiManR5C5.Width) * BeamMainForm1.AG_dRappFontAxis);
                btnTastiManR5C5.Height = (int)((btnTastiManR5C5.Height) * BeamMainForm1.AG_dRappFontAxis);
                btnTastiManR5C6.Left = (int)((btnTastiManR5C6.Left) * BeamMainForm1.AG_dRappFontAxis);
                btnTastiManR5C6.Top = (int)((btnTastiManR5C6.Top) * BeamMainForm1.AG_dRappFontAxis);
                btnTastiManR5C6.Width = (int)((btnTastiManR5C6.Width) * BeamMainForm1.AG_dRappFontAxis);
                // This is the last assignment of the pass. After it, every one of the 49 buttons
                // has been scaled once by the same factor.
                btnTastiManR5C6.Height = (int)((btnTastiManR5C6.Height) * BeamMainForm1.AG_dRappFontAxis);
            }
            // AG_bResize is raised only when BeamMainForm1.AG_bRappFontAxis is true, and this
            // check runs whether or not the block above ran. If AG_bRappFontAxis is false,
            // AG_bResize stays false, and the next call scales all 49 buttons again from their
            // already scaled values, as in the 37, 46, 57 example.
            if (BeamMainForm1.AG_bRappFontAxis == true)
            {
                // Nothing in this method clears AG_bResize once it is set. From then on, every
                // call after Load returns without changing any button.
                AG_bResize = true;
            }
		}
	}
}
