using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.IO;
using System.Xml;
using System.Windows.Forms;
using RalneVo.ClassLibraries;
using RalneVo.WorkBed.v2;
using RalneVo.PreviewInterface.v2;

namespace RalneVo.ProgList.v2
{
	/// <summary>
	/// Define a component to gestione the XMLProgram and XMLList files 
	/// </summary>
	public partial class ProgListCtrl : System.Windows.Forms.UserControl
	{	
		private void ProgList_Resize(object sender, System.EventArgs e)
		{
			// Start to reset all caratteristics for borders and scroll bar
			this.SuspendLayout();

			// Establish if the vertical scroll bar is visible or not after a resize
			if(this.Height > _rowHeigth*(_rows.Count + 2))
			{
				vScrollBar1.Visible = false;
				vScrollBar1.Value = vScrollBar1.Minimum;
			}
			else
				vScrollBar1.Visible = true;

			vScrollBar1.LargeChange = (this.Height - hScrollBar1.Height)/ _rowHeigth;

			if(vScrollBar1.Value > 0 && vScrollBar1.Value > (vScrollBar1.Maximum - vScrollBar1.LargeChange))
				vScrollBar1.Value = (vScrollBar1.Maximum - vScrollBar1.LargeChange) + 1 ;

			// Deternime the length of mobile column width
			int mobilwdth = ColumnData.TotalColumnsWidth - ColumnData.FixedColumnsWidth;

			// Establish if the horizontal scroll bar is visible or not after a resize
			if(mobilwdth <= this.Width - (_fixedWidth + _selectorWidth + _splitterWidth))
				hScrollBar1.Visible = false;
			else
			{
				hScrollBar1.Visible = true;
				hScrollBar1.Width = this.Width - (_fixedWidth + _selectorWidth + _splitterWidth);
				hScrollBar1.Left = _fixedWidth + _selectorWidth + _splitterWidth;
			}

			// Start to resume all caratteristics for borders and scroll bar after a resize
			this.ResumeLayout();

			_redraw = true;
			this.Invalidate();
		}

		private void vScrollBar1_ValueChanged(object sender, System.EventArgs e)
		{
			// Force end edit because the row is not more visible
			if(_editorCB.Visible && _editorCB.Left > 0)
				EditorCBEndEdit();
			// Force end edit because the row is not more visible
			if(_editorTB.Visible)
				EditorTBEndEdit();

			this.Invalidate();
		}

		private void hScrollBar1_ValueChanged(object sender, System.EventArgs e)
		{
			// Force end edit because the row is not more visible
			if(_editorCB.Visible && _editorCB.Left > 0)
				EditorCBEndEdit();
			// Force end edit because the row is not more visible
			if(_editorTB.Visible)
				EditorTBEndEdit();

			_firstVisibleCol = hScrollBar1.Value;
			AdjustLeftColumnPosition();
			this.Invalidate();
		}

		private void editorTB_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{		
			if(e.KeyCode == Keys.Return || e.KeyCode == Keys.Up || e.KeyCode == Keys.Down || e.KeyCode == Keys.PageUp || e.KeyCode == Keys.PageDown)
				EditorTBEndEdit();

			if(e.KeyCode == Keys.Down)
			{			
				GridKeyDown();
				_redraw = true;
				this.Invalidate();
			}

			if(e.KeyCode == Keys.Up)
			{
				GridKeyUp();
				_redraw = true;

				this.Invalidate();
			}

			if(e.KeyCode == Keys.PageUp)
			{								
				GridPageUp();
				_redraw = true;
				this.Invalidate();
			}

			if(e.KeyCode == Keys.PageDown)
			{							
				GridPageDown();
				_redraw = true;
				this.Invalidate();
			}

			// Exit from editing
			if(e.KeyCode ==	Keys.Escape)
			{
				_editorTB.Visible = false;
				this.Focus();
			}
		}

		private void editorTB_LostFocus(object sender, System.EventArgs e)
		{
			EditorTBEndEdit();
		}

		private void editorCB_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if(e.KeyCode == Keys.Return)
				EditorCBEndEdit();
			// Exit from editing
			if(e.KeyCode ==	Keys.Escape)
			{
				_editorCB.Visible = false;
				this.Focus();
			}
		}

		private void editorCB_SelectionChangeCommitted(object sender, System.EventArgs e)
		{
			EditorCBEndEdit();
		}

		private void editorCB_LostFocus(object sender, System.EventArgs e)
		{
			EditorCBEndEdit();
		}

		/// <summary>
		/// Metodo associato al timer di update visuale del tempo di esecuzione di una lista 
		/// </summary>
		private void timer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
		{
			if(_listInStart && ColumnData.TimerColKey != -1)
			{
				RowData row = _exeRow ;
				row.cells[ColumnData.TimerColKey].value = new System.TimeSpan((Environment.TickCount - row.startTick) * 10000L);
				row.cells[ColumnData.TimerColKey].redraw = true;
				this.Invalidate();
			}
		}

		private void mnuSetBench1_Click(object sender, System.EventArgs e)
		{
			bool redrawingBench = false;
			if(SetBenchForActualRow(1, ref redrawingBench))
				Modified = true;

			if(redrawingBench)
				RedrawingBench(_activeRowData.GetBenchPositioning(1));
		}

		private void mnuSetBench2_Click(object sender, System.EventArgs e)
		{
			bool redrawingBench = false;
			if(SetBenchForActualRow(2, ref redrawingBench))
				Modified = true;
			if(redrawingBench)
				RedrawingBench(_activeRowData.GetBenchPositioning(2));
		}

		private void mnuSetBench3_Click(object sender, System.EventArgs e)
		{
			bool redrawingBench = false;
			if(SetBenchForActualRow(3, ref redrawingBench))
				Modified = true;
			if(redrawingBench)
				RedrawingBench(_activeRowData.GetBenchPositioning(3));
		}

		private void mnuSetBench4_Click(object sender, System.EventArgs e)
		{
			bool redrawingBench = false;
			if(SetBenchForActualRow(4, ref redrawingBench))
				Modified = true;
			if(redrawingBench)
				RedrawingBench(_activeRowData.GetBenchPositioning(4));
		}

		private void mnuSetBench5_Click(object sender, System.EventArgs e)
		{
			bool redrawingBench = false;
			if(SetBenchForActualRow(5, ref redrawingBench))
				Modified = true;
			if(redrawingBench)
				RedrawingBench(_activeRowData.GetBenchPositioning(5));
		}
		
		private void mnuBench1Reset_Click(object sender, System.EventArgs e)
		{
			ResetBenchForActualRow(1);
			Modified = true;
		}

		private void mnuBench2Reset_Click(object sender, System.EventArgs e)
		{
			ResetBenchForActualRow(2);
			Modified = true;
		}

		private void mnuBench3Reset_Click(object sender, System.EventArgs e)
		{
			ResetBenchForActualRow(3);
			Modified = true;
		}

		private void mnuBench4Reset_Click(object sender, System.EventArgs e)
		{
			ResetBenchForActualRow(4);
			Modified = true;
		}

		private void mnuBench5Reset_Click(object sender, System.EventArgs e)
		{
			ResetBenchForActualRow(5);
			Modified = true;
		}		

		/// <summary>
		/// Update all properties of program variables
		/// </summary>
		private void FillVarRPropertyList()
		{
			RowData row = null;

			if(_activeRow >= 0)
				row = (RowData)_rows[_activeRow];

			if(updateRVariablesHandler != null)
				updateRVariablesHandler(row);
			if(updateVariablesHandler != null)
				updateVariablesHandler(row);
			if(updateOffsetsHandler != null)
				updateOffsetsHandler(row);
		}

		/// <summary>
		/// Active the field selector
		/// </summary>
                                                                /// <param name="tcd">CellData object </param>
                                                                private void ShowField(CellData tcd)
		{
                                                                                if (beginEditCellHandler != null)
                                beginEditCellHandler(tcd.row.index, tcd.col);
			// Show the field selector form
                                                                                if (fieldSelector.ShowFieldSelector() == DialogResult.OK && tcd != null)
			{
                                                                                                tcd.redraw = true;
				// Check if the selection has been made from the list,
				// Otherwise we left intact the existing value
                                                                                                if (fieldSelector.SelectedField != null)
				{
					int index = fieldSelector.SelectedIndex;
					// Assign the object
					tcd.value = fieldSelector.SelectedField;
					
					// Check the mirror value
                                                                                                                bool mirrorValue = (index + 1) % 2 == 0;
                                                                                                                if (tcd.column.dataType == ColumnData.dttType && index >= tcd.column.msgCount && ColumnData.FictitiusFields != null && ColumnData.FictitiusFields.FictitiousFields.Count > 0)
					{
						// Ottiene il valore dello specchio dalla relativa classe
						mirrorValue = (bool)(ColumnData.FictitiusFields.GetFictitiusField(index)).MirrorField;
						// Adjust the index in tag to take count of 2 blank in list
						index -= 1;
					}
					// Adjust the index in tag to take count of the blank in list
					tcd.tag = index + 1;

					// Update the mirroring value
					if (ColumnData.MirrorColKey != -1)
					{
						// Special adjust for field Pitch Reference value type
                                            if (ColumnData.MirrorSettings == null  || index >= ColumnData.MirrorSettings.Length  || !ColumnData.MirrorSettings[index])
							tcd.row.cells[ColumnData.MirrorColKey].value = mirrorValue; 
						// Special adjust for field KSH value type 
                                                                                                                else if (ColumnData.MirrorSettings != null && ColumnData.MirrorSettings[index])
							tcd.row.cells[ColumnData.MirrorColKey].value = false;

                                                                                                                }

                                                                                                if (endEditCellHandler != null)
                                                                                                                endEditCellHandler(tcd.row.index, tcd.col);

                                                                                                if (cellChanged != null)

                                                                                                                cellChanged(tcd.row.index, tcd.col);

                                                                                                tcd.row.redraw = true;
                                                                                                this.Invalidate();
                                                                                                Modified = true;

                                                                                                CheckField();
                                                                                }
                                                                }
                                                                this.Focus();
                                }

		/// <summary>
		/// Show the tool tip of the field processed value 
		/// </summary>
		/// <param name="cellData">CellData qith the data to show</param>
		/// <param name="xPos">X location tool caption</param>
		/// <param name="yPos">Y location tool caption</param>
		private void ActiveToolTipCell(CellData cellData,int xPos, int yPos)
		{
			// Verify the List dimensions field
			if(ColumnData.EnabledListDimensions)
			{
				// Verify the field types associated to dimensions processed variable value
				if(cellData.column.dataType == ColumnData.dttLength ||
					cellData.column.dataType == ColumnData.dttHeight ||
					cellData.column.dataType == ColumnData.dttDepth ||
					cellData.column.dataType == ColumnData.dttOffPezzoX ||
					cellData.column.dataType == ColumnData.dttOffPezzoY ||
					cellData.column.dataType == ColumnData.dttOffPezzoZ)
				{
					// Verify if there is one processed value 
					if(cellData.processedValue != null)
					{						
						string tipValue = cellData.value.ToString() + "["+ Conversion.DoubleToString((double)cellData.processedValue,2)+"]";
						toolTip.Show(tipValue,this,xPos+10, yPos-10,2000);
					}
				}
			}
		}

		/// <summary>
		/// Adjust a new value to the scrollbar requested
		/// </summary>
		/// <param name="newValue">New scroll value requested</param>
		/// <param name="scrollBar">ScrollBar on valu acting</param>
		/// <returns>Change Value</returns>
		private int ArrangeScrollValue(int newValue,Infragistics.Win.UltraWinScrollBar.UltraScrollBar scrollBar)
                                {
                                                                                if (newValue < scrollBar.Minimum || newValue > scrollBar.Maximum)
                                return scrollBar.Minimum;
                                return newValue;
                                }
		/// <summary>
		/// Cut the selected rows via menu command
		/// </summary>
                                                                /// <param name="copy">If we are making a "Row copy"</param>
                                                                /// <returns>Always true</returns>
                                                                private bool CutRows(bool copy)
		{
			RowData lastSelected = null;
			
			// Ends any unfinished edit operation
			EditorCBEndEdit();

                                                                                if (_selectedRows.Count > 0)
			{
				// Eliminates all selected rows from the main row list and sons of eventual list
                                                                                                foreach (RowData row in _selectedRows)
                                                                                                {
					// Verifies that the row is not only a simple son of a list
                                                                                                                if (row.isChild == false)
						{
							// Resets the field bits in case of eliminating the start or end fields
                                                                                                                                if (row.start)
							{
								_startRow = -1;
								row.start = false;
							}
                                                                                                                                if (row.end)
							{
								_endRow = -1;
								row.end = false;
							}
							
							// Eliminates the row from the row list
                                                                                                                                _rows.Remove(row);
							
							// Checks, in case the row is a list, to eliminate all the sons that are deployed
							// (the possible sons not deployed are already eliminated in the previous step)
                                                                                                                                if (row.islist)
                                                                                                                                {
                                                                                                                                                foreach (RowData son in row.sons)
                                                                                                    _rows.Remove(son);
                                                                                                }
						}
					}
					
					// Analyses the operation performed to identify the row to move the cursor
                                                                                                if (copy)
					{
						// Copies all selected rows in the clipboard
						CopyRows();
						lastSelected = (RowData)_clipRows[0];
					}
					else
					{
						// Identifies the new position for the active row
						_selectedRows.Sort();
						lastSelected = (RowData)_selectedRows[0];
					}
					_activeRow = lastSelected.genIndex - 2;
                                                                                                if (_activeRow < 0 && _rows.Count != 0)
						_activeRow = 0;
					
					// Reset cursor and variable selection
                                                                                                foreach (RowData row in _rows)
                                                                                                                row.selected = false;	
					_selectedRows.Clear();
                                                                                                if (_activeRow > -1 && _activeRow < _rows.Count)
					{
						RowData row = (RowData)_rows[_activeRow];
						row.selected = true;

						lastSelected = row;

						// Adjust Variable Column caption
						SetVariableColumnCaption(row);

						_selectedRows.Add(row);
                                                                                                                if (_activeCol > -1)
							row.cells[_activeCol].Active = true;							
                                                                                                }
                                                                                                else
					{
						_activeRow = -1;

						ResetVariableColumnCaption();
					}
					// Identifies the first selected row when we will do operation in multiselection
					_initialRow = _activeRow;
					
					// Adjust the row indexs
					AdjustIndex();
					
					// Reattributes the start and end fields to the similar functions
                                                                                                foreach (RowData row in _rows)
                                                                                                {
                                                                                                                if (row.start)
							_startRow = row.index;
                                                                                                                if (row.end)
							_endRow = row.index;
					}
					
					// Adjusts the eventual vertical scrollbars
                                                                                                if (_firstVisRow > _activeRow && _activeRow != -1)
						vScrollBar1.Value = ArrangeScrollValue(_activeRow, vScrollBar1);	
                                                                                                if ((_rows.Count + 2) * _rowHeigth > this.Height) 
					{
						vScrollBar1.Visible = true;
						vScrollBar1.Maximum = _rows.Count;
					}
					_redraw = true;
					_clear = true;
					this.Invalidate();

					// Active modify procedure
					Modified = true;
					
					// For cut actions we must update the viewers
                                                                                                if (lastSelected != null)
                                                                                                {
                                                                                                                if (selectRowHandler != null)
							selectRowHandler(lastSelected.isChild, lastSelected.islist, lastSelected);
							
                                                                                                                if (lastSelected.islist || lastSelected.isChild)
                                                                                                                {
                                                                                                                                if (selectListHandler != null)
									selectListHandler(lastSelected.index,(lastSelected.isChild? lastSelected.father.fullFileName : lastSelected.fullFileName), lastSelected);
							}
						}

                                            // Update all properties of program variables
						FillVarRPropertyList();
					}
		                        return true;
		}

		/// <summary>
		/// Redrawing bench set when a Gear positioning is changed
		/// </summary>
                                                                /// <param name="benchPosition">BenchPosition enum selected a positioning</param>
                                                                private void RedrawingBench(BenchPosition benchPosition)
		{
                                                                                if (redrawingBenchHandler != null)
                                                                                                redrawingBenchHandler(benchPosition);
		}

		/// <summary>
		/// Handle the right mouse button on a row showing the bench positioning menu
		/// </summary>
		/// <param name="row">RowData under the mouse</param>
		/// <param name="e">Mouse event data</param>
                                                                private void MenageMouseButtonsRight(RowData row, MouseEventArgs e)
		{
			_activeRowData = row;
			
                                                                                if (_listInStart)
				return;
			
                                                                                if (e.Button == MouseButtons.Right && _enabledBanchMenu)
			{
				//Impostazione dell'immagine associata al contesto abilitato
                                                                                                                mnuSetBench1.Image = row.IsBenchDataPositionSetted(1) ? _podOn : _podOff;
				mnuSetBench2.Image = row.IsBenchDataPositionSetted(2) ? _podOn : _podOff;
				mnuSetBench3.Image = row.IsBenchDataPositionSetted(3) ? _podOn : _podOff;
				mnuSetBench4.Image = row.IsBenchDataPositionSetted(4) ? _podOn : _podOff;
				mnuSetBench5.Image = row.IsBenchDataPositionSetted(5) ? _podOn : _podOff;
				
				//In presenza di dati presenti all'esterno non è possibile eliminare il bench selezionato
				mnuBench1Reset.Visible = row.IsBenchDataPositionSetted(1) && !row.ExternalBenchData;
				mnuBench2Reset.Visible = row.IsBenchDataPositionSetted(2) && !row.ExternalBenchData;
				mnuBench3Reset.Visible = row.IsBenchDataPositionSetted(3) && !row.ExternalBenchData;
				mnuBench4Reset.Visible = row.IsBenchDataPositionSetted(4) && !row.ExternalBenchData;
				mnuBench5Reset.Visible = row.IsBenchDataPositionSetted(5) && !row.ExternalBenchData;
				
				mnuSetBench1.Visible = row.ExternalBenchData ? row.IsBenchDataPositionSetted(1) : true;
				mnuSetBench2.Visible = row.ExternalBenchData ? row.IsBenchDataPositionSetted(2) : true;
				mnuSetBench3.Visible = row.ExternalBenchData ? row.IsBenchDataPositionSetted(3) : true;
				mnuSetBench4.Visible = row.ExternalBenchData ? row.IsBenchDataPositionSetted(4) : true;
				mnuSetBench5.Visible = row.ExternalBenchData ? row.IsBenchDataPositionSetted(5) : true;
			
                                                                                                                benchContextMenu.Show(this, new Point(e.X, e.Y));
			}
		}
 		
		/// <summary>
		/// Set the dati price position for the benchDataFileNum active 
		/// </summary>
		/// <returns>True if a new position has been added</returns>
                                                                /// <param name="position">position number used</param>
                                                                /// <param name="redrawingBench">Return if is needed a redrawing</param>
                                                                private bool SetBenchForActualRow(int position, ref bool redrawingBench)
		{			
			//Inizializzazione variabile che determina se è necessario un redrawing per il Bench
			redrawingBench = false;

                                                                                if (_activeRowData == null || actualBenchPositionRequested == null)
                                return false;
					
			//Verifica se il bench selezionato è già settato
			bool addingPosition = false;

                                                                                if (_activeRowData.IsBenchDataPositionSetted(position) == false)
			{
				//Si tratta di Aggiungere la la posizione
				BenchPosition posFreeOperand;

                                                                                                //Invoca il metodo della view che restituisce l'attuale configuratione del bench
								actualBenchPositionRequested(out posFreeOperand);

				//Setta la riga con il valore attuale del BenchPositioning
				_activeRowData.SetBenchPositioning(position, posFreeOperand);

				addingPosition = true;
			}
			else
			{
				//Verifica se l'attuale posizione del bench è la stessa di quella della riga attiva
                                                                                                int oldActivePositioning = _activeRowData.GetActivePositioning();
					
				//Rende attivo il nuovo posizionamento
				_activeRowData.ActiveBenchPositioning(position);

				//Stabilisce se è necessario un redrawing per il Bench
				//ossia se la vecchia posizione è diversa dalla nuova che viene attivata
				redrawingBench = (oldActivePositioning != position);
			}
	
			//Forza il ridisegno della Grid
			_redraw = true;
			this.Invalidate();

			return addingPosition;
		}

		/// <summary>
		/// Reset the bench positioning for the benchDataFileNum active 
		/// </summary>
                                                                /// <param name="position">Gearing bench positioning</param>
                                                                private void ResetBenchForActualRow(int position)
		{
                                                                                if (_activeRowData == null)
                                                                                                return;			
			//Forza il ridisegno della Grid
			_redraw = true;

			// Esegue Reset del banchi application data relativamente alla riga e posizione selezionata
			_activeRowData.ResetBenchPositioning(position);
			
			//Forza il ridisegno della Grid
			this.Invalidate();
		}		
		
		/// <summary>
		/// Create bench popup menu for the ProgList component
		/// </summary>
		private void CreateBenchPopupMenu()
		{			
			// Creazione menuitem di popup per il Set positioning 
			this.mnuSetBench1 = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuSetBench1.Enabled = true;
			this.mnuSetBench1.Text = "Set Bench1 positioning";
			this.mnuSetBench1.Image = _podOff;
			this.mnuSetBench1.ImageTransparentColor = Color.White;
			this.mnuSetBench1.Click += new System.EventHandler(mnuSetBench1_Click);
			
			// Creazione menuitem di popup 2 
			this.mnuSetBench2 = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuSetBench2.Enabled = true;
			this.mnuSetBench2.Text = "Set Bench2 positioning";
			this.mnuSetBench2.Image = _podOff;
			this.mnuSetBench2.ImageTransparentColor = Color.White;
			this.mnuSetBench2.Click += new System.EventHandler(mnuSetBench2_Click);

			// Creazione menuitem di popup 3
			this.mnuSetBench3 = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuSetBench3.Enabled = true;
			this.mnuSetBench3.Text = "Set Bench3 positioning";
			this.mnuSetBench3.Image = _podOff;
			this.mnuSetBench3.ImageTransparentColor = Color.White;
			this.mnuSetBench3.Click += new System.EventHandler(mnuSetBench3_Click);
			
			// Creazione menuitem di popup 4
			this.mnuSetBench4 = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuSetBench4.Enabled = true;
			this.mnuSetBench4.Text = "Set Bench4 positioning";
			this.mnuSetBench4.Image = _podOff;
			this.mnuSetBench4.ImageTransparentColor = Color.White;
			this.mnuSetBench4.Click += new System.EventHandler(mnuSetBench4_Click);

			// Creazione menuitem di popup 5
			this.mnuSetBench5 = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuSetBench5.Enabled = true;
			this.mnuSetBench5.Text = "Set Bench5 positioning";
			this.mnuSetBench5.Image = _podOff;
			this.mnuSetBench5.ImageTransparentColor = Color.White;
			this.mnuSetBench5.Click += new System.EventHandler(mnuSetBench5_Click);

			// Creazione menuitem di popup per il reset bench 1 della riga attiva
			this.mnuBench1Reset = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuBench1Reset.Enabled = true;
			this.mnuBench1Reset.Text = "Reset Bench1 positioning";
			this.mnuBench1Reset.Click  += new System.EventHandler(mnuBench1Reset_Click);
			
			// Creazione menuitem di popup per il reset bench 2 della riga attiva
			this.mnuBench2Reset = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuBench2Reset.Enabled = true;
			this.mnuBench2Reset.Text = "Reset Bench2 positioning";
			this.mnuBench2Reset.Click  += new System.EventHandler(mnuBench2Reset_Click);

			// Creazione menuitem di popup per il reset bench 3 della riga attiva
			this.mnuBench3Reset = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuBench3Reset.Enabled = true;
			this.mnuBench3Reset.Text = "Reset Bench3 positioning";
			this.mnuBench3Reset.Click  += new System.EventHandler(mnuBench3Reset_Click);

			// Creazione menuitem di popup per il reset bench 4 della riga attiva
			this.mnuBench4Reset = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuBench4Reset.Enabled = true;
			this.mnuBench4Reset.Text = "Reset Bench4 positioning";
			this.mnuBench4Reset.Click  += new System.EventHandler(mnuBench4Reset_Click);

			// Creazione menuitem di popup per il reset bench 5 della riga attiva
			this.mnuBench5Reset = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuBench5Reset.Enabled = true;
			this.mnuBench5Reset.Text = "Reset Bench5 positioning";
			this.mnuBench5Reset.Click  += new System.EventHandler(mnuBench5Reset_Click);

			// Aggiunta dei menu items               
			this.benchContextMenu = new System.Windows.Forms.ContextMenuStrip();
			this.benchContextMenu.Items.AddRange(new System.Windows.Forms.ToolStripMenuItem[] {this.mnuSetBench1, this.mnuSetBench2, this.mnuSetBench3, this.mnuSetBench4, this.mnuSetBench5,
																							   this.mnuBench1Reset, this.mnuBench2Reset, this.mnuBench3Reset, this.mnuBench4Reset, this.mnuBench5Reset});
		}		

		/// <summary>
		/// Verify if the file openend is a List with specific criterion TL TH TS setted at initialization
		/// </summary>
                                                                /// <param name="tl">TL return value if specified on the List</param>
                                                                /// <param name="th">TH return value if specified on the List</param>
                                                                /// <param name="ts">TS return value if specified on the List</param>
                                                                /// <param name="criterion">Criterion return value if specified on the List</param>
                                                                /// <param name="listName">Filename for the List documet</param>
                                                                /// <returns>True if the List have this parameters otherwise will be false</returns>
                                                                private bool GetTlThTsPolicyFromFileList(string listName, out string tl, out string th, out string ts, out string criterion)
		{
			tl = 168 + "=" + "0";
			th = 169 + "=" + "0";
			ts = 170 + "=" + "0";
			criterion = 162 + "=" + "";			

			if(!IsList(listName))
				return false;
			
			XmlReaderSettings settings = new XmlReaderSettings();
			settings.IgnoreWhitespace = true;

                                                                                using (XmlReader reader = XmlReader.Create(listName, settings))
			{
				while (reader.Read())
				{
                                                                                                if (reader.NodeType == XmlNodeType.Element && reader.Name == "Rows")
					{
                                                                                                                if (reader.HasAttributes)
						{
                                                                                                                                while (reader.MoveToNextAttribute())
							{
                                                                                                                                                switch (reader.Name)
								{
                                                                                                                                                                case  ("TL"):tl = 168 + "=" + reader.Value;break;
                                                                                                                                                                case ("TH"): th = 169 + "=" + reader.Value; break;
                                                                                                                                                                case ("TS"): ts = 170 + "=" + reader.Value; break;
                                                                                                                                                                case ("Criterion"): criterion = 162 + "=" + reader.Value; break;
								}
							}
                                                                                                                                reader.MoveToElement();
						}
						else return false;
					}
				}
			}

			return true;
		}

		/// <summary>
		/// Caratterize the ProgList rows on the passed position
		/// </summary>
                                                                /// <param name="yPos">Actual Y Mouse Position</param>
                                                                /// <returns>RowData that we are investing</returns>
                                                                private RowData GetRowOnPosition(int yPos)
		{
                                                                                if (yPos > _rowHeigth)
			{
                                                                                                for (int idx = _firstVisRow; idx < _lastVisRow; idx++)
				{
                                                                                                                if (idx >= 0 && idx < _rows.Count)
					{
						RowData row = (RowData)_rows[idx];

                                                                                                                                if (row.yPos <= yPos && yPos < row.yPos + _rowHeigth)
                                            return row;
					}
                                                                                                }
                                                                                }

                                                                                return null;
                                                                }

		/// <summary>
		/// Ritorna l'indice della colonna che si trova in corrispondenza della posizione del mouse sul controllo
		/// </summary>
		private CellData GetCellOnPosition(RowData row, int xPos)
		{
                                                                                for (int idx = 0; idx < _columnsWidth.Count; idx++)
			{
                                                                                                if (idx < ColumnData.FixedColumnsCount || idx >= ColumnData.FixedColumnsCount + _firstVisibleCol)
				{
					ColumnWidthInfo colInfo = _columnsWidth[idx];

                                                                                                                if (xPos >= colInfo.xPos && xPos <= colInfo.xPos + colInfo.width)
                                            return row.cells[idx];
                                                                                                                else if (colInfo.xPos > xPos || colInfo.xPos + colInfo.width > this.Width)
                                            break;
				}
                                                                                }

                                                                                return null;
                                                                }

		/// <summary>
		/// Initializing the Open File Dlg if needed
		/// </summary>
                                                                private void SetOpenDialog()
                                                                {
                                                                                if (_openDlg == null)
                                                                                {
                                                                                                openFileDialog.InitialDirectory = GetProgramPath();
                                    openFileDialog.Filter = "Editor files (*.tcn)|*.tcn|List files (*.xmlst)|*.xmlst|All files (*.*)|*.*";
                                    openFileDialog.FilterIndex = 1;
                                    openFileDialog.FileName = "";                                                                                              
                                                                                }
                                                                }

		/// <summary>
		/// Return the program path in analogy with the current registry setting for the last directory Prog
		/// </summary>
		/// <returns>The program path in analogy with the current registry setting for the last directory Prog</returns>
                                                                private static string GetProgramPath()
		{
                                                                                if (!_getLastDirectoryProgram)
                                                                                                return PrinefenIni.GetDirProduct();
			
                                                                                Microsoft.Win32.RegistryKey regKey1 = Microsoft.Win32.Registry.CurrentUser.CreateSubKey("Software");
			Microsoft.Win32.RegistryKey regKey2 = regKey1.CreateSubKey("Example Vendor");
			Microsoft.Win32.RegistryKey regKey = regKey2.CreateSubKey("Lister");

			//Legge valore di LastProgDir, di default punta alla directory del prodotto
			string dir = readReg(regKey, "LastProgDir", PrinefenIni.GetDirProduct());
			regKey.Close();
			regKey2.Close();
			regKey1.Close();
			//Se non è specificata una diretory di default o non esiste prende LoadFProductDir
                                                                                if (!System.IO.Directory.Exists(dir))
                                                                                                dir = PrinefenIni.GetDirProduct();

                                                                                return dir;
                                }

		/// <summary>
		/// Execute a register read
		/// </summary>
		/// <param name="key">Name of the key caratterize the register place</param>
		/// <param name="name">Name of the register sector</param>
		/// <param name="def">Value already assigned</param>
		/// <returns>The read value, or the default value if missing</returns>
                                                                private static string readReg(Microsoft.Win32.RegistryKey key, string name, string def)
		{
                                                                                if (key != null && key.GetValue(name) != null)
                                return key.GetValue(name).ToString();

                                    return def;
		}

		/// <summary>
		/// Reset the ProgList grid and start all caracterising variable new
		/// </summary>
		private void ResetGrid()
		{
			_rows.Clear();
			ResetVariableColumnCaption();
			CheckField();
		}
		
		/// <summary>
		/// Expand a List row 
		/// </summary>
                                                                /// <param name="row">RowData expanded</param>
                                                                private void ExpandRow(RowData row)
		{
                                                                                if (row.expanded == false)
			{
				row.expanded = true;
				_rows.InsertRange(row.genIndex, row.sons);
                                                                                                AdjustIndex();
				_redraw = true;
                                }
                }

		/// <summary>
		/// Collapse a List row
		/// </summary>
                                                                /// <param name="row">RowData collapsed</param>
                                                                private void CollapseRow(RowData row)
		{
                                                                                if (row.expanded)
			{
                                                                                                row.expanded = false;
				_rows.RemoveRange(row.genIndex, row.sons.Count);
                                                                                                AdjustIndex();
				_redraw = true;
				_clear = true;
                                                                                }
                                                                }

		/// <summary>
		/// Activates the edit mode for the specified cell 
		/// </summary>
		/// <param name="row">RowData </param>
		/// <param name="colInfo">ColumnInfo </param>
		/// <param name="cellData">CellData</param>
		private void ActiveEdit(RowData row, ColumnWidthInfo colInfo, CellData cellData)
		{
                                                                                if (beginEditCellHandler != null)
                                beginEditCellHandler(row.index, cellData.col);

			// Set up the editor
			_editorTB.Top = row.yPos;
			_editorTB.Left = colInfo.xPos;
			_editorTB.Height = _rowHeigth - 1;
			_editorTB.Width = colInfo.width - 1;

                                                                                if (cellData.value != null)
                                _editorTB.Text = cellData.value.ToString();
			else
				_editorTB.Text = "";

			_editorTB.Tag = cellData;
			_editorTB.Visible = true;
			_editorTB.Focus();
                                }

		/// <summary>
		/// Activates the edit mode for the specified cell with a combo
		/// </summary>
		/// <param name="row">RowData row editing</param>
		/// <param name="col">ColumnData column editing</param>
		/// <param name="colInfo">ColumnWidthInfo width</param>
		/// <param name="cellData">CellData to edit</param>
                                                                private void ActiveCombo(RowData row, ColumnData col, ColumnWidthInfo colInfo, CellData cellData)
		{
                                                                                if (beginEditCellHandler != null)
                                beginEditCellHandler(row.index, cellData.col);

                                                                                _editorCB.Items.Clear();
                                                                                if (col.msgStart > 0 && col.msgCount > 0)
                                _editorCB.Items.AddRange(col.ComboItems);

			// Set up the editor
			_editorCB.Top = row.yPos;
			_editorCB.Left = colInfo.xPos;
			_editorCB.Height = _rowHeigth - 1;
			_editorCB.Width = colInfo.width - 1;

                                                                                if (cellData.value != null)
                                _editorCB.Text = cellData.value.ToString();
			else
				_editorCB.Text = "";

			_editorCB.Tag = cellData;
			_editorCB.Visible = true;
			_editorCB.Focus();
                                }

		/// <summary>
		/// Draw the Header Line 
		/// </summary>
		/// <param name="gr">Graphics used to draw</param>
		/// <param name="bounds">Header area bounds</param>
                                                                private void DrawHeaderLine(Graphics gr, Rectangle bounds)
		{
                                                                                if (_columnsWidth.Count == 0)
                                return;

                                    // Disegna il pulsante di selezione colonna nell'area di intestazione
                                    Rectangle rect = new Rectangle(bounds.Location, bounds.Size);
			rect.Width = _selectorWidth;
			DrawButton(gr, rect, false, this.CornerString);	

			rect.X += _selectorWidth;

                                                                                for (int idx = 0; idx < ColumnData.Columns.Count; idx++)
			{
                                                                                                if (ColumnData.FixedColumnsCount > 0 && idx == ColumnData.FixedColumnsCount)
				{
					rect.Width = _splitterWidth;
					DrawButton(gr, rect, false, "");
					rect.X += _splitterWidth;
				}
                                                                                                if (idx < ColumnData.FixedColumnsCount || idx >= ColumnData.FixedColumnsCount + _firstVisibleCol)
				{
					ColumnData col = ColumnData.Columns[idx];
					ColumnWidthInfo colInfo = _columnsWidth[idx];
					
					// I file numerici non compaiono sulla lista se non esplicitamente richiesto dall'opzione 
                                                                                                                if (_bShowVariableColumn ||col.dataType != ColumnData.dttVariable)
					{
						rect.Width = colInfo.width;
						DrawButton(gr, rect, false, colInfo.header);
						rect.X += rect.Width;

                                                                                                                if (rect.X > bounds.Right)
                                            return;
					}
                                                                                                }
                                                                                }

			// Non possono esserci colonne che si è lasciato troppo a destra in quanto esiste il controllo sul massimo scorrimento che si può effettuare
			rect.Width = bounds.Right - rect.X;
			gr.FillRectangle(System.Drawing.SystemBrushes.Control, rect);		
		}
    }
}
