/*
 * Builds rapid-positioning output commands. CompileRapid validates the input, maps the tool id to
 * its magazine position for the group, and takes corrector values either from a loaded aggregate
 * or from the group's corrector table. It then derives machine coordinates and checks X and Y
 * travel, returning null with errorMessage set at the first failure. It reads the static Language,
 * Technology and ProgramInfo, so these must be assigned first. CompileRapid2 copies the input into
 * a second rapid command without any lookup.
 */
using System.Collections;

using RalneVo.ClassLibraries;
using RalneVo.Tecno.v2;
using RalneVo.DBConf.v2;

namespace RalneVo.Elaborator.v2
{
	/// <summary>
	/// Summary description for Rapid.
	/// </summary>
	internal class Rapid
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

		internal static RecMxPezzoOut CompileRapid(RecMxPezzoIn rec, ref string errorMessage)
		{
			int toolPos = 0;
			AxisParam axisLimits = null;
			// le posizioni degli utensili non possono essere negative
			if(rec.Group == 0)
				rec.Group = 1;

			if(rec.Machine == 0)
				rec.Machine = 1;

			// Accepted tools are 1–160 or 1000–999999, so 200 fails and 1500 passes; a zero
			// machine or group was already set to 1 above.
			if(rec.Machine < 1 || rec.Machine > 32 || rec.Group < 1 || rec.Group > 4 ||
			  (rec.Tool < 1 || (rec.Tool > 160 && rec.Tool < 1000) || rec.Tool > 999999))
			{
				errorMessage = _lang.GetMessage(BaseLanguage.LANG_ERROR_INCOMPLETE_DATA);		// 12
				return null;
			}

			// A position of 0 means the tool id is not in this group's magazine.
			toolPos = _tecno.tecnoManager.FromToolIdToToolPos(rec.Tool, rec.Group);
			if(toolPos == 0)
			{
				errorMessage = _lang.GetMessage(BaseLanguage.LANG_ERROR_NO_TOOL_IN_MAGAZINE);	// 37
				return null;
			}
		
			axisLimits = _tecno.axisLimits.GetToolLimitsFromPosition(toolPos);
			
			if(axisLimits == null)
			{
				// non trovato l'utensile nella lista utensili x mach e group esiste!!! 
				errorMessage = "Side $1, line $2, impossible load axis limit for tool=" + rec.Tool;
				return null;
			}

			int machID = 0;
			
			machID = axisLimits.machineID;
			
			RecMxPezzoOut recout = new RecMxPezzoOut();

			// CODICE COMANDO SUCCESSIVO
			recout.CodOp = (int)Command.RapidPosition;
			recout.Faccia = rec.Side;
			recout.Nmacch = machID;
			recout.Ngroup = rec.Group;
			recout.T[0] = toolPos;
			recout.qI = rec.QuotaX;
			recout.qJ = rec.QuotaY;
			recout.qK = rec.QuotaZ;
			recout.Linea = rec.Pistoni;
			recout.M1 = (int)rec.M1;
			recout.M2 = (int)rec.M2;
			recout.M3 = (int)rec.M3;
			recout.gDouble1 = rec.QX1;
			recout.gDouble2 = rec.QY1;
			recout.gDouble3 = rec.QZ1;

			int faccia = recout.Faccia;
			int utens = recout.T[0];
			int macch = recout.Nmacch;
			int groupn = recout.Ngroup;
			int trueToolId = rec.Tool;

			ParCorrectorStruct parCorrStru = _tecno.tecPar.GetParCorrector(groupn - 1);
			// Machine parameters are indexed by the machine id from the tool limits, not by
			// rec.Machine.
			ParMachineStruct parMachineStru = _tecno.tecPar.GetParMachine(machID - 1);

			ParGeneralStruct parGeneralStru = _tecno.tecPar.ParGeneral;

			double correctorX;
			double correctorY;
			double correctorZ;
			Aggregat aggregat;

			// Ids of 1000 and up are aggregates and take their correctors from the loaded tool
			// data; smaller ids read the corrector at index toolPos-1 of the group's table.
			if(trueToolId >= 1000)
			{
				aggregat = new Aggregat();
				
				if(!aggregat.LoadAggregat(faccia, macch, groupn, trueToolId, 0, _pgmInfo, ref errorMessage))
								    return null;

				correctorX = aggregat.ToolDataInfo.f_corX;
				correctorY = aggregat.ToolDataInfo.f_corY;
				correctorZ = aggregat.ToolDataInfo.f_corZ;
			}
			else
			{
				correctorX = parCorrStru.GetCorrector(toolPos - 1).CorrX;
				correctorY = parCorrStru.GetCorrector(toolPos - 1).CorrY;
				correctorZ = parCorrStru.GetCorrector(toolPos - 1).CorrZ;
			}
			
			RalneVo.PrinefenMath.Point3D _mandrino = new RalneVo.PrinefenMath.Point3D(parMachineStru.ParHead[groupn-1].Offs0X, parMachineStru.ParHead[groupn-1].Offs0Y, parMachineStru.ParHead[groupn-1].Offs0Z);				

			// X is multiplied by the numeric value of compileMode, and Z is measured down from the
			// piece thickness S; for example, S 40 and QuotaZ 10 give 30 before the corrector,
			// program and spindle offsets are added.
			recout.qX = (rec.QuotaX * (short)_pgmInfo.compileMode) + correctorX + _pgmInfo.pgmOffsetTotal.X + _mandrino.X;
			recout.qY = rec.QuotaY            + correctorY + _pgmInfo.pgmOffsetTotal.Y + _mandrino.Y;
			recout.qZ = (_pgmInfo.S - rec.QuotaZ) + correctorZ + _pgmInfo.pgmOffsetTotal.Z + _mandrino.Z;

			
			// Only X and Y travel are tested for this command.
			if(!axisLimits.TestLimiteX(recout.qX))
			{
				errorMessage = _lang.GetMessage(BaseLanguage.LANG_ERROR_OVER_LIMIT_X_AXIS) + axisLimits.ExtraLimitInfo; // 100
				return null;
			}

			if(!axisLimits.TestLimiteY(recout.qY))
			{
				errorMessage = _lang.GetMessage(BaseLanguage.LANG_ERROR_OVER_LIMIT_Y_AXIS) + axisLimits.ExtraLimitInfo; // 101
				return null;
			}
			
			return recout;
		}

		internal static RecMxPezzoOut CompileRapid2(RecMxPezzoIn rec, ref string errorMessage)
		{
			// The machine id and tool position stay 0 and errorMessage is never set, so this
			// method always returns a record.
			int toolPos = 0;
			int machID = 0;
			
			RecMxPezzoOut recout = new RecMxPezzoOut();

			// CODICE COMANDO CORRENTE
			recout.CodOp = (int)Command.RapidPosition2;
			recout.Faccia = rec.Side;
			recout.Nmacch = machID;
			recout.Ngroup = rec.Group;
			recout.T[0] = toolPos;
			recout.qI = rec.QuotaX;
			recout.qJ = rec.QuotaY;
			recout.qK = rec.QuotaZ;
			recout.Linea = rec.Pistoni;
			recout.M1 = (int)rec.M1;
			recout.M2 = (int)rec.M2;
			recout.M3 = (int)rec.M3;
			recout.gDouble1 = rec.QX1;
			recout.gDouble2 = rec.QY1;
			recout.gDouble3 = rec.QZ1;

			return recout;
		}
	}
}
