/*
 * Turns the elaborator's input operation matrix into a flat work table of RecOperaTab rows for the
 * NC table, then extends and reorders that table. CreateWorkTab walks the input rows in order,
 * maps each input code to a table code, and copies coordinates, tools and the five sequence keys.
 * For some four-axis milling rows it adds no table row and instead stores the row index and
 * program number in the static _stackInfoWork map. Add4AxisAndWrapProfileToWorkTab later reads
 * 5-axis spline files for output rows and appends an entry-mill row plus linear rows per profile.
 * SetMill recovers the stored index through the same key, so CreateWorkTab must run first.
 * ReSequenceWorkTab finally moves rows into the order of the output matrix by matching those
 * sequence keys.
 */
using System;
using System.Collections.Generic;
using System.Collections;

using RalneVo.PrinefenMath;
using RalneVo.ElabSpline.v2;
using RalneVo.ClassLibraries;
using RalneVo.Tecno.v2;
using RalneVo.DBConf.v2;

namespace RalneVo.Elaborator.v2
{
	/// <summary>
	/// One row of the work table: a code in CodOp plus generic numeric slots whose meaning depends
	/// on that code, filled either from an input row (CreateWorkTab) or from a spline profile point
	/// (SetMill, SetLinear).
	/// </summary>
	public class RecOperaTab
	{
		#region CODICI OPERAZIONE PER IL TAVOLO NC

		/// <summary>
		/// Table codes stored in CodOp. Some equal the input code they come from (50 to 58, 83,
		/// 323). CreateWorkTab maps others: input 81, 83 and 85 become COPTAB_FORO, 89 to 201
		/// become COPTAB_EFRESA, 95 becomes COPTAB_LAMAGRADI, 110 becomes COPTAB_RAPID and 104 to
		/// 106 become COPTAB_MISURA.
		/// </summary>
		public const int COPTAB_INSERT = 50;
		public const int COPTAB_BASETTA = 51;
		public const int COPTAB_BUSSOLA = 52;
		public const int COPTAB_CERNIERA = 53;
		public const int COPTAB_REGGIRIPIANO = 54;
		public const int COPTAB_SPINA = 55;
		public const int COPTAB_COLLA = 56;
		public const int COPTAB_PERNO = 58;
		public const int COPTAB_FORO = 83;
		public const int COPTAB_LAMAX = 85;
		public const int COPTAB_LAMAY = 86;
		public const int COPTAB_LAMAGRADI = 87;
		public const int COPTAB_EFRESA = 88;
		public const int COPTAB_UFRESA = 76;
		public const int COPTAB_LINEARE = 1;
		public const int COPTAB_CIRCO = 2;
		public const int COPTAB_CIRCA = 3;
		/// <summary>
		/// Besides being a code, this value is passed to lang.GetMessage as the message id when
		/// tool data for a milling or spline row cannot be found.
		/// </summary>
		public const int COPTAB_ELICO = 37;
		public const int COPTAB_ELICA = 38;
		/// <summary>
		/// Rows with this code get their i value from CheckHeadType, and output rows with this code
		/// drive Add4AxisAndWrapProfileToWorkTab.
		/// </summary>
		public const int COPTAB_SPLINE5AXIS = 323;
		/// <summary>
		/// ReSequenceWorkTab keeps the leading run of rows with this code and COPTAB_DEFPIECE at
		/// the head of the reordered table.
		/// </summary>
		public const int COPTAB_SIDE = 2502;
		public const int COPTAB_DEFPIECE = 2501;
		public const int COPTAB_RAPID = 102;
		public const int COPTAB_MISURA = 103;
		public const int COPTAB_MSG_RITARDO = 4;
		public const int COPTAB_RITARDO = 100;

		#endregion

		//PROPRIETA'
		public int CodOp;		//CODICE OPERAZIONE
		public short count;		//CONTA LE TOOL
		public short e;
		/// <summary>
		/// For COPTAB_SIDE rows, f, x, y, z, i, j, k, k1 and k2 hold, in that order, the X, Y, Z of
		/// the face points P0, P1, P2. When Side is above 100 they hold the row's S fields and
		/// optimisation flags instead.
		/// </summary>
		public double f;
		/// <summary>
		/// i and j hold the arc centre X and Y on arc rows and the blade end point on
		/// COPTAB_LAMAGRADI rows; i holds the prismatic head offset on spline rows.
		/// </summary>
		public double i;
		public double j;
		/// <summary>
		/// k holds Gen2 on drilling rows and the centre Z on arc rows.
		/// </summary>
		public double k;
		/// <summary>
		/// k1 holds a side-dependent QY1, QZ1 or CentreZ on mill rows, M1 on point rows for
		/// assembly machines, and ToolUsura on arc rows.
		/// </summary>
		public double k1;
		/// <summary>
		/// k2 and k3 carry the tool diameter on mill, blade and spline rows, with k2 replaced by a
		/// nonzero colldiameter. Codes 96 and 201 put the tool length here instead.
		/// </summary>
		public double k2;
		public double k3;
		/// <summary>
		/// a and b are the C and B head angles in degrees; arc and linear rows built from input
		/// take a from the last mill row.
		/// </summary>
		public double a;
		public double b;
		/// <summary>
		/// On rows from codes 96 and 201 this holds ToolFi instead.
		/// </summary>
		public double tl;		// tool Length
		public byte m;
		/// <summary>
		/// On spline rows, num copies Pistoni; a negative value also sets isoPath.
		/// </summary>
		public short num;
		public byte o;
		/// <summary>
		/// SIDE rows store NProg here as a byte, and arc rows store the machine number.
		/// </summary>
		public byte piano;		//PIANO DA CUI PARTE L'OPERAZIONE
		public byte rf;
		/// <summary>
		/// On SIDE rows: the side's NumSimilSide, or SubGroupType when Side is above 100.
		/// </summary>
		public short S;
		/// <summary>
		/// Face number, with 1000 subtracted when the input side is above 1000. Blade rows and
		/// spline-profile rows are set to 1.
		/// </summary>
		public short Side;
		/// <summary>
		/// Thirteen slots. CreateWorkTab fills slot 0 with the group, 1 with the tool, and 2 to 6
		/// with Tool2..Tool6 or a bitmask.
		/// </summary>
		public int[] Tool;
		public double x;
		public double y;
		public double z;
		public string isoPath;
		/// <summary>
		/// Display name taken from RecMxPezzoIn.WorksName by program number, when present.
		/// </summary>
		public string name;
		public int nProg;
		/// <summary>
		/// The five FieldSequence values form the sequence key (S to S4) matched by
		/// ReSequenceWorkTab and SetMill. Arc and linear rows inherit the key of the preceding mill
		/// or blade row, or -1 before any.
		/// </summary>
		public int FieldSequence;
		public int FieldSequence1;
		public int FieldSequence2;
		public int FieldSequence3;
		public int FieldSequence4;
		/// <summary>
		/// Index of the input row this record came from; SetMill restores it from _stackInfoWork.
		/// </summary>
		public int IdRow;
		
		//COSTRUTTORE
		public RecOperaTab()
		{
			Tool = new int[13];
		}

        #region Compile 

		/// <summary>
		/// Walks mxPezzoIn from the start, turning each row into zero or one table row appended to
		/// mxPezzoTab, until a row with code 32000 or the end. Returns false with
		/// pgmInfo.compileError set when a milling, blade or spline row fails tool checking or
		/// lookup; otherwise true. It also writes to the input: Group 0 becomes 1 on the rows it
		/// turns into table rows, code 89 rows get new QuotaC and QuotaB, and blade rows may get
		/// Pistoni reset.
		/// </summary>
		public static bool CreateWorkTab(  List<RecMxPezzoIn> mxPezzoIn, 
            List<RecOperaTab> mxPezzoTab, 
            Hashtable sideInfoList,
            ProgramInfo pgmInfo,
            ClassLibraries.PrinefenLanguage lang,
            Technology tecno)
		{
            if (mxPezzoTab == null) {
                mxPezzoTab = new List<RecOperaTab>(1000);
            }

            // Both the output list and the shared _stackInfoWork map are emptied, so keys from an
            // earlier run are neither found by SetMill nor clash with Add in this pass.
            mxPezzoTab.Clear();
            _stackInfoWork.Clear();

            int i = 0;
			RecOperaTab mxRecTemp = null;
			RecMxPezzoIn mxInTemp = null;
			string errMsg = "";

			// CheckTools writes the first four entries by reference; element 0 is the tool looked
			// up afterwards.
			int[] toolSeq = new int[7];
			// C angle of the last mill row, copied into later arc and linear rows.
			double tempC = 0;
			// When true, following 2412 and 2413 segment rows are dropped. Mill rows outside the
			// stacked branch clear it. Point, drilling, spline, stacked four-axis and unknown rows
			// set it. Definition, blade, delay and segment rows leave it unchanged.
			bool four_axis_generated = false;

			// Sequence key of the last mill or blade row; -1 until one is seen.
			int codeOpS = -1;
			int codeOpS1 = -1;
			int codeOpS2 = -1;
			int codeOpS3 = -1;
			int codeOpS4 = -1;



			for (i = 0; i < mxPezzoIn.Count; i++)
			{//CICLO IL MATRICIONE DI INPUT
				mxInTemp = mxPezzoIn[i]; //Codice operazione relativo alla riga corrente

				// 32000 ends the input; later rows are ignored.
				if (mxInTemp.CodOp == 32000)
                {
                    break;
                }

				switch (mxInTemp.CodOp)
				{
					// Piece definition: only the code and source row are kept.
					case 2501:
						//MEMORIZZA LA DEFINIZIONE DEL PEZZO
						mxRecTemp = new RecOperaTab();
						mxRecTemp.IdRow = i;
						mxRecTemp.CodOp = COPTAB_DEFPIECE;
						mxPezzoTab.Add(mxRecTemp);
						break;

					case 2502:
						//MEMORIZZA LA DEFINIZIONE DELLA FACCIA
						mxRecTemp = new RecOperaTab();
						mxRecTemp.IdRow = i;
						mxRecTemp.CodOp = COPTAB_SIDE;
						// For example, input side 1003 becomes 3.
						mxRecTemp.Side = (mxInTemp.Side > 1000)? (short)(mxInTemp.Side - 1000) : mxInTemp.Side;
						mxRecTemp.piano = (byte)mxInTemp.NProg;
						// Sides above 100 take their nine values straight from the input row's S
						// fields and flags rather than from sideInfoList.
						if (mxRecTemp.Side > 100)
						{
							mxRecTemp.S = mxInTemp.SubGroupType;
							mxRecTemp.f = mxInTemp.FieldS;
							mxRecTemp.x = mxInTemp.FlagOptiS;
							mxRecTemp.y = mxInTemp.FieldS1;
							mxRecTemp.z = mxInTemp.FlagOptiS1;
							mxRecTemp.i = mxInTemp.FieldS2;
							mxRecTemp.j = mxInTemp.FlagOptiS2;
							mxRecTemp.k = mxInTemp.FieldS3;
							mxRecTemp.k1 = mxInTemp.FlagOptiS3;
							mxRecTemp.k2 = mxInTemp.FieldS4;
						}
						else
						{
							// Otherwise the face's three reference points P0, P1, P2 fill f
							// through k2 in X, Y, Z order.
							RecMxDefSide defSide = ((RecMxDefSide)sideInfoList[mxRecTemp.Side]);
							mxRecTemp.S = defSide.NumSimilSide;
							mxRecTemp.f = defSide.P0.X;
							mxRecTemp.x = defSide.P0.Y;
							mxRecTemp.y = defSide.P0.Z;
							mxRecTemp.z = defSide.P1.X;
							mxRecTemp.i = defSide.P1.Y;
							mxRecTemp.j = defSide.P1.Z;
							mxRecTemp.k = defSide.P2.X;
							mxRecTemp.k1 = defSide.P2.Y;
							mxRecTemp.k2 = defSide.P2.Z;
						}
						mxPezzoTab.Add(mxRecTemp);
						break;

					// Point operations keep their input code; 62 has no constant of its own.
					case 50:
					case 51:
					case 52:
					case 53:
					case 54:
					case 55:
					case 56:
					case 58:
					case 62:
						//MEMORIZZA LE INFORMAZIONI NEL MATRICIONE DI WORK
						mxRecTemp = new RecOperaTab();
						mxRecTemp.IdRow = i;
						mxRecTemp.CodOp = mxInTemp.CodOp;
						// Writes back into the input row, so later readers of mxPezzoIn see group
						// 1 instead of 0.
						if(mxInTemp.Group == 0)
						{
							mxInTemp.Group = 1;
						}

						mxRecTemp.Side = (mxInTemp.Side > 1000)? (short)(mxInTemp.Side - 1000) : mxInTemp.Side;
						mxRecTemp.x = mxInTemp.QuotaX;
						mxRecTemp.y = mxInTemp.QuotaY;
						mxRecTemp.z = mxInTemp.QuotaZ;

						mxRecTemp.Tool[0] = mxInTemp.Group;
						mxRecTemp.Tool[1] = mxInTemp.Tool;

						mxRecTemp.nProg = mxInTemp.NProg;
						mxRecTemp.FieldSequence = (int)mxInTemp.FieldS;
						mxRecTemp.FieldSequence1 = (int)mxInTemp.FieldS1;
						mxRecTemp.FieldSequence2 = (int)mxInTemp.FieldS2;
						mxRecTemp.FieldSequence3 = (int)mxInTemp.FieldS3;
						mxRecTemp.FieldSequence4 = (int)mxInTemp.FieldS4;

						int[] toolTemp = new int[5] {
                            mxInTemp.Tool2,
                            mxInTemp.Tool3,
                            mxInTemp.Tool4,
                            mxInTemp.Tool5,
                            mxInTemp.Tool6
                        };

						// When no explicit Tool2..Tool6 is given, the five slots come from
						// Compiler.MakeToolsBitMask, whose result is read at indexes 0 to 4.
						if (mxInTemp.Tool2 == 0 && mxInTemp.Tool3 == 0 && mxInTemp.Tool4 == 0 && mxInTemp.Tool5 == 0 && mxInTemp.Tool6 == 0)
                        {
                            toolTemp = Compiler.MakeToolsBitMask(mxInTemp);
                        }

                        mxRecTemp.Tool[2] = toolTemp[0];
						mxRecTemp.Tool[3] = toolTemp[1];
						mxRecTemp.Tool[4] = toolTemp[2];
						mxRecTemp.Tool[5] = toolTemp[3];
						mxRecTemp.Tool[6] = toolTemp[4];

						// On assembly machines k1 carries the input M1.
						if (tecno.axisLimits.GetActualLimits().machineType == Machine.MachineType.Assembly)
						{
							mxRecTemp.k1 = mxInTemp.M1;
						}

						mxPezzoTab.Add(mxRecTemp);
						four_axis_generated = true;
						break;

					// 81, 83 and 85 all become COPTAB_FORO, with Gen2 stored in k.
					case 81:
					case 83:
					case 85:
						//MEMORIZZA LE INFORMAZIONI NEL MATRICIONE DI WORK RELATIVO A FORO(FORI)
						mxRecTemp = new RecOperaTab();
						mxRecTemp.IdRow = i;

						if(mxInTemp.Group == 0)
						{
							mxInTemp.Group = 1;
						}


						mxRecTemp.CodOp = COPTAB_FORO;
						mxRecTemp.Side = (mxInTemp.Side > 1000)? (short)(mxInTemp.Side - 1000) : mxInTemp.Side;
						
						mxRecTemp.x = mxInTemp.QuotaX;
						mxRecTemp.y = mxInTemp.QuotaY;
						mxRecTemp.z = mxInTemp.QuotaZ;
						mxRecTemp.k = mxInTemp.Gen2;
						mxRecTemp.Tool[0] = mxInTemp.Group;
						mxRecTemp.Tool[1] = mxInTemp.Tool;
						mxRecTemp.nProg = mxInTemp.NProg;
						mxRecTemp.FieldSequence =  (int)mxInTemp.FieldS;
						mxRecTemp.FieldSequence1 =  (int)mxInTemp.FieldS1;
						mxRecTemp.FieldSequence2 =  (int)mxInTemp.FieldS2;
						mxRecTemp.FieldSequence3 =  (int)mxInTemp.FieldS3;
						mxRecTemp.FieldSequence4 =  (int)mxInTemp.FieldS4;
						//MODIFICATO 11/09/07 CI VA L'ARRAY A 5 ELEMENTI
						int[] toolTempForo = new int[5] {mxInTemp.Tool2, mxInTemp.Tool3, mxInTemp.Tool4, mxInTemp.Tool5, mxInTemp.Tool6};
						if(mxInTemp.Tool2 == 0 && mxInTemp.Tool3 == 0 && mxInTemp.Tool4 == 0 && mxInTemp.Tool5 == 0 && mxInTemp.Tool6 == 0)
						{
							toolTempForo = Compiler.MakeToolsBitMask(mxInTemp);
						}
						mxRecTemp.Tool[2] = toolTempForo[0];
						mxRecTemp.Tool[3] = toolTempForo[1];
						mxRecTemp.Tool[4] = toolTempForo[2];
						mxRecTemp.Tool[5] = toolTempForo[3];
						mxRecTemp.Tool[6] = toolTempForo[4];
						//
						if (RecMxPezzoIn.WorksName.ContainsKey(mxInTemp.NProg)){
							mxRecTemp.name = (string)RecMxPezzoIn.WorksName[mxInTemp.NProg];
						}
						mxPezzoTab.Add(mxRecTemp);
						four_axis_generated = true;
						break;

					case 2413:
						
						//MEMORIZZA LE INFORMAZIONI NEL MATRICIONE DI WORK RELATIVO A DI CORSA RAPIDA
						if (four_axis_generated)
						{
							// Inside the switch, continue moves on to the next input row without
							// adding anything.
							continue;
						}
						else
						{
							mxRecTemp = new RecOperaTab();
							mxRecTemp.IdRow = i;

							// Chosen before Group is normalised: group 0 gives code 2
							// (COPTAB_CIRCO), any other group gives 3 (COPTAB_CIRCA).
							mxRecTemp.CodOp = (mxInTemp.Group == 0) ? 2 : 3;
							if(mxInTemp.Group == 0)
							{
								mxInTemp.Group = 1;
							}
							mxRecTemp.Side = (mxInTemp.Side > 1000)? (short)(mxInTemp.Side - 1000) : mxInTemp.Side;
							mxRecTemp.x = mxInTemp.QuotaX;
							mxRecTemp.y = mxInTemp.QuotaY;
							mxRecTemp.z = mxInTemp.QuotaZ;
							mxRecTemp.i = mxInTemp.CentreX;
							mxRecTemp.j = mxInTemp.CentreY;
							mxRecTemp.k = mxInTemp.CentreZ;
							mxRecTemp.k1 = mxInTemp.ToolUsura;
							mxRecTemp.k2 = mxInTemp.SubGroup;
							// a repeats the C angle of the last mill row.
							mxRecTemp.a = tempC;
							mxRecTemp.b = mxInTemp.QuotaB;
							mxRecTemp.piano = (byte)mxInTemp.Machine;
							// Segments take the sequence key of the last mill or blade row, so
							// ReSequenceWorkTab moves them together with that row.
							mxRecTemp.FieldSequence =  codeOpS;
							mxRecTemp.FieldSequence1 =  codeOpS1;
							mxRecTemp.FieldSequence2 =  codeOpS2;
							mxRecTemp.FieldSequence3 =  codeOpS3;
							mxRecTemp.FieldSequence4 =  codeOpS4;
							mxPezzoTab.Add(mxRecTemp);
							break;
						}

					case 2412:
						//MEMORIZZA LE INFORMAZIONI NEL MATRICIONE DI WORK RELATIVO A UN TRATTO LINEARE
						if (four_axis_generated)
						{
							continue;
						}
						mxRecTemp = new RecOperaTab();
						mxRecTemp.IdRow = i;

						if(mxInTemp.Group == 0)
						{
							mxInTemp.Group = 1;
						}

						mxRecTemp.CodOp = COPTAB_LINEARE;
						mxRecTemp.Side = (mxInTemp.Side > 1000)? (short)(mxInTemp.Side - 1000) : mxInTemp.Side;
						mxRecTemp.x = mxInTemp.QuotaX;
						mxRecTemp.y = mxInTemp.QuotaY;
						mxRecTemp.z = mxInTemp.QuotaZ;
						mxRecTemp.a = tempC;
						mxRecTemp.b = mxInTemp.QuotaB;
						mxRecTemp.FieldSequence =  codeOpS;
						mxRecTemp.FieldSequence1 =  codeOpS1;
						mxRecTemp.FieldSequence2 =  codeOpS2;
						mxRecTemp.FieldSequence3 =  codeOpS3;
						mxRecTemp.FieldSequence4 =  codeOpS4;
						mxPezzoTab.Add(mxRecTemp);
						break;

					// Four-axis milling entries. With FourAxisNew 1 for the Bratelix customer no
					// row is added; the row index and NProg are stored under the key
					// "S_S1_S2_S3_S4_" for SetMill to pick up.
					case 89:
					case 91:
					case 92:
					case 93:
					case 96:
					case 201:
						if (mxInTemp.FourAxisNew == 1 && Optimize.customerID == CustomerType.Bratelix)
						{
							// Example: sequence fields 1, 2, 0, 0, 0 give "1_2_0_0_0_".
							// Hashtable.Add throws if the same key was already stored in this
							// pass.
							string key = ((int)mxInTemp.FieldS).ToString() + "_" + ((int)mxInTemp.FieldS1).ToString() + "_" + ((int)mxInTemp.FieldS2).ToString() + "_" + ((int)mxInTemp.FieldS3).ToString() + "_" + ((int)mxInTemp.FieldS4).ToString() + "_";
							_stackInfoWork.Add(key, new int[] { i, mxInTemp.NProg });
							four_axis_generated = true;

							break;
						}
						mxRecTemp = new RecOperaTab();
						mxRecTemp.IdRow = i;

						if (mxInTemp.Group == 0)
						{
							mxInTemp.Group = 1;
						}

						mxRecTemp.CodOp = COPTAB_EFRESA;
						mxRecTemp.Side = (mxInTemp.Side > 1000)? (short)(mxInTemp.Side - 1000) : mxInTemp.Side;
						mxRecTemp.x = mxInTemp.QuotaX;
						// On input side 1, when that side's definition has Quadrante 1, Y is
						// measured from the opposite edge: with H 600 and QuotaY 100, y becomes
						// 500.
						mxRecTemp.y = (mxInTemp.Side == 1 && ((RecMxDefSide)sideInfoList[mxRecTemp.Side]).Quadrante == 1) ? pgmInfo.H - mxInTemp.QuotaY : mxInTemp.QuotaY;
						mxRecTemp.z = mxInTemp.QuotaZ;
					
						// For code 89 the C and B angles are derived from the tool axis, taken as
						// the third row of the face's direction-cosine matrix, and written back to
						// the input row in degrees.
						if (mxInTemp.CodOp == 89) {
							Face face = ((RecMxDefSide)sideInfoList[mxRecTemp.Side]).Face;
							Vector3D vectToolAx = new Vector3D(face.MxCosDir.MxCosDir._M[2, 0] , face.MxCosDir.MxCosDir._M[2, 1], face.MxCosDir.MxCosDir._M[2, 2]);
							
                            // Value[0] becomes B and Value[1] becomes C.
                            double[] Value = Angle.GetCBAxisFromVector(vectToolAx);
							mxInTemp.QuotaC = Angle.RadianToDegrees(Value[1]);
							mxInTemp.QuotaB = Angle.RadianToDegrees(Value[0]);
						}
					    mxRecTemp.a = mxInTemp.QuotaC;
						mxRecTemp.b = mxInTemp.QuotaB;
						// Remembered for the arc and linear rows that follow.
						tempC = mxRecTemp.a;
					
						mxRecTemp.Tool[0] = mxInTemp.Group;
						mxRecTemp.Tool[1] = mxInTemp.Tool;
						mxRecTemp.nProg = mxInTemp.NProg;
						mxRecTemp.FieldSequence =  (int)mxInTemp.FieldS;
						mxRecTemp.FieldSequence1 =  (int)mxInTemp.FieldS1;
						mxRecTemp.FieldSequence2 =  (int)mxInTemp.FieldS2;
						mxRecTemp.FieldSequence3 =  (int)mxInTemp.FieldS3;
						mxRecTemp.FieldSequence4 =  (int)mxInTemp.FieldS4;

						// The key is also remembered, so following segments inherit it.
						codeOpS =  (int)mxInTemp.FieldS;
						codeOpS1 =  (int)mxInTemp.FieldS1;
						codeOpS2 =  (int)mxInTemp.FieldS2;
						codeOpS3 =  (int)mxInTemp.FieldS3;
						codeOpS4 =  (int)mxInTemp.FieldS4;

						// On failure errMsg has $1 and $2 replaced with the side and program
						// number.
						if (!Milling.CheckTools(mxInTemp, ref errMsg, ref toolSeq[0], ref toolSeq[1], ref toolSeq[2], ref toolSeq[3]))
						{
							pgmInfo.compileError = errMsg.Replace("$1", mxInTemp.Side.ToString()).Replace("$2", mxInTemp.NProg.ToString());
							return false;
						}

                        // Tool data for the machine, group and first checked tool; missing data
                        // aborts with message COPTAB_ELICO.
                        ToolInfo toolInfoElicoMill = tecno.tecnoManager.GetToolInfo(mxInTemp.Machine, mxInTemp.Group, toolSeq[0]);
						if (toolInfoElicoMill == null || toolInfoElicoMill.tool == null)
						{
							pgmInfo.compileError = lang.GetMessage(COPTAB_ELICO);
							return false;
						}
						// By default k2 and k3 are ToolFi and tl is the first toolLength value.
						// Codes 96 and 201 swap them, so k2 and k3 hold the length and tl holds
						// ToolFi.
						mxRecTemp.k2 = mxInTemp.ToolFi;
						mxRecTemp.k3 = mxInTemp.ToolFi;
						mxRecTemp.tl = ((double[])toolInfoElicoMill.tool["toolLength"].Value)[0];
						if (mxInTemp.CodOp == 96 || mxInTemp.CodOp == 201) {
							mxRecTemp.k2 = ((double[])toolInfoElicoMill.tool["toolLength"].Value)[0];
							mxRecTemp.k3 = mxRecTemp.k2;
							mxRecTemp.tl = mxInTemp.ToolFi;
						}
						// A nonzero colldiameter overrides k2 only; k3 keeps its earlier value.
						if (toolInfoElicoMill.tool.ContainsField("colldiameter") && ((double)toolInfoElicoMill.tool["colldiameter"].Value) != 0)
						{
							mxRecTemp.k2 = (double)toolInfoElicoMill.tool["colldiameter"].Value;
						}
						// Side 1 is tested first, so sideInfoList is read only for other sides. A
						// side with one similar side also uses QY1, side 2 uses QZ1, and the rest
						// use CentreZ.
						if (mxInTemp.Side == 1 || ((RecMxDefSide)sideInfoList[mxRecTemp.Side]).NumSimilSide == 1) {
							mxRecTemp.k1 = mxInTemp.QY1;
						} else if (mxInTemp.Side == 2) {
							mxRecTemp.k1 = mxInTemp.QZ1;
						} else {
							mxRecTemp.k1 = mxInTemp.CentreZ;
						}

						if(RecMxPezzoIn.WorksName.ContainsKey(mxInTemp.NProg)) {
							mxRecTemp.name = (string)RecMxPezzoIn.WorksName[mxInTemp.NProg];
						}
						mxPezzoTab.Add(mxRecTemp);
						// Clears the flag so the arc and linear rows that follow are kept.
						four_axis_generated = false;
                        
						break;
                                            
					// Code 203 rows are never tabled directly. Like the Bratelix branch above,
					// they only store the row index and NProg under the sequence key for SetMill.
					case 203:
						string key2 = ((int)mxInTemp.FieldS).ToString() + "_" +
							((int)mxInTemp.FieldS1).ToString() + "_" +
							((int)mxInTemp.FieldS2).ToString() + "_" +
							((int)mxInTemp.FieldS3).ToString() + "_" +
							((int)mxInTemp.FieldS4).ToString() + "_";
						_stackInfoWork.Add(key2, new int[] { i, mxInTemp.NProg });
						four_axis_generated = true;
						break;

					// Blade cut at an angle: this row gives the start point and the next input row
					// the end point, and that next row is consumed as well.
					case 95:
						mxRecTemp  = new RecOperaTab();
						mxRecTemp.IdRow = i;

						if(mxInTemp.Group == 0)
						{
							mxInTemp.Group = 1;
						}

						mxRecTemp.CodOp = COPTAB_LAMAGRADI;
						mxRecTemp.Tool[0] = mxInTemp.Group;
						mxRecTemp.Tool[1] = mxInTemp.Tool;
						mxRecTemp.k2 = mxInTemp.ToolFi;
						mxRecTemp.k3 = mxInTemp.ToolFi;
						// Side is forced to 1; coordinates are brought onto it further down.
						mxRecTemp.Side = 1;

						//MODIFICA 29/05/07
						double lamaX1 = mxInTemp.QuotaX;
						double lamaY1 = mxInTemp.QuotaY;
						// Reads the following input row, so a code 95 row needs one after it.
						double lamaX2 = mxPezzoIn[i + 1].QuotaX;
						double lamaY2 = mxPezzoIn[i + 1].QuotaY;
						// Quadrant code 3 to 6 for flipped Bratelix rows; it picks the axis and
						// direction the blade points are shifted along. Pistoni 1 is kept only for
						// Bratelix rows whose |QuotaC| leaves a remainder of at most 0.001 when
						// divided by 90; every other row has Pistoni reset to 0 in the input.
						int BratelixQuad = 0;
						//SE SONO BRATELIX CONTROLLO SE C'E' UN RIBALTAMENTO E QUINDI DEVO FARE UN ADEGUAMENTO
						//PER RIPORTARE L'OPERAZIONE SULLA FACCIA VERA AGLI ORIGINALI DELLO STESSO NELLA FACCIA 
						//RIBALTATOREGISTRATO
						if(mxInTemp.Pistoni == 1 && Optimize.customerID == CustomerType.Bratelix)
						{
							//SE IL DELTA ANGOLO COINCIDE CON UN MULTIPLO DI 90 GRADI CON TOLLERANZA 0.001 ALLORA è SICURAMENTE
							//UN CAMBIO DI QUADRANTE. DETERMINO IL QUADRATE A PARTIRE DELL'ANGOLO SCELTO DAL CENTRO
							if(Math.Abs(Math.Abs(mxInTemp.QuotaC)%90) <= 0.001)
							{
								// Non-negative angles: 0 gives 3, 90 gives 4, 180 gives 5, 270
								// gives 6, and 360 wraps back to 3.
								if (mxInTemp.QuotaC >= 0)
									BratelixQuad = ((int)(mxInTemp.QuotaC / 90) % 4) + 3;
								else
								{
									// Negative angles land on the same codes as their positive
									// equivalents: -90 gives -1+7 = 6, -180 gives 5, -270 gives 4,
									// and -360 gives 0 and therefore 3.
									BratelixQuad = (int)(mxInTemp.QuotaC / 90) % 4;
									BratelixQuad = BratelixQuad == 0 ? 3 : BratelixQuad + 7;
								}
							}
							else
								mxInTemp.Pistoni = 0;
						}
						else
							mxInTemp.Pistoni = 0;

						if (mxInTemp.Pistoni == 1)
						{
						// The shift is |QuotaZ·cos B|. For example, QuotaZ 20 at B 60 gives 10,
						// which is added to both Y values in quadrant 3, taken from X in 4, taken
						// from Y in 5 and added to X in 6.
						double Offset = Math.Abs(mxInTemp.QuotaZ * Math.Cos(Angle.DegreesToRadian(mxInTemp.QuotaB)));
							switch (BratelixQuad)
							{
								case 3:
									lamaY1 += Offset;
									lamaY2 += Offset;
									break;
								case 4:
									lamaX1 -= Offset;
									lamaX2 -= Offset;
									break;
								case 5:
									lamaY1 -= Offset;
									lamaY2 -= Offset;
									break;
								case 6:
									lamaX1 += Offset;
									lamaX2 += Offset;
									break;
							}
						}
						//FINE MODIFICA
						if (!Milling.CheckTools(mxInTemp, ref errMsg, ref toolSeq[0], ref toolSeq[1], ref toolSeq[2], ref toolSeq[3]))
						{

							pgmInfo.compileError = errMsg.Replace("$1", mxInTemp.Side.ToString()).Replace("$2", mxInTemp.NProg.ToString());
							return false;
						}
                        
						ToolInfo toolInfoFresaEliCic = tecno.tecnoManager.GetToolInfo(mxInTemp.Machine, mxInTemp.Group, toolSeq[0]);
						if (toolInfoFresaEliCic == null || toolInfoFresaEliCic.tool == null)						
						{
							pgmInfo.compileError = lang.GetMessage(37);
							return false;
						}
						// Only the first toolLength value is used; k2 and k3 were already set from
						// ToolFi.
						mxRecTemp.tl = ((double[])toolInfoFresaEliCic.tool["toolLength"].Value)[0];
                        
						mxRecTemp.b = mxInTemp.QuotaB;
						// For input sides other than 1, the looked-up side definition must have
						// one similar side, and its P0 X and Y are then added to both points.
						// Otherwise message 6 aborts the compile, unless lang is null, in which
						// case the points stay unshifted.
						if (mxInTemp.Side != 1)
						{
							RecMxDefSide side = ((RecMxDefSide)sideInfoList[mxRecTemp.Side]);
							if (side.NumSimilSide == 1)
							{
								lamaX1 += side.P0.X;
								lamaY1 += side.P0.Y;
								lamaX2 += side.P0.X;
								lamaY2 += side.P0.Y;
							}
							else if (lang != null)
							{
								pgmInfo.compileError = lang.GetMessage(6).Replace("$1", mxInTemp.Side.ToString()).Replace("$2", mxInTemp.NProg.ToString());
								return false;
							}
						}

						mxRecTemp.x = lamaX1;
						mxRecTemp.y = lamaY1;
                        
						// With Tool5 set, z is the smaller of QuotaZ and QRu.
						if (mxInTemp.Tool5 > 0)
							mxRecTemp.z = mxInTemp.QuotaZ <= mxInTemp.QRu ? mxInTemp.QuotaZ : mxInTemp.QRu;
						else
							mxRecTemp.z = mxInTemp.QuotaZ;
						// i and j hold the end point taken from the next row.
						mxRecTemp.i = lamaX2;
						mxRecTemp.j = lamaY2;
                        
						mxRecTemp.nProg = mxInTemp.NProg;
						mxRecTemp.FieldSequence =  (int)mxInTemp.FieldS;
						mxRecTemp.FieldSequence1 =  (int)mxInTemp.FieldS1;
						mxRecTemp.FieldSequence2 =  (int)mxInTemp.FieldS2;
						mxRecTemp.FieldSequence3 =  (int)mxInTemp.FieldS3;
						mxRecTemp.FieldSequence4 =  (int)mxInTemp.FieldS4;

                        	codeOpS =  (int)mxInTemp.FieldS;
						codeOpS1 =  (int)mxInTemp.FieldS1;
						codeOpS2 =  (int)mxInTemp.FieldS2;
						codeOpS3 =  (int)mxInTemp.FieldS3;
						codeOpS4 =  (int)mxInTemp.FieldS4;

						if(RecMxPezzoIn.WorksName.ContainsKey(mxInTemp.NProg)) {
							mxRecTemp.name = (string)RecMxPezzoIn.WorksName[mxInTemp.NProg];
						}
						mxPezzoTab.Add(mxRecTemp);

						// Skips the end-point row read above.
						i++;
						break;

					// Codes 60 and 323 both become 5-axis spline rows.
					case 60:
					case 323:
						//MEMORIZZA LE INFORMAZIONI NEL MATRICIONE DI WORK RELATIVO AL ELICO
						mxRecTemp = new RecOperaTab();
						mxRecTemp.IdRow = i;

						if(mxInTemp.Group == 0)
						{
							mxInTemp.Group = 1;
						}

                        mxRecTemp.CodOp = COPTAB_SPLINE5AXIS;
						mxRecTemp.Side = (mxInTemp.Side > 1000)? (short)(mxInTemp.Side - 1000) : mxInTemp.Side;
						mxRecTemp.x = mxInTemp.QuotaX;
						mxRecTemp.y = mxInTemp.QuotaY;
						mxRecTemp.z = mxInTemp.QuotaZ;
                        // Prismatic head offset from CheckHeadType, or 0 for other heads or when
                        // the aggregate cannot be loaded.
                        mxRecTemp.i = CheckHeadType(mxInTemp, pgmInfo);
						mxRecTemp.a = mxInTemp.QuotaC;
					    mxRecTemp.b = mxInTemp.QuotaB;
						mxRecTemp.Tool[0] = mxInTemp.Group;
						mxRecTemp.Tool[1] = mxInTemp.Tool;
						mxRecTemp.nProg = mxInTemp.NProg;
						mxRecTemp.FieldSequence =  (int)mxInTemp.FieldS;
						mxRecTemp.FieldSequence1 =  (int)mxInTemp.FieldS1;
						mxRecTemp.FieldSequence2 =  (int)mxInTemp.FieldS2;
						mxRecTemp.FieldSequence3 =  (int)mxInTemp.FieldS3;
						mxRecTemp.FieldSequence4 =  (int)mxInTemp.FieldS4;



						
						if (!Milling.CheckTools(mxInTemp, ref errMsg, ref toolSeq[0], ref toolSeq[1], ref toolSeq[2], ref toolSeq[3]))
						{
							pgmInfo.compileError = errMsg.Replace("$1", mxInTemp.Side.ToString()).Replace("$2", mxInTemp.NProg.ToString());
							return false;
						}

                        ToolInfo toolInfoElicoMill2 = tecno.tecnoManager.GetToolInfo(mxInTemp.Machine, mxInTemp.Group, toolSeq[0]);
						if (toolInfoElicoMill2 == null || toolInfoElicoMill2.tool == null)
						{
							pgmInfo.compileError = lang.GetMessage(COPTAB_ELICO);
							return false;
						}
						mxRecTemp.k2 = mxInTemp.ToolFi;
						mxRecTemp.k3 = mxInTemp.ToolFi;
                        mxRecTemp.tl = ((double[])toolInfoElicoMill2.tool["toolLength"].Value)[0];
						if (toolInfoElicoMill2.tool.ContainsField("colldiameter") && ((double)toolInfoElicoMill2.tool["colldiameter"].Value) != 0)
						{
							mxRecTemp.k2 = (double)toolInfoElicoMill2.tool["colldiameter"].Value;
						}
						
						// A negative Pistoni selects a sub-ISO path file name.
						mxRecTemp.num = mxInTemp.Pistoni;
						if (mxRecTemp.num < 0)
						{
							mxRecTemp.isoPath = Header5Axis.GetIsoPathFileName( FiveAxis.GetPathSubISO( mxRecTemp.num));
						}

						if(RecMxPezzoIn.WorksName.ContainsKey(mxInTemp.NProg)) {
							mxRecTemp.name = (string)RecMxPezzoIn.WorksName[mxInTemp.NProg];
						}
						mxPezzoTab.Add(mxRecTemp);
						four_axis_generated = true;
						break;

					// Delay, rapid and measure rows: 102 and 110 become COPTAB_RAPID, 4 and 100
					// keep their code, and 104 to 106 become COPTAB_MISURA. Side is copied without
					// the 1000 adjustment.
					case 4:
					case 100:
					case 102:
					case 104:
					case 105:
					case 106:
					case 110:
						//MEMORIZZA LE INFORMAZIONI NEL MATRICIONE DI WORK RELATIVO A UN RITARDO
						mxRecTemp = new RecOperaTab();
						mxRecTemp.IdRow = i;

						mxRecTemp.Side = mxInTemp.Side;
						mxRecTemp.nProg = mxInTemp.NProg;
						if (mxInTemp.CodOp == COPTAB_RAPID || mxInTemp.CodOp == 110)
						{
							mxRecTemp.CodOp = COPTAB_RAPID;
						}
						else if (mxInTemp.CodOp == COPTAB_MSG_RITARDO)
						{
							mxRecTemp.CodOp = COPTAB_MSG_RITARDO;
						}
						else if (mxInTemp.CodOp == COPTAB_RITARDO)
						{
							mxRecTemp.CodOp = COPTAB_RITARDO;
						}
						else if (mxInTemp.CodOp == 104 || mxInTemp.CodOp == 105 || mxInTemp.CodOp == 106)
						{
							mxRecTemp.CodOp = COPTAB_MISURA;
						}


						if(mxInTemp.Group == 0)
						{
							mxInTemp.Group = 1;
						}

						mxRecTemp.FieldSequence =  (int)mxInTemp.FieldS;
						mxRecTemp.FieldSequence1 =  (int)mxInTemp.FieldS1;
						mxRecTemp.FieldSequence2 =  (int)mxInTemp.FieldS2;
						mxRecTemp.FieldSequence3 =  (int)mxInTemp.FieldS3;
						mxRecTemp.FieldSequence4 =  (int)mxInTemp.FieldS4;

						mxPezzoTab.Add(mxRecTemp);
						break;

					// Unknown codes add nothing but still set four_axis_generated, so segments
					// after them are dropped.
					default:
						four_axis_generated = true;
						break;
				}//FINE SELECT CASE CONTROL MATRIX
			}//FINE CICLO DI BUILD DELLA TAB
            return true;
		}//FINE FUNZIONE CreateWorkTable																								


        /// <summary>
        /// For each output row with code 323 whose Linea or T[6] is 1, it reads the binary spline
        /// file named from the program name, compile mode and Gint1, and loads the aggregate. It
        /// then thins the profile rows and appends one COPTAB_EFRESA row followed by COPTAB_LINEARE
        /// rows to mxPezzoTab. A missing file, a bad header or frame, or an aggregate load failure
        /// sets programInfo.compileError and returns false; rows appended before that stay in the
        /// table.
        /// </summary>
        public static bool Add4AxisAndWrapProfileToWorkTab(List<RecMxPezzoOut> mxPezzoOut, List<RecOperaTab> mxPezzoTab, Hashtable sideInfoList, ProgramInfo programInfo, ClassLibraries.PrinefenLanguage prinefenLanguage, Technology tecno) {
            // Receives the RowIsoProfile rows read by ReadSplineFWFrame.
            ArrayList rows = new ArrayList();

            foreach (RecMxPezzoOut recOut in mxPezzoOut) {
                if (recOut.CodOp == COPTAB_SPLINE5AXIS) {
                    if (recOut.Linea == 1 || recOut.T[6] == 1) {
                        CheckHeadType(recOut, programInfo);

                        string fileName = Header5Axis.GetBinarySplineFileName(programInfo.pgmName, programInfo.compileMode, recOut.Gint1);
                        if (!System.IO.File.Exists(fileName))
                        {
                            programInfo.compileError = "Spline file " + fileName + " not found";
                            return false;
                        }
                        Header5Axis header = new Header5Axis();
                        if (!header.ReadHeader(fileName))
                        {
                            programInfo.compileError = "Invalid Spline file Header :" + fileName;
                            return false;
                        }
                        if (!header.ReadSplineFWFrame(fileName, 0, header.MatrixRows, rows)) {
                            programInfo.compileError = "Invalid Spline file " + fileName;
                            return false;
                        }

                        Aggregat aggregat = new Aggregat();
                        if (!aggregat.LoadAggregat(recOut.Faccia, recOut.Nmacch, recOut.Ngroup, recOut.T[10], recOut.T[11], programInfo, ref programInfo.compileError))
                        {
                            return false;
                        }

                        // Thinning keeps the first and last rows. A middle row is dropped when its
                        // A and B each differ by less than 10 and its point lies less than 10 from
                        // the last kept row. Example: with a kept row at (0,0,0), A 0, B 0, a row
                        // at (3,4,0) with A 5 is 5 away and dropped, while one at (6,8,0) is 10
                        // away and kept.
                        ArrayList rowsToWrap = new ArrayList();
                        int seq = 0;
                        foreach (RowIsoProfile row in rows)
                        {
                            seq++;
                            if (seq == 1 || seq == rows.Count)
                            {
                                rowsToWrap.Add(row);
                            }
                            else
                            {
                                RowIsoProfile prevRow = (RowIsoProfile)rowsToWrap[rowsToWrap.Count - 1];
                                if (Math.Abs(prevRow.A - row.A) < 10 &&
                                     Math.Abs(prevRow.B - row.B) < 10 &&
                                     Math.Sqrt(Math.Pow((prevRow.PointXYZ.X - row.PointXYZ.X), 2) + Math.Pow(prevRow.PointXYZ.Y - row.PointXYZ.Y, 2) + Math.Pow(prevRow.PointXYZ.Z - row.PointXYZ.Z, 2)) < 10)
                                {
                                    continue;
                                }
                                else
                                {
                                    rowsToWrap.Add(row);
                                }
                            }
                        }

                        // The first kept row becomes the entry mill through SetMill, which may
                        // negate recOut.qLav by reference. Later rows go to SetLinear and receive
                        // that updated value as BVal.
                        bool first = true;

                        foreach (RowIsoProfile row in rowsToWrap)
                        {
                            if (first)
                            {
                                first = false;
                                SetMill(recOut, row, header, recOut.Gint1, aggregat, programInfo, ref recOut.qLav, recOut.qRe, ref mxPezzoTab);
                            }
                            else
                            {
                                SetLinear(recOut, row, programInfo, aggregat, recOut.S, recOut.qLav, ref mxPezzoTab);
                            }
                        }
                    }
                }
            }
            return true;
        }

		/// <summary>
		/// Holds the five sequence key parts as plain ints.
		/// </summary>
		private class SequenceOrder {
			public int S;
			public int S1;
			public int S2;
			public int S3;
			public int S4;
		}

        /// <summary>
        /// Rebuilds the table in the order of mxPezzoOut. The leading piece and side definitions
        /// come first. Then, for each output row whose code is not in the excluded list, it takes
        /// the first table row with the same five sequence fields. The input list is emptied by
        /// RemoveAt along the way; an empty list is returned as is, and any row left unmatched
        /// makes it throw.
        /// </summary>
        public static List<RecOperaTab> ReSequenceWorkTab(List<RecMxPezzoOut> mxPezzoOut, List<RecOperaTab> mxPezzoTab) {
            if (mxPezzoTab.Count == 0) {
                return mxPezzoTab;
            }
            
            List<RecOperaTab> rowsTable = new List<RecOperaTab>();
            
            // Only the run of definition rows at the very start is moved here; a definition row
            // later in the table has to be matched by sequence key like any other row.
            while (mxPezzoTab[0].CodOp == RecOperaTab.COPTAB_DEFPIECE || mxPezzoTab[0].CodOp == RecOperaTab.COPTAB_SIDE) {
                rowsTable.Add(mxPezzoTab[0]);
                mxPezzoTab.RemoveAt(0);

                if (mxPezzoTab.Count == 0) {
                    return rowsTable;
                }
            }

            foreach (RecMxPezzoOut row in mxPezzoOut) {
                if (row.CodOp != 2413 && row.CodOp != 2412 &&
                    row.CodOp != 1 && row.CodOp != 250 && row.CodOp != 251 && row.CodOp != 2450 &&
                    row.CodOp != 2  &&
                    row.CodOp != 32000  // End
                    ) {

                    for (int i = 0; i < mxPezzoTab.Count; i++) {
                        RecOperaTab rec = mxPezzoTab[i];
                        if (rec.FieldSequence == row.S &&
                            rec.FieldSequence1 == row.S1 &&
                            rec.FieldSequence2 == row.S2 &&
                            rec.FieldSequence3 == row.S3 &&
                            rec.FieldSequence4 == row.S4) {

                                rowsTable.Add(rec);
                                mxPezzoTab.RemoveAt(i);
                                // After the removal, i-- keeps the loop on the row that shifted
                                // into position i, so i + 1 below refers to that same next row.
                                i--;        // re-elabora la prossima riga di mxPezzoTab

                                // A mill row brings along the consecutive linear and arc rows that
                                // directly follow it, whatever their own keys.
                                if (rec.CodOp == RecOperaTab.COPTAB_EFRESA && i + 1 < mxPezzoTab.Count){
                                    rec = mxPezzoTab[i + 1];
                                    while (rec.CodOp == RecOperaTab.COPTAB_LINEARE || rec.CodOp == RecOperaTab.COPTAB_CIRCA || rec.CodOp == RecOperaTab.COPTAB_CIRCO) {
                                        rowsTable.Add(rec);
                                        mxPezzoTab.RemoveAt(i + 1);

                                        if (i + 1 >= mxPezzoTab.Count) {
                                            break;
                                        }

                                        rec = mxPezzoTab[i + 1];
                                    }
                                }

                                // Only the first matching table row is taken per output row; a
                                // second row with the same key needs another output row with that
                                // key.
                                break;
                            } // fine elaborazina codice
                    }
                } // fine elaborazione chiave
            }

            // Every table row must have been matched; leftovers raise an exception.
            if (mxPezzoTab.Count > 0) {
                throw new Exception("Unknow codes in TabMatrix");
            }

            return rowsTable;
        }

        #endregion

        #region Spline 5 Axis

        /// <summary>
        /// Takes side, machine, group, tool and the aggregate from Gen2 of an input row.
        /// </summary>
        private static double CheckHeadType(RecMxPezzoIn rec, ProgramInfo pgmInfo) {
            return CheckHeadType(rec.Side, rec.Machine, rec.Group, rec.Tool, (int)rec.Gen2, pgmInfo);
        }
        private static double CheckHeadType(RecMxPezzoOut rec, ProgramInfo pgmInfo)
        {
            // Output rows carry the tool in T[10] and the aggregate in T[9].
            return CheckHeadType(rec.Faccia, rec.Nmacch, rec.Ngroup, rec.T[10], rec.T[9], pgmInfo);
        }
        /// <summary>
        /// Returns the Offset2 of the aggregate's reference spindle when that spindle is prismatic,
        /// and 0 otherwise. It also returns 0 when loading fails, leaving LoadAggregat's message in
        /// pgmInfo.compileError. ReferenceAggragat is 1-based, and values of 0 or less also give 0.
        /// </summary>
        private static double CheckHeadType(int side, int machine, int group, int tool, int aggregat, ProgramInfo pgmInfo) {
            Aggregat aggregatInfo = new Aggregat();

            if (!aggregatInfo.LoadAggregat(side, machine, group, tool, aggregat, pgmInfo, ref pgmInfo.compileError))
            {
                return 0;
            }

            bool isPrismatic = (aggregatInfo.ReferenceAggragat > 0 && aggregatInfo.parCorrector.Spindle[aggregatInfo.ReferenceAggragat - 1].SpindleType == ElectroSpindleType.Prismatic);
            if (!isPrismatic) { return 0; }

            // Prismatica
            return aggregatInfo.parCorrector.Spindle[aggregatInfo.ReferenceAggragat - 1].Offset2;
        }

        /// <summary>
        /// Appends one COPTAB_LINEARE row on side 1 for a profile point, converting its head angles
        /// and position into table values. It sets no IdRow, nProg or tools. The sequence key comes
        /// from recOut, so ReSequenceWorkTab keeps the row behind its mill row.
        /// </summary>
        private static void SetLinear(RecMxPezzoOut recOut, RowIsoProfile row, ProgramInfo programInfo, Aggregat aggregat, int seq, double BVal, ref List<RecOperaTab> mxPezzoTab)
        {
            RecOperaTab mxTab = new RecOperaTab();
            mxTab.CodOp = RecOperaTab.COPTAB_LINEARE;
            mxTab.Side = 1;

            double B_axis = row.B;
            double A_axis = row.A;

            // For zero-positioning heads or an aggregate on a normal spindle, B comes from BVal
            // and the tool alpha offset is taken off A. Heads with C rotation get only the A
            // correction.
            if (FiveAxis.IsFiveAxisZeroPositioning(aggregat) || FiveAxis.AggregateOnNormalSpindle(aggregat)) {
                B_axis = BVal;
                A_axis -= aggregat.toolAlfaOffset;
            }
            else if ((Byte)aggregat.ToolDataInfo.tool["nWithRotationC"].Value != 0) {
                A_axis -= aggregat.toolAlfaOffset; 
            }

            // For five-axis positioning heads, the angles are turned into a direction through the
            // prism geometry (Offset2) and back into C and B; they are in degrees before and after
            // this block.
            if (FiveAxis.IsFiveAxisPositioning(aggregat)) {
                Vector3D vect = Angle.GetVersorFromCAAxisPrisma(Angle.DegreesToRadian(B_axis), Angle.DegreesToRadian(A_axis), Angle.DegreesToRadian(aggregat.parCorrector.Spindle[aggregat.ReferenceAggragat - 1].Offset2));
                Angle.GetCBAxisFromVector(vect, out B_axis, out A_axis);
                B_axis = Angle.RadianToDegrees(B_axis);
                A_axis = Angle.RadianToDegrees(A_axis);
            }

            mxTab.a = A_axis;
            mxTab.b = B_axis;
            
            // For 0 < |B| < 90 the point is moved back along the tilted tool: z is the height
            // above S divided by cos B, and X and Y shift by -z·sin B in the direction A. Example:
            // height 10, B 60, A 0 gives z 20, X shifted by -17.32 and Y unchanged. Any other B
            // uses the point as is, with z = Z - S.
            if (Math.Abs(B_axis) > 0 && Math.Abs(B_axis) < 90)
            {
                mxTab.z = (row.PointXYZ.Z - programInfo.S) / Math.Cos(Angle.DegreesToRadian(mxTab.b));
                mxTab.x = mxTab.x = row.PointXYZ.X + Math.Cos(Angle.DegreesToRadian(mxTab.a)) * (-mxTab.z * Math.Sin(Angle.DegreesToRadian(mxTab.b)));
                mxTab.y = row.PointXYZ.Y + Math.Sin(Angle.DegreesToRadian(mxTab.a)) * (-mxTab.z * Math.Sin(Angle.DegreesToRadian(mxTab.b)));
            }
            else
            {
                mxTab.z = row.PointXYZ.Z - programInfo.S;
                mxTab.x = row.PointXYZ.X;
                mxTab.y = row.PointXYZ.Y;
            }

            mxTab.FieldSequence = recOut.S;
            mxTab.FieldSequence1 = recOut.S1;
            mxTab.FieldSequence2 = recOut.S2;
            mxTab.FieldSequence3 = recOut.S3;
            mxTab.FieldSequence4 = recOut.S4;

            // Mirror mode negates X after all other steps.
            if (programInfo.compileMode == AreaMode.Area_Mirror)
            {
                mxTab.x *= -1;
            }

            mxPezzoTab.Add(mxTab);
        }

        /// <summary>
        /// Appends the COPTAB_EFRESA row that opens a spline profile, using the same angle and
        /// position conversion as SetLinear plus tool data from the spline header. IdRow and nProg
        /// come from _stackInfoWork under the key built from recOut's sequence fields, so
        /// CreateWorkTab must have stored that key earlier.
        /// </summary>
        private static void SetMill(RecMxPezzoOut recOut, RowIsoProfile row, Header5Axis header, int numspline, Aggregat aggregat, ProgramInfo programInfo, ref double BVal, double CVal, ref List<RecOperaTab> mxPezzoTab)
        {
            double B_axis = row.B;
            double A_axis = row.A;

            if (FiveAxis.IsFiveAxisZeroPositioning(aggregat) || FiveAxis.AggregateOnNormalSpindle(aggregat))
            {
                B_axis = BVal;
                A_axis -= aggregat.toolAlfaOffset;

                // If A after the offset differs from CVal by more than 0.1, B is negated both here
                // and in BVal, which is the caller's qLav, so the linear rows that follow use the
                // negated value.
                if (Math.Abs(A_axis - CVal) > 0.1) {
                    B_axis *= -1;
                    BVal *= -1;
                }
            }
            else if ((Byte)aggregat.ToolDataInfo.tool["nWithRotationC"].Value != 0)
            {
                A_axis -= aggregat.toolAlfaOffset; 
            }

            if (FiveAxis.IsFiveAxisPositioning(aggregat))
            {
                Vector3D vect = Angle.GetVersorFromCAAxisPrisma(Angle.DegreesToRadian(B_axis), Angle.DegreesToRadian(A_axis), Angle.DegreesToRadian(aggregat.parCorrector.Spindle[aggregat.ReferenceAggragat - 1].Offset2));
                Angle.GetCBAxisFromVector(vect, out B_axis, out A_axis);
                B_axis = Angle.RadianToDegrees(B_axis);
                A_axis = Angle.RadianToDegrees(A_axis);
            }

            RecOperaTab mxTab = new RecOperaTab();
            mxTab.CodOp = RecOperaTab.COPTAB_EFRESA;
            mxTab.Side = 1;

            string key = recOut.S.ToString() + "_" +
                         recOut.S1.ToString() + "_" +
                         recOut.S2.ToString() + "_" +
                         recOut.S3.ToString() + "_" +
                         recOut.S4.ToString() + "_";


            // Entry stored by CreateWorkTab: the input row index, then NProg.
            int[] mxAppoggio = (int[])_stackInfoWork[key];

            mxTab.IdRow = mxAppoggio[0];
            mxTab.nProg = mxAppoggio[1];

            if (Math.Abs(B_axis) > 0 && Math.Abs(B_axis) < 90)
            {
                mxTab.z = (row.PointXYZ.Z - programInfo.S) / Math.Cos(Angle.DegreesToRadian(B_axis));
                mxTab.x = row.PointXYZ.X + Math.Cos(Angle.DegreesToRadian(A_axis)) * (-mxTab.z * Math.Sin(Angle.DegreesToRadian(B_axis)));
                mxTab.y = row.PointXYZ.Y + Math.Sin(Angle.DegreesToRadian(A_axis)) * (-mxTab.z * Math.Sin(Angle.DegreesToRadian(B_axis))); 
            }
            else
            {
                mxTab.z = row.PointXYZ.Z - programInfo.S;
                mxTab.x = row.PointXYZ.X;
                mxTab.y = row.PointXYZ.Y;
            }

            if (programInfo.compileMode == AreaMode.Area_Mirror)
            {
                mxTab.x *= -1;
            }

            mxTab.a = A_axis;
            mxTab.b = B_axis;
            // Group 1, plus tool id, diameter and length, all from the spline header.
            mxTab.Tool[0] = 1; 
            mxTab.Tool[1] = header.ToodID; 
            mxTab.k2 = header.Diameter;
            mxTab.k3 = header.Diameter; 
            mxTab.tl = header.Length;


            mxTab.FieldSequence = recOut.S;
            mxTab.FieldSequence1 = recOut.S1;
            mxTab.FieldSequence2 = recOut.S2;
            mxTab.FieldSequence3 = recOut.S3;
            mxTab.FieldSequence4 = recOut.S4;

            mxPezzoTab.Add(mxTab);
        }

        /// <summary>
        /// Takes alfa and beta in degrees and passes them through the prism versor for a gamma
        /// above 0.001, then back to degrees; a smaller gamma leaves both untouched.
        /// </summary>
        private static void CheckPrismaticHead(double gamma, ref double alfa, ref double beta) {
            if (gamma > 0.001) {
                alfa = Angle.DegreesToRadian(alfa);
                beta = Angle.DegreesToRadian(beta);
                double gammaTemp = Angle.DegreesToRadian(gamma);
                Vector3D vect = Angle.GetVersorFromCAAxisPrisma(beta, alfa, gammaTemp);

                Angle.GetCBAxisFromVector(vect, out beta, out alfa);
                alfa = Angle.RadianToDegrees(alfa);
                beta = Angle.RadianToDegrees(beta);
            }
        }

        #endregion

		#region privates

		/// <summary>
		/// Static map shared by all calls. CreateWorkTab clears it and fills it with sequence key
		/// to {row index, NProg}, and SetMill reads it during Add4AxisAndWrapProfileToWorkTab. Its
		/// content always belongs to the latest CreateWorkTab run.
		/// </summary>
		private static System.Collections.Hashtable _stackInfoWork = new System.Collections.Hashtable();
		
		#endregion privates

	} //FINE DELLA CLASSE
}//FINE DEL NAMESPACE
