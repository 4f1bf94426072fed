/*
 * Turns one tool-measurement input record into an output command and returns null, with
 * errorMessage set, at the first failed check. CompileMeasure reads the static Language,
 * Technology, SideInfoList and ProgramInfo, so all four must be assigned first. It checks the
 * machine, group and tool ranges, the tool's axis limits, the face, the loaded aggregate and
 * whether that aggregate may work on the face. It then builds the approach position from the air
 * point plus corrector, program and spindle offsets, and tests that position against the axis
 * limits.
 */
using System.Collections;

using RalneVo.ClassLibraries;
using RalneVo.Tecno.v2;
using RalneVo.PrinefenMath;
using RalneVo.DBConf.v2;

namespace RalneVo.Elaborator.v2
{
	/// <summary>
	/// Summary description for Measure.
	/// </summary>
	internal class Measure
	{
		private static PrinefenLanguage _lang;
		private static Technology _tecno;
		private static Hashtable _sideInfoList;
		private static ProgramInfo _pgmInfo;

		public static PrinefenLanguage Language
		{
			set{_lang = value;}
			get{return _lang;}
		}

		public static Technology Technology
		{
			get{return _tecno;}
			set{_tecno = value;}
		}

		public static Hashtable SideInfoList
		{
			set{_sideInfoList = value;}
			get{return _sideInfoList;}
		}

		public static ProgramInfo ProgramInfo
		{
			set{_pgmInfo = value;}
			get{return _pgmInfo;}
		}

		public static RecMxPezzoOut CompileMeasure(RecMxPezzoIn rec, ref string errorMessage)
		{
			// le posizioni degli utensili non possono essere negative
			if(rec.Group == 0)
				rec.Group = 1;

			if(rec.Machine == 0)
				rec.Machine = 1;

			// A zero group or machine was set to 1 above, so only explicit out-of-range values
			// fail here: machine 1–32, group 1–4, tool 1–2000.
			if(rec.Machine < 1 || rec.Machine > 32 || rec.Group < 1 || rec.Group > 4 || rec.Tool < 1 || rec.Tool > 2000)
			{
				errorMessage = _lang.GetMessage(BaseLanguage.LANG_ERROR_INCOMPLETE_DATA);		// 12
				return null;
			}
		
			// The tool number itself is passed as the magazine position for the limit lookup; a
			// null result means no limits exist for it.
			AxisParam axisLimits = _tecno.axisLimits.GetToolLimitsFromPosition(rec.Tool);
			
			if(axisLimits == null)
			{
				// non trovato l'utensile nella lista utensili x mach e group esiste!!! 
				errorMessage = "Side $1, line $2, impossible load axis limit for tool=" + rec.Tool;
				return null;
			}

			// The machine id comes from the tool's limit data, not from rec.Machine, which is only
			// range-checked.
			int machID = axisLimits.machineID;

			RecMxPezzoOut recout = new RecMxPezzoOut();

			recout.CodOp = (int)Command.ToolMeasurement;	// 103
			recout.Faccia = rec.Side;
			recout.Nmacch = machID;
			recout.Ngroup = rec.Group;
			recout.T[0] = rec.Tool;
			recout.Orig = 0;
			recout.qI = rec.QuotaX;
			recout.qJ = rec.QuotaY;
			recout.qK = rec.QuotaZ;
			recout.M1 = (int)rec.M1;
			recout.M2 = (int)rec.M2;
			recout.M3 = (int)rec.M3;

			RecMxDefSide	sideInfo = (RecMxDefSide)_sideInfoList[rec.Side];

			// A side above 6 is looked up in the side table and replaced by its NumSimilSide, and
			// Gint1 keeps the original number; for example, side 9 with NumSimilSide 3 gives
			// Faccia 3 and Gint1 9.
			if(rec.Side > 6)	// tool
			{
				recout.Faccia = sideInfo.NumSimilSide;
				recout.Gint1 = rec.Side;
			}

			// Only faces 1, 3, 4, 5 and 6 pass; face 2 and anything outside 1–6 fail.
			if(recout.Faccia < 1 || recout.Faccia > 6 || recout.Faccia == 2)
			{
				errorMessage = _lang.GetMessage(BaseLanguage.LANG_ERROR_INVALID_FACE);				// 6
				return null;
			}

			int faccia = recout.Faccia;
			int utens = recout.T[0];
			int macch = recout.Nmacch;
			int groupn = recout.Ngroup;
			int trueToolId = rec.Tool;

			ParCorrectorStruct parCorrStru = _tecno.tecPar.GetParCorrector(groupn - 1);
			ParMachineStruct parMachineStru = _tecno.tecPar.GetParMachine(machID - 1);

			ParGeneralStruct parGeneralStru = _tecno.tecPar.ParGeneral;

			Aggregat aggregat = new Aggregat();

			if(!aggregat.LoadAggregat(faccia, macch, groupn, trueToolId, 0, _pgmInfo, ref errorMessage))
			    return null;
			
			// Measuring needs an aggregate whose tool type is 6; any other type fails as
			// incomplete data.
			if(aggregat.ToolDataInfo.type != 6)
			{
				errorMessage = _lang.GetMessage(BaseLanguage.LANG_ERROR_INCOMPLETE_DATA);				// 12
				return null;
			}

			// matrice aggregatocolla
			double VAL_G6_AREA_C2;
			double VAL_G6_AREA_C3;
			double VAL_G6_AREA_C4;
			double VAL_G6_AREA_C4_LungElbo; 
			double VAL_G6_AREA_V2;
			double VAL_G6_AREA_V5;
			short VAL_G6_AREA_MatriceCollaUtens;

			Drilling.GetInfoFromTool(aggregat.ToolDataInfo.tool, faccia, _pgmInfo.compileMode, out VAL_G6_AREA_V5, out VAL_G6_AREA_C2, out VAL_G6_AREA_C3, out VAL_G6_AREA_C4,
				out VAL_G6_AREA_C4_LungElbo, out VAL_G6_AREA_V2, out VAL_G6_AREA_MatriceCollaUtens);


			// Bit faccia-1 of the mask says whether the tool may work on this face; for example,
			// face 4 tests bit 3.
			bool isPossible = BitUtils.IsBitSetInt32(VAL_G6_AREA_MatriceCollaUtens, faccia-1);

			if(!isPossible)
			{
				errorMessage = _lang.GetMessage(BaseLanguage.LANG_ERROR_INVALID_FACE);
				return null;
				
			}

			recout.gDouble2 = aggregat.ToolDataInfo.type;
			recout.gDouble3 = aggregat.ToolDataInfo.subType;

			// offset mandrino in base alla faccia corrente
			RalneVo.PrinefenMath.Point3D mandrino = new RalneVo.PrinefenMath.Point3D(parMachineStru.ParHead[groupn-1].Offs0X, parMachineStru.ParHead[groupn-1].Offs0Y, parMachineStru.ParHead[groupn-1].Offs0Z);
			double angleC = 0;

			// The head's spindle offset is adjusted by face: face 1 only sets the C angle, faces 3
			// and 5 add C4_LungElbo to Y, and faces 4 and 6 add C4 to X.
			switch(faccia)
			{
				case 1:
					angleC = VAL_G6_AREA_C2;
					break;
				case 3:
				case 5:
					mandrino.Y = mandrino.Y + VAL_G6_AREA_C4_LungElbo;
					break;
				case 4:
				case 6:
					mandrino.X = mandrino.X + VAL_G6_AREA_C4;
					break;
			}

			RalneVo.PrinefenMath.Point3D airPoint;
			double airQuote;

			// The air point comes from the side geometry, the programmed position, the face and
			// angleC, bounded by the program's maximum air height for the machine's default air
			// value.
			Drilling.ComputeAirQuote(sideInfo, new RalneVo.PrinefenMath.Point3D(rec.QuotaX, rec.QuotaY, rec.QuotaZ), faccia, angleC, 0, 0, _pgmInfo.GetMaxHeightQAria(parMachineStru.DefaultAir), out airPoint, out airQuote);

			// Each axis adds the air point, the aggregate corrector, the total program offset and
			// the spindle offset; for example, 100 + 5 + 20 + 50 gives qX 175.
			recout.qX = airPoint.X + aggregat.ToolDataInfo.f_corX + _pgmInfo.pgmOffsetTotal.X + mandrino.X;
			recout.qY = airPoint.Y + aggregat.ToolDataInfo.f_corY + _pgmInfo.pgmOffsetTotal.Y + mandrino.Y;
			recout.qZ = airPoint.Z + aggregat.ToolDataInfo.f_corZ + _pgmInfo.pgmOffsetTotal.Z + mandrino.Z;


			#region Controllo limiti asse X (corsa macchina)
			
			// se fuori limiti avvisa e ritorno false
			if(!axisLimits.TestLimiteX(recout.qX))
			{
				errorMessage = _lang.GetMessage(BaseLanguage.LANG_ERROR_OVER_LIMIT_X_AXIS) + axisLimits.ExtraLimitInfo; // 100
				return null;
			}
			#endregion

			#region Controllo limiti asse Y (corsa macchina)
			// The X and Y travel checks run for every machine type; the Z and head-height checks
			// below are skipped for PortalPuntoPuntoMonotestaSingleEsterno machines.
			if(!axisLimits.TestLimiteY(recout.qY))
			{
				errorMessage = _lang.GetMessage(BaseLanguage.LANG_ERROR_OVER_LIMIT_Y_AXIS) + axisLimits.ExtraLimitInfo; // 101
				return null;
			}
			#endregion

			#region Controllo limiti asse Z (corsa macchina)
			//condizione non presente su vecchie macchine in cui z rappresenta solo una delle due teste
			if(axisLimits.machineType != RalneVo.DBConf.v2.Machine.MachineType.PortalPuntoPuntoMonotestaSingleEsterno && !axisLimits.TestLimiteZ(recout.qZ, _tecno.EnableZ2))
			{
				errorMessage = _lang.GetMessage(BaseLanguage.LANG_ERROR_OVER_LIMIT_Z_AXIS) + axisLimits.ExtraLimitInfo; // 102
				return null;
			}
			#endregion

			#region controllo altezza testa optional
			//condizione non presente su vecchie macchine in cui z rappresenta solo una delle due teste
			if(axisLimits.machineType != RalneVo.DBConf.v2.Machine.MachineType.PortalPuntoPuntoMonotestaSingleEsterno && !axisLimits.TestLimitZHead(parMachineStru.ParHead[recout.Ngroup-1].HeadHeight, _pgmInfo.GetMaxHeightQAriaMinHead(parMachineStru.DefaultAir), recout.qZ))
			{
				errorMessage = _lang.GetMessage(BaseLanguage.LANG_ERROR_OVER_LIMIT_HEAD_HEIGHT) + axisLimits.ExtraLimitInfo; // 103
				return null;
			}
			#endregion

			// The record carries the computed approach position in qX/qY/qZ and the raw programmed
			// position in qI/qJ/qK.
			return recout;
		}

	}
}
