/*
 * Paints one row of the owner-drawn program grid and moves the active row and cell in answer to
 * navigation keys, with a few helpers that scan list files and variable lists. The navigation
 * methods change the shared state (_activeRow, _activeCol, _selectedRows, the scroll bar values)
 * and set the per-row redraw flags and the grid-wide _redraw flag. DrawRowLine reads those flags
 * to choose which parts of a row to repaint. Every row change goes through the same sequence:
 * clear the old selection, select the new row, notify selectRowHandler and, for list or child
 * rows, selectListHandler, then make exactly one cell of the row active.
 */
using System;
using System.IO;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Windows.Forms;

using Infragistics.Win.UltraWinScrollBar;

using RalneVo.PreviewInterface.v2;
using RalneVo.WorkBed.v2;
using RalneVo.FieldSelector.v2;
using RalneVo.ClassLibraries;
using RalneVo.Share.v2;
using RalneVo.FictitiousFields.v2;
using RalneVo.StandardOptim.v2;

namespace RalneVo.ProgList.v2
{
	public partial class ProgListCtrl : System.Windows.Forms.UserControl
	{
		#region Metodi per il Disegno

		/// <summary>
		/// Paints row rowIdx inside bounds: first the selector area on the left (tree lines,
		/// numbered button, status icons), then the fixed columns, a splitter, and the scrolled
		/// columns. The selector is repainted only when the row or the whole grid is marked for
		/// redraw. Each cell is repainted only when it, its row or the grid is marked.
		/// </summary>
		void DrawRowLine (Graphics gr, System.Drawing.Rectangle bounds, int rowIdx)
		{
			bool	boolVal = false,
				fSelected = false, fActive = false;
			string	strVal = "";
			Color	bg, fg;
			// linePen refers to the same Pen object as dashedPen, so the dash pattern set below
			// applies to both, and the single Dispose at the end releases both.
			Pen		dashedPen = new Pen(Brushes.Black, 1),
				linePen = dashedPen;
			RowData rd = (RowData) _rows [rowIdx];
			linePen.DashPattern = new float[] {1.0F, 1.0F};
			// Colours are chosen by priority: the execution highlight (only while a list is
			// running, only for non-list rows, and only when _executionRow is not 0), then
			// selection, list rows, child rows (custom colours or the level 2 colours), custom
			// colours, and finally the defaults.
			if (rd.executed && _listInStart && !rd.islist && _executionRow != 0) {
				bg = BkColorExecution;
				fg = TextColorExecution;
			}
			else if (rd.selected) {
				bg = BkColorSelection;
				fg = TextColorSelection;
				fSelected = true;
			}
			else if (rd.islist) {
				bg = BkColorListRow;
				fg = TextColorListRow;
			}
			else if (rd.isChild) {
				if (rd.customColor) {
					bg = rd.customBackColor;
					fg = rd.customForeColor;
				}
				else {
					bg = BkColorLevel2;
					fg = TextColorLevel2;
				}
			}
			else if (rd.customColor) {
				bg = rd.customBackColor;
				fg = rd.customForeColor;
			}
			else {
				bg = BkColor;
				fg = TextColor;
			}
			// The row's vertical position is stored here on every paint, so it always matches the
			// last place the row was drawn.
			rd.yPos = bounds.Top;
			Rectangle rect = new Rectangle(bounds.Location, bounds.Size);
			Brush controlBrush = SystemBrushes.Window;
			if (rd.redraw || _redraw) {
				// Child rows use the narrower _childTreeWidth strip for connector lines. The
				// dashed horizontal branch sits 8 pixels above the bottom edge.
				if (rd.isChild) {
					rect.Width = _childTreeWidth;
					gr.FillRectangle (controlBrush, rect);
					gr.DrawLine (SystemPens.Control, new Point (rect.Right - 1, rect.Bottom), new Point (rect.Right - 1, rect.Top));
					gr.DrawLine (linePen, new Point (rect.Left + 8, rect.Bottom - 8), new Point (rect.Right - 1, rect.Bottom - 8));
                    // For the last child, the vertical connector stops at the branch. For any
                    // other child it runs the full height so it joins the next sibling's line.
                    if (rd.lastChild) {
					    gr.DrawLine (linePen, new Point (rect.Left + 8, rect.Bottom - 8), new Point (rect.Left + 8, rect.Top - 1));
                    }
                    else {
                        gr.DrawLine(linePen, new Point(rect.Left + 8, rect.Bottom), new Point(rect.Left + 8, rect.Top - 1));
                    }
					rect.Width = _selectorWidth - _childTreeWidth;
					rect.X += _childTreeWidth;
					DrawButton (gr, rect, fSelected, rd.index.ToString());
					// Together with the earlier shift, this moves rect.X by _selectorWidth in
					// total. For example, bounds.X 0, _selectorWidth 60 and _childTreeWidth 20 put
					// the button at 20..60 and the first column at 60.
					rect.X += _selectorWidth - _childTreeWidth;
				}
				else if (rd.hasChild) {
					rect.Width = _treeWidth;
					gr.FillRectangle (controlBrush, rect);
					gr.DrawLine (SystemPens.Control, new Point (rect.Right - 1, rect.Bottom), new Point (rect.Right - 1, rect.Top));
					// Image 1 is drawn for a collapsed parent and image 0 for an expanded one. An
					// expanded parent also gets a short dashed stub toward its first child.
					if (!rd.expanded)
						gr.DrawImage (imageList1.Images [1], rect);
					else {
						gr.DrawImage (imageList1.Images [0], rect);
						gr.DrawLine (linePen, new Point (rect.Left + 8, rect.Bottom), new Point (rect.Left + 8, rect.Bottom - 6));
					}
					rect.Width = _selectorWidth - _treeWidth;
					rect.X += _treeWidth;
					DrawButton (gr, rect, fSelected, rd.index.ToString());
					rect.X += _selectorWidth - _treeWidth;
					if (rd.start) {
						// The start icon is drawn right-aligned in the selector, one image width
						// left of the first column, and rect.X is then restored.
						rect.X = rect.X - imageList3.ImageSize.Width;
						rect.Width = imageList3.ImageSize.Width;
						gr.DrawImage (imageList3.Images [0], rect);
						rect.X = rect.X + imageList3.ImageSize.Width;
					}
				}
				else {
					rect.Width = _treeWidth;
					gr.FillRectangle (controlBrush, rect);
					gr.DrawLine (SystemPens.Control, new Point (rect.Right - 1, rect.Bottom), new Point (rect.Right - 1, rect.Top));
					rect.Width = _selectorWidth - _treeWidth;
					rect.X += _treeWidth;
					DrawButton (gr, rect, fSelected, rd.index.ToString());
					rect.X += _selectorWidth - _treeWidth;

                    // Rows at least 24 pixels tall use the larger image list. The icon indices
                    // below are the same in both lists.
                    ImageList imgList = rect.Height >= 24 ? imgList_20 : imageList3;

					// Icons are placed by offset from the selector's right edge: positioning at
					// two image widths, start/end at one, changed-ID at three. Each block restores
					// rect.X so the cells still start at _selectorWidth.
					if (rd.GetBenchPositioningCount() > 0 && rd.GetActivePositioning() > 0) {

						rect.X = rect.X - imgList.ImageSize.Width * 2;

						rect.Width = imgList.ImageSize.Width;

						// The image index is 2 plus the active positioning, so positioning 1 uses
						// image 3. Only positive values reach this line.
						gr.DrawImage(imgList.Images[2 + rd.GetActivePositioning()], rect);

						rect.X = rect.X + imgList.ImageSize.Width * 2;

                        
                    }

					// Both flags together pick image 2. Start alone picks image 0, and end alone
					// picks image 1.
					if (rd.start && rd.end) {

                        rect.X = rect.X - imgList.ImageSize.Width;

						rect.Width = imgList.ImageSize.Width;

                        gr.DrawImage(imgList.Images[2], rect);

                        rect.X = rect.X + imgList.ImageSize.Width;
					}
					else if (rd.start) {
                        rect.X = rect.X - imgList.ImageSize.Width;
						rect.Width = imgList.ImageSize.Width;
						gr.DrawImage(imgList.Images[0], rect);
						rect.X = rect.X + imgList.ImageSize.Width;
					}
					else if (rd.end) {
						rect.X = rect.X - imgList.ImageSize.Width;
						rect.Width = imgList.ImageSize.Width;
                        gr.DrawImage(imgList.Images[1], rect);
						rect.X = rect.X + imgList.ImageSize.Width;
					}

                    if (rd.ChangedID) {

                        // A copy of the rectangle is used so rect is not changed. The icon is
                        // shrunk by 2 pixels at the top and at the bottom.
                        Rectangle rctImage = new Rectangle(rect.Location, rect.Size);
                        rctImage.X = rctImage.X - imgList.ImageSize.Width * 3;
                        rctImage.Y += 2;
                        rctImage.Height -= 4;
                        rctImage.Width = imgList.ImageSize.Width;
                        gr.DrawImage(imgList.Images[8], rctImage);
                    }
				}
			}
			else {
				// When the selector is not repainted, the columns still start right after it, so
				// the cell positions stay the same.
				rect.X = _selectorWidth;
			}
			for (int i = 0; i < ColumnData.Columns.Count; i ++) {
				// The splitter goes just before the first scrolling column, and only when fixed
				// columns exist.
				if (ColumnData.FixedColumnsCount > 0 && i == ColumnData.FixedColumnsCount) {
					rect.Width = _splitterWidth;
					if (rd.redraw || _redraw)
						DrawField (gr, rect, bg, fg, false, "");
					rect.X += _splitterWidth;
				}

				// Fixed columns are always drawn. Scrolling columns before _firstVisibleCol are
				// hidden by the horizontal scroll and do not advance rect.X.
				if (i < ColumnData.FixedColumnsCount || i >= ColumnData.FixedColumnsCount + _firstVisibleCol) {
					ColumnData colVal = (ColumnData) ColumnData.Columns [i];
					ColumnWidthInfo cwi = (ColumnWidthInfo) _columnsWidth [i];
					// Variable columns take no space at all unless _bShowVariableColumn is set.
					if (_bShowVariableColumn || colVal.dataType != (int) ClassLibraries.ProgList2.KeyWords.VAR) {
						rect.Width = cwi.width;
						// rect.X advances even for cells that are not repainted, so later cells
						// keep their positions.
						if (rd.cells [i].redraw || rd.redraw || _redraw) {
							// Se c'è un campo disabilitato lo disegno apparte
							if (rd.cells [i].disabled && (!ColumnData.EnabledListDimensions || rd.cells [i].column.dataType != (int) ClassLibraries.ProgList2.KeyWords.LIST)) {
								using (SolidBrush bgBrush = new SolidBrush (bg))
									gr.FillRectangle (bgBrush, rect);
								gr.DrawLine (SystemPens.ControlDarkDark, rect.Left, rect.Bottom - 1, rect.Right - 1, rect.Bottom - 1);
								// Only the last column draws its own right border here. Other
								// disabled cells rely on the next cell's left border.
								if (i == ColumnData.Columns.Count - 1)
									gr.DrawLine (SystemPens.ControlDarkDark, rect.Right - 1, rect.Bottom - 1, rect.Right - 1, rect.Top);
							}
							else if (colVal.colType == "Boolean") {
								boolVal = (bool) TypeConversion.ObjectToValue (colVal.colType, rd.cells [i].value);
								// A cell shows the active frame only if its row is the active row
								// and the cell's Active flag is set.
								fActive = rowIdx == _activeRow && rd.cells [i].Active;
								DrawCheck (gr, rect, bg, fg, fActive, boolVal);
							}
							else {
								if (rd.cells [i].value == null)
									strVal = "";
								else {
									//Se la variabile è una lista gestisco i decimali in quanto sono vettore di bool come per le liste
									if (ColumnData.EnabledListDimensions) {
										if (  colVal.dataType == (int) ClassLibraries.ProgList2.KeyWords.MAT_I ||  
											  colVal.dataType == (int) ClassLibraries.ProgList2.KeyWords.MAT_N ||
											  colVal.dataType == (int) ClassLibraries.ProgList2.KeyWords.MAT_S ||
											  colVal.dataType == (int) ClassLibraries.ProgList2.KeyWords.LIST_I ||
											  colVal.dataType == (int) ClassLibraries.ProgList2.KeyWords.LIST_N ||
											  colVal.dataType == (int) ClassLibraries.ProgList2.KeyWords.LIST_S) {

											// With list dimensions on, matrix and list columns can
											// hold either a Double, which is formatted by the
											// column type, or some other value, which is formatted
											// as a String.
											if (rd.cells [i].value.GetType().ToString() == "System.Double" ) {
												strVal = (string)TypeConversion.ObjectToValue(colVal.colType, rd.cells[i].value);
											}
											else {
												strVal = (string)TypeConversion.ObjectToValue("String", rd.cells[i].value);
											}
										}
										else {
											strVal = (string) TypeConversion.ObjectToValue (colVal.colType, rd.cells [i].value);
										}
									}
									else {
										strVal = (string) TypeConversion.ObjectToValue (colVal.colType, rd.cells [i].value);
									}
								}
								fActive = rowIdx == _activeRow && rd.cells [i].Active;
								DrawField (gr, rect, bg, fg, fActive, strVal);
							}
						}
						rect.X += rect.Width;
						// Painting stops once the next cell would start past the row's right edge.
						// In that case the filler below is skipped.
						if (rect.X > bounds.Right) {
							dashedPen.Dispose ();
							return;
						}
					}
				}
			}
			// Whatever width is left after the last column is filled with the control colour.
			rect.Width = bounds.Right - rect.X;
			gr.FillRectangle (SystemBrushes.Control, rect);
			dashedPen.Dispose ();
		}

		/// <summary>
		/// Draws the row-number button as a 3D bevel. pressed swaps the light and dark edges so a
		/// selected row looks pushed in.
		/// </summary>
		void DrawButton (Graphics gr, Rectangle rect, bool pressed, string caption)
		{
			Brush br = SystemBrushes.Control;
			StringFormat stringFormat = StringFormat.GenericDefault;
			stringFormat.FormatFlags |= StringFormatFlags.NoWrap;
			gr.FillRectangle (br, rect);
			// The clip is narrowed to the button so a long caption cannot spill into the cells,
			// and the old clip is restored afterwards.
			RectangleF clip = gr.ClipBounds;
			gr.SetClip (rect);
			if (!pressed) {
				gr.DrawLine (SystemPens.ControlDarkDark, new Point (rect.Left, rect.Bottom - 1), new Point (rect.Right - 1, rect.Bottom - 1));
				gr.DrawLine (SystemPens.ControlDarkDark, new Point (rect.Right - 1, rect.Bottom - 1), new Point (rect.Right - 1, rect.Top));
				gr.DrawLine (SystemPens.ControlDark, new Point (rect.Left + 1, rect.Bottom - 2), new Point (rect.Right - 2, rect.Bottom - 2));
				gr.DrawLine (SystemPens.ControlDark, new Point (rect.Right - 2, rect.Bottom - 2), new Point(rect.Right - 2, rect.Top + 1));
				gr.DrawLine (SystemPens.ControlLightLight, new Point (rect.Left, rect.Bottom - 2), new Point (rect.Left, rect.Top));
				gr.DrawLine (SystemPens.ControlLightLight, new Point (rect.Left, rect.Top), new Point (rect.Right - 2, rect.Top));
			}
			else {
				gr.DrawLine (SystemPens.ControlDarkDark, new Point (rect.Left, rect.Bottom - 1), new Point (rect.Right - 1, rect.Bottom - 1));
				gr.DrawLine (SystemPens.ControlDarkDark, new Point (rect.Right - 1, rect.Bottom - 1), new Point (rect.Right - 1, rect.Top));
				gr.DrawLine (SystemPens.ControlLightLight, new Point (rect.Left + 1, rect.Bottom - 2), new Point (rect.Right - 2, rect.Bottom - 2));
				gr.DrawLine (SystemPens.ControlLightLight, new Point (rect.Right - 2, rect.Bottom - 2), new Point(rect.Right - 2, rect.Top + 1));
				gr.DrawLine (SystemPens.ControlDark, new Point (rect.Left, rect.Bottom - 2), new Point (rect.Left, rect.Top));
				gr.DrawLine (SystemPens.ControlDark, new Point (rect.Left, rect.Top), new Point (rect.Right - 2, rect.Top));
			}
			gr.DrawString (caption, ListFont, SystemBrushes.ControlText, rect.Location, stringFormat);
			gr.SetClip (clip);
		}

		/// <summary>
		/// Draws a boolean cell: background, cell borders and, if the cell is wider than 14 pixels,
		/// a bevelled box about 14 pixels square centred in the cell. Narrower cells show only the
		/// background and borders.
		/// </summary>
		void DrawCheck (Graphics gr, Rectangle rect, System.Drawing.Color bg, System.Drawing.Color fg, bool active, bool value)
		{
			Pen farBorderpen = new Pen (fg, 1);
			Pen valuePen = new Pen (fg, 1);
			// dashedPen is the same object as farBorderpen, so the active-cell frame is drawn
			// dashed.
			Pen dashedPen = farBorderpen;
			dashedPen.DashPattern = new float[] {1.0F, 1.0F};
			SolidBrush bgBrush = new SolidBrush (bg);
			gr.FillRectangle (bgBrush, rect);
			// The left border is drawn one pixel left of the rectangle, on the previous column's
			// last pixel column.
			gr.DrawLine (SystemPens.ControlDarkDark, rect.Left - 1, rect.Bottom - 1, rect.Left - 1, rect.Top);
			gr.DrawLine (SystemPens.ControlDarkDark, rect.Left, rect.Bottom - 1, rect.Right - 1, rect.Bottom - 1);
			gr.DrawLine (SystemPens.ControlDarkDark, rect.Right - 1, rect.Bottom - 1, rect.Right - 1, rect.Top);
			if (rect.Width > 14) {
				gr.DrawLine (SystemPens.ControlLightLight, rect.Left + rect.Width / 2 - 7, rect.Top + rect.Height / 2 + 6, rect.Left + rect.Width / 2 + 6, rect.Top + rect.Height / 2 + 6);
				gr.DrawLine (SystemPens.ControlLightLight, rect.Left + rect.Width / 2 + 6, rect.Top + rect.Height / 2 + 6, rect.Left + rect.Width / 2 + 6, rect.Top + rect.Height / 2 - 7);
				gr.DrawLine (SystemPens.ControlDark, rect.Left + rect.Width / 2 - 7, rect.Top + rect.Height / 2 + 5, rect.Left + rect.Width / 2 - 7, rect.Top + rect.Height / 2 - 7);
				gr.DrawLine (SystemPens.ControlDark, rect.Left + rect.Width / 2 - 7, rect.Top + rect.Height / 2 - 7, rect.Left + rect.Width / 2 + 5, rect.Top + rect.Height / 2 - 7);
				gr.DrawLine (SystemPens.ControlLight, rect.Left + rect.Width / 2 - 6, rect.Top + rect.Height / 2 + 5, rect.Left + rect.Width / 2 + 5, rect.Top + rect.Height / 2 + 5);
				gr.DrawLine (SystemPens.ControlLight, rect.Left + rect.Width / 2 + 5, rect.Top + rect.Height / 2 + 5, rect.Left + rect.Width / 2 + 5, rect.Top + rect.Height / 2 - 6);
				gr.DrawLine (SystemPens.ControlDarkDark, rect.Left + rect.Width / 2 - 6, rect.Top + rect.Height / 2 + 4, rect.Left + rect.Width / 2 - 6, rect.Top + rect.Height / 2 - 6);
				gr.DrawLine (SystemPens.ControlDarkDark, rect.Left + rect.Width / 2 - 6, rect.Top + rect.Height / 2 - 6, rect.Left + rect.Width / 2 + 4, rect.Top + rect.Height / 2 - 6);
				if (value) {
					// The tick is made of two strokes, each three lines thick: a short one down
					// and to the right, then a longer one up and to the right, around the centre.
					gr.DrawLine (valuePen, rect.Left + rect.Width / 2 - 4, rect.Top + rect.Height / 2 - 1, rect.Left + rect.Width / 2 - 2, rect.Top + rect.Height / 2 + 1);
					gr.DrawLine (valuePen, rect.Left + rect.Width / 2 - 4, rect.Top + rect.Height / 2, rect.Left + rect.Width / 2 - 2, rect.Top + rect.Height / 2 + 2);
					gr.DrawLine (valuePen, rect.Left + rect.Width / 2 - 4, rect.Top + rect.Height / 2 + 1, rect.Left + rect.Width / 2 - 2, rect.Top + rect.Height / 2 + 3);
					gr.DrawLine (valuePen, rect.Left + rect.Width / 2 - 2, rect.Top + rect.Height / 2 + 1, rect.Left + rect.Width / 2 + 2, rect.Top + rect.Height / 2 - 3);
					gr.DrawLine (valuePen, rect.Left + rect.Width / 2 - 2, rect.Top + rect.Height / 2 + 2, rect.Left + rect.Width / 2 + 2, rect.Top + rect.Height / 2 - 2);
					gr.DrawLine (valuePen, rect.Left + rect.Width / 2 - 2, rect.Top + rect.Height / 2 + 3, rect.Left + rect.Width / 2 + 2, rect.Top + rect.Height / 2 - 1);
				}
				if (active) {
					// The frame is shrunk by 2 pixels because DrawRectangle covers one pixel
					// beyond Width and Height, and this keeps the frame inside the cell borders.
					rect.Height -= 2;
					rect.Width -= 2;
					gr.DrawRectangle (farBorderpen, rect);
				}
			}
			farBorderpen.Dispose ();
			valuePen.Dispose ();
			bgBrush.Dispose ();
		}

		/// <summary>
		/// Draws a text cell: background, borders, then the caption laid out inside rect without
		/// wrapping, plus a dashed frame when the cell is active.
		/// </summary>
		void DrawField (Graphics gr, Rectangle rect, System.Drawing.Color bg, System.Drawing.Color fg, bool active, string caption)
		{
			StringFormat stringFormat = StringFormat.GenericDefault;
			stringFormat.FormatFlags |= StringFormatFlags.NoWrap;
			Pen farBorderpen = new Pen (fg, 1);
			Pen dashedPen = farBorderpen;
			dashedPen.DashPattern = new float[] {1.0F, 1.0F};
			SolidBrush bgBrush = new SolidBrush (bg);
			gr.FillRectangle (bgBrush, rect);
			gr.DrawLine (SystemPens.ControlDarkDark, rect.Left - 1, rect.Bottom - 1, rect.Left - 1, rect.Top);
			gr.DrawLine (SystemPens.ControlDarkDark, rect.Left, rect.Bottom - 1, rect.Right - 1, rect.Bottom - 1);
			gr.DrawLine (SystemPens.ControlDarkDark, rect.Right - 1, rect.Bottom - 1, rect.Right - 1, rect.Top);
			SolidBrush fgBrush = new SolidBrush (fg);
			gr.DrawString (caption, ListFont, fgBrush, rect, stringFormat);
			if (active) {
				rect.Height -= 2;
				rect.Width -= 2;
				gr.DrawRectangle (farBorderpen, rect);
			}
			fgBrush.Dispose ();
			farBorderpen.Dispose ();
			bgBrush.Dispose ();
		}

		void DrawBase (Graphics gr, Rectangle rect)
		{
			Brush controlBrush = SystemBrushes.Control;
			gr.FillRectangle( controlBrush, rect);
		}

		/// <summary>
		/// Moves the active row down by one visible page, which is _lastVisRow - _firstVisRow rows,
		/// and clamps at the last row. For example, active 10, visible 5..25 gives 30, or 27 if
		/// there are only 28 rows. The active column is kept as it is.
		/// </summary>
		void GridPageDown ()
		{
			if (_activeRow < (_rows.Count - 1)) {
				foreach (RowData r in _selectedRows) {
					r.selected = false;
					r.redraw = true;
				}
				_selectedRows.Clear ();
				if (_activeRow + _lastVisRow - _firstVisRow < _rows.Count)
					_activeRow = _activeRow + _lastVisRow - _firstVisRow;
				else
					_activeRow = _rows.Count - 1;
				RowData rData = (RowData) _rows [_activeRow];
				rData.selected = true;
				if (this.selectRowHandler != null)
					this.selectRowHandler (rData.isChild, rData.islist, rData);
				// List rows send their own file name to the list handler, and child rows send
				// their parent's.
				if (rData.islist && this.selectListHandler != null)
					this.selectListHandler (rData.index, rData.fullFileName, rData);
				if (rData.isChild && this.selectListHandler != null)
					this.selectListHandler (rData.index, rData.father.fullFileName, rData);
				rData.redraw = true;
				_selectedRows.Add (rData);
				foreach (CellData cell in rData.cells)
					cell.Active = false;
				rData.cells [_activeCol].Active = true;
				rData.redraw = true;
				_initialRow = _activeRow;
				// If the new row is within two rows of the bottom, the scroll target puts it two
				// rows above the last visible row. For active 30 and visible 5..25, the target is
				// 30 - 25 + 5 + 2 = 12 before ArrangeScrollValue.
				if (_lastVisRow - 2 < _activeRow) {
					this.vScrollBar1.Value = ArrangeScrollValue (_activeRow - _lastVisRow + _firstVisRow + 2, this.vScrollBar1);
					_redraw = true;
				}
			}
		}

		/// <summary>
		/// Jumps to the last row and to the rightmost enabled scrolling column. If every scrolling
		/// cell is disabled, column 0 is used.
		/// </summary>
		void GridCtrlEnd ()
		{
			if (_activeRow < (_rows.Count - 1)) {
				foreach (RowData r in _selectedRows) {
					r.selected = false;
					r.redraw = true;
				}
				_selectedRows.Clear();
				_activeRow = _rows.Count - 1;
				RowData rData = (RowData)_rows[_activeRow];
				_activeCol = 0;
				// The backward search only covers columns from FixedColumnsCount onwards. Fixed
				// columns are never picked here.
				for (int i = ColumnData.ColumnsCount - ColumnData.FixedColumnsCount - 1; i >= 0; i--) {
					if (!rData.cells[ColumnData.FixedColumnsCount + i].disabled) {
						_activeCol = ColumnData.FixedColumnsCount + i;
						break;
					}
				}
				rData.selected = true;
				if (this.selectRowHandler != null)
					this.selectRowHandler(rData.isChild, rData.islist, rData);
				if (rData.islist || rData.isChild) {
					if (this.selectListHandler != null)
						this.selectListHandler(rData.index, rData.isChild ? rData.father.fullFileName : rData.fullFileName, rData);
				}
				_selectedRows.Add(rData);
				foreach (CellData cell in rData.cells)
					cell.Active = false;
				rData.cells[_activeCol].Active = true;
				rData.redraw = true;
				_initialRow = _activeRow;
				if (_lastVisRow - 2 < _activeRow) {
					this.vScrollBar1.Value = ArrangeScrollValue(_activeRow - _lastVisRow + _firstVisRow + 2, this.vScrollBar1);
					_redraw = true;
				}
				// The horizontal scroll value counts scrolling columns only, so the fixed-column
				// count is subtracted.
				if (_activeCol > 0)
					this.hScrollBar1.Value = _activeCol - ColumnData.FixedColumnsCount;
			}
		}

		/// <summary>
		/// Moves the active row up by one visible page and clamps at row 0. If the row is above the
		/// first visible row, it is scrolled to the top.
		/// </summary>
		void GridPageUp ()
		{
			if (_activeRow > 0) {
				foreach (RowData r in _selectedRows) {
					r.selected = false;
					r.redraw = true;
				}
				_selectedRows.Clear ();
				if (_activeRow - (_lastVisRow - _firstVisRow) >= 0)
					_activeRow -= _lastVisRow - _firstVisRow;
				else
					_activeRow = 0;
				RowData rData = (RowData) _rows [_activeRow];
				rData.selected = true;
				if (this.selectRowHandler != null)
					this.selectRowHandler (rData.isChild, rData.islist, rData);

				if (rData.islist && this.selectListHandler != null)
					this.selectListHandler (rData.index, rData.fullFileName, rData);

				if (rData.isChild && this.selectListHandler != null)
					this.selectListHandler (rData.index, rData.father.fullFileName, rData);

				rData.redraw = true;
				_selectedRows.Add (rData);
				foreach (CellData cell in rData.cells)
					cell.Active = false;
				rData.cells [_activeCol].Active = true;
				rData.redraw = true;
				_initialRow = _activeRow;
				if (_firstVisRow > _activeRow) {
					this.vScrollBar1.Value = ArrangeScrollValue (_activeRow, this.vScrollBar1);
					_redraw = true;
				}
			}
		}

		/// <summary>
		/// Jumps to the first row and first column. Nothing happens if row 0 is already active.
		/// </summary>
		void GridCtrlHome ()
		{
			if (_activeRow > 0) {
				foreach (RowData r in _selectedRows) {
					r.selected = false;
					r.redraw = true;
				}
				_selectedRows.Clear ();
				_activeRow = 0;
				_activeCol = 0;
				RowData rData = (RowData) _rows [_activeRow];
				rData.selected = true;
				if (this.selectRowHandler != null)
					this.selectRowHandler (rData.isChild, rData.islist, rData);
				if (rData.islist || rData.isChild) {
					if (this.selectListHandler != null)
						this.selectListHandler (rData.index, rData.isChild ? rData.father.fullFileName : rData.fullFileName, rData);
				}
				rData.redraw = true;
				_selectedRows.Add (rData);
				foreach (CellData cell in rData.cells)
					cell.Active = false;
				rData.cells [_activeCol].Active = true;
				rData.redraw = true;
				_initialRow = _activeRow;
				if (_firstVisRow > _activeRow) {
					this.vScrollBar1.Value = ArrangeScrollValue (_activeRow, this.vScrollBar1);
					_redraw = true;
				}
			}
		}

		/// <summary>
		/// Moves one row down and scrolls when the row comes within two rows of the bottom, using
		/// the same target as GridPageDown.
		/// </summary>
		void GridKeyDown ()
		{
			if (_activeRow < (_rows.Count - 1)) {
				SelectSingleRow (_activeRow + 1);
				if (_lastVisRow - 2 < _activeRow) {
					this.vScrollBar1.Value = ArrangeScrollValue (_activeRow - _lastVisRow + _firstVisRow + 2, this.vScrollBar1);
					_redraw = true;
				}
			}
		}

		/// <summary>
		/// Moves one row up and scrolls so the row becomes the first visible one when it is above
		/// the view.
		/// </summary>
		void GridKeyUp ()
		{
			if (_activeRow > 0) {
				SelectSingleRow (_activeRow - 1);
				if (_firstVisRow > _activeRow) {
					this.vScrollBar1.Value = ArrangeScrollValue (_activeRow, this.vScrollBar1);
					_redraw = true;
				}
			}
		}

		/// <summary>
		/// From the last fixed column, the cursor jumps to the first scrolling column currently in
		/// view. Otherwise it moves only if the next cell is enabled, so a disabled neighbour stops
		/// the move instead of being skipped.
		/// </summary>
		void GridKeyRight ()
		{
            if (_activeCol < ColumnData.ColumnsCount - 1) {
				RowData rData = (RowData) _rows [_activeRow];
				rData.redraw = true;
				if (_activeCol == ColumnData.FixedColumnsCount - 1)
					_activeCol = _firstVisibleCol + ColumnData.FixedColumnsCount;
				else if (!rData.cells [_activeCol + 1].disabled)
					_activeCol ++;
				foreach (CellData cell in rData.cells)
					cell.Active = false;
				rData.cells [_activeCol].Active = true;
                if (_activeCol >= ColumnData.FixedColumnsCount) {
					ColumnWidthInfo cwi = _columnsWidth [_activeCol];
					// Scrolls one column at a time, repainting each time, until the active
					// column's recorded right edge no longer passes this.Right.
					while (cwi.xPos + cwi.width > this.Right) {
						this.hScrollBar1.Value += 1;
						_redraw = true;
						this.Invalidate ();
					}
				}
			}
		}

		/// <summary>
		/// Moves one column left whether or not the target cell is disabled. If the target is a
		/// scrolling column left of the first one in view, it is scrolled to become the first
		/// visible column.
		/// </summary>
		void GridKeyLeft ()
		{
			if (_activeCol > 0) {
				RowData rData = (RowData) _rows [_activeRow];
				_activeCol--;
				foreach (CellData cell in rData.cells)
					cell.Active = false;
				rData.cells [_activeCol].Active = true;
				rData.redraw = true;
                if (_activeCol >= ColumnData.FixedColumnsCount) {
					ColumnData colVal = (ColumnData) ColumnData.Columns [_activeCol];
					if (_firstVisibleCol > _activeCol - ColumnData.FixedColumnsCount)
						this.hScrollBar1.Value = _activeCol - ColumnData.FixedColumnsCount;
				}
			}
		}

		/// <summary>
		/// Moves to column 0 of the current row and leaves the scroll position unchanged.
		/// </summary>
		void GridKeyHome ()
		{
			RowData rData = (RowData) _rows [_activeRow];
			_activeCol = 0;
			foreach (CellData cell in rData.cells)
				cell.Active = false;
			rData.cells [_activeCol].Active = true;
            rData.redraw = true;
		}

		/// <summary>
		/// Same column search as GridCtrlEnd, but on the current row and without changing rows.
		/// </summary>
		void GridKeyEnd ()
		{
			RowData rData = (RowData) _rows [_activeRow];
			_activeCol = 0;
			for (int i = ColumnData.ColumnsCount - ColumnData.FixedColumnsCount - 1; i >= 0; i--) {
				if (!rData.cells [ColumnData.FixedColumnsCount + i].disabled) {
					_activeCol = ColumnData.FixedColumnsCount + i;
					break;
				}
			}
			foreach (CellData cell in rData.cells)
				cell.Active = false;
			rData.cells [_activeCol].Active = true;
			if (_activeCol > 0)
				this.hScrollBar1.Value = _activeCol - ColumnData.FixedColumnsCount;
		}

		/// <summary>
		/// Makes numRow the only selected row and active row, fires the selection handlers, and
		/// makes the cell at _activeCol the active one.
		/// </summary>
		void SelectSingleRow (int numRow)
		{
			_activeRow = numRow;
			foreach (RowData r in _selectedRows) {
				r.selected = false;
				r.redraw = true;
			}
			_selectedRows.Clear ();
			RowData rData = (RowData) _rows [_activeRow];
			rData.selected = true;
			if (this.selectRowHandler != null)
				this.selectRowHandler (rData.isChild, rData.islist, rData);
			if (rData.islist || rData.isChild) {
				if (this.selectListHandler != null)
					this.selectListHandler (rData.index, rData.isChild ? rData.father.fullFileName : rData.fullFileName, rData);
			}
			rData.redraw = true;
			_selectedRows.Add (rData);
			for (int i = 0; i < rData.cells.Length; i ++) {
				CellData cell = rData.cells [i];
				cell.Active = false;
				// Variable columns, and matrix columns on list rows when list dimensions are
				// enabled, take their header from the selected row's cell. The column captions
				// therefore follow the current row.
				if (cell.column.dataType == (int) ClassLibraries.ProgList2.KeyWords.VAR)
					_columnsWidth [i].header = cell.header;
				if (rData.islist && ColumnData.EnabledListDimensions) {
					if (cell.column.dataType == (int) ClassLibraries.ProgList2.KeyWords.MAT_I ||
						cell.column.dataType == (int) ClassLibraries.ProgList2.KeyWords.MAT_N ||
						cell.column.dataType == (int) ClassLibraries.ProgList2.KeyWords.MAT_S) {
						_columnsWidth [i].header = cell.header;
					}
				}
			}
			// A negative column index is raised to 0 so the index into cells is valid. An index
			// past the row's cell count is not handled here.
			if (_activeCol < 0) 
				_activeCol = 0; 

			rData.cells [_activeCol].Active = true;
			rData.redraw = true;
			_initialRow = _activeRow;
		}

		/// <summary>
		/// Reads the file line by line and returns true at the first line beginning with '#' whose
		/// file-name field names a list, as judged by IsList. It returns false if the end of the
		/// file is reached first. Opening with FileShare.ReadWrite lets the file be read while
		/// another process has it open for writing.
		/// </summary>
		private bool HasListInside (string ListName)
		{
			Match m;
			string listPath = ClassLibraries.TpaIni.GetDirProduct () + "\\LSX";
			using (FileStream fStream = File.Open (ListName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
			using (StreamReader s_in = new StreamReader (fStream)) {
			string s_buf = s_in.ReadLine ();
			while (s_buf != null) {
				m = Regex.Match (s_buf.Trim (), @"^#");
				if (m.Success && s_buf.Trim () != "") {
					// A line is split on RowData.Delimiter into key=value fields. The file name is
					// looked up among those fields.
					string[] s_data = s_buf.Split (RowData.Delimiter, StringSplitOptions.None);
					string s_File = this.FindFileName (s_data);
					if (IsList (s_File)) {
						fStream.Close ();
						s_in.Close ();
						return true;
					}
				}
				s_buf = s_in.ReadLine ();
			}
			fStream.Close ();
			s_in.Close ();
			return false;
			}
		}

		/// <summary>
		/// Linear search of the list for the variable whose number matches. It returns that
		/// variable's Description, or an empty string if none matches.
		/// </summary>
		private string FindVarDesc (RalneVo.ClassLibraries.VariableList l, int number)
		{
			foreach (object o in l) {
				RalneVo.ClassLibraries.Variable v = (RalneVo.ClassLibraries.Variable)o;
				if (v.number == number) {
					return v.Description;
				}
			}
			return "";
		}
        
        /// <summary>
        /// Each field must look like an optional '#', a numeric key, '=' and a value. The value
        /// after the first '=' is returned for the FileName key, so "#k=a=b" yields "a=b". A
        /// non-numeric key makes Int32.Parse throw. An empty string is returned when no field
        /// matches.
        /// </summary>
        private string FindFileName (string[] data)
		{
			foreach (string s_str in data) {
				string[] parts = s_str.Split ('=');
				if (Int32.Parse (parts [0].TrimStart ('#')) == (Int32) ClassLibraries.ProgList2.KeyWords.FileName)
					return s_str.Substring (s_str.IndexOf ("=") + 1);
			}
			return "";
        }

		/// <summary>
		/// Counts the fields that begin with '@' and subtracts that count from the variable list's
		/// size. For example, 5 variables and 3 '@' fields give 2, and the result is negative when
		/// there are more '@' fields than variables.
		/// </summary>
		private int CheckVars (RalneVo.ClassLibraries.VariableList lv, string[] data)
		{
			int t = 0;
			foreach (string s in data)
				if (s.StartsWith ("@"))
					t ++;
			return lv.Count - t;
		}

		#endregion
    }
}
