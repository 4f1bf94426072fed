/*
 * Resolves a programmed tool and spindle into the geometry, offsets and spindle settings the
 * elaborator needs, and turns a machining record's speed request into checked spindle output
 * values. LoadAggregat is the main entry: it looks the tool up through the shared static
 * Technology, optionally merges it onto a FiveMotionPlus spindle, reads corrector, machine and
 * general parameters, then fills the public fields case by case on tool subtype and workpiece
 * side. CheckIgnoreCOffset, IsFiveAxisAggregat and ComputeUsedRotantAxe read those fields
 * afterwards, so they must run after a successful LoadAggregat. ComputeRPMAccDec is static and
 * works from the output record's machine, group and tool position. Language and Technology are
 * static and must be set before any of these methods run.
 */
using System;
using RalneVo.Tecno.v2;
using RalneVo.ClassLibraries;

namespace RalneVo.Elaborator.v2
{
	/// <summary>
	/// Holds the state of one loaded tool/spindle pair; every public field except the static
	/// Language and Technology is filled or overwritten by LoadAggregat and read by the other
	/// members and by callers.
	/// </summary>
	internal class Aggregat
	{
		public Aggregat()
		{
		}
		#region Constants

		const float VENAGGREGAT = 0.5F;
		internal const int CYLINDER_TRIES_NUMBER = 8;
		#endregion

		#region Fields
		/// <summary>
		/// One-based index into parCorrector.Spindle; 0 means no reference spindle. LoadAggregat
		/// keeps it in the range 0 to 50 and rejects any value whose spindle has CorrectorZ equal
		/// to 0.
		/// </summary>
		public int ReferenceAggragat;
		public RotationInfoEnum UsedRotantAxe;
		public int ToolPosition;
		/// <summary>
		/// One-based sub-tool number on a multi-tool. It is 1 unless nTools is above 1, in which
		/// case it comes from the programmed ID. It is used as an index with -1 throughout.
		/// </summary>
		public int _toolUsed;
		public bool bFiveMotionPlus;
		public int nFiveMotionPlusSpindle;
		public double toolLength;
		public double toolLengthUsed;
		public double toolMaxCuttingDepth;
		public double toolDiameter;
		/// <summary>
		/// Reference length used by later positioning. Depending on subtype it is the tool length,
		/// a corrector value, or a sum of both, and it can be shifted by saw thickness or a
		/// five-axis X offset.
		/// </summary>
		public double toolFulcrum;
		public double MaxLengthToolForCollision;
		public double MaxDiameterToolForCollision;
		/// <summary>
		/// How far the tool reaches beyond the machine's default router air, computed as the tool's
		/// AriaTool minus DefaultAirRouter. For example, 30 - 20 = 10. Multi-profile tools instead
		/// use toolLength - toolLengthUsed.
		/// </summary>
		public double exceedZtool;
		public double diameterMax;
		public double offsetHeadX;
		public double offsetHeadY1;
		public double offsetHeadY2;
		public int limitAxisZId;
		public double toolAlfaOffset;
		public double pistone1Length;
		public double pistone2Length;
		public double pistone3Length;
		public ToolInfo ToolDataInfo;
		public ParCorrectorStruct parCorrector;
		public ParMachineStruct parMachine;
		public ParGeneralStruct parGeneral;
    /// <summary>
    /// Static, so one language and one technology instance are shared by every Aggregat. A null
    /// value makes the first dereference in LoadAggregat or ComputeRPMAccDec throw.
    /// </summary>
    private static PrinefenLanguage _lang;
    private static Technology _tecno;
    #endregion


    public static PrinefenLanguage Language
    {
      get
      { 
        return _lang;
      }
      set
      {
        _lang = value;
      }
    }
    public static Technology Technology
    {
      get
      {
        return _tecno;
      }
      set
      {
        _tecno = value;
      }
    }

		#region Public methods

    /// <summary>
    /// Same as the full overload with zeroBetaUniverLama set to false, so universal blades keep
    /// diameter and length in their normal order.
    /// </summary>
    public bool LoadAggregat(int side, int machine, int group, int ToolIDprogrammed, int programmedAggregat, ProgramInfo pgmInfo, ref string errorMessage)
    {
      return LoadAggregat(side, machine, group, ToolIDprogrammed, programmedAggregat, pgmInfo, ref errorMessage, false);
    }

    /// <summary>
    /// Returns false and sets errorMessage from the language table when any lookup or check fails.
    /// On success the public fields describe the selected tool. Some blade and special-cutter paths
    /// return true early. Those paths skip SetCollisionCylinderInfo, the five-axis X shift and the
    /// final zero-diameter check, and they leave diameterMax as it was.
    /// </summary>
    public bool LoadAggregat(int side, int machine, int group, int ToolIDprogrammed, int programmedAggregat, ProgramInfo pgmInfo, ref string errorMessage, bool zeroBetaUniverLama)
		{
			int i;
			double []lMaxT;
			ToolCodSubWork enToolCodSubWork;
			int toolIndex;
			int sign;

			// Cleared first because the assignment inside the condition below only sets it for FMP
			// subtypes.
			bFiveMotionPlus = false;
      
      // A position of 0 means the programmed ID is not mounted in this group, so the tool is
      // rejected before any parameter lookup.
      ToolPosition = _tecno.tecnoManager.FromToolIdToToolPos(ToolIDprogrammed, group);
			if(ToolPosition == 0)
			{
				errorMessage = _lang.GetMessage(37);
				return false;
			}

			ToolDataInfo	 = _tecno.tecnoManager.GetToolInfo(machine, group, ToolPosition);
			if(ToolDataInfo == null || ToolDataInfo.tool == null)
			{
				errorMessage = _lang.GetMessage(37);
				return false;
			}
      // Works on a clone because later steps write corrector values and may replace the whole
      // record.
      ToolDataInfo = ToolDataInfo.Clone();

			_toolUsed = 1;
			nFiveMotionPlusSpindle = 0;

			// The flag is assigned and tested in one expression. It becomes true only for the four
			// FMP subtypes and only for the one customer type checked here. The tool is then
			// rebuilt on top of the FiveMotionPlus spindle found in the outfit.
			if(bFiveMotionPlus = IsFiveMotionPlus((ToolCodSubWork) ToolDataInfo.subType) && Optimize.customerID== CustomerType.Bratelix)
			{
				// nFiveMotionPlusSpindle receives the one-based slot of the first FiveMotionPlus
				// tool in this group, and that slot is then used as the tool position to read its
				// ToolInfo.
				Tool FMPTool = GetFiveMotionPlus(ref nFiveMotionPlusSpindle, group, pgmInfo.outfit);
				ToolInfo FMPToolDataInfo = _tecno.tecnoManager.GetToolInfo(machine, group, nFiveMotionPlusSpindle);
					
				if(FMPTool == null)
				{
					errorMessage = _lang.GetMessage(45);
					return false;
				}

				// Blade FMP tools also sum correctorX, while cutter FMP tools carry colldiameter
				// over. Other FMP subtypes cannot reach this switch because of IsFiveMotionPlus.
				switch((ToolCodSubWork) ToolDataInfo.subType)
				{
					case ToolCodSubWork.enFRESATAGLIOFMP:
					case ToolCodSubWork.enFRESASAGOMATAFMP:
					case ToolCodSubWork.enFRESATOROIDALEFMP:
						ToolDataInfo = FMPFresa(FMPToolDataInfo, ToolDataInfo);
						break;
					case ToolCodSubWork.enLAMAFMP:
						ToolDataInfo = FMPLama(FMPToolDataInfo, ToolDataInfo);
						break;
				}
			}

			// Multi-tool heads need an extended programmed ID, so that GetNtool can pick which of
			// the tools is meant. IDs up to 9999 carry no sub-tool and are refused.
			if((short) ToolDataInfo.tool["nTools"].Value > 1)
			{
				if(ToolIDprogrammed <= 9999)
				{
					errorMessage = _lang.GetMessage(38);
					return false;
				}
				_toolUsed = _tecno.tecnoManager.GetNtool(ToolIDprogrammed);
				// Sub-tools 1 to 6 have a diameter slot that must be non-zero. Higher numbers,
				// used by the multi-cutter selectors below, are only checked against nTools.
				if(_toolUsed <=6)
				{
					if(((double[]) ToolDataInfo.tool["diameter"].Value)[_toolUsed-1] == 0.0D)
					{
						errorMessage = _lang.GetMessage(37);
						return false;
					}
				}
				else
				{
					if(_toolUsed > (short) ToolDataInfo.tool["nTools"].Value)
					{
						errorMessage = _lang.GetMessage(37);
						return false;
					}
				}
			}

      //Load Tecnology Param
			parCorrector 	= _tecno.tecPar.GetParCorrector(group-1);
			// Group and machine numbers are one-based, while the parameter tables are zero-based.
			parMachine	 	= _tecno.tecPar.GetParMachine(machine-1);
			parGeneral		= _tecno.tecPar.ParGeneral;

			// By default the reference spindle is the one the corrector table links to this tool
			// position. A positive programmedAggregat overrides it.
			ReferenceAggragat = parCorrector.Corrector[ToolPosition-1].RelativeSpindle;

			if(programmedAggregat > 0)
			{
				ReferenceAggragat = programmedAggregat;
			}
				
			if(ReferenceAggragat < 0 || ReferenceAggragat > 50)
			{
				errorMessage = _lang.GetMessage(42);
				return false;
			}

			if(ReferenceAggragat > 0)
			{
				// A spindle with CorrectorZ equal to 0 is treated as not configured, whichever way
				// it was chosen.
				if(parCorrector.Spindle[ReferenceAggragat-1].CorrectorZ == 0.0D)
				{
					errorMessage = _lang.GetMessage(42);
					return false;
				}
					// Only an explicitly programmed spindle replaces the tool's own X/Y/Z
					// correctors. A spindle taken from the corrector table leaves the tool's
					// correctors untouched.
					if(programmedAggregat > 0)
					{
						ToolDataInfo.f_corX = parCorrector.Spindle[ReferenceAggragat-1].CorrectorX;
						ToolDataInfo.f_corY = parCorrector.Spindle[ReferenceAggragat-1].CorrectorY;
						ToolDataInfo.f_corZ = parCorrector.Spindle[ReferenceAggragat-1].CorrectorZ;
					}
				// C offset is the spindle's OffsetC plus the sub-tool's own C angle when the
				// sub-tool number is 6 or lower. For example, OffsetC 90 and angleC 15 give 105.
				// Above 6 only OffsetC is used. CheckIgnoreCOffset may later drop the tool part.
				toolAlfaOffset = parCorrector.Spindle[ReferenceAggragat-1].OffsetC + (_toolUsed<=6 ? ((double[]) ToolDataInfo.tool["angleC"].Value)[_toolUsed-1] : 0.0D);
				pistone1Length = parCorrector.Spindle[ReferenceAggragat-1].PistoneLav;
				pistone2Length = parCorrector.Spindle[ReferenceAggragat-1].Pistone2;
				pistone3Length = parCorrector.Spindle[ReferenceAggragat-1].Pistone3;
				UsedRotantAxe  = parCorrector.Spindle[ReferenceAggragat-1].RotationInfo;
			}

			// Reset on every load, so these offsets only carry values set below for the current
			// spindle.
			offsetHeadX	= 0.0f;
			offsetHeadY1 = 0.0f;
			offsetHeadY2 = 0.0f;
			limitAxisZId = 0;
			if(ReferenceAggragat>0 && parCorrector.Spindle[ReferenceAggragat-1].SpindleType == ElectroSpindleType.HEAD_5_AXXIA)
			{
        // On a five-axis head, Offset5 and the first two custom parameters supply the head
        // offsets.
        offsetHeadX = parCorrector.Spindle[ReferenceAggragat-1].Offset5;
        offsetHeadY1 = parCorrector.Spindle[ReferenceAggragat-1].CustParam[0];
        offsetHeadY2 = parCorrector.Spindle[ReferenceAggragat-1].CustParam[1];
			}
			if(ReferenceAggragat>0 && Optimize.customerID== CustomerType.Bratelix)
			{
				// The third custom parameter is stored as a double and truncated to an integer
				// identifier.
				limitAxisZId = (int) parCorrector.Spindle[ReferenceAggragat-1].CustParam[2]; 
			}

			// Stays all zeros when the tool has no maxCuttingDepth field, so every branch can
			// index it without checking. The loop copies exactly six entries.
			lMaxT = new double[6];
			if(ToolDataInfo.tool.ContainsField("maxCuttingDepth"))
			{
				for(i=0;i<6;i++)
				{
					lMaxT[i] = ((double[]) ToolDataInfo.tool["maxCuttingDepth"].Value)[i];
				}
			}

			// Tools whose own side is 1 are used here on another side. This branch ignores
			// mirroring and always takes the first tool slot, except for multi-profile.
			if(side != 1 && ToolDataInfo.nSide == 1)
			{
				switch((ToolCodSubWork) ToolDataInfo.subType)
				{
					case ToolCodSubWork.enFRESATAGLIO:
						toolDiameter = ToolDataInfo.f_fi[0];
						toolLength	 = ToolDataInfo.f_lTool[0];
						toolLengthUsed	 = 0.0D;
						toolMaxCuttingDepth	 = lMaxT[0];
						toolFulcrum  = ToolDataInfo.f_lTool[0];
						
						exceedZtool 	 = 0.0D;
						// The excess is only computed when AriaTool is positive. Otherwise
						// exceedZtool is left as assigned above.
						if((double) ToolDataInfo.tool["AriaTool"].Value > 0.0D)
						{
							exceedZtool = (double) ToolDataInfo.tool["AriaTool"].Value - parMachine.DefaultAir.DefaultAirRouter;
						}
						diameterMax = toolDiameter;
						break;
					case ToolCodSubWork.enFRESASAGOMATA:
					case ToolCodSubWork.enFRESATOROIDALE:
					case ToolCodSubWork.enFRESALEVIGATORE:
						toolDiameter = ToolDataInfo.f_fi[0];
						toolLength = ToolDataInfo.f_lTool[0];
						toolLengthUsed	 = ((double[]) ToolDataInfo.tool["toolLengthUsed"].Value)[0];
						toolMaxCuttingDepth	 = lMaxT[0];
						toolFulcrum = ToolDataInfo.f_lTool[0];

						if((double) ToolDataInfo.tool["AriaTool"].Value > 0.0D)
						{
							exceedZtool = (double) ToolDataInfo.tool["AriaTool"].Value - parMachine.DefaultAir.DefaultAirRouter;
						}

						diameterMax = (double) ToolDataInfo.tool["colldiameter"].Value;
						break;
					case ToolCodSubWork.enFRESASAGOMATORE:
						toolDiameter = ToolDataInfo.f_fi[0];
						toolLength = ToolDataInfo.f_lTool[0];
						toolLengthUsed	 = ((double[]) ToolDataInfo.tool["toolLengthUsed"].Value)[0];
						// For a shaping tool the fulcrum adds the X corrector to the length. For
						// example, a length of 100 and a correctorX of 12 give 112.
						toolFulcrum = ToolDataInfo.f_lTool[0] + ((double[]) ToolDataInfo.tool["correctorX"].Value)[0];

						if((double) ToolDataInfo.tool["AriaTool"].Value > 0.0D)
						{
							exceedZtool = (double) ToolDataInfo.tool["AriaTool"].Value - parMachine.DefaultAir.DefaultAirRouter;
						}

						diameterMax = (double) ToolDataInfo.tool["colldiameter"].Value;
						break;
					case ToolCodSubWork.enFRESAROTANTE:
					case ToolCodSubWork.enFRESAROTANTEDISASSATAY:
					case ToolCodSubWork.enFRESAROTANTEDISASSATAX:
					case ToolCodSubWork.enFRESANOCHING:
					case ToolCodSubWork.enFRESAROTANTE_SCASSOSERRATURA:
					case ToolCodSubWork.enFRESATAGLIOFMP:
					case ToolCodSubWork.enFRESASAGOMATAFMP:
					case ToolCodSubWork.enFRESATOROIDALEFMP:
						toolDiameter = ToolDataInfo.f_fi[0];
						toolLength = ToolDataInfo.f_lTool[0];
						toolLengthUsed	 = 0.0D;
						toolFulcrum  = ToolDataInfo.f_lTool[0];

						if((double) ToolDataInfo.tool["AriaTool"].Value > 0.0D)
						{
							exceedZtool = (double) ToolDataInfo.tool["AriaTool"].Value - parMachine.DefaultAir.DefaultAirRouter;
						}

						diameterMax = (double) ToolDataInfo.tool["colldiameter"].Value;
						break;
					case ToolCodSubWork.enFRESAMULTIPROFILO:
						toolDiameter = ((double[]) ToolDataInfo.tool["diameter"].Value)[_toolUsed-1];
						toolLength = ((double[]) ToolDataInfo.tool["toolLength"].Value)[0];
						toolLengthUsed	 = ((double[]) ToolDataInfo.tool["toolLengthUsed"].Value)[_toolUsed-1];
						toolMaxCuttingDepth	 = lMaxT[_toolUsed-1];
						toolFulcrum  = ((double[]) ToolDataInfo.tool["toolLengthUsed"].Value)[_toolUsed-1];
						// The part of the profile length not in use becomes the Z excess. For
						// example, a length of 80 with 60 used gives 20.
						exceedZtool  = toolLength - toolLengthUsed;

						diameterMax	 = (double) ToolDataInfo.tool["colldiameter"].Value;
						break;
					default:
						toolDiameter = ToolDataInfo.f_fi[0];
						toolLength = ToolDataInfo.f_lTool[0];
						toolLengthUsed	 = 0.0D;
						toolFulcrum  = ToolDataInfo.f_lTool[0];

						if((double) ToolDataInfo.tool["AriaTool"].Value > 0.0D)
						{
							exceedZtool = (double) ToolDataInfo.tool["AriaTool"].Value - parMachine.DefaultAir.DefaultAirRouter;
						}

						diameterMax = (double) ToolDataInfo.tool["colldiameter"].Value;
						break;
				}

			}
			else
			{
				// For all other combinations the geometry depends on subtype, and for some
				// subtypes also on side and mirroring.
				enToolCodSubWork = (ToolCodSubWork) ToolDataInfo.subType;
				switch(enToolCodSubWork)
				{
					case ToolCodSubWork.enFRESATAGLIO:
						switch(side)
						{
							case 1: // Front
              case 2: // Top
							default:
								toolDiameter = ToolDataInfo.f_fi[0];
								toolLength = ToolDataInfo.f_lTool[0];
								toolLengthUsed = 0.0D;
								toolMaxCuttingDepth = lMaxT[0];
								toolFulcrum = ToolDataInfo.f_lTool[0];
                break;
							case 3: // Back
								// The first tool slot with a positive sign is the default. When
								// mirrorY is set, the second slot with a negative sign is used,
								// and a second tool with a non-zero diameter must then exist.
								toolIndex = 0;
								sign = 1;
								if(pgmInfo.mirrorY)
								{
									toolIndex = 1;
									sign = -1;
									if((short) ToolDataInfo.tool["nTools"].Value == 1 || ((short) ToolDataInfo.tool["nTools"].Value > 1 && ToolDataInfo.f_fi[toolIndex] == 0.0))
									{
										errorMessage = _lang.GetMessage(37);
										return false;
									}
								}
								toolDiameter = ToolDataInfo.f_fi[toolIndex];
								toolLength = ToolDataInfo.f_lTool[toolIndex];
								toolLengthUsed = 0.0D;
								toolMaxCuttingDepth = lMaxT[toolIndex];
								// A single tool adds correctorY. A multi-tool subtracts
								// sign*correctorY, so a mirrored second tool adds it. For example,
								// with a length of 120 and a correctorY of 15, slot 0 gives 105
								// and a mirrored slot 1 gives 135.
								if((short) ToolDataInfo.tool["nTools"].Value == 1)
								{
									toolFulcrum	   = ToolDataInfo.f_lTool[toolIndex] + ((double[]) ToolDataInfo.tool["correctorY"].Value)[toolIndex];
								}
								else
								{
									toolFulcrum	   = ToolDataInfo.f_lTool[toolIndex] - sign*((double[]) ToolDataInfo.tool["correctorY"].Value)[toolIndex];
								}
								break;
							case 4: // Left
								toolIndex = 0;
								sign = 1;
								// The left side uses compileMode mirroring rather than mirrorY. A
								// single tool always reads slot 0 but still takes the sign, so a
								// mirrored single tool subtracts correctorX.
								if(pgmInfo.compileMode == AreaMode.Area_Mirror)
								{
									toolIndex = 1;
									sign = -1;
								}
								if((short) ToolDataInfo.tool["nTools"].Value == 1)
								{
									toolDiameter = ToolDataInfo.f_fi[0];
									toolLength = ToolDataInfo.f_lTool[0];
									toolLengthUsed = 0.0D;
									toolMaxCuttingDepth = lMaxT[0];
                  toolFulcrum = ToolDataInfo.f_lTool[0] + sign * ((double[])ToolDataInfo.tool["correctorX"].Value)[0];
								}
								else
								{
									toolDiameter = ToolDataInfo.f_fi[toolIndex];
									toolLength = ToolDataInfo.f_lTool[toolIndex];
									toolLengthUsed = 0.0D;
									toolMaxCuttingDepth = lMaxT[toolIndex];
                  toolFulcrum = ToolDataInfo.f_lTool[toolIndex] + sign * ((double[])ToolDataInfo.tool["correctorX"].Value)[toolIndex];
								}
								break;
							case 5: // Right
								// The right side defaults to the second slot. mirrorY switches to
								// slot 0 with a negative sign and requires a real second tool. A
								// single tool is then forced back to slot 0.
								toolIndex = 1;
								sign = 1;
								if(pgmInfo.mirrorY)
								{
									toolIndex = 0;
									sign = -1;
									if((short) ToolDataInfo.tool["nTools"].Value == 1 || ((short) ToolDataInfo.tool["nTools"].Value > 1 && ToolDataInfo.f_fi[toolIndex] == 0.0))
									{
										errorMessage = _lang.GetMessage(37);
										return false;
									}
								}
								if((short) ToolDataInfo.tool["nTools"].Value == 1)
								{
									toolIndex = 0;
								}
								toolDiameter = ToolDataInfo.f_fi[toolIndex];
								toolLength = ToolDataInfo.f_lTool[toolIndex];
								toolLengthUsed = 0.0D;
								toolMaxCuttingDepth = lMaxT[toolIndex];
								toolFulcrum = ToolDataInfo.f_lTool[toolIndex] + sign*((double[]) ToolDataInfo.tool["correctorY"].Value)[toolIndex];
								break;
							case 6: // Bottom
								// The bottom side defaults to the second slot with a negative
								// sign, and Area_Mirror flips to slot 0 with a positive sign, the
								// reverse of the left side.
								toolIndex = 1;
								sign = -1;
								if(pgmInfo.compileMode == AreaMode.Area_Mirror)
								{
									toolIndex = 0;
									sign = 1;
								}
								if((short) ToolDataInfo.tool["nTools"].Value == 1)
								{
									toolDiameter = ToolDataInfo.f_fi[0];
									toolLength = ToolDataInfo.f_lTool[0];
									toolLengthUsed = 0.0D;
									toolMaxCuttingDepth = lMaxT[0];
                  toolFulcrum = ToolDataInfo.f_lTool[0] + sign * ((double[])ToolDataInfo.tool["correctorX"].Value)[0];
								}
								else
								{
									toolDiameter = ToolDataInfo.f_fi[toolIndex];
									toolLength = ToolDataInfo.f_lTool[toolIndex];
									toolLengthUsed = 0.0D;
									toolMaxCuttingDepth = lMaxT[toolIndex];
                  toolFulcrum = ToolDataInfo.f_lTool[toolIndex] + sign * ((double[])ToolDataInfo.tool["correctorX"].Value)[toolIndex];
								}
								break;
						}

						if((double) ToolDataInfo.tool["AriaTool"].Value > 0.0D)
						{
							exceedZtool = (double) ToolDataInfo.tool["AriaTool"].Value - parMachine.DefaultAir.DefaultAirRouter;
						}

						diameterMax = toolDiameter;
						break;
					case ToolCodSubWork.enLAMAX:
					case ToolCodSubWork.enLAMAY:
					case ToolCodSubWork.enLAMAROTANTE090:
					case ToolCodSubWork.enLAMAGENERICA:
            toolDiameter = ToolDataInfo.f_fi[0];
            toolLength = ToolDataInfo.f_lTool[0];
						toolLengthUsed = ((double[]) ToolDataInfo.tool["toolLengthUsed"].Value)[0];
						// Only subtype 85 with a reference spindle gets a computed fulcrum:
						// correctorX plus the spindle's Offset1, plus half the saw thickness when
						// the field exists and is not negative. For example, 100 + 5 + 4/2 = 107.
						// Every other blade here gets 0.
						if(ToolDataInfo.subType == 85 && ReferenceAggragat > 0)
						{
							toolFulcrum  = ((double[]) ToolDataInfo.tool["correctorX"].Value)[0] + parCorrector.Spindle[ReferenceAggragat-1].Offset1;
							double toolfulcrumSaw;
							toolfulcrumSaw = 0.0D;
							if(ToolDataInfo.tool.ContainsField("ticknessSaw") == true )
							{
								toolfulcrumSaw = (double) ToolDataInfo.tool["ticknessSaw"].Value;
								if(toolfulcrumSaw >= 0.0D) 
								{
									toolFulcrum = toolFulcrum + toolfulcrumSaw/2;
								}

							}
						}
						else
						{
							toolFulcrum  = 0.0D;
						}

						return true;
					case ToolCodSubWork.enFRESASAGOMATA:
					case ToolCodSubWork.enFRESATOROIDALE:
					case ToolCodSubWork.enFRESALEVIGATORE:
						toolDiameter = ToolDataInfo.f_fi[0];
						toolLength = ToolDataInfo.f_lTool[0];
						toolLengthUsed	 = ((double[]) ToolDataInfo.tool["toolLengthUsed"].Value)[0];
						toolMaxCuttingDepth	 = lMaxT[0];
						toolFulcrum = ToolDataInfo.f_lTool[0];
	
						if((double) ToolDataInfo.tool["AriaTool"].Value > 0.0D)
						{
							exceedZtool = (double) ToolDataInfo.tool["AriaTool"].Value - parMachine.DefaultAir.DefaultAirRouter;
						}

						diameterMax = (double) ToolDataInfo.tool["colldiameter"].Value;
						break;
					case ToolCodSubWork.enFRESASAGOMATORE:
						toolDiameter    = ToolDataInfo.f_fi[0];
						toolLength      = ToolDataInfo.f_lTool[0];
						toolLengthUsed	= ((double[]) ToolDataInfo.tool["toolLengthUsed"].Value)[0];
						toolMaxCuttingDepth	 = lMaxT[0];
						toolFulcrum     = ToolDataInfo.f_lTool[0] + ((double[]) ToolDataInfo.tool["correctorX"].Value)[0];
						break;
					case ToolCodSubWork.enFRESAROTANTE:
					case ToolCodSubWork.enFRESAROTANTEDISASSATAY:
					case ToolCodSubWork.enFRESAROTANTEDISASSATAX: 
					case ToolCodSubWork.enFRESANOCHING:
					case ToolCodSubWork.enFRESAROTANTE_SCASSOSERRATURA:
					case ToolCodSubWork.enFRESATAGLIOFMP:
					case ToolCodSubWork.enFRESASAGOMATAFMP:
					case ToolCodSubWork.enFRESATOROIDALEFMP:
						// On side 2 the fulcrum is the X corrector alone. On the other sides it
						// adds the tool length, and side tools with codSide 60 of the four listed
						// subtypes also subtract offsetX.
						if(side == 2)
						{
							toolDiameter = ToolDataInfo.f_fi[_toolUsed-1];
							toolLength = ToolDataInfo.f_lTool[_toolUsed-1];
							toolLengthUsed	 = ((double[]) ToolDataInfo.tool["toolLengthUsed"].Value)[_toolUsed-1];
							toolMaxCuttingDepth	 = lMaxT[_toolUsed-1];
							toolFulcrum = ((double[]) ToolDataInfo.tool["correctorX"].Value)[_toolUsed-1];
						}
						else
						{
							toolDiameter = ToolDataInfo.f_fi[_toolUsed-1];
							toolLength = ToolDataInfo.f_lTool[_toolUsed-1];
							toolLengthUsed	 = ((double[]) ToolDataInfo.tool["toolLengthUsed"].Value)[_toolUsed-1];
							toolMaxCuttingDepth	 = lMaxT[_toolUsed-1];
							toolFulcrum = ToolDataInfo.f_lTool[_toolUsed-1] + ((double[]) ToolDataInfo.tool["correctorX"].Value)[_toolUsed-1];

							if((short) ToolDataInfo.tool["codSide"].Value == 60)// LATERALE
							{
								if(ToolDataInfo.subType == 43 || ToolDataInfo.subType == 65 || ToolDataInfo.subType == 59 || ToolDataInfo.subType == 53)
								{
									toolFulcrum -= (double) ToolDataInfo.tool["offsetX"].Value;
								}
							}
						}
						break;
          case ToolCodSubWork.enFRESACOLIBRI:
            toolDiameter = ToolDataInfo.f_fi[0];
            // Length and fulcrum are forced to 0 for this subtype, whatever the tool record holds.
            toolLength = 0.0D;
            toolLengthUsed	 = ((double[]) ToolDataInfo.tool["toolLengthUsed"].Value)[0];
            toolMaxCuttingDepth	 = lMaxT[0];
            toolFulcrum = 0.0d;
            break;
					case ToolCodSubWork.enFRESAMULTIFRESA:
						if(_toolUsed <=6)
						{
							toolDiameter = ToolDataInfo.f_fi[_toolUsed-1];
							toolLength = ToolDataInfo.f_lTool[_toolUsed-1];
						}
						else
						{
							// Sub-tool numbers 7 to 15 do not index the diameter and length
							// arrays. They read entries of the angleC or angleB arrays into
							// toolDiameter and toolLength instead. Any other number above 6 falls
							// back to slot 0.
							switch(_toolUsed)
							{
								case 7:  //C testa a
									toolDiameter = ((double[]) ToolDataInfo.tool["angleC"].Value)[0];
									toolLength = ((double[]) ToolDataInfo.tool["toolLengthUsed"].Value)[0];
									break;
								case 8:  //C testa a
									toolDiameter = ((double[]) ToolDataInfo.tool["angleC"].Value)[1];
									toolLength = ((double[]) ToolDataInfo.tool["toolLengthUsed"].Value)[1];
									break;
								case 9:  //C testa b
									toolDiameter = ((double[]) ToolDataInfo.tool["angleC"].Value)[2];
									toolLength = ((double[]) ToolDataInfo.tool["toolLengthUsed"].Value)[2];
									break;
								case 10:  //C testa b
									toolDiameter = ((double[]) ToolDataInfo.tool["angleC"].Value)[3];
									toolLength = ((double[]) ToolDataInfo.tool["toolLengthUsed"].Value)[3];
									break;
								case 11:  //C testa c
									toolDiameter = ((double[]) ToolDataInfo.tool["angleC"].Value)[4];
									toolLength = ((double[]) ToolDataInfo.tool["toolLengthUsed"].Value)[4];
									break;
								case 12:  //C testa c
									toolDiameter = ((double[]) ToolDataInfo.tool["angleC"].Value)[5];
									toolLength = ((double[]) ToolDataInfo.tool["toolLengthUsed"].Value)[5];
									break;
								case 13:  //B testa b
									toolDiameter = ((double[]) ToolDataInfo.tool["angleB"].Value)[3];
									toolLength = ((double[]) ToolDataInfo.tool["angleB"].Value)[0];
									break;
								case 14:  //B testa b
									toolDiameter = ((double[]) ToolDataInfo.tool["angleB"].Value)[4];
									toolLength = ((double[]) ToolDataInfo.tool["angleB"].Value)[1];
									break;
								case 15:  //B testa c
									toolDiameter = ((double[]) ToolDataInfo.tool["angleB"].Value)[5];
									toolLength = ((double[]) ToolDataInfo.tool["angleB"].Value)[2];
									break;
								default:
									toolDiameter = ToolDataInfo.f_fi[0];
									toolLength = ToolDataInfo.f_lTool[0];
									break;
							}
						}
						toolLengthUsed	 = 0.0D;
						toolMaxCuttingDepth	 = lMaxT[0];
						toolFulcrum  = 0.0D;
						break;
					case ToolCodSubWork.enFRESAMULTIPROFILO:
						toolDiameter = ((double[]) ToolDataInfo.tool["diameter"].Value)[_toolUsed-1];
						toolLength = ((double[]) ToolDataInfo.tool["toolLength"].Value)[0];
						toolLengthUsed	 = ((double[]) ToolDataInfo.tool["toolLengthUsed"].Value)[_toolUsed-1];
						toolMaxCuttingDepth	 = lMaxT[_toolUsed-1];
						toolFulcrum  = ((double[]) ToolDataInfo.tool["toolLengthUsed"].Value)[_toolUsed-1];
						exceedZtool  = toolLength - toolLengthUsed;

						diameterMax	 = (double) ToolDataInfo.tool["colldiameter"].Value;
						break;
					case ToolCodSubWork.enFRESALAMAROTANTE:
					case ToolCodSubWork.enFRESALAMA:
						// The first sub-tool is handled like a cutter. Any other sub-tool uses
						// slot 1 as a saw and returns at once, with its fulcrum built from
						// correctorX plus half the saw thickness.
						if(_toolUsed == 1)
						{
							toolDiameter = ToolDataInfo.f_fi[0];
							toolLength = ToolDataInfo.f_lTool[0];
							toolLengthUsed	 = ((double[]) ToolDataInfo.tool["toolLengthUsed"].Value)[0];
							toolMaxCuttingDepth	 = lMaxT[0];
							toolFulcrum = ToolDataInfo.f_lTool[0] + ((double[]) ToolDataInfo.tool["correctorX"].Value)[0];
						}
						else
						{
							toolDiameter = ToolDataInfo.f_fi[1];
							toolLength = ToolDataInfo.f_lTool[1];
							toolLengthUsed	 = ((double[]) ToolDataInfo.tool["toolLengthUsed"].Value)[1];
							toolFulcrum = ((double[]) ToolDataInfo.tool["correctorX"].Value)[1];
							double toolfulcrumSaw;
							toolfulcrumSaw = 0.0D;
							if(ToolDataInfo.tool.ContainsField("ticknessSaw") == true )
							{
								toolfulcrumSaw = (double) ToolDataInfo.tool["ticknessSaw"].Value;
								if(toolfulcrumSaw >= 0.0D) 
								{
									toolFulcrum = toolFulcrum + toolfulcrumSaw/2;
								}
							}
							return true;
						}
						break;
          case ToolCodSubWork.enLAMAFMP:
          case ToolCodSubWork.enLAMAROTANTE0360:
            // When zeroBetaUniverLama is set, diameter and length are read crosswise: length from
            // f_fi and diameter from f_lTool.
            if (zeroBetaUniverLama == true)
            {
              toolLength = ToolDataInfo.f_fi[0];
              toolDiameter = ToolDataInfo.f_lTool[0];
              toolLengthUsed = ((double[])ToolDataInfo.tool["toolLengthUsed"].Value)[0];
              toolFulcrum = ((double[])ToolDataInfo.tool["correctorX"].Value)[0];
            }
            else
            {
              toolDiameter = ToolDataInfo.f_fi[0];
              toolLength = ToolDataInfo.f_lTool[0];
              toolLengthUsed = ((double[])ToolDataInfo.tool["toolLengthUsed"].Value)[0];
              toolFulcrum = ((double[])ToolDataInfo.tool["correctorX"].Value)[0];
            }
            double toolfulcrumSawLama;
            toolfulcrumSawLama = 0.0D;
            if (ToolDataInfo.tool.ContainsField("ticknessSaw") == true)
            {
              toolfulcrumSawLama = (double)ToolDataInfo.tool["ticknessSaw"].Value;
              if (toolfulcrumSawLama >= 0.0D)
              {
                // Half the saw thickness is added. For example, a correctorX of 100 and a
                // thickness of 4 give 102. A negative thickness is ignored.
                toolFulcrum = toolFulcrum + toolfulcrumSawLama / 2;
              }
            }
            return true;
          case ToolCodSubWork.enFRESAROTANTE_1PUNTA_FACCIA2: //Fresa1Punta, lavora su 2 facce
          case ToolCodSubWork.enFRESAROTANTE_2PUNTE_FACCIA2:
						toolDiameter = ToolDataInfo.f_fi[_toolUsed-1];
						toolLength = ToolDataInfo.f_lTool[_toolUsed-1];
						toolLengthUsed	 = ((double[]) ToolDataInfo.tool["toolLengthUsed"].Value)[_toolUsed-1];
						toolMaxCuttingDepth	 = lMaxT[_toolUsed-1];
						toolFulcrum = ((double[]) ToolDataInfo.tool["correctorX"].Value)[_toolUsed-1];
						break;
					case ToolCodSubWork.enFRESAROTANTE2PUNTE:
					case ToolCodSubWork.enFRESAROTANTE4PUNTE:
						toolDiameter = ToolDataInfo.f_fi[_toolUsed-1];
						toolLength = ToolDataInfo.f_lTool[_toolUsed-1];
						toolLengthUsed	 = ((double[]) ToolDataInfo.tool["toolLengthUsed"].Value)[_toolUsed-1];
						toolMaxCuttingDepth	 = lMaxT[_toolUsed-1];
						toolFulcrum = ToolDataInfo.f_lTool[_toolUsed-1] + ((double[]) ToolDataInfo.tool["correctorX"].Value)[_toolUsed-1];
						// For subtype 49 the first sub-tool moves back by offsetX and the other
						// sub-tools move forward by it, so paired tips sit on opposite sides.
						if(ToolDataInfo.subType == 49)
						{
							if(_toolUsed == 1)
							{
								toolFulcrum -= (double) ToolDataInfo.tool["offsetX"].Value;
							}
							else
							{
								toolFulcrum += (double) ToolDataInfo.tool["offsetX"].Value;
							}
						}
						break;
					case ToolCodSubWork.enFRESAANUBA:
						// The side overrides the programmed sub-tool: Back selects 3, Right
						// selects 5 and Top selects 1. On other sides the programmed value is
						// kept, and if that is not 1, 3 or 5 no geometry is set here.
						if(side == 3) // Back
						{
							_toolUsed = 3;
						}
						if(side == 5) // Right
						{
							_toolUsed = 5;
						}
						if(side == 2) // Top
						{
							_toolUsed = 1;
						}
						if(_toolUsed == 3)
						{
							toolDiameter = ToolDataInfo.f_fi[2];
							toolLength = ToolDataInfo.f_lTool[2];
							toolLengthUsed	 = 0.0D;
							toolMaxCuttingDepth	 = lMaxT[2];
							toolFulcrum = ToolDataInfo.f_lTool[2] + ((double[]) ToolDataInfo.tool["correctorX"].Value)[2];
						}
						else if(_toolUsed == 5)
						{
							toolDiameter = ToolDataInfo.f_fi[4];
							toolLength = ToolDataInfo.f_lTool[4];
							toolLengthUsed	 = 0.0D;
							toolMaxCuttingDepth	 = lMaxT[4];
							toolFulcrum = ToolDataInfo.f_lTool[4] + ((double[]) ToolDataInfo.tool["correctorX"].Value)[4];
						}
						else if(_toolUsed == 1) // top
						{
							toolDiameter = ToolDataInfo.f_fi[0];
							toolLength = ToolDataInfo.f_lTool[0];
							toolLengthUsed	 = ((double[]) ToolDataInfo.tool["toolLengthUsed"].Value)[0];
							toolMaxCuttingDepth	 = lMaxT[0];
							toolFulcrum = ((double[]) ToolDataInfo.tool["correctorX"].Value)[0];

							return true;
						}
						break;
					case ToolCodSubWork.enFRESAALAMA:
						toolDiameter = ToolDataInfo.f_fi[0];
						// Only half the stored length is used for this subtype.
						toolLength = ToolDataInfo.f_lTool[0]/2;
						toolLengthUsed	 = ((double[]) ToolDataInfo.tool["toolLengthUsed"].Value)[0];
						toolMaxCuttingDepth	 = lMaxT[0];
						toolFulcrum	 = ((double[]) ToolDataInfo.tool["correctorX"].Value)[0];

						return true;
					case ToolCodSubWork.enFRESASOTTOSQUADRA:
						toolDiameter = ToolDataInfo.f_fi[0];
						toolLength = ToolDataInfo.f_lTool[0];
						toolLengthUsed = 0.0D;
						toolMaxCuttingDepth	 = lMaxT[0];
            toolFulcrum = ToolDataInfo.f_lTool[0];
            break;
					default:
						toolDiameter = ToolDataInfo.f_fi[0];
						toolLength = ToolDataInfo.f_lTool[0];
						toolLengthUsed	 = 0.0D;

						if((double) ToolDataInfo.tool["AriaTool"].Value > 0.0D)
						{
							exceedZtool = (double) ToolDataInfo.tool["AriaTool"].Value - parMachine.DefaultAir.DefaultAirRouter;
						}

						diameterMax = toolDiameter;
						break;
				}

				// Branches that do not read colldiameter may leave diameterMax at 0, so it falls
				// back to the cutting diameter.
				if(diameterMax == 0.0)
				{
					diameterMax = toolDiameter;
				}
			}

			// Runs after the geometry fields are set, because its fallback copies toolLength and
			// toolDiameter.
			SetCollisionCylinderInfo();

			// Spostamento su asse X se Testa a 5 assi
			if(ReferenceAggragat > 0 && parCorrector.Spindle[ReferenceAggragat-1].SpindleType == ElectroSpindleType.HEAD_5_AXXIA && ToolDataInfo.nSide == 1)
			{
				// Five-axis heads shift side-1 tools along X by the spindle's Offset1. For
				// example, a fulcrum of 110 with an Offset1 of 25 becomes 135.
				toolFulcrum = toolFulcrum + parCorrector.Spindle[ReferenceAggragat-1].Offset1;
			}

			// A zero diameter after all branches means the selected slot is empty, so the tool is
			// rejected.
			if(toolDiameter == 0.0)
			{
				errorMessage = _lang.GetMessage(37);
				return false;
			}

			return true;
		}
		#endregion
		#region Public Functions
		/// <summary>
		/// Reads parCorrector, so it is only meaningful after LoadAggregat has succeeded.
		/// </summary>
		public bool IsFiveAxisAggregat()
		{
			return (ReferenceAggragat > 0 && parCorrector.Spindle[ReferenceAggragat-1].SpindleType == ElectroSpindleType.HEAD_5_AXXIA);
		}
		/// <summary>
		/// Only for the one customer type checked here and only for side-1 tools. When the chip
		/// deflector is off, the listed cutter subtypes drop the tool's own C angle and keep just
		/// the spindle OffsetC, or 0 without a reference spindle. enFRESAROTANTE and all unlisted
		/// subtypes keep the value from LoadAggregat.
		/// </summary>
		public void CheckIgnoreCOffset(bool chipDeflectorEnabled)
		{
			if(Optimize.customerID != CustomerType.Bratelix )
				return;

			if(ToolDataInfo.nSide != 1)
				return;

			switch ((ToolCodSubWork) ToolDataInfo.subType)
			{
				case ToolCodSubWork.enFRESASAGOMATA:
					if(chipDeflectorEnabled == false)
					{
						toolAlfaOffset = ReferenceAggragat <= 0 ? 0.0D : parCorrector.Spindle[ReferenceAggragat-1].OffsetC;
					}
					break;
				case ToolCodSubWork.enFRESATOROIDALE:
					if(chipDeflectorEnabled == false)
					{
						toolAlfaOffset = ReferenceAggragat <= 0 ? 0.0D : parCorrector.Spindle[ReferenceAggragat-1].OffsetC;
					}
					break;
				case ToolCodSubWork.enFRESALEVIGATORE:
					if(chipDeflectorEnabled == false)
					{
						toolAlfaOffset = ReferenceAggragat <= 0 ? 0.0D : parCorrector.Spindle[ReferenceAggragat-1].OffsetC;
					}
					break;
				case ToolCodSubWork.enFRESAROTANTE:
					break;
				case ToolCodSubWork.enFRESATAGLIO:
					if(chipDeflectorEnabled == false)
					{
						toolAlfaOffset = ReferenceAggragat <= 0 ? 0.0D : parCorrector.Spindle[ReferenceAggragat-1].OffsetC;
					}
					break;
				case ToolCodSubWork.enFRESASAGOMATORE:
					if(chipDeflectorEnabled == false)
					{
						toolAlfaOffset = ReferenceAggragat <= 0 ? 0.0D : parCorrector.Spindle[ReferenceAggragat-1].OffsetC;
					}
					break;
				case ToolCodSubWork.enFRESAMULTIPROFILO:
					if(chipDeflectorEnabled == false)
					{
						toolAlfaOffset = ReferenceAggragat <= 0 ? 0.0D : parCorrector.Spindle[ReferenceAggragat-1].OffsetC;
					}
					break;
			}
		}
		#endregion
		#region Private methods
		/// <summary>
		/// Collision length and diameter are the largest values in the maglength/magdiameter
		/// fields. These are read with no suffix and then with suffixes 1 to 4, and the scan stops
		/// at the first zero. Without the customer check the two fields are not touched.
		/// </summary>
		private void SetCollisionCylinderInfo()
		{
			if(Optimize.customerID != CustomerType.Bratelix )
				return;

			this.MaxLengthToolForCollision=0.0;
			this.MaxDiameterToolForCollision=0.0;
			
			for(int i=0; i<=4; i++ )
			{
				// Smart suffix
				string cyLen = "maglength";
				string cyDiam = "magdiameter";
				if(i>0)
				{
					cyLen += i.ToString();
					cyDiam += i.ToString();
				}

				if(ToolDataInfo.tool[cyLen].Value != null)
				{
					const int EMPTY_DATA = 0;
					double length = (double) ToolDataInfo.tool[cyLen].Value;
					this.MaxLengthToolForCollision = length > MaxLengthToolForCollision ? length : MaxLengthToolForCollision;
					// A zero entry marks the end of the cylinder list, so later suffixes are not
					// read. For example, lengths 50, 80, 0 give a maximum of 80.
					if ( length == EMPTY_DATA )
						break;
				}
				if(ToolDataInfo.tool[cyDiam].Value != null)
				{
					const int EMPTY_DATA = 0;
					double diameter = (double) ToolDataInfo.tool[cyDiam].Value;
					this.MaxDiameterToolForCollision = diameter > MaxDiameterToolForCollision  ? diameter : MaxDiameterToolForCollision;
					if ( diameter == EMPTY_DATA )
						break;
				}
			}

			// In case tool doesn't have cylinder information for collision, default to standard toollength behaviour
			this.MaxLengthToolForCollision = this.MaxLengthToolForCollision == 0.0D ? this.toolLength : this.MaxLengthToolForCollision;
			// When no cylinder data was found, the loaded tool geometry is used. This depends on
			// toolLength and toolDiameter having been set first.
			this.MaxDiameterToolForCollision = this.MaxDiameterToolForCollision == 0.0D ? this.toolDiameter : this.MaxDiameterToolForCollision;

			return ;
		}
		/// <summary>
		/// Builds a blade that runs on the FiveMotionPlus spindle. It clones the spindle's record
		/// and tool, copies the blade's geometry, speeds, feeds and air, and adds the blade's C
		/// angle and X corrector to the spindle's. The cached ToolInfo fields are then refreshed
		/// from the tool record, so side comes from the spindle while work codes come from the
		/// blade.
		/// </summary>
		private ToolInfo FMPLama(ToolInfo FMPInfo, ToolInfo ToolDataInfo)
		{
			// The spindle record is cloned before writing, so the values below go into the clone
			// rather than into the object that was passed in.
			FMPInfo = FMPInfo.Clone();
			FMPInfo.tool = FMPInfo.tool.Clone();

			((double[]) FMPInfo.tool["diameter"].Value)[0] = ((double[]) ToolDataInfo.tool["diameter"].Value)[0];
			((double[]) FMPInfo.tool["toolLength"].Value)[0] = ((double[]) ToolDataInfo.tool["toolLength"].Value)[0];
			((double[]) FMPInfo.tool["toolLengthUsed"].Value)[0] = ((double[]) ToolDataInfo.tool["toolLengthUsed"].Value)[0];
			FMPInfo.tool["minRPM"].Value = ToolDataInfo.tool["minRPM"].Value;
			FMPInfo.tool["maxRPM"].Value = ToolDataInfo.tool["maxRPM"].Value;
			FMPInfo.tool["defaultRPM"].Value = ToolDataInfo.tool["defaultRPM"].Value;
			FMPInfo.tool["rotDirection"].Value = ToolDataInfo.tool["rotDirection"].Value;
			((double[]) FMPInfo.tool["angleC"].Value)[0] = ((double[]) FMPInfo.tool["angleC"].Value)[0] + ((double[]) ToolDataInfo.tool["angleC"].Value)[0];
			// Saw thickness is copied only if the spindle record has the field.
			if(FMPInfo.tool.ContainsField("ticknessSaw"))
			{
				FMPInfo.tool["ticknessSaw"].Value = ToolDataInfo.tool["ticknessSaw"].Value;
			}
			FMPInfo.tool["maxRPMspindle"].Value = ToolDataInfo.tool["maxRPMspindle"].Value;
			FMPInfo.tool["defaultWorkFeed"].Value = ToolDataInfo.tool["defaultWorkFeed"].Value;
			FMPInfo.tool["defaultPenetrationFeed"].Value = ToolDataInfo.tool["defaultPenetrationFeed"].Value;
			FMPInfo.tool["defaultPenetration2Feed"].Value = ToolDataInfo.tool["defaultPenetration2Feed"].Value;
			FMPInfo.tool["accTime"].Value = ToolDataInfo.tool["accTime"].Value;
			FMPInfo.tool["decTime"].Value = ToolDataInfo.tool["decTime"].Value;
			FMPInfo.tool["AriaTool"].Value = ToolDataInfo.tool["AriaTool"].Value;
			((double[]) FMPInfo.tool["correctorX"].Value)[0] = ((double[]) FMPInfo.tool["correctorX"].Value)[0] + ((double[]) ToolDataInfo.tool["correctorX"].Value)[0];
			FMPInfo.tool["codWork"].Value = ToolDataInfo.tool["codWork"].Value;
			FMPInfo.tool["codSubWork"].Value = ToolDataInfo.tool["codSubWork"].Value;

			// These cached fields must be re-read after the copies above. Otherwise f_fi, f_lTool
			// and subType would still describe the bare spindle.
			FMPInfo.nSide = (short) FMPInfo.tool["codSide"].Value;
			FMPInfo.type = (short) FMPInfo.tool["codWork"].Value;
			FMPInfo.subType = (short) FMPInfo.tool["codSubWork"].Value;
			FMPInfo.f_fi = (double[]) FMPInfo.tool["diameter"].Value;
			FMPInfo.f_lTool = (double[]) FMPInfo.tool["toolLength"].Value;
			FMPInfo.rotDirection = (short) FMPInfo.tool["rotDirection"].Value;
			FMPInfo.maxRPMSpindle = (int) FMPInfo.tool["maxRPMspindle"].Value;

			return FMPInfo;
		}

		/// <summary>
		/// This is the cutter version of FMPLama. It copies colldiameter and sums only the C angle.
		/// The spindle's own correctorX, maxRPMspindle and ticknessSaw are kept.
		/// </summary>
		private ToolInfo FMPFresa(ToolInfo FMPInfo, ToolInfo ToolDataInfo)
		{
			FMPInfo = FMPInfo.Clone();
			FMPInfo.tool = FMPInfo.tool.Clone();
			((double[]) FMPInfo.tool["diameter"].Value)[0] = ((double[]) ToolDataInfo.tool["diameter"].Value)[0];
			((double[]) FMPInfo.tool["toolLengthUsed"].Value)[0] = ((double[]) ToolDataInfo.tool["toolLengthUsed"].Value)[0];
			((double[]) FMPInfo.tool["toolLength"].Value)[0] = ((double[]) ToolDataInfo.tool["toolLength"].Value)[0];
			((double[]) FMPInfo.tool["angleC"].Value)[0] = ((double[]) FMPInfo.tool["angleC"].Value)[0] + ((double[]) ToolDataInfo.tool["angleC"].Value)[0];
			FMPInfo.tool["colldiameter"].Value = ToolDataInfo.tool["colldiameter"].Value;
			FMPInfo.tool["minRPM"].Value = ToolDataInfo.tool["minRPM"].Value;
			FMPInfo.tool["maxRPM"].Value = ToolDataInfo.tool["maxRPM"].Value;
			FMPInfo.tool["defaultRPM"].Value = ToolDataInfo.tool["defaultRPM"].Value;
			FMPInfo.tool["rotDirection"].Value = ToolDataInfo.tool["rotDirection"].Value;
			FMPInfo.tool["defaultWorkFeed"].Value = ToolDataInfo.tool["defaultWorkFeed"].Value;
			FMPInfo.tool["defaultPenetrationFeed"].Value = ToolDataInfo.tool["defaultPenetrationFeed"].Value;
			FMPInfo.tool["defaultPenetration2Feed"].Value = ToolDataInfo.tool["defaultPenetration2Feed"].Value;
			FMPInfo.tool["accTime"].Value = ToolDataInfo.tool["accTime"].Value;
			FMPInfo.tool["decTime"].Value = ToolDataInfo.tool["decTime"].Value;
			FMPInfo.tool["AriaTool"].Value = ToolDataInfo.tool["AriaTool"].Value;
			FMPInfo.tool["codWork"].Value = ToolDataInfo.tool["codWork"].Value;
			FMPInfo.tool["codSubWork"].Value = ToolDataInfo.tool["codSubWork"].Value;

			FMPInfo.nSide = (short) FMPInfo.tool["codSide"].Value;
			FMPInfo.type = (short) FMPInfo.tool["codWork"].Value;
			FMPInfo.subType = (short) FMPInfo.tool["codSubWork"].Value;
			FMPInfo.f_fi = (double[]) FMPInfo.tool["diameter"].Value;
			FMPInfo.f_lTool = (double[]) FMPInfo.tool["toolLength"].Value;
			FMPInfo.rotDirection = (short) FMPInfo.tool["rotDirection"].Value;
			FMPInfo.maxRPMSpindle = (int) FMPInfo.tool["maxRPMspindle"].Value;

			return FMPInfo;
		}

		/// <summary>
		/// Loads the outfit collection on first use. It then scans up to 2000 positions of the
		/// given outfit and group and returns the first tool whose subtype is enFIVEMOTIONPLUS,
		/// with nSpindle set to its one-based position. It returns null when none is found.
		/// </summary>
		private Tool GetFiveMotionPlus(ref int nSpindle, int nGroup, short nOutfit)
		{
			if(_tecno.outfits == null)
			{
        _tecno.outfits = new OutfitCollection();
        _tecno.outfits.LoadFile();
			}

			for(int i=0;i<2000; i++)
			{
				// The group is converted to zero-based here, and positions without a tool produce
				// a null lookup that is skipped.
				string toolName = _tecno.outfits[nOutfit].GetToolName(nGroup-1, i);
				Tool tool = _tecno.tecnoManager.GetTool(toolName);
				if(tool != null)
				{
					ToolCodSubWork subTipoLav;
					subTipoLav =  (ToolCodSubWork) (short) tool["codSubWork"].Value; // Subtype
					if(subTipoLav == ToolCodSubWork.enFIVEMOTIONPLUS)
					{
						nSpindle = i+1;
						return tool;
					}
				}
			}

			return null;
		}

		/// <summary>
		/// These four subtypes, and only these, are rebuilt on the FiveMotionPlus spindle.
		/// </summary>
		private bool IsFiveMotionPlus(ToolCodSubWork toolCodSubWork)
		{
			return toolCodSubWork == ToolCodSubWork.enFRESATAGLIOFMP
					 || toolCodSubWork == ToolCodSubWork.enFRESATOROIDALEFMP
					 || toolCodSubWork == ToolCodSubWork.enFRESASAGOMATAFMP
					 || toolCodSubWork == ToolCodSubWork.enLAMAFMP;
		}

    /// <summary>
    /// Validates the requested spindle speed against the tool, the spindle and, for one customer
    /// type, a safety file. It then writes signed speed, scaled speed and acceleration/deceleration
    /// values into item. It returns false with errorMessage set on the first failed check. It also
    /// changes rec.VRot when no speed was given.
    /// </summary>
    public static bool ComputeRPMAccDec(RecMxPezzoIn rec, RecMxPezzoOut item, Tool tool, int toolUsed, bool limitAccDec, ref string errorMessage)
		{
			double ratioUnit = 0.0D;
			double lMaxRPM;
			int macchina = item.Nmacch;
			int gruppo = item.Ngroup;

			ParCorrectorStruct tmpPARCORRECTORSTRUCT = _tecno.tecPar.GetParCorrector(gruppo-1);
			ParMachineStruct tmpPARMACHINESTRUCT	 = _tecno.tecPar.GetParMachine(macchina-1);
			ParGeneralStruct tmpPARGENERALSTRUCT	 = _tecno.tecPar.ParGeneral;

			int RPMMAXROUTER	 = tmpPARMACHINESTRUCT.Speed.MaxRPMRouter;
			// item.T[0] is the tool position used to find the corrector, and a linked spindle with
			// its own positive MaxRPM replaces the machine's router maximum.
			int aggRif = tmpPARCORRECTORSTRUCT.Corrector[item.T[0]-1].RelativeSpindle;
			if(aggRif > 0 && tmpPARCORRECTORSTRUCT.Spindle[aggRif-1].MaxRPM > 0) 
			{
				RPMMAXROUTER = tmpPARCORRECTORSTRUCT.Spindle[aggRif-1].MaxRPM;
			}
			if(RPMMAXROUTER < 0.001)
			{
				errorMessage = _lang.GetMessage(10);
				return false;
			}

			if(Optimize.customerID == CustomerType.Bratelix)
			{
				//lettura dei limiti RPM dal file di sicurezza
				int toolid = (int)tool["toolID"].Value;
				if(_tecno.tools == null)
				{
					_tecno.tools = new DBTools();
					_tecno.tools.Load();
				}

				int minRPMSafety;
				int maxRPMSafety;
				int defaultRPMSafety;
				// All three RPM limits in the tool record must match the safety file exactly. The
				// message text gets the tool ID in place of $1.
				if(_tecno.tools.GetRpmInfoFromSafetyFile( toolid, out minRPMSafety, out maxRPMSafety,  out defaultRPMSafety) == false)
				{
					errorMessage = _lang.GetMessage(46);
					return false;
				}
				//confronto con i valori dell'utensile
				if(defaultRPMSafety != (int) tool["defaultRPM"].Value || minRPMSafety != (int) tool["minRPM"].Value || maxRPMSafety != (int) tool["maxRPM"].Value)
				{
					errorMessage = _lang.GetMessage(47).Replace("$1",toolid.ToString());
					return false;
				}
			}

			// A missing speed takes the tool's default and is written back into rec.
			if(rec.VRot < 0.001) 
			{
				rec.VRot = (int) tool["defaultRPM"].Value;
			}
			item.RotMand	= (int) rec.VRot;
			double rotMandDouble = rec.VRot;
			lMaxRPM = (int) tool["maxRPM"].Value;
			if(tool.ContainsField("ratioUnit"))
			{
				ratioUnit = (double) tool["ratioUnit"].Value;
				if(Math.Abs(ratioUnit) > 0.0)
				{
					// A transmission ratio scales the shaft speed and the maximum. For example,
					// VRot 6000 with a ratio of 2 gives 12000, and maxRPM 9000 gives 18000.
					// RotMand stays at the unscaled 6000.
					rotMandDouble = rotMandDouble * Math.Abs(ratioUnit);
					lMaxRPM = lMaxRPM *  Math.Abs(ratioUnit);
				}
			}

			// The min and max checks use the unscaled RotMand, while the router limit is checked
			// against the scaled speed.
			if(rotMandDouble < 0.001 || item.RotMand < (int) tool["minRPM"].Value || item.RotMand > (int) tool["maxRPM"].Value || rotMandDouble > RPMMAXROUTER)
			{
				errorMessage = _lang.GetMessage(8);
				return false;
			}

			// Subtype 44 is also bounded by its own maxRPMspindle when that is positive.
			if((short) tool["codSubWork"].Value == 44 && ((int) tool["maxRPMspindle"].Value) > 0 && ((int)rotMandDouble) > ((int) tool["maxRPMspindle"].Value))
			{
				errorMessage = _lang.GetMessage(8);
				return false;
			}
  
			// This is the speed in tenths of a percent of the router maximum. For example, 18000 /
			// (24000 / 1000) / 100 gives 7.5. Acceleration and deceleration times are scaled by
			// router max over tool max, so 3 * 24000 / 18000 gives 4.
			item.gDouble6 = rotMandDouble / (RPMMAXROUTER/1000.0D) / 100.0D;
			item.gDouble7 = ((float) tool["accTime"].Value) * RPMMAXROUTER / ((int) lMaxRPM);
			item.gDouble8 = ((float) tool["decTime"].Value) * RPMMAXROUTER / ((int) lMaxRPM);

			if(limitAccDec == true)
			{
				// IMPOSTO PREVENTIVAMENTE UN LIMITE MINIMO DI 2 SECONDI
				if(item.gDouble7 < 2.0)
				{
					// When limitAccDec is set, neither time goes below 2.
					item.gDouble7 = 2.0;
				}
				if(item.gDouble8 < 2) 
				{
					item.gDouble8 = 2.0;
				}
			}
 
			// attenzione 0 in questo caso e cw.
			short lSenso = (short) tool["rotDirection"].Value;
			if((short) tool["codSubWork"].Value == 63) // MULTISORGENTE
			{
				// Multi-source tools take the direction of the selected sub-tool.
				lSenso = ((short[]) tool["rotationDirection"].Value)[toolUsed - 1];
			}
 				
			if( (short) rec.Rotation > 0 )	// RotMax letto dalla LAVORAZIONE
			{
				if( lSenso < 2 )		// legge che lo senso è fissato (cw o ccw)
				{						// quindi deve coincidere con lo senso nella lavorazione
					// rec.Rotation 1 maps to 0 and 2 maps to 1. A fixed tool direction must equal
					// it, and a tool direction of 2 adopts it.
					if( lSenso != rec.Rotation - 1 )
					{
						errorMessage = _lang.GetMessage(41);
						return false;
					}
				} 
				else			// se lo senso è opzionale (cw or ccw)
				{				// si forza la lavorazione
					lSenso = (short) (rec.Rotation - 1);
				}
			}
			else		// non ci sono indicazioni sulla Lavorazione
			{
				if(lSenso == 2) // senso di rotazione entrambe
				{
					lSenso = 0; // CW
				}
			}

			// Direction 1 and a negative ratio each negate speed and percentage, so when both
			// apply the signs cancel.
			if(lSenso == 1) // CCW
			{
				item.RotMand *= (-1);
				item.gDouble6 *= (-1);
			}
			if(ratioUnit < 0.0) 
			{
				item.RotMand *= (-1);
				item.gDouble6 *= (-1);
			}  
			return true;	
		}

    /// <summary>
    /// Sets item.Gint1 and item.T[11] from the loaded aggregate. The 15 listed subtypes, and
    /// five-axis heads, always get T[11] = 0. Other tools get 0 only when gen5 is 1 and the tool
    /// has nWithRotationC 1, and 1 otherwise. Gint1 carries the spindle's rotation info whenever
    /// T[11] is 0 and a reference spindle exists, and it stays 0 otherwise.
    /// </summary>
    public static void ComputeUsedRotantAxe(RecMxPezzoOut item, Aggregat aggregat, float gen5) 
		{
            item.Gint1 = 0;
			if (aggregat.ToolDataInfo.subType == 43 || aggregat.ToolDataInfo.subType == 65 || aggregat.ToolDataInfo.subType == 48 || aggregat.ToolDataInfo.subType == 53
				|| aggregat.ToolDataInfo.subType == 52 || aggregat.ToolDataInfo.subType == 47 || aggregat.ToolDataInfo.subType == 49 || aggregat.ToolDataInfo.subType == 50
				|| aggregat.ToolDataInfo.subType == 51 || aggregat.ToolDataInfo.subType == 54 || aggregat.ToolDataInfo.subType == 84 || aggregat.ToolDataInfo.subType == 68
				|| aggregat.ToolDataInfo.subType == 59 || aggregat.ToolDataInfo.subType == 60 || aggregat.ToolDataInfo.subType == 61) 
            {
                item.T[11] = 0;
                if (aggregat.ReferenceAggragat > 0) 
                {
                    item.Gint1 = (int) aggregat.UsedRotantAxe;
                }
			}
			else if (aggregat.ReferenceAggragat > 0 && aggregat.parCorrector.Spindle[aggregat.ReferenceAggragat-1].SpindleType == ElectroSpindleType.HEAD_5_AXXIA)
			{
                item.Gint1 = (int) aggregat.UsedRotantAxe;
                item.T[11] = 0;
			}
			else
			{
                if (gen5 == 1 && (byte)aggregat.ToolDataInfo.tool["nWithRotationC"].Value == 1) 
                {
                    item.T[11] = 0;
                    if (aggregat.ReferenceAggragat > 0) 
                    {
                        item.Gint1 = (int) aggregat.UsedRotantAxe;
                    }
                } 
                else 
                {
                   item.T[11] = 1;
                }
			}
		}
		#endregion
  }
}
