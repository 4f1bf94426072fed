/*
 * Builds a borderless picker window when it loads. The window holds a grid of white panels, each
 * with a smaller inner button, plus a column of side buttons, one for each entry in a Fields
 * collection. The load handler reads machine and bench parameters to size the panels and picks
 * name arrays from the FieldsType text. It then calls CreatePlain row by row, advancing the shared
 * position fields, and calls NewColumn when a row counter passes a computed maximum. Each button's
 * Tag holds semicolon-separated data that the mouse handlers parse to highlight matching panels,
 * move their inner buttons and later put them back. A click stores a name and index and sets
 * DialogResult.OK; F1 toggles the inner-button labels and saves that choice in the current user's
 * registry.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using RalneVo.FictitiousFields.v2;
using RalneVo.WorkBed.v2;
using RalneVo.Tecno.v2;
using Microsoft.Win32;
using RalneVo.Elaborator.v2;

namespace RalneVo.FieldSelector.v2
{
	/// <summary>
	/// Every visible control of this form is created in code inside the Load handler; the designer
	/// only sets a borderless, manually positioned window and hooks Load.
	/// </summary>
	internal class DynamicForm : FieldForm
	{
		/// <summary>
		/// Designer component container; Dispose releases it only when it has been created.
		/// </summary>
		private System.ComponentModel.IContainer components;

        #region Global positions

        /// <summary>
        /// Left edge of the current column: each finished row sends XGlobalPosition back here, and
        /// NewColumn moves it to the right of everything drawn so far.
        /// </summary>
        private int StartXForm = 5;
		/// <summary>
		/// Top of the row that the next CreatePlain call draws into; it grows by panel height plus
		/// YSeparator at the end of each row.
		/// </summary>
		private int YGlobalPosition;
		/// <summary>
		/// Left edge for the next panel in the current row; each CreatePlain call advances it by
		/// the panel width plus XSeparator.
		/// </summary>
		private int XGlobalPosition;
        /// <summary>
        /// Right-most X reached by any panel, trailing XSeparator included; side buttons are placed
        /// 5 px past it and the form width is derived from it.
        /// </summary>
        private int XMaxPosition=0;
		/// <summary>
		/// Lowest Y reached by any row, YSeparator included; it becomes the first form height
		/// before the side buttons may grow it.
		/// </summary>
		private int YMaxPosition = 0;
		/// <summary>
		/// Horizontal gap between panels in a row; it is set to 5 in the Load handler.
		/// </summary>
		private int XSeparator;
		/// <summary>
		/// Width of the yellow divider strips inside a panel; it is also subtracted when computing
		/// quarter widths and the shorter inner-button height.
		/// </summary>
		private int AreaSeparator;
		/// <summary>
		/// Vertical gap between rows, set to 15 in the Load handler.
		/// </summary>
		private int YSeparator;
        
        #endregion

        /// <summary>
        /// True while ResetFields runs; BaseBtn_MouseMove does nothing during that time, so the two
        /// never rearrange the same buttons at once.
        /// </summary>
        private bool Resetting;
        /// <summary>
        /// Whether inner buttons show their name after a reset; read from the registry on load and
        /// flipped by F1.
        /// </summary>
        private bool NamesVisibles;

        #region ObjectData implementation
        /// <summary>
        /// Source of the side buttons; being non-null also marks that the layout has already been
        /// built.
        /// </summary>
        private RalneVo.FictitiousFields.v2.Fields FictFields;

		#endregion

		/// <summary>
		/// Standard disposal: the container is released only on an explicit dispose, and then the
		/// base form disposes its own resources.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if(disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.SuspendLayout();
            // 
            // DynamicForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.ClientSize = new System.Drawing.Size(176, 185);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "DynamicForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Load += new System.EventHandler(this.FourXForm_Load);
            this.ResumeLayout(false);

		}
		#endregion
        
        /// <summary>
        /// Only applies the designer settings; the whole layout is deferred to FourXForm_Load, so
        /// no panels exist until the form loads.
        /// </summary>
        public DynamicForm()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		private void btnField_Click(object sender, System.EventArgs e)
		{
		}

		private void btnNrid_Click(object sender, System.EventArgs e)
		{
		}


		/// <summary>
		/// Builds the whole layout once. It reads settings and sizes, chooses name arrays, computes
		/// the column height limit, draws panel rows in a fixed order, and then adds one side
		/// button per field and sizes the form. The FictFields null check keeps a second Load from
		/// adding the controls again.
		/// </summary>
		private void FourXForm_Load(object sender, System.EventArgs e)
		{
			//To prevent repeating
			if(FictFields == null)
			{
				#region InitializeComponent

				
                // Opens, creating it if it is missing, a nested subkey under the current user's
                // Software key, the same path SetResetNames writes to.
                RegistryKey rk=Registry.CurrentUser.CreateSubKey("Software");
                rk = rk.CreateSubKey("T.P.A. S.p.A.");
                rk = rk.CreateSubKey("Lister");
                // A missing ShowNames value yields the text "false", so names start hidden.
                object regKeyValue = rk.GetValue("ShowNames", "false");
                // The comparison is lower-cased because SetResetNames stores a bool, which is
                // written as the text "True" or "False".
                if (regKeyValue.ToString().ToLower() == "true")
                {
                    NamesVisibles = true;
                }
                else
                {
                    NamesVisibles = false;
                }
                rk.Close();
                rk = null;

				// A new instance is created here, but its FictitiousFields list is only read after
				// LoadFields runs, below the panel rows.
				FictFields = new Fields();

                // Loads machine parameters; only the first machine entry is used, and its
                // Fields[0] and Fields[1] drive every switch below.
                TecParameter tPar = new TecParameter();
				tPar.Load();
				RalneVo.Tecno.v2.ParMachineStruct MPar=tPar.ParMachine[0];

				// Real-world width of the capture area: the X distance between the M and N fields
				// of the first field entry.
				double rnW = MPar.Fields[0].MField.OffSetX-MPar.Fields[0].NField.OffSetX;

				// Loads bench data; the first rail's height is the real-world height matched to
				// the 80 px panel height.
				BenchData bd=new BenchData();
				bd.Load();
				double rnH = bd.GetRailParameters(0).Height;
				
				// A zero rail height falls back to the bench Y size; rnH is the divisor of every
				// pixel scale below (80 / rnH).
				if(rnH==0)
				{
					rnH = bd.GlobalBenchParameters.yBenchSize;
				}

				bool UseAField =false;

				// Angle panels are drawn only when the A and T X offsets are both nonzero, A
				// differs from M, and T differs from N.
				if(MPar.Fields[0].AField.OffSetX != 0 && MPar.Fields[0].TField.OffSetX != 0 && MPar.Fields[0].AField.OffSetX != MPar.Fields[0].MField.OffSetX && MPar.Fields[0].TField.OffSetX != MPar.Fields[0].NField.OffSetX)
				{
					UseAField = true;
				}

				bool UseTwoImagesX =false;
				// A nonzero Y offset on the second N field turns on the double-image layout. That
				// sets XSeparatorCount to 2, so panels get a horizontal divider and extra rows are
				// drawn.
				if(MPar.Fields[1].NField.OffSetY != 0)
				{
					UseTwoImagesX = true;
				}
				
				bool FirstFieldY = false;
				// YField equal to 1 marks a field as Y-mirrored; the flag is passed as IsMirrorY,
				// so inner buttons sit against the panel's bottom edge.
				if(MPar.Fields[0].YField == 1)
				{
					FirstFieldY = true;
				}

				bool SecondFieldY = false;
				if(MPar.Fields[1].YField == 1)
				{
					SecondFieldY = true;
				}

				// Layout starts 5 px from the top-left corner; panels are 5 px apart in a row and
				// rows are 15 px apart.
				YGlobalPosition=5;
				XGlobalPosition=5;
				XSeparator = 5;
				AreaSeparator=5;

				YSeparator = 15;
				int OriginalHeight=80;

				int OriginalXNormal = (OriginalHeight-AreaSeparator)/2;
				// Keeps the real aspect ratio at an 80 px height; for example rnH 1000 and rnW
				// 3000 give (80/1000)*3000 = 240 px.
				int CaptureWidth = (int)((OriginalHeight/rnH)*rnW);

				// Splits the width into four quarters with three 5 px gaps, then rebuilds the
				// total so the quarters fill it exactly: 240 gives (240-15)/4 = 56, so
				// CaptureWidth becomes 239, XDimHalf 117 and XDimThreeQ 178.
				int XDimDoubleY= (CaptureWidth - (AreaSeparator*3))/4;
				CaptureWidth = XDimDoubleY*4+(3*AreaSeparator);
				int XDimHalf = (XDimDoubleY*2) + AreaSeparator;
				int XDimThreeQ = (XDimDoubleY*3) + (AreaSeparator*2);

				// Each entry is a "text;number" string. The text is the panel label, and the
				// number is what BaseBtn_MouseMove matches against a side button's type. Slot 0
				// feeds the first rows, slot 1 the four-field rows, slot 2 the double-image rows,
				// and slot 3 the four-field-X double-image rows.
				string[] StNormalM = new string[4];
				string[] StNormalNX = new string[4];
				
				string[] StX = new string[4];
				string[] StM = new string[4];

				string[] StT = new string[4];
				string[] StA = new string[4];

				bool bOneY=false;
				// For layouts whose type text contains FourFieldsX or TwoX, all four slots of all
				// six arrays are filled.
				if(FieldsType.ToString().Contains("FourFieldsX") || FieldsType.ToString().Contains("TwoX"))
				{
					StNormalM[0] = "N;0";
					StNormalM[1] = "N/;12";
					StNormalM[2] = "N1;6";
					StNormalM[3] = "N1/;18";

					StNormalNX[0] = "M;1";
					StNormalNX[1] = "M/;13";
					StNormalNX[2] = "M1;7";
					StNormalNX[3] = "M1/;19";

					StX[0] = "S;2";
					StX[1] = "S/;14";
					StX[2] = "S1;8";
					StX[3] = "S1/;20";

					StM[0] = "A;3";
					StM[1] = "A/;15";
					StM[2] = "A1;9";
					StM[3] = "A1/;21";

					StT[0] = "T;4";
					StT[1] = "T/;16";
					StT[2] = "T1;10";
					StT[3] = "T1/;22";

					StA[0] = "R;5";
					StA[1] = "R/;17";
					StA[2] = "R1;11";
					StA[3] = "R1/;23";
				}
				else if(FieldsType.ToString().Contains("OneFieldY"))
				{
					// This layout fills only slots 0 and 2 of the two normal arrays; bOneY then
					// skips every row that would read the X, A, M or T arrays.
					bOneY = true;
					StNormalM[0] = "N;0";
					StNormalM[2] = "N1;6";

					StNormalNX[0] = "M;1";
					StNormalNX[2] = "M1;7";
				}
				else
				{

					// Any other layout fills slots 0 to 2 of every array.
					StNormalM[0] = "N;0";
					StNormalM[1] = "N/0;24";
					StNormalM[2] = "N/1;30";

					StNormalNX[0] = "M;1";
					StNormalNX[1] = "M/0;25";
					StNormalNX[2] = "M/1;31";

					StX[0] = "S;2";
					StX[1] = "S/0;26";
					StX[2] = "S/1;32";

					StM[0] = "A;3";
					StM[1] = "A/0;27";
					StM[2] = "A/1;33";

					StT[0] = "T;4";
					StT[1] = "T/0;28";
					StT[2] = "T/1;34";

					StA[0] = "R;5";
					StA[1] = "R/0;29";
					StA[2] = "R/1;35";
				}
				
				// This count becomes NumberOfYAreas, so 2 draws one horizontal yellow divider
				// across each panel.
				int XSeparatorCount=1;
				if(UseTwoImagesX)
				{
					XSeparatorCount=2;
				}

				// This count becomes the number of vertical areas in full-width panels: 1 draws
				// none, 2 one divider, 4 three. A text containing both names ends at 4 because
				// that check comes last.
				int MirrorCount=1;
				if(FieldsType.ToString().Contains("TwoX"))
				{
					MirrorCount=2;
				}
				if(FieldsType.ToString().Contains("FourFieldsX"))
				{
					MirrorCount=4;
				}

				#endregion

				#region Calculate Max buttons
				// Estimates how many rows will be drawn so the rows can be split evenly into
				// columns. It adds 1 for the blank row, another 1 when angle panels exist, and 2
				// for the two normal rows.
				int NumberOfItems=1;

				//Angle fields
				if(UseAField) { NumberOfItems++; }

				//Normal fields (always)
				NumberOfItems = 2 + NumberOfItems;

				// FourFieldsX adds the angle row and two split rows, and again for the
				// double-image variant; both Y branches add the same amounts.
				if(FieldsType.ToString().Contains("FourFieldsX"))
				{
					//Not state fields (only in FourX)
					// +1 if Angle field is present
					if(UseAField) { NumberOfItems++; }
					// +2 for not state fields
					NumberOfItems = 2 + NumberOfItems;
                    
					if(UseTwoImagesX)
					{
						if(!FirstFieldY)
						{
							if(SecondFieldY)
							{
								//  +1 if Angle field is present
								if(UseAField) { NumberOfItems++; }
								// +2 for angle name
								NumberOfItems = 2 + NumberOfItems;
							}
							else
							{
								// +1 if Angle field is present
								if(UseAField) { NumberOfItems++; }
								// +2 for angle name
								NumberOfItems = 2 + NumberOfItems;
							}
						}
						else
						{
							if(SecondFieldY)
							{
								//  +1 if Angle field is present
								if(UseAField) { NumberOfItems++; }
								// +2 for angle name
								NumberOfItems = 2 + NumberOfItems;
							}
							else
							{
								// +1 if Angle field is present
								if(UseAField) { NumberOfItems++; }
								// +2 for angle name
								NumberOfItems = 2 + NumberOfItems;
							}
						}
					}
				}

				// Double-image layouts add the extra blank row, an optional angle row and two
				// normal rows; for example FourFieldsX with angles and two images reaches 14.
				if(UseTwoImagesX)
				{
					NumberOfItems++;

                    //+1 if Angle field is present
					if(UseAField) { NumberOfItems++; }
					//+2 for angle name
					NumberOfItems = 2 + NumberOfItems;
				}

				// Maximum rows per column; each later check overrides the earlier one. With 8
				// items the limit is 9/2 = 4, with 14 it is 15/3 = 5, and with 17 it is 18/4 = 4.
				int MaxButtonCount = 5;
				
				#region CalculateColumns
				if(NumberOfItems>5)
				{
					MaxButtonCount = (NumberOfItems+1)/2;
				}
				if(NumberOfItems>10)
				{
					MaxButtonCount = (NumberOfItems+1)/3;
				}
				if(NumberOfItems>15)
				{
					MaxButtonCount = (NumberOfItems+1)/4;
				}
                #endregion

				// The blank row below is row 1 of the first column, so it is drawn without
				// incrementing; every later row increments first and starts a new column when the
				// count passes MaxButtonCount.
				int ButtonCount=1;

				#endregion
                
                //Blank for X
                if(!bOneY)
                {
                // Blank row: two half-width panels, the second flagged as last so the next call
                // starts a new row. MirrorCount/2 uses integer division: 4 gives 2 vertical areas,
                // and 2 or 1 give at most one area, so no divider.
                CreatePlain(XDimHalf,OriginalHeight,false, FirstFieldY, StX[0], true, 0, false, false, (int)(MirrorCount/2),(int)XSeparatorCount,false);
                CreatePlain(XDimHalf,OriginalHeight,true, FirstFieldY, StA[0], true, 0, false, false, (int)(MirrorCount/2),(int)XSeparatorCount,true);
                }
                // The angle row repeats the blank-row geometry with the mirror flags swapped
                // between the two panels.
                if(UseAField && !bOneY)
				{
					//angle fields (always if use A, but not in the one-Y layout)
                    //+1
					ButtonCount++;
					if(ButtonCount>MaxButtonCount)
                    {
                        ButtonCount=1;
                        NewColumn();
                    }
					
					CreatePlain(XDimHalf,OriginalHeight,true, FirstFieldY, StM[0], true, 0, false, false, (int)(MirrorCount/2),(int)XSeparatorCount,false);
					CreatePlain(XDimHalf,OriginalHeight,false, FirstFieldY, StT[0], true, 0, false, false, (int)(MirrorCount/2),(int)XSeparatorCount,true);
				}

                //first normal always present (L.H.)
                //+1
                    ButtonCount++;
                    // Every row break follows the same pattern: count the row and, when the count
                    // passes the limit, reset to 1 and move the drawing point to a new column.
                    if(ButtonCount>MaxButtonCount)
                    {
                        ButtonCount=1;
                        NewColumn();
                    }
					// First normal row: a single full-width panel with its inner button top-left,
					// split into MirrorCount vertical areas.
					CreatePlain(CaptureWidth,OriginalHeight,false, FirstFieldY, StNormalM[0], true, 0, false, false, MirrorCount,(int)XSeparatorCount, true);
                //second always present (R.H.)
                //+1
                    ButtonCount++;
                    if(ButtonCount>MaxButtonCount)
                    {
                        ButtonCount=1;
                        NewColumn();
                    }
					// Second normal row: the same panel with IsMirrorX set, so its inner button
					// sits against the right edge.
					CreatePlain(CaptureWidth,OriginalHeight,true, FirstFieldY, StNormalNX[0], true, 0, false, false, MirrorCount,(int)XSeparatorCount, true);

					// Rows only for four-field-X layouts, built from the slot-1 names:
					// quarter-width angle panels and three-quarter-plus-quarter normal panels.
					if(FieldsType.ToString().Contains("FourFieldsX"))
					{
						//not state angle fields
						if(UseAField)
						{
							//+1
							ButtonCount++;
							if(ButtonCount>MaxButtonCount)
							{
								ButtonCount=1;
								NewColumn();
							}
							// Four quarter panels in one row, each with a single vertical area;
							// only the fourth ends the row.
							CreatePlain(XDimDoubleY,OriginalHeight,false, FirstFieldY, StX[1], true, 0, false, false, 1,(int)XSeparatorCount, false);
							CreatePlain(XDimDoubleY,OriginalHeight,true, FirstFieldY, StM[1], true, 0, false, false, 1,(int)XSeparatorCount, false);
							CreatePlain(XDimDoubleY,OriginalHeight,false, FirstFieldY, StT[1], true, 0, false, false, 1,(int)XSeparatorCount, false);
							CreatePlain(XDimDoubleY,OriginalHeight,true, FirstFieldY, StA[1], true, 0, false, false, 1,(int)XSeparatorCount, true);
						}

					//normal fields (always)
                        //+1 (first two)
							ButtonCount++;
							if(ButtonCount>MaxButtonCount)
							{
								ButtonCount=1;
								NewColumn();
							}
							// A three-quarter panel with three vertical areas paired with a
							// quarter panel; the next row mirrors this order, quarter first.
							CreatePlain(XDimThreeQ,OriginalHeight,false, FirstFieldY, StNormalM[1], true, 0, false, false, 3,(int)XSeparatorCount, false);
							CreatePlain(XDimDoubleY,OriginalHeight,true, FirstFieldY, StA[1], true, 0, false, false, 1,(int)XSeparatorCount, true);

						//+1 (second two)
							ButtonCount++;
							if(ButtonCount>MaxButtonCount)
							{
								ButtonCount=1;
								NewColumn();
							}
							CreatePlain(XDimDoubleY,OriginalHeight,false, FirstFieldY, StX[1], true, 0, false, false, 1,(int)XSeparatorCount, false);
							CreatePlain(XDimThreeQ,OriginalHeight,true, FirstFieldY, StNormalNX[1], true, 0, false, false, 3,(int)XSeparatorCount, true);

						//X and double Y fields (only in FourX)
						if(UseTwoImagesX)
						{
							// Double-image rows from the slot-3 names. The Y flags pick YPosition
							// and ButtonPulling for CreatePlain, which decide whether the inner
							// button snaps to the horizontal divider and on which side.
							if(!FirstFieldY)
							{
								if(SecondFieldY)
								{
									//+1
                                        if (UseAField)
                                        {
                                            ButtonCount++;
                                            if (ButtonCount > MaxButtonCount)
                                            {
                                                ButtonCount = 1;
                                                NewColumn();
                                            }
                                            // YPosition 0 here, so the divider snap in CreatePlain
                                            // never runs. The buttons keep their top or bottom
                                            // anchor from SecondFieldY.
                                            CreatePlain(XDimDoubleY, OriginalHeight, false, SecondFieldY, StX[3], true, 0, false, true, 1, (int)XSeparatorCount, false);
                                            CreatePlain(XDimDoubleY, OriginalHeight, true, SecondFieldY, StM[3], true, 0, false, true, 1, (int)XSeparatorCount, false);
                                            CreatePlain(XDimDoubleY, OriginalHeight, false, SecondFieldY, StT[3], true, 0, false, true, 1, (int)XSeparatorCount, false);
                                            CreatePlain(XDimDoubleY, OriginalHeight, true, SecondFieldY, StA[3], true, 0, false, true, 1, (int)XSeparatorCount, true);
                                        }
                                    //+1
                                        ButtonCount++;
                                        if (ButtonCount > MaxButtonCount)
                                        {
                                            ButtonCount = 1;
                                            NewColumn();
                                        }
                                        CreatePlain(XDimThreeQ, OriginalHeight, false, SecondFieldY, StNormalM[3], true, 0, false, true, 3, (int)XSeparatorCount, false);
                                        CreatePlain(XDimDoubleY, OriginalHeight, true, SecondFieldY, StA[3], true, 0, false, true, 1, (int)XSeparatorCount, true);

									//+1
                                        ButtonCount++;
                                        if (ButtonCount > MaxButtonCount)
                                        {
                                            ButtonCount = 1;
                                            NewColumn();
                                        }
                                        CreatePlain(XDimDoubleY, OriginalHeight, false, SecondFieldY, StX[3], true, 0, false, true, 1, (int)XSeparatorCount, false);
                                        CreatePlain(XDimThreeQ, OriginalHeight, true, SecondFieldY, StNormalNX[3], true, 0, false, true, 3, (int)XSeparatorCount, true);
								}
								else //y format
								{
									//angle fields (also)
                                        //+1
                                        if (UseAField)
                                        {
                                            ButtonCount++;
                                            if (ButtonCount > MaxButtonCount)
                                            {
                                                ButtonCount = 1;
                                                NewColumn();
                                            }
                                            // YPosition 1 with ButtonPulling false: with two Y
                                            // areas the inner button moves just below the divider,
                                            // and its height uses the shorter 40% rule.
                                            CreatePlain(XDimDoubleY, OriginalHeight, false, SecondFieldY, StX[3], true, 1, false, false, 1, (int)XSeparatorCount, false);
                                            CreatePlain(XDimDoubleY, OriginalHeight, true, SecondFieldY, StM[3], true, 1, false, false, 1, (int)XSeparatorCount, false);
                                            CreatePlain(XDimDoubleY, OriginalHeight, false, SecondFieldY, StT[3], true, 1, false, false, 1, (int)XSeparatorCount, false);
                                            CreatePlain(XDimDoubleY, OriginalHeight, true, SecondFieldY, StA[3], true, 1, false, false, 1, (int)XSeparatorCount, true);
                                        }
                                    //normal always present (L.H.)
                                    //+1
                                        ButtonCount++;
                                        if (ButtonCount > MaxButtonCount)
                                        {
                                            ButtonCount = 1;
                                            NewColumn();
                                        }
                                        CreatePlain(XDimThreeQ, OriginalHeight, false, SecondFieldY, StNormalM[3], true, 1, false, false, 3, (int)XSeparatorCount, false);
                                        CreatePlain(XDimDoubleY, OriginalHeight, true, SecondFieldY, StA[3], true, 1, false, false, 1, (int)XSeparatorCount, true);

                                    //second always present (R.H.)
                                    //+1
                                        ButtonCount++;
                                        if (ButtonCount > MaxButtonCount)
                                        {
                                            ButtonCount = 1;
                                            NewColumn();
                                        }
                                        CreatePlain(XDimDoubleY, OriginalHeight, false, SecondFieldY, StX[3], true, 1, false, false, 1, (int)XSeparatorCount, false);
                                        CreatePlain(XDimThreeQ, OriginalHeight, true, SecondFieldY, StNormalNX[3], true, 1, false, false, 3, (int)XSeparatorCount, true);
								}
							}
							else
							{
								if(SecondFieldY)
								{
									//+1
                                        if (UseAField)
                                        {
                                            ButtonCount++;
                                            if (ButtonCount > MaxButtonCount)
                                            {
                                                ButtonCount = 1;
                                                NewColumn();
                                            }
                                            // YPosition 1 with ButtonPulling true: the inner
                                            // button's bottom edge moves up to the top of the
                                            // divider.
                                            CreatePlain(XDimDoubleY, OriginalHeight, false, SecondFieldY, StX[3], true, 1, false, true, 1, (int)XSeparatorCount, false);
                                            CreatePlain(XDimDoubleY, OriginalHeight, true, SecondFieldY, StM[3], true, 1, false, true, 1, (int)XSeparatorCount, false);
                                            CreatePlain(XDimDoubleY, OriginalHeight, false, SecondFieldY, StT[3], true, 1, false, true, 1, (int)XSeparatorCount, false);
                                            CreatePlain(XDimDoubleY, OriginalHeight, true, SecondFieldY, StA[3], true, 1, false, true, 1, (int)XSeparatorCount, true);
                                        }
                                    //+1
                                        ButtonCount++;
                                        if (ButtonCount > MaxButtonCount)
                                        {
                                            ButtonCount = 1;
                                            NewColumn();
                                        }
                                        CreatePlain(XDimThreeQ, OriginalHeight, false, SecondFieldY, StNormalM[3], true, 1, false, true, 3, (int)XSeparatorCount, false);
                                        CreatePlain(XDimDoubleY, OriginalHeight, true, SecondFieldY, StA[3], true, 1, false, true, 1, (int)XSeparatorCount, true);

									//+1
                                        ButtonCount++;
                                        if (ButtonCount > MaxButtonCount)
                                        {
                                            ButtonCount = 1;
                                            NewColumn();
                                        }
                                        CreatePlain(XDimDoubleY, OriginalHeight, false, SecondFieldY, StX[3], true, 1, false, true, 1, (int)XSeparatorCount, false);
                                        CreatePlain(XDimThreeQ, OriginalHeight, true, SecondFieldY, StNormalNX[3], true, 1, false, true, 3, (int)XSeparatorCount, true);
								}
								else
								{
									//+1
                                        if (UseAField)
                                        {
                                            ButtonCount++;
                                            if (ButtonCount > MaxButtonCount)
                                            {
                                                ButtonCount = 1;
                                                NewColumn();
                                            }
                                            // YPosition 0 again, so these rows keep the default
                                            // anchoring even though ButtonPulling is true.
                                            CreatePlain(XDimDoubleY, OriginalHeight, false, SecondFieldY, StX[3], true, 0, false, true, 1, (int)XSeparatorCount, false);
                                            CreatePlain(XDimDoubleY, OriginalHeight, true, SecondFieldY, StM[3], true, 0, false, true, 1, (int)XSeparatorCount, false);
                                            CreatePlain(XDimDoubleY, OriginalHeight, false, SecondFieldY, StT[3], true, 0, false, true, 1, (int)XSeparatorCount, false);
                                            CreatePlain(XDimDoubleY, OriginalHeight, true, SecondFieldY, StA[3], true, 0, false, true, 1, (int)XSeparatorCount, true);
                                        }
                                    //+1
                                        ButtonCount++;
                                        if (ButtonCount > MaxButtonCount)
                                        {
                                            ButtonCount = 1;
                                            NewColumn();
                                        }
                                        CreatePlain(XDimThreeQ, OriginalHeight, false, SecondFieldY, StNormalM[3], true, 0, false, true, 3, (int)XSeparatorCount, false);
                                        CreatePlain(XDimDoubleY, OriginalHeight, true, SecondFieldY, StA[3], true, 0, false, true, 1, (int)XSeparatorCount, true);

                                    //+1
										ButtonCount++;
										if(ButtonCount>MaxButtonCount)
										{
											ButtonCount=1;
											NewColumn();
										}
										CreatePlain(XDimDoubleY,OriginalHeight,false, SecondFieldY, StX[3], true, 0,false, true, 1,(int)XSeparatorCount, false);
										CreatePlain(XDimThreeQ,OriginalHeight,true, SecondFieldY, StNormalNX[3], true, 0,false, true, 3,(int)XSeparatorCount, true);
								}
							}

					}
				}

				//Double Ys
				if(FieldsType.ToString().Contains("FourFieldsY"))
					{

                    //+1
                        ButtonCount++;
                        // Four-field-Y rows pass YLittle true, which gives inner buttons 40% of
                        // the panel height minus a separator instead of 60%.
                        if (ButtonCount > MaxButtonCount)
                        {
                            ButtonCount = 1;
                            NewColumn();
                        }
                        CreatePlain(XDimHalf, OriginalHeight, false, FirstFieldY, StX[1], true, 0, true, false, 1, (int)XSeparatorCount, false);
                        CreatePlain(XDimHalf, OriginalHeight, true, FirstFieldY, StA[1], true, 0, true, false, 1, (int)XSeparatorCount, true);

                        //+1
                        if (UseAField) 
                        {
                            ButtonCount++;
                            if (ButtonCount > MaxButtonCount)
                            {
                                ButtonCount = 1;
                                NewColumn();
                            }
                            CreatePlain(XDimHalf, OriginalHeight, true, FirstFieldY, StM[1], true, 0, true, false, 1, (int)XSeparatorCount, false);
                            CreatePlain(XDimHalf, OriginalHeight, false, FirstFieldY, StT[1], true, 0, true, false, 1, (int)XSeparatorCount, true);
                        }

						//normal fields (always)
                        //+1 (first two)
						 ButtonCount++;
						if(ButtonCount>MaxButtonCount)
						{
							ButtonCount=1;
							NewColumn();
						}
                        // Unlike the first normal rows, these use the slot-1 names and the
                        // short-button flag.
                        CreatePlain(CaptureWidth, OriginalHeight, false, FirstFieldY, StNormalM[1], true, 0, true, false, MirrorCount, (int)XSeparatorCount, true);

						//+1 (second two)
						 ButtonCount++;
						if(ButtonCount>MaxButtonCount)
						{
							ButtonCount=1;
							NewColumn();
						}
                        CreatePlain(CaptureWidth, OriginalHeight, true, FirstFieldY, StNormalNX[1], true, 0, true, false, MirrorCount, (int)XSeparatorCount, true);
				}

				// Passed as YLittle to every double-image row, so those buttons are also short in
				// four-field-Y layouts.
				bool IsFourFieldsY = FieldsType.ToString().Contains("FourFieldsY");
                
                //Double Xs
				if(UseTwoImagesX)
				{
					// Y-flag combinations map to (YPosition, ButtonPulling): second only gives (0,
					// true), neither gives (1, false), both give (1, true), and first only gives
					// (0, true).
					if(!FirstFieldY)
					{
						if(SecondFieldY)
						{
							 ButtonCount++;
							if(ButtonCount>MaxButtonCount)
							{
								ButtonCount=1;
								NewColumn();
							}
							if(!bOneY)
							{
                            // No divider snap here because YPosition is 0; ButtonPulling has no
                            // effect without it.
                            CreatePlain(XDimHalf,OriginalHeight,false, SecondFieldY, StX[2], true, 0, IsFourFieldsY, true, MirrorCount/2,(int)XSeparatorCount, false);
                            CreatePlain(XDimHalf,OriginalHeight,true, SecondFieldY, StA[2], true, 0, IsFourFieldsY, true,  MirrorCount/2,(int)XSeparatorCount,true);
							}

                            //+1
                            if (UseAField && !bOneY)
                            {
                                ButtonCount++;
                                if (ButtonCount > MaxButtonCount)
                                {
                                    ButtonCount = 1;
                                    NewColumn();
                                }
                                CreatePlain(XDimHalf, OriginalHeight, true, SecondFieldY, StM[2], true, 0, IsFourFieldsY, true, (int)(MirrorCount / 2), (int)XSeparatorCount, false);
                                CreatePlain(XDimHalf, OriginalHeight, false, SecondFieldY, StT[2], true, 0, IsFourFieldsY, true, (int)(MirrorCount / 2), (int)XSeparatorCount, true);
                            }
							
							//normal fields
                            ButtonCount++;
                            if (ButtonCount > MaxButtonCount)
                            {
                                ButtonCount = 1;
                                NewColumn();
                            }
                            CreatePlain(CaptureWidth, OriginalHeight, false, SecondFieldY, StNormalM[2], true, 0, IsFourFieldsY, true, MirrorCount, (int)XSeparatorCount, true);

                            ButtonCount++;
                            if (ButtonCount > MaxButtonCount)
                            {
                                ButtonCount = 1;
                                NewColumn();
                            }
                            CreatePlain(CaptureWidth, OriginalHeight, true, SecondFieldY, StNormalNX[2], true, 0, IsFourFieldsY, true, MirrorCount, (int)XSeparatorCount, true);
						}
						else
						{
                            //+1
                            ButtonCount++;
                            if (ButtonCount > MaxButtonCount)
                            {
                                ButtonCount = 1;
                                NewColumn();
                            }
                            if(!bOneY)
                            {
                            // YPosition 1 without pulling places each inner button directly under
                            // the horizontal divider.
                            CreatePlain(XDimHalf, OriginalHeight, false, SecondFieldY, StX[2], true, 1, IsFourFieldsY, false, (int)(MirrorCount / 2), (int)XSeparatorCount, false);
                            CreatePlain(XDimHalf, OriginalHeight, true, SecondFieldY, StA[2], true, 1, IsFourFieldsY, false, (int)(MirrorCount / 2), (int)XSeparatorCount, true);
                            }
                            if (UseAField && !bOneY)
                            {
                                //+1
                                ButtonCount++;
                                if (ButtonCount > MaxButtonCount)
                                {
                                    ButtonCount = 1;
                                    NewColumn();
                                }
                                CreatePlain(XDimHalf, OriginalHeight, true, SecondFieldY, StM[2], true, 1, IsFourFieldsY, false, (int)(MirrorCount / 2), (int)XSeparatorCount, false);
                                CreatePlain(XDimHalf, OriginalHeight, false, SecondFieldY, StT[2], true, 1, IsFourFieldsY, false, (int)(MirrorCount / 2), (int)XSeparatorCount, true);
                            }
                            //normal fields
                            //+1
                            ButtonCount++;
                            if (ButtonCount > MaxButtonCount)
                            {
                                ButtonCount = 1;
                                NewColumn();
                            }
                            CreatePlain(CaptureWidth, OriginalHeight, false, SecondFieldY, StNormalM[2], true, 1, IsFourFieldsY, false, MirrorCount, (int)XSeparatorCount, true);

                            //+1
                            ButtonCount++;
                            if (ButtonCount > MaxButtonCount)
                            {
                                ButtonCount = 1;
                                NewColumn();
                            }
                            CreatePlain(CaptureWidth, OriginalHeight, true, SecondFieldY, StNormalNX[2], true, 1, IsFourFieldsY, false, MirrorCount, (int)XSeparatorCount, true);
						}
					}
					else if(SecondFieldY)
					{
                        //+1
                        ButtonCount++;
                        if (ButtonCount > MaxButtonCount)
                        {
                            ButtonCount = 1;
                            NewColumn();
                        }
                        if(!bOneY)
                        {
                        // Both fields Y-mirrored: the inner buttons snap up against the divider
                        // from above.
                        CreatePlain(XDimHalf, OriginalHeight, false, SecondFieldY, StX[2], true, 1, IsFourFieldsY, true, MirrorCount / 2, (int)XSeparatorCount, false);
                        CreatePlain(XDimHalf, OriginalHeight, true, SecondFieldY, StA[2], true, 1, IsFourFieldsY, true, MirrorCount / 2, (int)XSeparatorCount, true);
                        }
                        if (UseAField && !bOneY)
                        {
                            //+1
                            ButtonCount++;
                            if (ButtonCount > MaxButtonCount)
                            {
                                ButtonCount = 1;
                                NewColumn();
                            }
                            CreatePlain(XDimHalf, OriginalHeight, true, SecondFieldY, StM[2], true, 1, IsFourFieldsY, true, MirrorCount / 2, (int)XSeparatorCount, false);
                            CreatePlain(XDimHalf, OriginalHeight, false, SecondFieldY, StT[2], true, 1, IsFourFieldsY, true, MirrorCount / 2, (int)XSeparatorCount, true);
                        }
                        //normal fields
                        ButtonCount++;
                        if (ButtonCount > MaxButtonCount)
                        {
                            ButtonCount = 1;
                            NewColumn();
                        }
                        CreatePlain(CaptureWidth, OriginalHeight, false, SecondFieldY, StNormalM[2], true, 1, IsFourFieldsY, true, MirrorCount, (int)XSeparatorCount, true);

                        ButtonCount++;
                        if (ButtonCount > MaxButtonCount)
                        {
                            ButtonCount = 1;
                            NewColumn();
                        }
                        CreatePlain(CaptureWidth, OriginalHeight, true, SecondFieldY, StNormalNX[2], true, 1, IsFourFieldsY, true, MirrorCount, (int)XSeparatorCount, true);
					}
					else
					{
                        //+1
                        ButtonCount++;
                        if (ButtonCount > MaxButtonCount)
                        {
                            ButtonCount = 1;
                            NewColumn();
                        }
                        if(!bOneY)
                        {
                        // Only the first field is Y-mirrored: YPosition 0, so buttons keep their
                        // bottom anchor from the mirror flag.
                        CreatePlain(XDimHalf, OriginalHeight, false, SecondFieldY, StX[2], true, 0, IsFourFieldsY, true, MirrorCount / 2, (int)XSeparatorCount, false);
                        CreatePlain(XDimHalf, OriginalHeight, true, SecondFieldY, StA[2], true, 0, IsFourFieldsY, true, MirrorCount / 2, (int)XSeparatorCount, true);
                        }
                        if (UseAField && !bOneY)
                        {
                            //+1
                            ButtonCount++;
                            if (ButtonCount > MaxButtonCount)
                            {
                                ButtonCount = 1;
                                NewColumn();
                            }
                            CreatePlain(XDimHalf, OriginalHeight, true, SecondFieldY, StM[2], true, 0, IsFourFieldsY, true, MirrorCount / 2, (int)XSeparatorCount, false);
                            CreatePlain(XDimHalf, OriginalHeight, false, SecondFieldY, StT[2], true, 0, IsFourFieldsY, true, MirrorCount / 2, (int)XSeparatorCount, true);
                        }
                        //normal fields
                        ButtonCount++;
                        if (ButtonCount > MaxButtonCount)
                        {
                            ButtonCount = 1;
                            NewColumn();
                        }
                        CreatePlain(CaptureWidth, OriginalHeight, false, SecondFieldY, StNormalM[2], true, 0, IsFourFieldsY, true, MirrorCount, (int)XSeparatorCount, true);

                        ButtonCount++;
                        if (ButtonCount > MaxButtonCount)
                        {
                            ButtonCount = 1;
                            NewColumn();
                        }
                        CreatePlain(CaptureWidth, OriginalHeight, true, SecondFieldY, StNormalNX[2], true, 0, IsFourFieldsY, true, MirrorCount, (int)XSeparatorCount, true);
					}
				}

				//we set all the field object properties
				FictFields.LoadFields();


				// By now LoadFields has filled FictitiousFields. Side buttons stack from Y 5 in a
				// column right of the panels, and the form starts as tall as the lowest panel row.
				int YNextButton=5;

				//we search the max value of XPosition and YPosition to resize the form
                this.Height = YMaxPosition;

				//we check if we have buttons
				bool HaveButton = false;
				Button newButton;

				//each field data, will create a button
				foreach(FieldsData fd in FictFields.FictitiousFields)
				{
					// Any field at all switches the final width to the wider formula that leaves
					// room for the side column.
					HaveButton=true;

					#region CreateButton

					newButton = new Button();

					newButton.Top =  YNextButton;

					// All side buttons share one left edge, 5 px past the right-most panel.
					newButton.Left = XMaxPosition + 5;

					// Clicking sets DialogResult.OK, which closes the form when it is shown as a
					// dialog, after BaseBtn_Click has stored the choice.
					newButton.DialogResult = DialogResult.OK;
					newButton.BackgroundImage = global::RalneVo.FieldSelector.v2.Properties.Resources.wood2;

					newButton.Width = 105;
					newButton.Height = 40;
                    // SimilFields is parsed case-insensitively as an ExeField member name;
                    // Enum.Parse throws ArgumentException when nothing matches, which ends the
                    // load at this point.
                    ExeField ef=(ExeField)Enum.Parse(typeof(ExeField),fd.SimilFields ,true);
                    int iType=(int)ef;
                    int iValue=fd.Value;
                    int iXOffset;
                    // Converts real offsets to pixels with the same 80 / rnH scale as the panels.
                    // Names containing M_, R_ or A_ are negated; for example rnH 1000 and OffsetX
                    // 500 give 40 px, or -40 for those names.
                    if(fd.SimilFields.Contains("M_") || fd.SimilFields.Contains("R_") || fd.SimilFields.Contains("A_"))
                    { iXOffset=(int)((OriginalHeight/rnH)*-fd.OffsetX); } else { iXOffset=(int)((OriginalHeight/rnH)*fd.OffsetX); }
                    // Y is always negated, so a positive real Y offset moves the inner button up
                    // on screen.
                    int iYOffset=(int)((OriginalHeight/rnH)*-fd.OffsetY);


					// Side-button Tag layout: 0 name, 1 value, 2 ExeField number, 3 X pixels, 4 Y
					// pixels, 5 literal 0, 6 pulling flag. BaseBtn_Click reads 0 and 1;
					// BaseBtn_MouseMove reads 0, 2, 3, 4 and 6.
					newButton.Tag =fd.Name+";" +
						iValue.ToString().Trim()+";" +
						iType.ToString().Trim()+";" +
						iXOffset.ToString().Trim()+";" +
						iYOffset.ToString().Trim()+";0;" +
						fd.PullingReferences.ToString().Trim();

					// Records the name in the first empty slot of areaNames; when every slot is
					// already filled, the name is not recorded.
					for(int j=0;j<areaNames.Length;j++)
					{
						if(areaNames[j]==null)
						{
							areaNames[j]=fd.Name;
							break;
						}
					}

                    // Each button gets its own tooltip showing the raw X, Y, Z offsets and the
                    // pulling, mirror and real-reference values on separate lines.
                    ToolTip tt = new ToolTip();

					tt.SetToolTip(newButton, "X="+fd.OffsetX.ToString().Trim()+
						" Y="+fd.OffsetY.ToString().Trim()+" Z="+fd.OffsetZ.ToString().Trim()+
						" \nPull="+fd.PullingReferences.ToString()+
						" \nMirror="+fd.MirrorField.ToString()+
						" \nReal Reference="+fd.RealReferences.ToString());
                    tt = null;

					newButton.Text = fd.Name;

					newButton.Visible = true;
					// Side buttons are the only controls wired to BaseBtn_MouseMove, so hovering
					// them drives the highlighting; F1/Escape and clicks share the inner buttons'
					// handlers.
					newButton.MouseMove +=new MouseEventHandler(BaseBtn_MouseMove);
					newButton.KeyDown+=new KeyEventHandler(NewButton_KeyDown);
					newButton.MouseClick +=new MouseEventHandler(BaseBtn_Click);

					this.Controls.Add(newButton);
					
					// Buttons are 40 px apart with no gap; the form grows when the stack reaches
					// past the panel rows, keeping a 5 px bottom margin.
					YNextButton=YNextButton+newButton.Height;

					if(this.Height<newButton.Top+newButton.Height+5)
					{
                        this.Height = newButton.Top+newButton.Height+5;
					}
					#endregion
				}

				//Resize
				if(HaveButton)
				{
					// 115 = 5 px gap + 105 px button + 5 px margin; with no fields only a 5 px
					// margin is added.
					this.Width = XMaxPosition+115;
				}
				else
				{
					this.Width = XMaxPosition+5;
				}
			
	            // Moving over bare form space restores every panel. The first ResetFields call
	            // applies the saved name-visibility choice to all inner buttons.
	            this.MouseMove +=new MouseEventHandler(From_MouseMove);
	            ResetFields();
			}
			// Checked on every Load, outside the run-once block, so the form can build its layout
			// and close at once.
			if(quickClose)
			{
				Close();
			}
		}

		#region All event implementation
		
		/// <summary>
		/// Shared by side and inner buttons: F1 toggles inner-button names and saves the setting;
		/// Escape closes the form without any button's DialogResult.OK.
		/// </summary>
		private void NewButton_KeyDown(object sender, KeyEventArgs e)
		{
			if(e.KeyCode==Keys.F1)
			{
				SetResetNames();
			}
			if(e.KeyCode==Keys.Escape)
			{
				Close();
			}
		}
        #endregion

		//Create Plain (Big Area)
		private void CreatePlain(int XDim, int YDim, bool IsMirrorX, bool IsMirrorY, string Name, bool WithButton, int YPosition, bool YLittle, bool ButtonPulling, int NumberOfXAreas, int NumberOfYAreas, bool IsTheLast)
		{
			// Draws one white panel of XDim by YDim at the current position. It may add an inner
			// button, anchored top-left unless mirrored, and yellow divider strips for vertical
			// and horizontal areas. It may move the button next to a horizontal divider, then
			// records the button's resting geometry in its Tag and advances the shared position.
			// IsTheLast ends the row.
			Panel newPlain=new Panel();

			// Name is "text;number". Only the text part goes into areaNames; the full string then
			// becomes the panel Tag, so BaseBtn_MouseMove reads the number as element 1.
			string[] sName = Name.Split(new Char[]{';'});

			newPlain.Tag = sName[0]; 

			for(int j=0;j<areaNames.Length;j++)
			{
				if(areaNames[j]==null)
				{
					areaNames[j]=newPlain.Tag.ToString();
					break;
				}
			}
			newPlain.Top = YGlobalPosition;
			newPlain.Left = XGlobalPosition;
			newPlain.Tag = Name; 

			newPlain.BackColor = Color.White;
			newPlain.BorderStyle = BorderStyle.FixedSingle;
			newPlain.Width = XDim;
			newPlain.Height = YDim;

			newPlain.Visible = true;
			
			newPlain.MouseMove +=new MouseEventHandler(From_MouseMove);
			
			//Add button inside a plain
			Button newButton=null;

			//Button
			if(WithButton)
			{
				// Inner button is 70% by 60% of the panel: for 117 by 80 that is 81 by 48. With
				// YPosition above 0 or YLittle the height becomes (80 - 5) * 0.4 = 30.
				int ButtonInderPlainWidth = (int)(XDim*0.7);
				int ButtonInderPlainHeigth = (int)(YDim*0.6);
				if( YPosition>0 || YLittle)
					{
                        //the normal magnet
						ButtonInderPlainHeigth = (int)((YDim-AreaSeparator)*0.4);
					}
				newButton = new Button();
				
				// Mirror flags push the button against the bottom or right edge with a 1 px inset;
				// otherwise it sits 1 px from the top or left.
				if(IsMirrorY)
				{ newButton.Top = (YDim-ButtonInderPlainHeigth)-1;}
				else { newButton.Top =1; }

				if(IsMirrorX)
				{ newButton.Left = (XDim - ButtonInderPlainWidth)-1;}
				else { newButton.Left =1; }

				newButton.BackgroundImage = RalneVo.FieldSelector.v2.Properties.Resources.wood2;
				newButton.DialogResult = DialogResult.OK;

				newButton.Width =ButtonInderPlainWidth;
				newButton.Height=ButtonInderPlainHeigth;
				// The Tag starts as Name and is extended after any divider snap below, so the
				// stored geometry includes the snap.
				newButton.Tag=Name;
				newButton.Visible = true;
				newPlain.Controls.Add(newButton);
				// Inner buttons reset the layout on mouse move instead of highlighting, unlike
				// side buttons.
				newButton.MouseMove +=new MouseEventHandler(From_MouseMove);
                newButton.KeyDown += new KeyEventHandler(NewButton_KeyDown);
                newButton.MouseClick +=new MouseEventHandler(BaseBtn_Click);

			}

			//Area X
			if(NumberOfXAreas>1)
			{
				// Vertical dividers at every area boundary except the outer edges. For 239 px and
				// 4 areas: width 59, first at 57, loop while below 180, so strips at 57, 116 and
				// 175.
				int NumberOfAreaX=NumberOfXAreas;
				int SingleXDim= (int)(XDim/NumberOfAreaX);
				int XPosition=SingleXDim-(int)(AreaSeparator/2);

				for(int i=XPosition;i<XDim-SingleXDim;i=i+SingleXDim)
				{
					Panel newPlainVM=new Panel();
					newPlainVM.Top = 0; 
					newPlainVM.Width =AreaSeparator;
					newPlainVM.Height=YDim;
					newPlainVM.BackColor = Color.Yellow;
					newPlainVM.BorderStyle = BorderStyle.FixedSingle;
					newPlainVM.Visible = true;
					newPlainVM.Left = i;
					newPlain.Controls.Add(newPlainVM);
				}
			}
			//Area Y
			if(NumberOfYAreas>1)
			{
				// Horizontal dividers work the same way. For 80 px and 2 areas: height 40, first
				// at 38, loop while below 40, so one strip at 38.
				int NumberOfAreaY=NumberOfYAreas;
				int SingleYDim= (int)(YDim/NumberOfAreaY);
				int YStart=SingleYDim-(int)(AreaSeparator/2);
				int YCount=0;
				for(int i=YStart;i<YDim-SingleYDim;i=i+SingleYDim)
				{
					YCount++;
					Panel newPlainLL=new Panel();
					newPlainLL.Left =0; 
					newPlainLL.Top = i;
					newPlainLL.Width =XDim;
					newPlainLL.Height=AreaSeparator;
					newPlainLL.BackColor = Color.Yellow;
					newPlainLL.BorderStyle = BorderStyle.FixedSingle;
					newPlainLL.Visible = true;
					newPlain.Controls.Add(newPlainLL);
					// YCount numbers the dividers from 1, so YPosition 1 targets the first divider
					// and 0 never matches.
					if(WithButton && YPosition==YCount)
					{
                        //the magnet
                        if (ButtonPulling)
                        {
                            // Pulling places the button's bottom on the divider's top (38 - 30 = 8
                            // for a 30 px button); otherwise its top goes just below the strip at
                            // 38 + 5 = 43.
                            newButton.Top = newPlainLL.Top - newButton.Height;
                        }
                        else { newButton.Top = newPlainLL.Top + newPlainLL.Height; }
					}
				}
			}
            if (WithButton)
            {
                // Inner-button Tag becomes text;number;left;top;width;height;False. ResetFields
                // and BaseBtn_MouseMove restore geometry from elements 2 to 5.
                newButton.Tag = newButton.Tag + ";" +
                        newButton.Left.ToString().Trim() + ";" +
                        newButton.Top.ToString().Trim() + ";" +
                        newButton.Width.ToString().Trim() + ";" +
                        newButton.Height.ToString().Trim() + ";" +
                        "False";
            }
			this.Controls.Add(newPlain);
			#region Calculate position of Button For next plain
				// Advances the row cursor by width plus gap, for example 5 + 117 + 5 = 127, and
				// widens the recorded extents when this panel reaches further.
				XGlobalPosition = XGlobalPosition+XDim+XSeparator;
				if(XMaxPosition<XGlobalPosition) { XMaxPosition = XGlobalPosition; }
				if(YMaxPosition<YGlobalPosition+YDim+YSeparator) { YMaxPosition = YGlobalPosition+YDim+YSeparator; }
			#endregion

				// Ends the row: the next panel starts 80 + 15 = 95 px lower, back at the current
				// column's left edge.
				if(IsTheLast)
					{
					YGlobalPosition = YGlobalPosition+YDim+YSeparator;
					XGlobalPosition = StartXForm;
				}
			
		}

        /// <summary>
        /// Starts a column 20 px past XMaxPosition; because that already includes the 5 px trailing
        /// gap, columns end up 25 px apart. YMaxPosition is left alone, so the form keeps the
        /// tallest column's height.
        /// </summary>
        private void NewColumn()
        {
            StartXForm = XMaxPosition + 20;
            XGlobalPosition = StartXForm;
            YGlobalPosition = 5;
        }

        /// <summary>
        /// Restores the layout, then stores the Tag's first two parts. For a side button those are
        /// the field name and value; for an inner button they are the label text and its number.
        /// int.Parse throws when the second part is not numeric.
        /// </summary>
        private void BaseBtn_Click(object sender, EventArgs e)
		{
			string[] K = ((Button)sender).Tag.ToString().Split(new Char[]{';'});

			ResetFields();

            _selectedField = K[0];
            _selectedIndex = int.Parse(K[1]);
		}
		
		
		/// <summary>
		/// On hover over a side button, every panel whose number equals the button's ExeField
		/// number turns red. Its inner button takes the side button's name and moves by the side
		/// button's pixel offsets, clamped to the panel. All other panels are restored.
		/// </summary>
		private void BaseBtn_MouseMove(object sender, EventArgs e)
		{
            // Skipped while ResetFields is running.
            if (!Resetting)
            {
                foreach (Control c in this.Controls)
                {
                    // Selects only the top-level panels drawn by CreatePlain: unnamed Panels with
                    // a non-empty Tag. Side buttons are not Panels, and the yellow strips sit
                    // inside panels rather than on the form.
                    if (c.Name == "" && c.GetType().ToString().Contains("Panel") && c.Tag.ToString() != "")
                    {
                        string[] EntireButton = ((Button)sender).Tag.ToString().Split(new Char[] { ';' });
                        string[] EntireArea = c.Tag.ToString().Split(new Char[] { ';' });
                        // For example panel "N;0" lights up for a side button whose SimilFields
                        // parses to an ExeField with the number 0.
                        if (EntireArea[1] == EntireButton[2])
                        {
                            c.BackColor = Color.Red;
                            foreach (Control bb in c.Controls)
                            {
                                if (bb.GetType().ToString().Contains("Button") && bb.Tag.ToString() != "")
                                {
                                    string[] EntireButtonInside = bb.Tag.ToString().Split(new Char[] { ';' });
                                    // Once a button carries this side button's name, later mouse
                                    // moves over the same side button skip the recomputation.
                                    if (bb.Text != EntireButton[0])
                                    {
                                        bb.Text = EntireButton[0];
                                        bb.Width = int.Parse(EntireButtonInside[4]);
                                        bb.Height = int.Parse(EntireButtonInside[5]);
                                        // Stored left plus the X pixel offset: a stored left of 1
                                        // and an offset of 40 give 41.
                                        bb.Left = int.Parse(EntireButtonInside[2]) + int.Parse(EntireButton[3]);
                                        // With pulling set, the Y offset places the button's
                                        // bottom edge rather than its top; if that pushes it above
                                        // the panel, it fills the panel's full height from the
                                        // top.
                                        if (!bool.Parse(EntireButton[6]))
                                        {
                                            bb.Top = int.Parse(EntireButtonInside[3]) + int.Parse(EntireButton[4]);
                                        }
                                        else
                                        {
                                            bb.Top = int.Parse(EntireButtonInside[3]) + int.Parse(EntireButton[4])-bb.Height;
                                            
                                            if (bb.Top < 0)
                                            {
                                                bb.Top = 0;
                                                bb.Height = c.Height;
                                            }
                                        }
                                        // Clamps to the panel, right edge first: in a 117 px
                                        // panel, left 41 with width 81 is cut to width 76.
                                        if (bb.Left + bb.Width > c.Width)
                                        {
                                            bb.Width = c.Width - bb.Left;
                                        }
                                        if (bb.Left < 0)
                                        {
                                            bb.Width = c.Width + bb.Left;
                                            bb.Left = 0;
                                        }
                                        if (bb.Top + bb.Height > c.Height)
                                        {
                                            bb.Height = c.Height - bb.Top;
                                        }
                                        if (bb.Top < 0)
                                        {
                                            bb.Height = c.Height + bb.Top;
                                            bb.Top = 0;
                                        }
                                    }
                                }
                            }
                            // Skips the restore below, so a matched panel stays red.
                            continue;
                        }
                        // Unmatched panels go back to white and stored geometry with an empty
                        // label, whatever NamesVisibles says; only ResetFields shows names.
                        c.BackColor = Color.White;
                        foreach (Control bb in c.Controls)
                        {
                            if (bb.GetType().ToString().Contains("Button") && bb.Tag.ToString() != "")
                            {
                                string[] EntireButtonInside = bb.Tag.ToString().Split(new Char[] { ';' });
                                bb.Text = "";
                                bb.Left = int.Parse(EntireButtonInside[2]);
                                bb.Top = int.Parse(EntireButtonInside[3]);
                                bb.Width = int.Parse(EntireButtonInside[4]);
                                bb.Height = int.Parse(EntireButtonInside[5]);
                            }
                        }
                    }
                }

                // Repaints at once so the red highlight and moved buttons appear while the mouse
                // is still moving.
                this.Refresh();
            }
		}
		
		/// <summary>
		/// Wired to the form, every panel and every inner button, so leaving the side buttons
		/// restores the layout.
		/// </summary>
		private void From_MouseMove(object sender, EventArgs e)
		{		
			ResetFields();
		}

		/// <summary>
		/// Returns every panel to white and every inner button to the geometry saved in its Tag,
		/// labelled with its name only when NamesVisibles is set.
		/// </summary>
		private void ResetFields()
		{
            // Raised for the whole pass and cleared after the repaint, so BaseBtn_MouseMove stays
            // inactive until the restore is finished.
            Resetting = true;
			foreach (Control c in this.Controls)
			{
				if(c.Name=="" && c.GetType().ToString().Contains("Panel") && c.Tag.ToString()!="")
				{
					c.BackColor=Color.White;
					foreach (Control bb in c.Controls)
					{
						if(bb.GetType().ToString().Contains("Button") && bb.Tag.ToString()!="")
						{
							string[] EntireButtonInside = bb.Tag.ToString().Split(new Char[]{';'});
							bb.Left = int.Parse(EntireButtonInside[2]);
							bb.Top = int.Parse(EntireButtonInside[3]);
							bb.Width = int.Parse(EntireButtonInside[4]);
							bb.Height = int.Parse(EntireButtonInside[5]);
                            bb.Text = "";
                            if (NamesVisibles)
                            {
                                // Element 0 of the inner Tag is the label text taken from the
                                // panel's name string.
                                bb.Text = EntireButtonInside[0];
                            }
                            else
                            {
                                bb.Text = "";
                            }
						}
					}
				}
			}
            this.Refresh();
            Resetting = false;
		}

        /// <summary>
        /// Toggles name visibility, applies it at once, and saves it under the same registry path
        /// the Load handler reads, so the choice carries over to the next load.
        /// </summary>
        private void SetResetNames()
        {
            NamesVisibles = !NamesVisibles;
            ResetFields();
            RegistryKey rk = Registry.CurrentUser.CreateSubKey("Software");
            rk = rk.CreateSubKey("T.P.A. S.p.A.");
            rk = rk.CreateSubKey("Lister");
            // A bool passed to SetValue is stored as the text "True" or "False", which the
            // load-time lower-cased comparison reads back.
            rk.SetValue("ShowNames", NamesVisibles);
            rk.Close();
            rk = null;
        }
	}
}
