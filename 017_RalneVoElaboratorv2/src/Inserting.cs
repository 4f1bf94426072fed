/*
 * Turns one input record for an insertion or glue operation into an output record for the machine.
 * It checks the input ranges, finds the axis limits and machine for the tool, maps special sides
 * onto a basic face and loads the tool through an aggregate. It then computes the target and safe
 * Z quotes, picks feed rates and tests the computed quotes against the axis limits. Both public
 * methods follow this same path and differ only in how gDouble7 is filled and in CompileColla also
 * setting Linea. Shared state sits in four static fields that the caller assigns through the
 * properties before compiling, and a failed check returns null with a message in errorMessage.
 */
using System;
using System.Collections;

using RalneVo.ClassLibraries;
using RalneVo.Tecno.v2;
using RalneVo.PrinefenMath;
using RalneVo.DBConf.v2;
using static RalneVo.DBConf.v2.Machine;

namespace RalneVo.Elaborator.v2
{
	/// <summary>
	/// Compilatore delle lavorazioni di inserimento.
	/// </summary>
	class Inserting
	{
		#region Members

		// costanti
		private const double DEF_QARIAINSERT = 10.0;

		/// <summary>
		/// Last-resort feeds: VLAVINSERT is the work feed when neither the record nor the tool
		/// gives one, and VENINSERT and VUSINSERT replace an entry or exit feed that ends up below
		/// 0.001.
		/// </summary>
		private const float VLAVINSERT = 1.0f;
		private const float VENINSERT = 0.5f;
		private const float VUSINSERT = 0.5f;

		// oggetti per la gestione della compilazione
		private static RalneVo.ClassLibraries.PrinefenLanguage _lang;
		/// <summary>
		/// Supplies the axis limits and the corrector, machine and general parameter tables read by
		/// both compile methods.
		/// </summary>
		private static Technology _tecno;
		/// <summary>
		/// Side definitions keyed by side number; the entry for rec.Side is cast to RecMxDefSide
		/// and used both to remap sides above 6 and to compute the air quote.
		/// </summary>
		private static Hashtable _sideInfoList;
		/// <summary>
		/// Program-wide data read during compilation: compile mode, the total program offset added
		/// to every X, Y and Z quote, and the air-height limits.
		/// </summary>
		private static ProgramInfo _pgmInfo;

		#endregion Members

		#region Properties

		/// <summary>
		/// These properties are static, so one set of language, technology, side list and program
		/// data is shared by every call until it is reassigned.
		/// </summary>
		public static RalneVo.ClassLibraries.PrinefenLanguage Language
		{
			get { return _lang; }
			set { _lang = value; }
		}

		public static Technology Technology
		{
			get { return _tecno; }
			set { _tecno = value; }
		}

		public static Hashtable SideInfoList
		{
			get { return _sideInfoList; }
			set { _sideInfoList = value; }
		}

		public static ProgramInfo ProgramInfo
		{
			get { return _pgmInfo; }
			set { _pgmInfo = value; }
		}

		#endregion Properties

		#region Methods

		/// <summary>
		/// Compilazione di un'operazione di inserimento.
		/// </summary>
		public static RecMxPezzoOut CompileInsert(RecMxPezzoIn rec, ref string errorMessage)
		{
			#region Lettura, verifica ed inizializzazione parametri

			// correggo eventuali errori nei dati
			if (rec.Group == 0)
				rec.Group = 1;
			// Only zero is repaired to 1; negative or too large values still fail the range check
			// below (machine 1..32, group 1..4, tool 1..2000).
			if (rec.Machine == 0)
				rec.Machine = 1;
			// verifica dei dati di input
			if (rec.Machine < 1 || rec.Machine > 32 ||
				rec.Group < 1 || rec.Group > 4 ||
				rec.Tool < 1 || rec.Tool > 2000)
			{
				errorMessage = _lang.GetMessage(12);
				return null;
			}

			// caricamento dei limiti asse per l'utensile
			AxisParam axis = _tecno.axisLimits.GetToolLimitsFromPosition(rec.Tool);
			// Limits are looked up from the tool position, and the machine used from here on is
			// axis.machineID, not rec.Machine, which is only range-checked.
			if (axis == null)
			{
				errorMessage = "Side $1, line $2, impossible load axis limit for tool=" + rec.Tool;
				return null;
			}
			int machineId = axis.machineID;

			RecMxPezzoOut recOut = new RecMxPezzoOut();	// record out

			// copio i campi che non vengono trattati
			recOut.CodOp = rec.CodOp;
			recOut.Faccia = rec.Side;
			// Nmacch is the machine found for the tool, so rec.Machine never reaches the output
			// record.
			recOut.Nmacch = machineId;
			recOut.Ngroup = rec.Group;
			recOut.T[0] = rec.Tool;
			recOut.Orig = (int)rec.FieldO;
			recOut.qI = rec.QuotaX;
			recOut.qJ = rec.QuotaY;
			recOut.qK = rec.QuotaZ;
			recOut.M1 = (int)rec.M1;
			recOut.M2 = (int)rec.M2;
			recOut.M3 = (int)rec.M3;
			recOut.qA = rec.QuotaC;
			recOut.qB = rec.QuotaB;

			#region Gestione side speciale

			RecMxDefSide infoDefSide = (RecMxDefSide) _sideInfoList[rec.Side];
			// Sides 1 to 6 are used as they are; a higher side number is replaced by the face it
			// is defined as similar to, and the original number is kept in Gint1.
			if (rec.Side > 6)
			{
				recOut.Faccia = infoDefSide.NumSimilSide;
				recOut.Gint1 = rec.Side;
			}
			// After remapping, face 2 and anything outside 1..6 are rejected, so the later switch
			// only meets 1, 3, 4, 5 and 6. Example: side 9 defined as similar to face 3 compiles
			// as face 3 with Gint1 = 9.
			if (recOut.Faccia < 1 || recOut.Faccia > 6 || recOut.Faccia == 2)
			{
				errorMessage = _lang.GetMessage(6);
				return null;
			}

			#endregion Gestione side speciale

			int side = recOut.Faccia;
			int head0Tool = recOut.T[0];
			int machine = recOut.Nmacch;
			int group = recOut.Ngroup;
			int tool = rec.Tool;

			// caricamento parametri
			ParCorrectorStruct corrector = _tecno.tecPar.GetParCorrector(group - 1);
			// The parameter tables are indexed from zero, hence group - 1 and machineId - 1.
			ParMachineStruct robot = _tecno.tecPar.GetParMachine(machineId - 1);
			ParGeneralStruct general = _tecno.tecPar.ParGeneral;

			// carico l'eventuale aggregato
			Aggregat aggregat = new Aggregat();
			// Loads the tool for this side, machine and group into aggregat; a false result
			// returns null, leaving errorMessage as LoadAggregat set it.
			if (!aggregat.LoadAggregat(
					side,
					machine,
					group,
					tool,
					0,
					_pgmInfo,
					ref errorMessage))
				return null;
			// Only tools whose type is the insertion work code are accepted.
			if (aggregat.ToolDataInfo.type != (byte) ToolCodWork.enINSERIMENTO)
			{
				errorMessage = _lang.GetMessage(12);
				return null;
			}

			#endregion Lettura, verifica ed inizializzazione parametri

			#region Lettura dati utensile

			// GetInfoFromTool fills rotation, height h, sp and a side mask for the chosen face and
			// compile mode; bit side - 1 of the mask must be set, so face 4 needs bit 3.
			double		posXA, posYA, posZA, h, sp;
			double		vRot;
			short		sideMask;
			Drilling.GetInfoFromTool(
				aggregat.ToolDataInfo.tool,
				side,
				_pgmInfo.compileMode,
				out vRot,
				out h,
				out sp,
				out posXA,
				out posYA,
				out posZA,
				out sideMask);

			// verifica se la faccia e' utilizzabile con l'utensile
			if (!BitUtils.IsBitSetInt32(sideMask, side - 1))
			{
				errorMessage = _lang.GetMessage(6);
				return null;
			}

			recOut.Diametro		= vRot;
			recOut.gDouble2		= aggregat.ToolDataInfo.type;
			recOut.gDouble3		= aggregat.ToolDataInfo.subType;
			// Insertion always takes the tool's waitTime, whereas CompileColla keeps a non-zero
			// value taken from the record.
			recOut.gDouble7		= (float) aggregat.ToolDataInfo.tool["waitTime"].Value;

			// imposto maschera di presenza utensile per i magazzini secondari
			Drilling.SetToolMask(head0Tool, rec, recOut);

			#endregion Lettura dati utensile

			#region Calcolo quote

			// A machine default air quote below 0.1 is replaced by 10.0.
			double qAria = robot.DefaultAir.DefaultAirInsert;
			if (qAria < 0.1)
				qAria = DEF_QARIAINSERT;

			// The tool's Z air corrector is replaced by 10.0 only when its magnitude is under
			// 0.001, so negative correctors are kept.
			double qAriaCorr = (double) aggregat.ToolDataInfo.tool["correctorZAria"].Value;
			if (Math.Abs(qAriaCorr) < 0.001)
				qAriaCorr = DEF_QARIAINSERT;

			// calcolo l'altezza massima dell'utensile
			double hMax = h + sp;

			// carico le quote di posizionamento della testa
			Point3D headPos = new Point3D(
				robot.ParHead[group - 1].Offs0X,
				robot.ParHead[group - 1].Offs0Y,
				robot.ParHead[group - 1].Offs0Z);

			// ComputeAirQuote turns the record's X, Y, Z on this side into a target point and a
			// safe Z, using hMax = h + sp, both air quotes and the program's maximum air height.
			Point3D targetPos = new Point3D();
			double zSafe;
			Drilling.ComputeAirQuote(
				infoDefSide,
				new Point3D(rec.QuotaX, rec.QuotaY, rec.QuotaZ),
				side,
				hMax,
				qAria,
				qAriaCorr,
				_pgmInfo.GetMaxHeightQAria(robot.DefaultAir),
				out targetPos,
				out zSafe);

			// Each machine quote adds the target, the aggregate corrector, the total program
			// offset and the group's head offset. Example: target X 100, f_corX 2, program offset
			// 10 and Offs0X 5 give qX = 117.
			recOut.qX = targetPos.X + aggregat.ToolDataInfo.f_corX + _pgmInfo.pgmOffsetTotal.X + headPos.X;
			recOut.qY = targetPos.Y + aggregat.ToolDataInfo.f_corY + _pgmInfo.pgmOffsetTotal.Y + headPos.Y;
			recOut.qZ = targetPos.Z + aggregat.ToolDataInfo.f_corZ + _pgmInfo.pgmOffsetTotal.Z + headPos.Z;
			// gDouble1 is the safe Z with the same Z corrections as qZ, and it is limit-tested
			// below in the same way as qZ.
			recOut.gDouble1 = zSafe + aggregat.ToolDataInfo.f_corZ + _pgmInfo.pgmOffsetTotal.Z + headPos.Z;

			// compilo le quote di decelerazione
			if (!Drilling.ComputeDecelerationQuote(
						rec,
						recOut,
						qAria,
						sp,
						ref errorMessage))
				return null;

			#endregion Calcolo quote

			#region Determinazione velocita

			// Work feed priority is the record's VRe, then the tool's defaultWorkFeed, then 1.0,
			// and the chosen value is written back into rec.VRe.
			if (rec.VRe < 0.001)
				rec.VRe = (float) aggregat.ToolDataInfo.tool["defaultWorkFeed"].Value;
			if (rec.VRe < 0.001)
				rec.VRe = VLAVINSERT;
			recOut.vLav = rec.VRe;

			// Entry feed is the tool's defaultPenetrationFeed if it is at least 0.001, otherwise a
			// percentage of the work feed: vLav 2.0 with PercRallIn 40 gives 0.8. A result under
			// 0.001 becomes 0.5.
			if ((float) aggregat.ToolDataInfo.tool["defaultPenetrationFeed"].Value < 0.001)
				recOut.vRe = recOut.vLav * robot.Speed.PercRallIn / 100.0f;
			else
				recOut.vRe = (float) aggregat.ToolDataInfo.tool["defaultPenetrationFeed"].Value;
			if (recOut.vRe < 0.001)
				recOut.vRe = VENINSERT;

			// Exit feed follows the same rule with defaultPenetration2Feed and PercRallOut,
			// falling back to 0.5.
			if ((float) aggregat.ToolDataInfo.tool["defaultPenetration2Feed"].Value < 0.001)
				recOut.vRu = recOut.vLav * robot.Speed.PercRallOut / 100.0f;
			else
				recOut.vRu = (float) aggregat.ToolDataInfo.tool["defaultPenetration2Feed"].Value;
			if (recOut.vRu < 0.001)
				recOut.vRu = VUSINSERT;

			#endregion Determinazione velocita

			#region Test limiti asse

			// test limiti di testa
			if (!axis.TestLimiteX(recOut.qX))
			{
				// Each failure message is the language text for the failing axis followed by the
				// axis's extra limit information.
				errorMessage = _lang.GetMessage(100) +
					axis.ExtraLimitInfo;
				return null;
			}
			if (!axis.TestLimiteY(recOut.qY))
			{
				errorMessage = _lang.GetMessage(101) +
					axis.ExtraLimitInfo;
				return null;
			}
			if (!axis.TestLimiteZ(recOut.qZ, _tecno.EnableZ2))
			{
				errorMessage = _lang.GetMessage(102) +
					axis.ExtraLimitInfo;
				return null;
			}
			// For machines other than PILLAR_3rdEMERGENCE, the target Z is also tested against the
			// head height and the minimum-head air height, and the safe Z gDouble1 against the Z
			// limits.
			if (axis.machineType != MachineType.PILLAR_3rdEMERGENCE)
			{
				if (!axis.TestLimitZHead(
						robot.ParHead[group - 1].HeadHeight,
						_pgmInfo.GetMaxHeightQAriaMinHead(robot.DefaultAir),
						recOut.qZ))
				{
					errorMessage = _lang.GetMessage(103) +
						axis.ExtraLimitInfo;
					return null;
				}
				if (!axis.TestLimiteZ(recOut.gDouble1, _tecno.EnableZ2))
				{
					errorMessage = _lang.GetMessage(102) +
						axis.ExtraLimitInfo;
					return null;
				}
			}
			// Tests the far end of the move by adding qRe + qLav + qRu + qUsp to the axis chosen
			// by the face. Face 1 uses Z from gDouble1, faces 3 and 5 use Y and faces 4 and 6 use
			// X. Example: face 1 with gDouble1 50 and a sum of 30 tests Z = 80.
			switch (side)
			{
			case 1:
				if (!axis.TestLimiteZ(
						recOut.gDouble1 + recOut.qRe + recOut.qLav + recOut.qRu + recOut.qUsp,
						_tecno.EnableZ2))
				{
					errorMessage = _lang.GetMessage(102) +
						axis.ExtraLimitInfo;
					return null;
				}
				if (axis.machineType != MachineType.PILLAR_3rdEMERGENCE &&
					!axis.TestLimitZHead(
						robot.ParHead[group - 1].HeadHeight,
						_pgmInfo.GetMaxHeightQAriaMinHead(robot.DefaultAir),
						recOut.gDouble1 + recOut.qRe + recOut.qLav + recOut.qRu + recOut.qUsp))
				{
					errorMessage = _lang.GetMessage(103) +
						axis.ExtraLimitInfo;
					return null;
				}
				break;
			case 3:
			case 5:
				if (!axis.TestLimiteY(
						recOut.qY + recOut.qRe + recOut.qLav + recOut.qRu + recOut.qUsp))
				{
					errorMessage = _lang.GetMessage(101) +
						axis.ExtraLimitInfo;
					return null;
				}
				break;
			case 4:
			case 6:
				if (!axis.TestLimiteX(
						recOut.qX + recOut.qRe + recOut.qLav + recOut.qRu + recOut.qUsp))
				{
					errorMessage = _lang.GetMessage(100) +
						axis.ExtraLimitInfo;
					return null;
				}
				break;
			}

			#endregion Test limiti asse

			// Reached only after every limit test has passed.
			return recOut;
		}

		/// <summary>
		/// Compilazione di un'operazione di colla.
		/// </summary>
		public static RecMxPezzoOut CompileColla(RecMxPezzoIn rec, ref string errorMessage)
		{
			#region Lettura, verifica ed inizializzazione parametri

			// correggo eventuali errori nei dati
			if (rec.Group == 0)
				rec.Group = 1;
			// Validation, machine lookup and side remapping are the same as in CompileInsert.
			if (rec.Machine == 0)
				rec.Machine = 1;
			// verifica dei dati di input
			if (rec.Machine < 1 || rec.Machine > 32 ||
				rec.Group < 1 || rec.Group > 4 ||
				rec.Tool < 1 || rec.Tool > 2000)
			{
				errorMessage = _lang.GetMessage(12);
				return null;
			}

			// caricamento dei limiti asse per l'utensile
			AxisParam axis = _tecno.axisLimits.GetToolLimitsFromPosition(rec.Tool);
			if (axis == null)
			{
				errorMessage = "Side $1, line $2, impossible load axis limit for tool=" + rec.Tool;
				return null;
			}
			int machineId = axis.machineID;

			RecMxPezzoOut recOut = new RecMxPezzoOut();	// record out

			// copio i campi che non vengono trattati
			recOut.CodOp = rec.CodOp;
			recOut.Faccia = rec.Side;
			recOut.Nmacch = machineId;
			recOut.Ngroup = rec.Group;
			recOut.T[0] = rec.Tool;
			recOut.Orig = (int)rec.FieldO;
			recOut.qI = rec.QuotaX;
			recOut.qJ = rec.QuotaY;
			recOut.qK = rec.QuotaZ;
			// gDouble7 starts from the record's CentreZ, so a non-zero value given in the record
			// overrides the tool's waitTime below.
			recOut.gDouble7 = rec.CentreZ;
			recOut.M1 = (int)rec.M1;
			recOut.M2 = (int)rec.M2;
			recOut.M3 = (int)rec.M3;
			recOut.qA = rec.QuotaC;
			recOut.qB = rec.QuotaB;

			#region Gestione side speciale

			RecMxDefSide infoDefSide = (RecMxDefSide) _sideInfoList[rec.Side];
			if (rec.Side > 6)
			{
				recOut.Faccia = infoDefSide.NumSimilSide;
				recOut.Gint1 = rec.Side;
			}
			if (recOut.Faccia < 1 || recOut.Faccia > 6 || recOut.Faccia == 2)
			{
				errorMessage = _lang.GetMessage(6);
				return null;
			}

			#endregion Gestione side speciale

			int side = recOut.Faccia;
			int head0Tool = recOut.T[0];
			int machine = recOut.Nmacch;
			int group = recOut.Ngroup;
			int tool = rec.Tool;

			// caricamento parametri
			ParCorrectorStruct corrector = _tecno.tecPar.GetParCorrector(group - 1);
			ParMachineStruct robot = _tecno.tecPar.GetParMachine(machineId - 1);
			ParGeneralStruct general = _tecno.tecPar.ParGeneral;

			// carico l'eventuale aggregato
			Aggregat aggregat = new Aggregat();
			if (!aggregat.LoadAggregat(
				side,
				machine,
				group,
				tool,
				0,
				_pgmInfo,
				ref errorMessage))
				return null;
			// Glue operations also require a tool of the insertion type.
			if (aggregat.ToolDataInfo.type != (byte) ToolCodWork.enINSERIMENTO)
			{
				errorMessage = _lang.GetMessage(12);
				return null;
			}

			#endregion Lettura, verifica ed inizializzazione parametri

			#region Lettura dati utensile

			double		posXA, posYA, posZA, h, sp;
			double		vRot;
			short		sideMask;
			Drilling.GetInfoFromTool(
				aggregat.ToolDataInfo.tool,
				side,
				_pgmInfo.compileMode,
				out vRot,
				out h,
				out sp,
				out posXA,
				out posYA,
				out posZA,
				out sideMask);

			// verifica se la faccia e' utilizzabile con l'utensile
			if (!BitUtils.IsBitSetInt32(sideMask, side - 1))
			{
				errorMessage = _lang.GetMessage(6);
				return null;
			}

			recOut.Diametro		= vRot;
			recOut.gDouble2		= aggregat.ToolDataInfo.type;
			recOut.gDouble3		= aggregat.ToolDataInfo.subType;
			// Only an exact 0.0 falls back to the tool's waitTime, so a CentreZ of 1.5 stays 1.5.
			if (recOut.gDouble7 == 0.0)
				recOut.gDouble7 = (float) aggregat.ToolDataInfo.tool["waitTime"].Value;
			// Linea takes the tool's rotDirection, cast to short.
			recOut.Linea		= (short) aggregat.ToolDataInfo.tool["rotDirection"].Value;

			// imposto maschera di presenza utensile per i magazzini secondari
			Drilling.SetToolMask(head0Tool, rec, recOut);

			#endregion Lettura dati utensile

			#region Calcolo quote

			// Air quotes, coordinates and deceleration quotes are computed as in CompileInsert,
			// with the same 10.0 fallbacks.
			double qAria = robot.DefaultAir.DefaultAirInsert;
			if (qAria < 0.1)
				qAria = DEF_QARIAINSERT;

			double qAriaCorr = (double) aggregat.ToolDataInfo.tool["correctorZAria"].Value;
			if (Math.Abs(qAriaCorr) < 0.001)
				qAriaCorr = DEF_QARIAINSERT;

			// calcolo l'altezza massima dell'utensile
			double hMax = h + sp;

			// carico le quote di posizionamento della testa
			Point3D headPos = new Point3D(
				robot.ParHead[group - 1].Offs0X,
				robot.ParHead[group - 1].Offs0Y,
				robot.ParHead[group - 1].Offs0Z);

			Point3D targetPos = new Point3D();
			double zSafe;
			Drilling.ComputeAirQuote(
				infoDefSide,
				new Point3D(rec.QuotaX, rec.QuotaY, rec.QuotaZ),
				side,
				hMax,
				qAria,
				qAriaCorr,
				_pgmInfo.GetMaxHeightQAria(robot.DefaultAir),
				out targetPos,
				out zSafe);

			recOut.qX = targetPos.X + aggregat.ToolDataInfo.f_corX + _pgmInfo.pgmOffsetTotal.X + headPos.X;
			recOut.qY = targetPos.Y + aggregat.ToolDataInfo.f_corY + _pgmInfo.pgmOffsetTotal.Y + headPos.Y;
			recOut.qZ = targetPos.Z + aggregat.ToolDataInfo.f_corZ + _pgmInfo.pgmOffsetTotal.Z + headPos.Z;
			recOut.gDouble1 = zSafe + aggregat.ToolDataInfo.f_corZ + _pgmInfo.pgmOffsetTotal.Z + headPos.Z;

			// compilo le quote di decelerazione
			if (!Drilling.ComputeDecelerationQuote(
						rec,
						recOut,
						qAria,
						sp,
						ref errorMessage))
				return null;

			#endregion Calcolo quote

			#region Determinazione velocita

			// Feed selection matches CompileInsert: record value, then tool default, then the
			// class constants.
			if (rec.VRe < 0.001)
				rec.VRe = (float) aggregat.ToolDataInfo.tool["defaultWorkFeed"].Value;
			if (rec.VRe < 0.001)
				rec.VRe = VLAVINSERT;
			recOut.vLav = rec.VRe;

			if ((float) aggregat.ToolDataInfo.tool["defaultPenetrationFeed"].Value < 0.001)
				recOut.vRe = recOut.vLav * robot.Speed.PercRallIn / 100.0f;
			else
				recOut.vRe = (float) aggregat.ToolDataInfo.tool["defaultPenetrationFeed"].Value;
			if (recOut.vRe < 0.001)
				recOut.vRe = VENINSERT;

			if ((float) aggregat.ToolDataInfo.tool["defaultPenetration2Feed"].Value < 0.001)			
				recOut.vRu = recOut.vLav * robot.Speed.PercRallOut / 100.0f;
			else
				recOut.vRu = (float) aggregat.ToolDataInfo.tool["defaultPenetration2Feed"].Value;
			if (recOut.vRu < 0.001)
				recOut.vRu = VUSINSERT;

			#endregion Determinazione velocita

			#region Test limiti asse

			// test limiti di testa
			if (!axis.TestLimiteX(recOut.qX))
			{
				errorMessage = _lang.GetMessage(100) +
					axis.ExtraLimitInfo;
				return null;
			}
			if (!axis.TestLimiteY(recOut.qY))
			{
				errorMessage = _lang.GetMessage(101) +
					axis.ExtraLimitInfo;
				return null;
			}
			if (!axis.TestLimiteZ(recOut.qZ, _tecno.EnableZ2))
			{
				errorMessage = _lang.GetMessage(102) +
					axis.ExtraLimitInfo;
				return null;
			}
			// These limit tests are the same as in CompileInsert, including the face-dependent
			// end-of-move check.
			if (axis.machineType != MachineType.PILLAR_3rdEMERGENCE)
			{
				if (!axis.TestLimitZHead(
						robot.ParHead[group - 1].HeadHeight,
						_pgmInfo.GetMaxHeightQAriaMinHead(robot.DefaultAir),
						recOut.qZ))
				{
					errorMessage = _lang.GetMessage(103) +
						axis.ExtraLimitInfo;
					return null;
				}
				if (!axis.TestLimiteZ(recOut.gDouble1, _tecno.EnableZ2))
				{
					errorMessage = _lang.GetMessage(102) +
						axis.ExtraLimitInfo;
					return null;
				}
			}
			switch (side)
			{
			case 1:
				if (!axis.TestLimiteZ(
						recOut.gDouble1 + recOut.qRe + recOut.qLav + recOut.qRu + recOut.qUsp,
						_tecno.EnableZ2))
				{
					errorMessage = _lang.GetMessage(102) +
						axis.ExtraLimitInfo;
					return null;
				}
				if (axis.machineType != MachineType.PILLAR_3rdEMERGENCE &&
					!axis.TestLimitZHead(
					robot.ParHead[group - 1].HeadHeight,
					_pgmInfo.GetMaxHeightQAriaMinHead(robot.DefaultAir),
					recOut.gDouble1 + recOut.qRe + recOut.qLav + recOut.qRu + recOut.qUsp))
				{
					errorMessage = _lang.GetMessage(103) +
						axis.ExtraLimitInfo;
					return null;
				}
				break;
			case 3:
			case 5:
				if (!axis.TestLimiteY(
						recOut.qY + recOut.qRe + recOut.qLav + recOut.qRu + recOut.qUsp))
				{
					errorMessage = _lang.GetMessage(101) +
						axis.ExtraLimitInfo;
					return null;
				}
				break;
			case 4:
			case 6:
				if (!axis.TestLimiteX(
						recOut.qX + recOut.qRe + recOut.qLav + recOut.qRu + recOut.qUsp))
				{
					errorMessage = _lang.GetMessage(100) +
						axis.ExtraLimitInfo;
					return null;
				}
				break;
			}

			#endregion Test limiti asse

			// Returned only after all limit tests pass.
			return recOut;
		}

		#endregion Methods
	}
}
