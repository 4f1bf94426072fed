/*
 * Loads the machining configuration (machine line, bench data, technological parameters, tool list
 * and outfits) and answers numeric queries about tools, rails and pods through COM-visible
 * methods. Those methods return 0 or -1 as a status code and hand values back by ref. LoadTecno
 * reads every source, selects one outfit and builds lookup tables keyed by tool description, by
 * tool ID and by group position, plus a grid of ToolInfo per position with resolved correctors.
 * Most Leggi* queries first call LoadParametersOnChange, which rebuilds everything when the
 * program-parameter number in the ini file changes; they then normalize machine and group with
 * IsValidData and turn a tool ID into a 1-based outfit position before reading the grid. Tool IDs
 * carry a four-digit tool key in their leading digits and a cutting-edge number in the digits
 * after them. Values flagged as lengths are divided by 25.4 when a nonzero unit is requested.
 */
using System;
using System.IO;
using System.Collections;
using System.Windows.Forms;
using System.Runtime.InteropServices;

using RalneVo.DBConf.v2;
using RalneVo.PrinefenMath;

namespace RalneVo.Tecno.v2
{
	/// <summary>
	/// Holds all loaded databases and derived lookup tables as instance state, so every query
	/// depends on a prior successful LoadTecno; a failed reload can leave tables from the previous
	/// load in place.
	/// </summary>
	[ComVisible(true)]
	public class TecnoManager
	{
		#region Costanti

		/// <summary>
		/// codSubWork values compared against tool fields: the three LAMA codes select the blade
		/// branch in LeggiUtensileDiametroBeta, LAMAROTANTEFMP also counts as a five-axis-plus code
		/// in IsFiveMotionPlus, and AGGREGATOFMP marks the tool whose correctorX
		/// FiveMotionPlusManager borrows.
		/// </summary>
		const short LAMAROTANTE0360 = 84;
		const short LAMAROTANTEFMP = 68;
		const short LAMAGENERICA = 85;
		const short AGGREGATOFMP = 69;
		/// <summary>
		/// Millimetres per inch; each inch conversion divides a millimetre value by it, e.g. 50.8
		/// becomes 2.0.
		/// </summary>
		const double mmForInch = 25.4;
		/// <summary>
		/// codSubWork values tested by IsMultifresaTool and IsMultiprofiloTool; a match routes
		/// diameter and length reads to the multi-edge accessors instead of the ToolInfo arrays.
		/// </summary>
		const short MultifresaSubWork = 55;
		const short MultiprofiloSubWork = 63;

		//side list for tool drill
		const short Side3456 = 60;
		/// <summary>
		/// Side masks use bit n-1 for side n: 60 sets bits 2 to 5 (sides 3-6), 61 adds bit 0 (side
		/// 1), 63 sets all six. LeggiFacciaUtensile accepts only these three masks when the
		/// requested side is above 6.
		/// </summary>
		const short Side13456 = 61;
		const short Side123456 = 63;

		#endregion

		#region Campi

		// tool codes for customization
		public const string DEF_BRATELIX_CODE = "634";
		public const string DEF_PRIVERA_CODE = "721";

		// Outfit selected
		private Outfit _outfit;
		// Hashtable for Outfit, key:description field on tool.fil, value: DBTools.Tools
		private Hashtable _toolsHashDesc;
		// Hashtable for Outfit, key:value field tool.id on tool.fil, value: DBTools.Tools
		private Hashtable _toolsHashID;
		// Hashtable[groups_max] for Outfit Tools, key:(int)value field tool.id on tool.fil, value: (int)ToolPos
		private Hashtable[] _outfitHash;
		// ToolInfo[groups_max][tools_max]
		private ToolInfo[,] _outfitToolInfo;

		// Dati configurazione macchina
		private Line _line;

		// The highest ID between machines in DBConf
		private int _maxIdMachines;

		// Current Oufit number
		private short _currentOutfit = -1;
		// Current ProgParameter number
		private long _currentProgParameter = -1;

		// Tecn. parameters database
		private TecParameter _tecParameter = new TecParameter();

		// Work bed database
		private RalneVo.WorkBed.v2.BenchData _benchData = new RalneVo.WorkBed.v2.BenchData();

		// Tools database
		private DBTools _toolList = new DBTools();

		// Outfits Configuration database
		private OutfitCollection _Outfits = new OutfitCollection();

		#endregion

		#region Enums

		/// <summary>
		/// Codes passed as nKind to LeggiUtensileInfo, LeggiUtensileInfoSuFaccia and
		/// LeggiFacciaUtensile; the switches match on these numbers, so renumbering one breaks
		/// callers that send the old value. A code with no case in a switch leaves qVal unchanged
		/// while the method still returns 0.
		/// </summary>
		public enum ParameterFields
		{
			/// <summary>
			/// Returns the side bit mask stored in ToolInfo.nSide, which LeggiFacciaUtensile tests
			/// bit by bit.
			/// </summary>
			prSide = 6,
			prDoppioUt = 45,
			prCx = 100,
			prCy = 101,
			prCz = 102,
			prOffsetC = 103,
			prOffsetBeta = 104,
			prlTool = 109,
			prLunTagliente = 111,
			prFiVar = 112,
			prQAria = 121,
			prMaxX = 150,
			prMinX = 151,
			prMaxY = 152,
			prMinY = 153,
			prMaxZ = 154,
			prMinZ = 155,
			prMinC = 157,
			prMaxC = 158,
			prMinBeta = 159,
			prMaxBeta = 160,
			prZHead = 161,
			prStore = 219,
			prCorrSpe = 124,
			prAttr = 220,
			prTipo = 1001,
			/// <summary>
			/// Diameter query; both tool-info readers fall back to the first positive edge diameter
			/// or map it by face, as traced in their switches.
			/// </summary>
			prFiTool = 1002,
			prMinRpm = 2001,
			prDefRpm = 2002,
			prMaxRpm = 2003,
			prMinFeed = 2004,
			prDefFeed = 2005,
			prMaxFeed = 2006,
			prMinFeedIn = 2007,
			prDefFeedIn = 2008,
			prMaxFeedIn = 2009,
			prToolOfsx = 2030,
			prToolOfsy = 2031,
			prToolOfsz = 2032,
            /// <summary>
            /// Read straight from ToolInfo without unit conversion, like the RPM value after it.
            /// </summary>
            prRotDirection = 3000,
            prMaxRPMSpindle = 3001,
			/// <summary>
			/// Generic1..Generic10 read the tool fields Gen1..Gen10 cast to double, never converted
			/// to inches.
			/// </summary>
			Generic1 = 3011,
			Generic2 = 3012,
			Generic3 = 3013,
			Generic4 = 3014,
			Generic5 = 3015,
			Generic6 = 3016,
			Generic7 = 3017,
			Generic8 = 3018,
			Generic9 = 3019,
			Generic10 = 3020
		};

		/// <summary>
		/// Codes for LeggiVentosaInfo: prName has a case that leaves qVal untouched and returns 0,
		/// while prImage has no case and so returns -1.
		/// </summary>
		public enum PodParameterFields
		{
			prName = 1,
			prQuant = 2,
			prImage = 3,
			prLung = 4,
			prAlt = 5,
			prLungBase = 6,
			prAltBase = 7,
			prOffsetYBase = 8,
			prRot = 9,
			prOffsetXBase = 10,
			prOffsetYVis = 11,
			prOffsetYFulVen = 12,
			prOffsetYFulBase = 13,
			prBlocc = 14,
			prDiamStelo = 15,
			prDiamPiatt = 16,
			prColStelo = 17,
			prOffsetVuoto = 18,
			prStepRot = 19,
			prLung2 = 20,
			prAlt2 = 21,
			prOffsetX2Base = 22,
			prOffsetY2Base = 23,
			prOffsetXFulVen = 24,
			prOffsetXFulBase = 25			
		};

		/// <summary>
		/// Codes for LeggiTraversaInfo, each mapped to one RailParameters property; the mapping is
		/// the one written in that switch, e.g. prLarg reads Length and prLung reads Height.
		/// </summary>
		public enum RailParameterFields
		{
			prLung = 1,
			prLarg =2,
			prIngXmin = 3, 
			prIngXmax = 4, 
			prAreaPark = 5, 
			prLimXmin = 6,
			prLimXMax = 7, 
			prLimYminV = 8, 
			prLimYmaxV = 9, 
			prPosBatt = 10, 
			prYPrimoVuoto = 11,
			prPassoVuoto = 12,
			prDiamVuoto = 13,
			prPassoPrimoDistAreaAnt = 14,
			prOffsetXVis = 15
		};

		#endregion

		#region Propietà

		/// <summary>
		/// Exposes the same TecParameter instance that LoadTecno fills, so callers see each
		/// reload's data through it.
		/// </summary>
		public TecParameter TechnologicalParameter
		{
			get 
			{ 
				return _tecParameter; 
			}
		}

		/// <summary>
		/// Delegates to the tool database; the literal is returned only when the tool list
		/// reference is null.
		/// </summary>
		public string EmptyOutfitTitle
		{
			get 
			{ 
				if (_toolList != null) 
				{
					return _toolList.EmptyOutfitTitle;
				}
				else
				{
					return "Not Configured Outfit";
				}
			}
		}

		#endregion
 
		#region Pubblico

		/// <summary>
		/// Depends only on the OPTIMIZER/CustomerCode ini entry (default "0"); nT and nGr do not
		/// influence the result. True only when that entry equals DEF_BRATELIX_CODE.
		/// </summary>
		public bool IsNewFourAxisEnabled(int nT, int nGr)
		{
			// abilitato solo per il codice cliente Bratelix
			string sCode = ClassLibraries.PrinefenIni.GetIniStringInSection("OPTIMIZER", "CustomerCode", "0");
			if (sCode != DEF_BRATELIX_CODE)
				return false;

			return true;
		}


		/// <summary>
		/// Returns true only when every database loads, the outfit exists and the derived tables
		/// plus drill-head and minimum-Z data are built; any exception, including those thrown by
		/// CalcZMinCorrectors or duplicate hashtable keys, is shown in a message box and turned
		/// into false.
		/// </summary>
		[ComVisible(true)]
		public bool LoadTecno(short outfitNumber)
		{
            try
            {
                // The line configuration is read only on the first call; later reloads keep _line
                // and _maxIdMachines as they were.
                if (_line == null)
                {
                    //Dati configurazione macchina
                    RalneVo.ClassLibraries.PrinefenLanguage txtLangTmpNG = new RalneVo.ClassLibraries.PrinefenLanguage();

                    // Move DBConf.xmlng and DBConf.xmlna files in Wsc dir 
                    MoveWSCFile("\\DBConf.xmlng");
                    MoveWSCFile("\\DBConf.xmlna");

                    // Both MoveWSCFile calls run first so that OpenRead finds the language file in
                    // the Wsc directory even when it still sits in the system directory.
                    txtLangTmpNG.OpenRead(ClassLibraries.PrinefenIni.GetDirWsc() + "\\DBConf.xmlng");
                    _line = new Line(txtLangTmpNG);
                    _line.Load();

                    // Only machines that are enabled and have a nonzero ToolMin and ToolMax count;
                    // e.g. enabled machines with IDs 1 and 3 plus a disabled machine 4 give 3.
                    _maxIdMachines = 0;
                    //Rem: the machine enabled and used have its tools range defined in correctors table
                    if (_line.Machines.Count > 0)
                    {
                        foreach (Machine m in _line.Machines.Values)
                        {
                            if (m.Enabled && m.ToolMin != 0 && m.ToolMax != 0)
                            {
                                _maxIdMachines = Math.Max(_maxIdMachines, m.ID);
                            }
                        }
                    }
                }

                // The four databases then load in a fixed order (bench, technological parameters,
                // tools, outfits); the first failure returns false and skips every later step.
                if (_tecParameter == null || _toolList == null || _Outfits == null ||
                    _benchData == null)
                {
                    return false;
                }

                // Load BenchData file
                if (_benchData.Load() == false)
                {
                    return false;
                }

                // Load Technologic Parameters file
                if (_tecParameter.Load() == false)
                {
                    return false;
                }

                // Load Tools file
                if (_toolList.Load() == false)
                {
                    return false;
                }

                // Load Outfit file
                if (_Outfits.LoadFile() == false)
                {
                    return false;
                }
                // An unknown outfit number stops here after all files have loaded, so _outfit,
                // _currentOutfit and the lookup tables keep the values from the previous load.
                if (_Outfits.Contains(outfitNumber) == false)
                {
                    return false;
                }

                // Initialize current Outfit
                _outfit = _Outfits[outfitNumber];
                _currentOutfit = outfitNumber;

                // Caching the ini number here is what lets LoadParametersOnChange detect the next
                // change.
                _currentProgParameter = LoadActualProgParameter();

                // Alloca hashtables per veloce ricerca dati utensili
                _toolsHashDesc = new Hashtable(_toolList.Tools.Count);
                // Fresh tables are allocated on each load, so tools removed from the file or
                // outfit don't survive a reload.
                _toolsHashID = new Hashtable(_toolList.Tools.Count);

                _toolsHashDesc.Clear();
                _toolsHashID.Clear();

                // _outfitHash maps tool ID to 0-based position per group, and _outfitToolInfo is
                // indexed [group-1, position-1] by every reader.
                _outfitHash = new Hashtable[Const.MAX_GROUPS];
                _outfitToolInfo = new ToolInfo[Const.MAX_GROUPS, Const.MAX_TOOLS];

                // Carica hashtables utensili (mappati su descrizione e id)
                foreach (Tool t in _toolList.Tools)
                {
                    // Descriptions are trimmed to match the trimmed outfit names; a repeated
                    // description or repeated positive toolID makes Hashtable.Add throw, which
                    // ends the load with false. Tools with toolID 0 or below are reachable by
                    // description only.
                    _toolsHashDesc.Add(t["description"].Value.ToString().Trim(), t);
                    if ((int)t["toolID"].Value > 0)
                    {
                        _toolsHashID.Add((int)t["toolID"].Value, t);
                    }
                }

                // Each group gets its own ID-to-position table, because the same tool can sit at
                // different positions in different groups.
                for (int g = 0; g < _outfitHash.Length; g++)
                {
                    // Carica hashtables outfit per il gruppo
                    _outfitHash[g] = new Hashtable(Const.MAX_TOOLS);

                    // Verifica se il toolName presente nell'outfit, è anche presente nel tool.fil
                    string[] arrToolNames = _outfit.GetToolsName(g);
                    // ut is the 0-based outfit position; grid cells beyond the number of names
                    // returned for a group stay null.
                    for (int ut = 0; ut < arrToolNames.Length; ut++)
                    {
                        string sName = arrToolNames[ut].Trim();
                        // A blank name or a name absent from the tool file yields an empty
                        // ToolInfo in the else branch instead of tool data.
                        if (sName != "" && _toolsHashDesc.ContainsKey(sName))
                        {
                            // Tools without a positive ID still get ToolInfo and correctors but no
                            // ID mapping, so they can be reached by position only.
                            int nTID = (int)((Tool)(_toolsHashDesc[sName]))["toolID"].Value;
                            if (nTID > 0)
                            {
                                // mappa id utensile/posizione
                                _outfitHash[g].Add((int)((Tool)(_toolsHashDesc[sName]))["toolID"].Value, ut);
                            }

                            // crea struttura informazioni utile per la gestione dei parametri DLL
                            _outfitToolInfo[g, ut] = new ToolInfo((Tool)(_toolsHashDesc[sName]));

                            // Corrector info
                            RalneVo.Tecno.v2.ParCorrectorStruct a_par = _tecParameter.ParCorrector[g];
                            // Correctors are looked up with the same 0-based position ut, tying
                            // corrector slots to outfit positions.
                            RalneVo.Tecno.v2.CorrectorStruct cor = a_par.GetCorrector(ut);
                            // RelativeSpindle is 1-based: 2 selects spindle index 1 and copies its
                            // X/Y/Z correctors; 0 or any value above MAX_ELECTROSPINDLE keeps the
                            // corrector's own CorrX/CorrY/CorrZ.
                            if (cor.RelativeSpindle > 0 &&
                                cor.RelativeSpindle <= Const.MAX_ELECTROSPINDLE)
                            {
                                RalneVo.Tecno.v2.ElectroSpindleStruct s = a_par.GetSpindle(cor.RelativeSpindle - 1);

                                _outfitToolInfo[g, ut].f_corX = s.CorrectorX;
                                _outfitToolInfo[g, ut].f_corY = s.CorrectorY;
                                _outfitToolInfo[g, ut].f_corZ = s.CorrectorZ;
                            }
                            else
                            {
                                _outfitToolInfo[g, ut].f_corX = cor.CorrX;
                                _outfitToolInfo[g, ut].f_corY = cor.CorrY;
                                _outfitToolInfo[g, ut].f_corZ = cor.CorrZ;
                            }
                        }
                        else
                        {
                            // The cell is filled with an empty ToolInfo so that it is not null for
                            // the readers that index it.
                            _outfitToolInfo[g, ut] = new ToolInfo();
                        }
                    }
                }

                // Must run after the tool and outfit tables exist: CalcZMinCorrectors calls
                // GetTool and GetMachineIDFromCor, which read _toolsHashDesc, _outfitHash and
                // _line.
                CreateHashPositionHeadDrill();
                CalcZMinCorrectors();
            }
            catch (Exception ex)
            {
                // Callers receive only false; the exception text reaches the user solely through
                // this message box.
                MessageBox.Show(ex.Message);
                return false;
            }
            return true;
		}

		[ComVisible(true)]
		public bool LoadParametersOnChange()
		{
			// The ini value is read on every call, and a full LoadTecno runs only when it differs
			// from the cached number, so repeated queries stay cheap between changes.
			if (_currentProgParameter != LoadActualProgParameter())
			{
				// Reuses the last selected outfit; if that reload fails, the cached number is not
				// updated, so the next call tries again.
				if (LoadTecno(_currentOutfit) == false)
				{
					return false;
				}
				_currentProgParameter = LoadActualProgParameter();
			}
			return true;
		}

		[ComVisible(true)]
		public ToolInfo GetToolInfo(int nMac, int nGr, int nT)
		{
			// Positions below MIN_IDTOOL are used as given; IDs at or above it are translated
			// through the outfit's ID table.
			int nTpos = nT;

			// Verifica se i parametri sono corretti
			if (IsValidData(ref nMac, ref nGr, 0, 0, nT) == false)
			{
				return null;
			}

			// Verifica se l'utensile richiesto corrisponde ad un ID di utensile
			if (nT >= Const.MIN_IDTOOL)
			{
				// Position 0 means the ID is not in the tool file or not in this group's outfit.
				nTpos = FromToolIdToToolPos(nT, nGr);
				if (nTpos == 0)
				{
					return null;
				}
			}

			// Ritorna le informazioni sull'utensile richiesto
			return _outfitToolInfo[nGr - 1, nTpos - 1];
		}

		/// <summary>
		/// Returns the outfit's stored name for the position, untrimmed, or an empty string when
		/// validation or ID lookup fails.
		/// </summary>
		[ComVisible(true)]
		public string GetToolComment(int nMac, int nGr, int nSubGr, int nIdSubGr, int nT)
		{
			// Verifica se i parametri sono corretti
			if (IsValidData(ref nMac, ref nGr, nSubGr, nIdSubGr, nT) == false)
			{
				return "";
			}

			// Verifica se l'utensile richiesto corrisponde ad un ID di utensile
			if (nT >= Const.MIN_IDTOOL)
			{
				// Verifica se l'utensile esiste nell'Outfit
				int nTpos = FromToolIdToToolPos(nT, nGr);
				if (nTpos == 0)
				{
					return "";
				}
				nT = nTpos;
			}

			// Ritorna la descrizione dell'utensile richiesto
			return _outfit.GetToolName(nGr - 1, nT - 1);
		}

		/// <summary>
		/// Returns 0 for invalid input or an unknown tool. A plain position reads the tool's
		/// diameter array by side, while an ID goes through LeggiUtensileDiametro in millimetres
		/// (unit 0).
		/// </summary>
		[ComVisible(true)]
		public double GetToolDiameter(int nMac, int nGr, int nSubGr, int nIdSubGr, short nSide, int nT)
		{
			// Verifica se i parametri sono corretti
			if (IsValidData(ref nMac, ref nGr, nSubGr, nIdSubGr, nT) == false)
			{
				return 0;
			}

			// Verifica se l'utensile richiesto corrisponde a un numero di utensile
			if (nT < Const.MIN_IDTOOL)	// numero utensile
			{
				string szComment = _outfit.GetToolName(nGr - 1, nT - 1).Trim();

				if (szComment != "" && _toolsHashDesc.ContainsKey(szComment))
				{
					// Sides above 6 are clamped so the array index stays within six entries: side
					// 9 reads index 5.
					if (nSide > 6) nSide = 6;
					return ((double[])(((Tool)(_toolsHashDesc[szComment]))["diameter"].Value))[nSide - 1];
				}
			}
			else				// ID utensile
			{
				double qValFI = 0;
				double qValFIVar = 0;

				// Diametro
				if (LeggiUtensileDiametro(0, nMac, nGr, nSubGr, nIdSubGr, nT, ref qValFI, ref qValFIVar) == 0)
				{
					// A nonzero status from LeggiUtensileDiametro falls through to the final
					// return of 0.
					return qValFI;
				}
			}
			return 0;
		}

		/// <summary>
		/// Passes 1 as subgroup values to IsValidData; nT may be either a position or a tool ID.
		/// </summary>
		[ComVisible(true)]
		public Tool GetTool(int nMac, int nGr, int nT)
		{
			// Verifica se i parametri sono corretti
			if (IsValidData(ref nMac, ref nGr, 1, 1, nT) == false)
			{
				return null;
			}

			// Position 0 (invalid group, unknown ID or tool not in the outfit) makes the method
			// return null.
			nT = FromToolIdToToolPos(nT, nGr);

			if (nT == 0)
			{
				return null;
			}

			// Ritorna le informazioni sull'utensile richiesto
			return GetTool(_outfit.GetToolName(nGr - 1, nT - 1));
		}

		/// <summary>
		/// Trims the key the same way LoadTecno trimmed descriptions, so names padded with spaces
		/// still match.
		/// </summary>
		[ComVisible(true)]
		public Tool GetTool(string szComment)
		{
			szComment = szComment.Trim();

			// Ritorna le informazioni sull'utensile richiesto
			if (_toolsHashDesc.ContainsKey(szComment))
			{
				return (Tool)(_toolsHashDesc[szComment]);
			}

			return null;
		}

		[ComVisible(true)]
		public Tool GetToolFromId(int lID)
		{
			// Only the first four decimal digits select the tool: 123405 looks up key 1234.
			int id = Int32.Parse(lID.ToString().Substring(0, 4));

			// Controlla validità id utensile
			if (_toolsHashID.ContainsKey(id))
			{
				return (Tool)(_toolsHashID[id]);
			}
			return null;
		}

		/// <summary>
		/// Builds its own machine number 1 because only the group and ID ranges matter here;
		/// returns a 1-based position, or 0 on any failure.
		/// </summary>
		[ComVisible(true)]
		public int FromToolIdToToolPos(int lID, int nGroup)
		{
			int nMac = 1;

			// Verifica dati
			if (IsValidData(ref nMac, ref nGroup, 0, 0, lID) == false)
			{
				return 0;
			}
			// restituisci posizione
			if (lID < Const.MIN_IDTOOL)
			{
				// Values below MIN_IDTOOL are already positions and come back unchanged.
				return lID;
			}
			int id = Int32.Parse(lID.ToString().Substring(0, 4));

			// Controlla esistenza id int tool.fil / outfit
			if (_toolsHashID.ContainsKey(id) == false || _outfitHash[nGroup - 1].ContainsKey(id) == false)
			{
				return 0;
			}

			// Stored positions are 0-based, hence +1: a tool stored at index 7 returns 8.
			return (int)_outfitHash[nGroup - 1][id] + 1;
		}

		/// <summary>
		/// Returns the cutting-edge number carried in an ID, or 1 when the ID is outside
		/// MIN_IDTOOLNUM..MAX_IDTOOLNUM.
		/// </summary>
		[ComVisible(true)]
		public int GetNtool(int lID)
		{
			// Le posizioni degli utensili si leggono dal secondo al quinto carattere.
			// L'Id deve quindi essere compreso fra 10.000 e 999.999.
			if (lID >= Const.MIN_IDTOOLNUM && lID <= Const.MAX_IDTOOLNUM)
			{
				// Takes every character after the fourth: 123405 yields "05", i.e. 5, and 12343
				// yields 3.
				return Int32.Parse(lID.ToString().Substring(4));
			}
			return 1;
		}

		[ComVisible(true)]
		public double GetMultifresaDiametro(string commento, int nPunta)
		{
			return GetMultifresaDiametro(GetTool(commento), nPunta);
		}

		/// <summary>
		/// Edges 1-6 read diameter[0..5], edges 7-12 read angleC[0..5], and any other edge reads
		/// angleB shifted by three.
		/// </summary>
		[ComVisible(true)]
		public double GetMultifresaDiametro(Tool tool, int nPunta)
		{
			if (tool == null) return 0.0;

			if (nPunta > 0 && nPunta <= 6)
			{
				return ((double[])tool["diameter"].Value)[nPunta - 1];
			}
			else if (nPunta > 6 && nPunta <= 12)
			{
				return ((double[])tool["angleC"].Value)[nPunta - 1 - 6];
			}
			else
			{
				// Edge 13 reads angleB[3] and edge 14 reads angleB[4]; edges 0 or below also land
				// in this branch.
				return ((double[])tool["angleB"].Value)[nPunta - 1 - 12 + 3];
			}
		}

		[ComVisible(true)]
		public double GetMultifresaLunghezza(string commento, int nPunta)
		{
			return GetMultifresaLunghezza(GetTool(commento), nPunta);
		}

		/// <summary>
		/// Edges 1-6 read toolLength, edges 7-12 read toolLengthUsed, and the rest read angleB
		/// without the shift used for diameters, so edge 13 reads angleB[0].
		/// </summary>
		[ComVisible(true)]
		public double GetMultifresaLunghezza(Tool tool, int nPunta)
		{
			if (tool == null) return 0.0;

			if (nPunta > 0 && nPunta <= 6)
			{
				return ((double[])tool["toolLength"].Value)[nPunta - 1];
			}
			else if (nPunta > 6 && nPunta <= 12)
			{
				return ((double[])tool["toolLengthUsed"].Value)[nPunta - 1 - 6];
			}
			else
			{
				return ((double[])tool["angleB"].Value)[nPunta - 1 - 12];
			}
		}

		[ComVisible(true)]
		public double GetMultiprofiloDiametro(string commento, int nPunta)
		{
			return GetMultiprofiloDiametro(GetTool(commento), nPunta);
		}

		/// <summary>
		/// Only edges 1 to 4 are defined; any other edge yields 0.0.
		/// </summary>
		[ComVisible(true)]
		public double GetMultiprofiloDiametro(Tool tool, int nPunta)
		{
			if (tool == null) return 0.0;

			if (nPunta > 0 && nPunta <= 4)
			{
				return ((double[])tool["diameter"].Value)[nPunta - 1];
			}
			return 0.0;
		}

		[ComVisible(true)]
		public double GetMultiprofiloLunghezza(string commento, int nPunta)
		{
			return GetMultiprofiloLunghezza(GetTool(commento), nPunta);
		}

		/// <summary>
		/// Uses toolLengthUsed rather than toolLength for edges 1 to 4; other edges yield 0.0.
		/// </summary>
		[ComVisible(true)]
		public double GetMultiprofiloLunghezza(Tool tool, int nPunta)
		{
			if (tool == null) return 0.0;

			if (nPunta > 0 && nPunta <= 4)
			{
				return ((double[])tool["toolLengthUsed"].Value)[nPunta - 1];
			}
			return 0.0;
		}

		#endregion
        
		#region Interno

		internal bool FindOutfit(short NOutfit)
		{
			return _Outfits.Contains(NOutfit);
		}

		/// <summary>
		/// Converts NewValue to the field's declared type and replaces scalars, or writes element
		/// NDrill (0-based) in array fields, then saves the whole tool file. A type not listed
		/// changes nothing but still triggers a save; any conversion, index or save exception gives
		/// false.
		/// </summary>
		internal bool ChangeToolData(Tool t, int NDrill, string Field, double NewValue)
		{
			try
			{
				// Dispatch is on the field type's full name, so only exact primitive and
				// primitive-array types are handled.
				switch (t[Field].Type.FullName)
				{
					case "System.Byte":
						t[Field].Value = Convert.ToByte(NewValue);
						break;
					case "System.Int16":
						t[Field].Value = Convert.ToInt16(NewValue);
						break;
					case "System.Int32":
						t[Field].Value = Convert.ToInt32(NewValue);
						break;
					case "System.Single":
						t[Field].Value = Convert.ToSingle(NewValue);
						break;
					case "System.Double":
						t[Field].Value = NewValue;
						break;
					case "System.String":
						t[Field].Value = NewValue.ToString();
						break;
					case "System.Byte[]":
						((Array)t[Field].Value).SetValue(Convert.ToByte(NewValue), NDrill);
						break;
					case "System.Int16[]":
						((Array)t[Field].Value).SetValue(Convert.ToInt16(NewValue), NDrill);
						break;
					case "System.Int32[]":
						((Array)t[Field].Value).SetValue(Convert.ToInt32(NewValue), NDrill);
						break;
					case "System.Single[]":
						((Array)t[Field].Value).SetValue(Convert.ToSingle(NewValue), NDrill);
						break;
					case "System.Double[]":
						((Array)t[Field].Value).SetValue(NewValue, NDrill);
						break;
				}
				// The result is the save outcome; the hashtables built by LoadTecno keep referring
				// to the Tool objects in this list.
				return (_toolList.Save());
			}
			catch
			{
				return false;
			}
		}

		/// <summary>
		/// Rereads the outfit file, renames position NPos of group NGrp in the outfit whose
		/// OutfitNumber matches, and writes the file back. The lookup tables built by LoadTecno are
		/// not rebuilt here.
		/// </summary>
		internal bool ChangeOutFit(short NOutfit, int NGrp, int NPos, string Descr)
		{
			try
			{
				// Clearing before LoadFile makes the edit start from the file's current contents
				// rather than from memory.
				_Outfits.Clear();
				_Outfits.LoadFile();
				// Search outfit memory version
				for (int i = _Outfits.KeysArray.GetLowerBound(0);
					i <= _Outfits.KeysArray.GetUpperBound(0); i++)
				{
					// Every integer between the bounds of KeysArray is tried as an outfit key, and
					// entries that return null are skipped.
					if (_Outfits[(short)i] != null &&
						_Outfits[(short)i].OutfitNumber == NOutfit)
					{
						if (_Outfits[(short)i].SetToolName(Descr, NGrp, NPos))
						{
							// The file is written only when SetToolName accepts the change; a
							// rejected change returns false without writing.
							_Outfits.WriteFile();
							return true;
						}
						else
						{
							return false;
						}
					}
				}
			}
			catch
			{
				return false;
			}
			return false;
		}

		#endregion

		#region WP logic interface

		/// <summary>
		/// Returns the highest ID among configured machines computed at the first LoadTecno, or 0
		/// before any load.
		/// </summary>
		[ComVisible(true)]
		public int LeggiNumMacImpianto()
		{
			return _maxIdMachines;
		}

		[ComVisible(true)]
		public int LeggiImpiantoInfo(int nUnit, int nKind, ref double qVal)
		{
			qVal = 0;

			// Only kind -1 yields a value (1); every other kind gives 0, and the status is always
			// 0.
			if (nKind == -1) // Numero Assi origine programmi
			{
				qVal = 1;
			}

			return 0;
		}

		/// <summary>
		/// Always reports 0 with success, whatever group or kind is asked for.
		/// </summary>
		[ComVisible(true)]
		public int LeggiUnGruppoInfo(int nUnit, int nSubgr1, int nIdSubgr1, int nSubgr2, int nIdSubgr2, int nSubgr3, int nIdSubgr3, int nSubgr4, int nIdSubgr4, int nKind, ref double qVal)
		{
			qVal = 0;

			return 0;
		}

		/// <summary>
		/// Returns the group count of the first enabled machine with a tool range and the requested
		/// ID; unknown machines or a missing line configuration give 4.
		/// </summary>
		[ComVisible(true)]
		public int LeggiNumGruppiMac(int nMac)
		{
			if (_line != null && _line.Machines.Count > 0)
			{
				foreach (Machine m in _line.Machines.Values)
				{
					if (m.ID == nMac && m.Enabled && m.ToolMin != 0 && m.ToolMax != 0)
					{
						return m.NumGroups;
					}
				}
			}
			// Default when no configured machine matches, including before the first load.
			return 4;
		}

		/// <summary>
		/// Fixed answer of 4 regardless of machine or group.
		/// </summary>
		[ComVisible(true)]
		public int LeggiNumSubGruppiMac(int nMac, int nGr)
		{
			// Ve8 usa solo i 4 elettromandrini (no rotomandrini)
			return 4;
		}

		[ComVisible(true)]
		public int LeggiMacchinaInfo(int nUnit, int nMac, int nKind, ref double qVal)
		{
			qVal = 0;

			return 0;
		}

		/// <summary>
		/// Only kind 0 is answered: qVal becomes 1 when a configured machine with the requested ID
		/// has NumGroups not greater than nGr, e.g. a two-group machine asked about group 2 gives 1
		/// and about group 1 gives 0.
		/// </summary>
		[ComVisible(true)]
		public int LeggiTestaInfo(int nUnit, int nMac, int nGr, int nKind, ref double qVal)
		{
			qVal = 0;

			if (nKind == 0) // Riposizionamento utensile all'origine
			{
				if (_line != null && _line.Machines.Count > 0)
				{
					foreach (Machine m in _line.Machines.Values)
					{
						if (m.ID == nMac && m.Enabled && m.ToolMin != 0 && m.ToolMax != 0 && m.NumGroups <= nGr)
						{
							qVal = 1;
							break;
						}
					}
				}
			}

			return 0;
		}

		[ComVisible(true)]
		public int LeggiSubTestaInfo(int nUnit, int nMac, int nGr, int nSubgr, int nIdSubgr, int nKind, ref double qVal)
		{
			qVal = 0;

			return 0;
		}

		/// <summary>
		/// Returns 9999 for a configured machine and 0 otherwise; the call is also used to trigger
		/// a reload when the ini parameter changed.
		/// </summary>
		[ComVisible(true)]
		public int LeggiNumUtSubGruppo(int nMac, int nGr, int nSubGr, int nIdSubGr)
		{
			// Forza le librerie ad inizializzarsi
			LoadParametersOnChange();

			// Veca usa solo i gruppi 1..4 e supporta la gestione utensili
			if (_line != null && _line.Machines.Count > 0)
			{
				foreach (Machine m in _line.Machines.Values)
				{
					if (m.ID == nMac && m.Enabled && m.ToolMin != 0 && m.ToolMax != 0)
					{
						return 9999;
					}
				}
			}
			return 0;
		}

		/// <summary>
		/// Status 0 means the position or ID resolves to a ToolInfo that holds a tool; 1 covers
		/// invalid input, unknown IDs and empty positions.
		/// </summary>
		[ComVisible(true)]
		public int LeggiUtensileIs(int nMac, int nGr, int nPos, int nldSubGr, int nT)
		{
			// Forza le librerie ad inizializzarsi
			LoadParametersOnChange();

			ToolInfo toolInfo = GetToolInfo(nMac, nGr, nT);
			if (toolInfo == null || toolInfo.tool == null)
			{
				return 1;
			}

			return 0;
		}

		/// <summary>
		/// Returns the cutting diameter for the edge encoded in nT, or -1 when validation, ID
		/// translation, outfit name or tool lookup fails. qValFIVar is always set to 0.
		/// </summary>
		[ComVisible(true)]
		public int LeggiUtensileDiametro(int nUnit, int nMac, int nGr, int nSubGr, int nIdSubGr, int nT, ref double qValFI, ref double qValFIVar)
		{
			// Forza le librerie ad inizializzarsi
			LoadParametersOnChange();

			// Verifica se i parametri sono corretti
			if (IsValidData(ref nMac, ref nGr, nSubGr, nIdSubGr, nT) == false)
			{
				return -1;
			}

			// Diametro tagliente
			int nCutPos = 1;
			// Se il tool è un ID utensile allora ne estrae la posizione del taglente
			if (nT >= Const.MIN_IDTOOLNUM)
			{
				// Only IDs within the MIN_IDTOOLNUM range carry an edge number; plain positions
				// use edge 1.
				nCutPos = GetNtool(nT);
			}

			// Trasforma l'Id utensile in posizione
			int nTpos = FromToolIdToToolPos(nT, nGr);
			// Position 0 means the ID is not mapped in this group's outfit.
			if (nTpos == 0)
			{
				return -1;
			}

			// Estrae il nome dell'utensile
			string szTool = _outfit.GetToolName(nGr - 1, nTpos - 1);
			if (szTool == "")
			{
				return -1;
			}

			// Ricerca l'utensile
			Tool tool = GetTool(szTool);
			if (tool == null)
			{
				return -1;
			}

			// Verifica se il tool è un paranco o se la posizione taglente è corretta
			if (((short)tool["nTools"].Value > 0 && nCutPos > (short)tool["nTools"].Value) ||
				(IsMultifresaTool(tool) == false && nCutPos > 6))
			{
				// Edges above the tool's nTools count, or above 6 for tools that are not
				// multi-cutters, fall back to edge 1; e.g. edge 5 on a tool with nTools 3 reads
				// edge 1.
				nCutPos = 1;
			}

			// Multi-cutter and multi-profile tools read their own arrays; only standard tools use
			// the ToolInfo diameter grid and its zero fallback below.
			if (IsMultifresaTool(tool))
			{
				// diametro
				qValFI = GetMultifresaDiametro(tool, nCutPos);
			}
			else if (IsMultiprofiloTool(tool))
			{
				// diametro
				qValFI = GetMultiprofiloDiametro(tool, nCutPos);
			}
			else
			{
				// diametro
				qValFI = _outfitToolInfo[nGr - 1, nTpos - 1].f_fi[nCutPos - 1];

				// utensile non valido
				if (qValFI == 0)
				{
					// prova a cercare un tagliente valido
					for (int i = 0; i < _outfitToolInfo[nGr - 1, nTpos - 1].f_fi.Length; i++)
					{
						// Takes the first positive diameter in array order, not the largest: {0,
						// 12, 20} gives 12.
						if (_outfitToolInfo[nGr - 1, nTpos - 1].f_fi[i] > qValFI)
						{
							qValFI = _outfitToolInfo[nGr - 1, nTpos - 1].f_fi[i];
							break;
						}
					}
				}
			}

			// Any nonzero unit means inches: 25.4 mm becomes 1.0.
			if (nUnit != 0)
			{
				// Inch
				qValFI = qValFI / mmForInch;
			}

			// diametro variabile
			qValFIVar = 0;

			return 0;
		}

		/// <summary>
		/// Returns 0 when the tool may work on side nSide and -1 otherwise, based on the prSide
		/// mask read through LeggiUtensileInfo; the point strings and nOrZ are not read.
		/// </summary>
		[ComVisible(true)]
		public int LeggiFacciaUtensile(int nUnit, int nMac, int nGr, int nSubGr, int nIdSubGr, int nT, int nSide, int nOrZ, string bsPnt1, string bsPnt2, string bsPnt3)
		{
			// Forza le librerie ad inizializzarsi
			LoadParametersOnChange();

			// Verifica se i parametri sono corretti
			if (IsValidData(ref nMac, ref nGr, nSubGr, nIdSubGr, nT) == false)
			{
				return -1;
			}

			// Decodifica l'utensile
			double qValSide = 0;
			// Units do not matter here because prSide is not flagged for inch conversion.
			if (LeggiUtensileInfo(nUnit, nMac, nGr, nSubGr, nIdSubGr, nT,
				(int)ParameterFields.prSide, ref qValSide) == 0)
			{
				// Verifica se le facce dell'utensile sono valide
				if (nSide > 6)
				{
					// MULTI SIDE TOOL
					if (qValSide == Side3456 || qValSide == Side13456 || qValSide == Side123456)
					{
						// For sides above 6 only the three full masks are accepted, whatever
						// individual bits are set.
						return 0;
					}
				}
				else
				{
					// TRIPLE SIDE TOOL
					if (IsBitSetUInt16((ushort)qValSide, nSide - 1))
					{
						// Bit nSide-1 must be set: a mask of 5 (binary 101) accepts sides 1 and 3
						// and rejects side 2.
						return 0;
					}
				}
			}
			return -1;
		}

		/// <summary>
		/// qVal is not reset on entry, so kinds without a case, and feed, RPM or air cases whose
		/// tool is null, leave the caller's value in place while still returning 0. Failures before
		/// the switch return -1.
		/// </summary>
		[ComVisible(true)]
		public int LeggiUtensileInfo(int nUnit, int nMac, int nGr, int nSubGr, int nIdSubGr, int nT, int nKind, ref double qVal)
		{
			// Forza le librerie ad inizializzarsi
			LoadParametersOnChange();

			// Verifica se i parametri sono corretti
			int nParAggr = 0;
			// A subgroup above 100 packs an edge override in its hundreds: 305 gives override 3
			// and subgroup 5.
			if (nSubGr > 100)
			{
				nParAggr = nSubGr / 100;
				nSubGr = nSubGr % 100;
			}

			// Verifica se i parametri sono corretti
			if (IsValidData(ref nMac, ref nGr, nSubGr, nIdSubGr, nT) == false)
			{
				return -1;
			}

			// Diametro tagliente
			int nCutPos = 1;
			// Se il tool è un ID utensile allora ne estrae la posizione del taglente
			if (nT >= Const.MIN_IDTOOLNUM)
			{
				nCutPos = GetNtool(nT);
			}

			// Trasforma l'Id utensile in posizione
			int nTpos = FromToolIdToToolPos(nT, nGr);
			if (nTpos == 0)
			{
				return -1;
			}

			// Estrae il nome dell'utensile
			string szTool = _outfit.GetToolName(nGr - 1, nTpos - 1);
			if (szTool == "")
			{
				return -1;
			}

			// Ricerca l'utensile
			Tool tool = GetTool(szTool);
			if (tool == null)
			{
				return -1;
			}

			// Verifica se il tool è un paranco o se la posizione taglente è corretta
			if (((short)tool["nTools"].Value > 0 && nCutPos > (short)tool["nTools"].Value) ||
				(IsMultifresaTool(tool) == false && nCutPos > 6))
			{
				nCutPos = 1;
			}

			// Se il parametro di "sovradiametro" è presente allora la posizione
			// dell'utensile deve essere quella del parametro
			bool dimpoll = false;
			if (nParAggr > 0)
			{
				// The override replaces the edge after the range clamp above, so it is used as
				// given.
				nCutPos = nParAggr;
			}

			// Cases that set dimpoll hold lengths in millimetres and are divided by 25.4 for inch
			// requests; angles, types, feeds, RPM and the tool offset cases stay as read.
			switch (nKind)
			{
				case (int)ParameterFields.prSide:
					qVal = _outfitToolInfo[nGr - 1, nTpos - 1].nSide;
					break;

				case (int)ParameterFields.prlTool:
					if (IsMultifresaTool(tool))
					{
						qVal = GetMultifresaLunghezza(tool, nCutPos);
					}
					else if (IsMultiprofiloTool(tool))
					{
						qVal = GetMultiprofiloLunghezza(tool, nCutPos);
					}
					else
					{
						qVal = _outfitToolInfo[nGr - 1, nTpos - 1].f_lTool[nCutPos - 1];
					}
					// dimpoll marks this value as a length for the inch conversion after the
					// switch.
					dimpoll = true;
					break;

				case (int)ParameterFields.prFiVar:
					qVal = 0;
					dimpoll = true;
					break;

				// The corrector values come from the spindle or the corrector slot, as resolved
				// during LoadTecno.
				case (int)ParameterFields.prCx:
					qVal = _outfitToolInfo[nGr - 1, nTpos - 1].f_corX;
					dimpoll = true;
					break;

				case (int)ParameterFields.prCy:
					qVal = _outfitToolInfo[nGr - 1, nTpos - 1].f_corY;
					dimpoll = true;
					break;

				case (int)ParameterFields.prCz:
					qVal = _outfitToolInfo[nGr - 1, nTpos - 1].f_corZ;
					dimpoll = true;
					break;

				// This reader returns subType, while LeggiUtensileInfoSuFaccia returns type for
				// the same code.
				case (int)ParameterFields.prTipo:
					qVal = _outfitToolInfo[nGr - 1, nTpos - 1].subType;
					break;

				case (int)ParameterFields.prFiTool:
					if (IsMultifresaTool(tool))
					{
						// diametro
						qVal = GetMultifresaDiametro(tool, nCutPos);
					}
					else if (IsMultiprofiloTool(tool))
					{
						// diametro
						qVal = GetMultiprofiloDiametro(tool, nCutPos);
					}
					else
					{
						// diametro
						qVal = _outfitToolInfo[nGr - 1, nTpos - 1].f_fi[nCutPos - 1];
					}
					// The zero fallback scans the standard diameter grid even for multi-edge
					// tools, taking the first positive entry.
					if (qVal == 0)
					{
						// prova a cercare un tagliente valido
						for (int i = 0; i < _outfitToolInfo[nGr - 1, nTpos - 1].f_fi.Length; i++)
						{
							if (_outfitToolInfo[nGr - 1, nTpos - 1].f_fi[i] > qVal)
							{
								qVal = _outfitToolInfo[nGr - 1, nTpos - 1].f_fi[i];
								break;
							}
						}
					}
					dimpoll = true;
					break;

				case (int)ParameterFields.prDefFeedIn:
					if (_outfitToolInfo[nGr - 1, nTpos - 1].tool != null)
					{
						// Feed fields are unboxed as float and RPM as int, so the stored field
						// types must match these casts.
						qVal = (float)_outfitToolInfo[nGr - 1, nTpos - 1].tool["defaultPenetrationFeed"].Value;
					}
					break;

				case (int)ParameterFields.prDefFeed:
					if (_outfitToolInfo[nGr - 1, nTpos - 1].tool != null)
					{
						qVal = (float)_outfitToolInfo[nGr - 1, nTpos - 1].tool["defaultWorkFeed"].Value;
					}
					break;

				case (int)ParameterFields.prDefRpm:
					if (_outfitToolInfo[nGr - 1, nTpos - 1].tool != null)
					{
						qVal = (int)_outfitToolInfo[nGr - 1, nTpos - 1].tool["defaultRPM"].Value;
					}
					break;

				case (int)ParameterFields.prQAria:
					if (_outfitToolInfo[nGr - 1, nTpos - 1].tool != null)
					{
						qVal = (double)_outfitToolInfo[nGr - 1, nTpos - 1].tool["AriaTool"].Value;
					}
					dimpoll = true;
					break;

				case (int)ParameterFields.prToolOfsx:
					// After the edge's X offset is read, a five-axis-plus tool has it replaced by
					// the aggregate tool's first X corrector.
					qVal = ((double[])_outfitToolInfo[nGr - 1, nTpos - 1].tool["correctorX"].Value)[nCutPos - 1];
					// Per 5 assi + corregge CA per ID
					FiveMotionPlusManager(_outfitToolInfo[nGr - 1, nTpos - 1].tool, ref qVal);
					break;

				case (int)ParameterFields.prToolOfsy:
					qVal = ((double[])_outfitToolInfo[nGr - 1, nTpos - 1].tool["correctorY"].Value)[nCutPos - 1];
					break;

				case (int)ParameterFields.prToolOfsz:
					qVal = ((double[])_outfitToolInfo[nGr - 1, nTpos - 1].tool["correctorZ"].Value)[nCutPos - 1];
					break;

				case (int)ParameterFields.prRotDirection:
                    qVal = _outfitToolInfo[nGr - 1, nTpos - 1].rotDirection;
                    break;

                case (int)ParameterFields.prMaxRPMSpindle:
                    qVal = _outfitToolInfo[nGr - 1, nTpos - 1].maxRPMSpindle;
                    break;

				case (int)ParameterFields.Generic1:
					qVal = (double)_outfitToolInfo[nGr - 1, nTpos - 1].tool["Gen1"].Value;
					break;

				case (int)ParameterFields.Generic2:
					qVal = (double)_outfitToolInfo[nGr - 1, nTpos - 1].tool["Gen2"].Value;
					break;

				case (int)ParameterFields.Generic3:
					qVal = (double)_outfitToolInfo[nGr - 1, nTpos - 1].tool["Gen3"].Value;
					break;

				case (int)ParameterFields.Generic4:
					qVal = (double)_outfitToolInfo[nGr - 1, nTpos - 1].tool["Gen4"].Value;
					break;

				case (int)ParameterFields.Generic5:
					qVal = (double)_outfitToolInfo[nGr - 1, nTpos - 1].tool["Gen5"].Value;
					break;

				case (int)ParameterFields.Generic6:
					qVal = (double)_outfitToolInfo[nGr - 1, nTpos - 1].tool["Gen6"].Value;
					break;

				case (int)ParameterFields.Generic7:
					qVal = (double)_outfitToolInfo[nGr - 1, nTpos - 1].tool["Gen7"].Value;
					break;

				case (int)ParameterFields.Generic8:
					qVal = (double)_outfitToolInfo[nGr - 1, nTpos - 1].tool["Gen8"].Value;
					break;

				case (int)ParameterFields.Generic9:
					qVal = (double)_outfitToolInfo[nGr - 1, nTpos - 1].tool["Gen9"].Value;
					break;

				case (int)ParameterFields.Generic10:
					qVal = (double)_outfitToolInfo[nGr - 1, nTpos - 1].tool["Gen10"].Value;
					break;

			}

			// Only dimpoll values are converted; e.g. prCx 254 mm becomes 10 in a nonzero unit,
			// while prTipo is returned unchanged.
			if (nUnit != 0)
			{
				if (dimpoll)
				{
					qVal = qVal / mmForInch;
				}
			}

			return 0;
		}

		/// <summary>
		/// Like LeggiUtensileInfo but maps correctors and diameters to the face being worked: sides
		/// 1-6 are used directly, higher sides are derived from three points. Unlike
		/// LeggiUtensileInfo it does not split the subgroup into an edge override.
		/// </summary>
		[ComVisible(true)]
		public int LeggiUtensileInfoSuFaccia(int nUnit, int nMac, int nGr, int nSubGr, int nIdSubGr, int nT, int nKind, int nSide, int nOrZ, string bsPnt1, string bsPnt2, string bsPnt3, ref double qVal)
		{
			// Forza le librerie ad inizializzarsi
			LoadParametersOnChange();

			// Verifica se i parametri sono corretti
			if (IsValidData(ref nMac, ref nGr, nSubGr, nIdSubGr, nT) == false)
			{
				return -1;
			}
            
			// Diametro tagliente
			int nCutPos = 1;
			// Se il tool è un ID utensile allora ne estrae la posizione del taglente
			if (nT >= Const.MIN_IDTOOLNUM)
			{
				nCutPos = GetNtool(nT);
			}

			// Trasforma l'Id utensile in posizione
			int nTpos = FromToolIdToToolPos(nT, nGr);
			if (nTpos == 0)
			{
				return -1;
			}

			// Estrae il nome dell'utensile
			string szTool = _outfit.GetToolName(nGr - 1, nTpos - 1);
			if (szTool == "")
			{
				return -1;
			}

			// Ricerca l'utensile
			Tool tool = GetTool(szTool);
			if (tool == null)
			{
				return -1;
			}

			// Verifica se il tool è un paranco o se la posizione taglente è corretta
			if (((short)tool["nTools"].Value > 0 && nCutPos > (short)tool["nTools"].Value) ||
				(IsMultifresaTool(tool) == false && nCutPos > 6))
			{
				nCutPos = 1;
			}

			// Calcola faccia utensile
			int available_side = nSide;
			// Sides above 6 describe an inclined face, so its points are parsed and the closest
			// axis-parallel face is used instead.
			if (nSide > 6)
			{
				// Each point string holds x, y and z as fields 1 to 3 separated by comma or
				// semicolon; missing fields read as 0.0.
				Face face = new Face(
					new Point3D(ExtractDoubleField(bsPnt1, 1), ExtractDoubleField(bsPnt1, 2), ExtractDoubleField(bsPnt1, 3)),
					new Point3D(ExtractDoubleField(bsPnt2, 1), ExtractDoubleField(bsPnt2, 2), ExtractDoubleField(bsPnt2, 3)),
					new Point3D(ExtractDoubleField(bsPnt3, 1), ExtractDoubleField(bsPnt3, 2), ExtractDoubleField(bsPnt3, 3)),
					nOrZ != 0);
				available_side = face.GetSimilParassialFace();

				// A result outside 1..6 falls back to side 1.
				if (available_side < 1 || available_side > 6)
					available_side = 1;
			}

			// Restituisce EOK o EERR
			bool dimpoll = false;

			switch (nKind)
			{
				case (int)ParameterFields.prSide:
					qVal = _outfitToolInfo[nGr - 1, nTpos - 1].nSide;
					break;

				// On sides 1, 2, 3 and 5 X stays X; on sides 4 and 6 the tool's Y corrector is
				// reported as X.
				case (int)ParameterFields.prCx:
					if (available_side == 1 || available_side == 2 ||
						available_side == 3 || available_side == 5)
					{
						qVal = _outfitToolInfo[nGr - 1, nTpos - 1].f_corX;
					}
					else
					{
						qVal = _outfitToolInfo[nGr - 1, nTpos - 1].f_corY;
					}
					dimpoll = true;
					break;

				// On sides 1 and 2 Y stays Y; on all other sides the Z corrector is reported.
				case (int)ParameterFields.prCy:
					if (available_side == 1 || available_side == 2)
					{
						qVal = _outfitToolInfo[nGr - 1, nTpos - 1].f_corY;
					}
					else
					{
						qVal = _outfitToolInfo[nGr - 1, nTpos - 1].f_corZ;
					}
					dimpoll = true;
					break;

				// Sides 1 and 2 report Z, sides 3 and 5 report Y, and sides 4 and 6 report X.
				case (int)ParameterFields.prCz:
					if (available_side == 1 || available_side == 2)
					{
						qVal = _outfitToolInfo[nGr - 1, nTpos - 1].f_corZ;
					}
					else if (available_side == 3 || available_side == 5)
					{
						qVal = _outfitToolInfo[nGr - 1, nTpos - 1].f_corY;
					}
					else
					{
						qVal = _outfitToolInfo[nGr - 1, nTpos - 1].f_corX;
					}
					dimpoll = true;
					break;

				case (int)ParameterFields.prFiTool:
					// Positions above 160 take the diameter by cutting edge; lower positions take
					// it by face, e.g. face 3 reads f_fi[2].
					if (nTpos > 160)
					{
						if (IsMultifresaTool(tool))
						{
							// diametro
							qVal = GetMultifresaDiametro(tool, nCutPos);
						}
						else if (IsMultiprofiloTool(tool))
						{
							// diametro
							qVal = GetMultiprofiloDiametro(tool, nCutPos);
						}
						else
						{
							// diametro
							qVal = _outfitToolInfo[nGr - 1, nTpos - 1].f_fi[nCutPos - 1];
						}
					}
					else
					{
						// No zero fallback here, unlike LeggiUtensileInfo.
						qVal = _outfitToolInfo[nGr - 1, nTpos - 1].f_fi[available_side - 1];
					}

					dimpoll = true;
					break;

				case (int)ParameterFields.prFiVar:
					qVal = 0;
					dimpoll = true;
					break;

				case (int)ParameterFields.prTipo:
					qVal = _outfitToolInfo[nGr - 1, nTpos - 1].type;
					break;

				case (int)ParameterFields.prlTool:
					if (IsMultifresaTool(tool))
					{
						qVal = GetMultifresaLunghezza(tool, nCutPos);
					}
					else if (IsMultiprofiloTool(tool))
					{
						qVal = GetMultiprofiloLunghezza(tool, nCutPos);
					}
					else
					{
						qVal = _outfitToolInfo[nGr - 1, nTpos - 1].f_lTool[nCutPos - 1];
					}
					dimpoll = true;
					break;

				case (int)ParameterFields.prRotDirection:
                    qVal = _outfitToolInfo[nGr - 1, nTpos - 1].rotDirection;
                    break;

                case (int)ParameterFields.prMaxRPMSpindle:
                    qVal = _outfitToolInfo[nGr - 1, nTpos - 1].maxRPMSpindle;
                    break;

				case (int)ParameterFields.Generic1:
					qVal = (double)_outfitToolInfo[nGr - 1, nTpos - 1].tool["Gen1"].Value;
					break;

				case (int)ParameterFields.Generic2:
					qVal = (double)_outfitToolInfo[nGr - 1, nTpos - 1].tool["Gen2"].Value;
					break;

				case (int)ParameterFields.Generic3:
					qVal = (double)_outfitToolInfo[nGr - 1, nTpos - 1].tool["Gen3"].Value;
					break;

				case (int)ParameterFields.Generic4:
					qVal = (double)_outfitToolInfo[nGr - 1, nTpos - 1].tool["Gen4"].Value;
					break;

				case (int)ParameterFields.Generic5:
					qVal = (double)_outfitToolInfo[nGr - 1, nTpos - 1].tool["Gen5"].Value;
					break;

				case (int)ParameterFields.Generic6:
					qVal = (double)_outfitToolInfo[nGr - 1, nTpos - 1].tool["Gen6"].Value;
					break;

				case (int)ParameterFields.Generic7:
					qVal = (double)_outfitToolInfo[nGr - 1, nTpos - 1].tool["Gen7"].Value;
					break;

				case (int)ParameterFields.Generic8:
					qVal = (double)_outfitToolInfo[nGr - 1, nTpos - 1].tool["Gen8"].Value;
					break;

				case (int)ParameterFields.Generic9:
					qVal = (double)_outfitToolInfo[nGr - 1, nTpos - 1].tool["Gen9"].Value;
					break;

				case (int)ParameterFields.Generic10:
					qVal = (double)_outfitToolInfo[nGr - 1, nTpos - 1].tool["Gen10"].Value;
					break;

				// Air quota is listed but, like any unknown kind, leaves qVal unchanged.
				case (int)ParameterFields.prQAria:
				default:
					break;
			}

			if (nUnit != 0)
			{
				if (dimpoll)
				{
					qVal = qVal / mmForInch;
				}
			}

			return 0;
		}

		/// <summary>
		/// Returns the swept diameter of the tool tilted by beta for the customer enabled by
		/// IsNewFourAxisEnabled; otherwise it returns LeggiUtensileDiametro's plain diameter. Only
		/// side 1 is accepted on the tilted path.
		/// </summary>
		[ComVisible(true)]
		public int LeggiUtensileDiametroBeta(int nUnit, int nMac, int nGr, int nSubGr,
			int nIdSubGr, int nT, double qAxeBeta, int nSide, int nOrZ, string bsPnt1,
			string bsPnt2, string bsPnt3, ref double qVal)
		{
			double dummy;
			// When the feature is off, the point strings, nSide and beta are ignored entirely.
			if (IsNewFourAxisEnabled(nT, nGr) == false)
			{
				dummy = 0;
				// Metodo di default
				return (LeggiUtensileDiametro(nUnit, nMac, nGr, nSubGr,
					nIdSubGr, nT, ref qVal, ref dummy));
			}

			// Forza le libreire ad inizializzarsi
			LoadParametersOnChange();

			// Verifica se i parametri sono corretti
			if (IsValidData(ref nMac, ref nGr, nSubGr, nIdSubGr, nT) == false)
			{
				return -1;
			}

			// per Bratelix solo il lato 1 ha l'elettromandrino
			if (nSide != 1)
				return -1;

			// Diametro tagliente
			int nCutPos = 1;
			// Se il tool è un ID utensile allora ne estrae la posizione del taglente
			if (nT >= Const.MIN_IDTOOLNUM)
			{
				nCutPos = GetNtool(nT);
			}

			// Trasforma l'Id utensile in posizione
			int nTpos = FromToolIdToToolPos(nT, nGr);
			if (nTpos == 0)
			{
				return -1;
			}

			// Estrae il nome dell'utensile
			string szTool = _outfit.GetToolName(nGr - 1, nTpos - 1);
			if (szTool == "")
			{
				return -1;
			}

			// Ricerca l'utensile
			Tool tool = GetTool(szTool);
			if (tool == null)
			{
				return -1;
			}

			// Verifica se il tool è un paranco o se la posizione taglente è corretta
			if (((short)tool["nTools"].Value > 0 && nCutPos > (short)tool["nTools"].Value) ||
				nCutPos > 6)
			{
				nCutPos = 1;
			}

			// Diametro
			qVal = _outfitToolInfo[nGr - 1, nTpos - 1].f_fi[nCutPos - 1];

			// The sign of beta is dropped, so -30 and 30 give the same result; values above 90
			// keep the plain diameter.
			qAxeBeta = Math.Abs(qAxeBeta);
			if (qAxeBeta > 0 && qAxeBeta <= 90)
			{
				// firstMil adds the prismatic spindle's Offset1 only for tools that have neither C
				// nor B rotation.
				double firstMil = 0.0;
				double fpLA = ((double[])tool["correctorX"].Value)[0];

				// Per lucidatori e smussatori, non possono raggiungere a pianta tutti i valori di beta
				// mentre è necessario raggiungere a pianta valori vicini alla normale alla pietra da levigare.  
				// per questi due tipi di macchine, il grado massimo che puo assumere Beta e' inferiore a 90°.
				// la pietra deve essere smossa rispetto alla pianta di lavoro di una quantità tale che garantisca 
				// che il cilindro relativo non imbracci il resto del pezzo. 
				// Questo avviene solo se non si usano mandrini prismatici.
				if (_tecParameter.ParCorrector[nGr - 1].Corrector[nTpos - 1].RelativeSpindle > 0 &&
					_tecParameter.ParCorrector[nGr - 1].Spindle[_tecParameter.ParCorrector[nGr - 1].Corrector[nTpos - 1].RelativeSpindle - 1].SpindleType == ElectroSpindleType.Prismatic &&
					(byte)tool["nWithRotationC"].Value == 0 &&
					(byte)tool["nWithRotationB"].Value == 0)
				{
					// Spindle indices are 1-based in RelativeSpindle, hence the -1.
					firstMil = _tecParameter.ParCorrector[nGr - 1].Spindle[_tecParameter.ParCorrector[nGr - 1].Corrector[nTpos - 1].RelativeSpindle - 1].Offset1;
				}

				FiveMotionPlusManager(tool, ref fpLA);
				// Example: X corrector 20, length 80, no offset, beta 30 gives |20+80| = 100, then
				// 100 x sin 30 x 2 = 100.
				qVal = Math.Abs(fpLA + ((double[])tool["toolLength"].Value)[0]) + firstMil;

				// angolo in gradi: se faccia alta non serve il D*2.
				qVal = qVal * Math.Sin(Angle.DegreesToRadian(qAxeBeta)) * 2;
			}
			else if (qAxeBeta == 0)
			{
				// Mola normale alla pietra : diametro pari alla lunghezza (metodo Ve5)
				if ((short)tool["codSubWork"].Value == LAMAROTANTE0360 ||
					(short)tool["codSubWork"].Value == LAMAROTANTEFMP ||
					(short)tool["codSubWork"].Value == LAMAGENERICA)
				{
					// With beta 0 only the rotating and generic blade codes report their length as
					// diameter; other tools keep the edge diameter read above.
					qVal = ((double[])tool["toolLength"].Value)[0];
				}
			}

			// Unlike the other readers, every result here is converted for inch requests.
			if (nUnit != 0)
			{
				qVal = qVal / mmForInch;
			}
            
			return 0;
		}

		/// <summary>
		/// Echoes the validated machine and group (0 becomes 1) and the given subgroup as defaults,
		/// and always proposes tool 0; face data are not read.
		/// </summary>
		[ComVisible(true)]
		public int LeggiUtensileAuto(int nMac, int nGr, int nSubGr, int nIdSubGr, int nSide, int nOrZ, string bsPnt1, string bsPnt2, string bsPnt3, ref int nMacDefault, ref int nGrDefault, ref int nSubGrDefault, ref int nIdSubGrDefault, ref int nToolDefault)
		{
			// Verifica se i parametri sono corretti
			if (IsValidData(ref nMac, ref nGr, nSubGr, nIdSubGr, 1) == false)
			{
				return -1;
			}

			// Restituisce i parametri
			nMacDefault = nMac;
			nGrDefault = nGr;
			nSubGrDefault = nSubGr;
			nIdSubGrDefault = nIdSubGr;
			nToolDefault = 0;

			return 0;
		}

		/// <summary>
		/// After validation, the pivot offsets are always zero.
		/// </summary>
		[ComVisible(true)]
		public int CalcolaUtensileFulcro(int nUnit, int nMac, int nGr, int nSubGr, int nIdSubGr, int nT, ref double qvalx, ref double qvaly, ref double qvalz)
		{
			// Verifica se i parametri sono corretti
			if (IsValidData(ref nMac, ref nGr, nSubGr, nIdSubGr, nT) == false)
			{
				return -1;
			}

			qvalx = 0;
			qvaly = 0;
			qvalz = 0;
			return 0;
		}

		//
		// Work bed (new method with BenchData.fil)
		//
		public int LeggiTraversaInfo(int nT, int nKind, ref double qVal)
		{
			// Forza le libreire ad inizializzarsi
			LoadParametersOnChange();

			// Rails are numbered from 1; an index beyond the last rail sets qVal to 0 and returns
			// -1.
			int nTraIndex = nT - 1;
			if (nTraIndex > _benchData.RailsParameters.GetUpperBound(0))
			{
				qVal = 0;
				return -1;
			}

			RalneVo.WorkBed.v2.RailParameters rp = _benchData.RailsParameters[nTraIndex];

			switch (nKind)
			{
				// Kinds without a case return -1 without touching qVal.
				case (int)TecnoManager.RailParameterFields.prLarg:
					qVal = rp.Length;
					break;

				case (int)TecnoManager.RailParameterFields.prLung:
					qVal = rp.Height;
					break;

				case (int)TecnoManager.RailParameterFields.prIngXmin:
					qVal = rp.OverallDimensionXneg;
					break;

				case (int)TecnoManager.RailParameterFields.prIngXmax:
					qVal = rp.OverallDimensionXpos;
					break;

				case (int)TecnoManager.RailParameterFields.prAreaPark:
					qVal = (int)rp.ParkingArea;
					break;

				case (int)TecnoManager.RailParameterFields.prLimXmin:
					qVal = rp.RailLimitXNeg;
					break;

				case (int)TecnoManager.RailParameterFields.prLimXMax:
					qVal = rp.RailLimitXPos;
					break;

				case (int)TecnoManager.RailParameterFields.prLimYminV:
					qVal = rp.PodLimitYNeg;
					break;

				case (int)TecnoManager.RailParameterFields.prLimYmaxV:
					qVal = rp.PodLimitYPos;
					break;

				case (int)TecnoManager.RailParameterFields.prPosBatt:
					qVal = (int)rp.StopsPosition;
					break;

				case (int)TecnoManager.RailParameterFields.prYPrimoVuoto:
					qVal = rp.YFirstVacuumDispenser;
					break;

				case (int)TecnoManager.RailParameterFields.prPassoVuoto:
					qVal = rp.YStepVacuumDispenser;
					break;

				case (int)TecnoManager.RailParameterFields.prDiamVuoto:
					qVal = rp.DiameterVacuumDispenser;
					break;

				case (int)TecnoManager.RailParameterFields.prPassoPrimoDistAreaAnt:
					qVal = rp.YStepFirstVacuumDispenserFrontArea;
					break;

				case (int)TecnoManager.RailParameterFields.prOffsetXVis:
					qVal = rp.OffsetXDisplay;
					break;

				default:
					return -1;
			}

			return 0;
		}

		//
		// Work bed (new method with BenchData.fil)
		//
		public int LeggiVentosaInfo(int nT, int nKind, ref double qVal)
		{
			// Forza le libreire ad inizializzarsi
			LoadParametersOnChange();

			// Pods are numbered from 1; an index beyond the last pod sets qVal to 0 and returns
			// -1.
			int nPodIndex = nT - 1;
			if (nPodIndex > _benchData.PodsParameters.GetUpperBound(0))
			{
				qVal = 0;
				return -1;
			}

			RalneVo.WorkBed.v2.PodParameters pp = _benchData.PodsParameters[nPodIndex];

			switch (nKind)
			{
				case (int)TecnoManager.PodParameterFields.prQuant:
					qVal = pp.AvailablePods;
					break;

				// The name has no numeric form, so qVal keeps the caller's value and the status is
				// 0.
				case (int)TecnoManager.PodParameterFields.prName:
					break;

				case (int)TecnoManager.PodParameterFields.prLung:
					qVal = pp.Length;
					break;

				case (int)TecnoManager.PodParameterFields.prAlt:
					qVal = pp.Height;
					break;

				case (int)TecnoManager.PodParameterFields.prLungBase:
					qVal = pp.BaseLength;
					break;

				case (int)TecnoManager.PodParameterFields.prAltBase:
					qVal = pp.BaseHeight;
					break;

				case (int)TecnoManager.PodParameterFields.prOffsetXBase:
					qVal = pp.BaseXOffset;
					break;

				case (int)TecnoManager.PodParameterFields.prOffsetYBase:
					qVal = pp.BaseYOffset;
					break;

				case (int)TecnoManager.PodParameterFields.prRot:
					qVal = (int)pp.PodRotation;
					break;

				case (int)TecnoManager.PodParameterFields.prOffsetYVis:
					qVal = pp.ShowedYOffset;
					break;

				case (int)TecnoManager.PodParameterFields.prOffsetYFulVen:
					qVal = pp.OffsetYPodFulcrum;
					break;

				case (int)TecnoManager.PodParameterFields.prOffsetYFulBase:
					qVal = pp.OffsetYBaseFulcrum;
					break;

				// The boolean flag is reported as 1 or 0.
				case (int)TecnoManager.PodParameterFields.prBlocc:
					qVal = pp.Turnbuckle ? 1 : 0;
					break;

				case (int)TecnoManager.PodParameterFields.prDiamStelo:
					qVal = pp.DiameterArbor;
					break;

				case (int)TecnoManager.PodParameterFields.prDiamPiatt:
					qVal = pp.DiameterClampingDisc;
					break;

				case (int)TecnoManager.PodParameterFields.prOffsetVuoto:
					qVal = pp.VacuumOffset;
					break;

				case (int)TecnoManager.PodParameterFields.prStepRot:
					qVal = pp.RotationStep;
					break;

				case (int)TecnoManager.PodParameterFields.prLung2:
					qVal = pp.Length2;
					break;

				case (int)TecnoManager.PodParameterFields.prAlt2:
					qVal = pp.Height2;
					break;

				case (int)TecnoManager.PodParameterFields.prOffsetX2Base:
					qVal = pp.OffsetX2;
					break;

				case (int)TecnoManager.PodParameterFields.prOffsetY2Base:
					qVal = pp.OffsetY2;

					break;

				case (int)TecnoManager.PodParameterFields.prOffsetXFulVen:
					qVal = pp.OffsetXPodFulcrum;
					break;

				case (int)TecnoManager.PodParameterFields.prOffsetXFulBase:
					qVal = pp.OffsetXBaseFulcrum;
					break;

				default:
					return -1;
			}

			return 0;
		}

		#endregion

		#region Private

		/// <summary>
		/// For a five-axis-plus tool, overwrites fpLA with the first X corrector of an aggregate
		/// tool; other tools leave fpLA unchanged. With several aggregates in the table the one
		/// chosen depends on Hashtable enumeration order, which is unspecified.
		/// </summary>
		private void FiveMotionPlusManager(Tool t, ref double fpLA)
		{
			if (IsFiveMotionPlus((short)t["CodSubWork"].Value))
			{
				// Cerca l'utensile dell'aggerato per prendere la lunghezza dell'asse "A" e 
				// azzerare la lunghezza accorciata dall'innesto ad angolo di ID
				foreach (DictionaryEntry o in _toolsHashDesc)
				{
					// Scans every tool in the description table; the first aggregate found ends
					// the search.
					Tool tLen = (Tool)o.Value;
					short value = (short)tLen["CodSubWork"].Value;
					if (value == AGGREGATOFMP)
					{
						fpLA = ((double[])tLen["correctorX"].Value)[0];
						break;
					}
				}
			}
		}
        
		/// <summary>
		/// Codes 65, 66 and 67 plus LAMAROTANTEFMP count as five-axis-plus tools.
		/// </summary>
		private bool IsFiveMotionPlus(short toolCodSubWork)
		{
			return (toolCodSubWork == 65 ||
				toolCodSubWork == 66 ||
				toolCodSubWork == 67 ||
				toolCodSubWork == LAMAROTANTEFMP);
		}

		/// <summary>
		/// Computes zMinBoccola for each corrector with a pneumatic bushing stroke. The base Z
		/// length comes from the corrector or its spindle, minus the head's offset and stroke, plus
		/// a tool term chosen by work code and side mask. Unsupported configurations throw, which
		/// makes LoadTecno fail.
		/// </summary>
		private void CalcZMinCorrectors()
		{
			double dLength = 0;
			// cor is the 1-based group number, while cor0 counts correctors across all groups and
			// is used as a global corrector and tool number.
			int cor = 0;
			int cor0 = 0;	// carica giusta correttore
			foreach (ParCorrectorStruct pc in _tecParameter.ParCorrector)
			{
				cor++;
				foreach (CorrectorStruct c in pc.Corrector)
				{
					cor0++;
					// A near-zero corrector Z takes the spindle's Z corrector instead; with no
					// spindle the corrector is skipped.
					if (Math.Abs(c.CorrZ) <= 0.0001)
					{
						if (c.RelativeSpindle <= 0)
						{
							continue;
						}
						else
						{
							dLength = pc.Spindle[c.RelativeSpindle - 1].CorrectorZ;
						}
					}
					else
					{
						dLength = c.CorrZ;
					}

					//Check length fron ReferencePlan To PreJoler, it's usefull for check the first step exit
					if (Math.Abs(c.CorsaPneumaticaBoccola) > 0.001)
					{
						// The machine is the first one whose tool range contains the global
						// corrector number; none found throws.
						int nMc = GetMachineIDFromCor(cor0);

						// CorrectorStruct must be a reference type to allow this assignment in
						// foreach, so the value stays on the stored corrector. Example: length
						// 100, head offset 20, stroke 30 gives 90.
						c.zMinBoccola = dLength + _tecParameter.ParMachine[nMc - 1].ParHead[cor - 1].Offs0Z - c.CorsaPneumaticaBoccola;

						// The global corrector number is passed as the tool number, i.e. as an
						// outfit position in group cor.
						Tool tool = GetTool(nMc, cor, cor0);
						if (tool != null)
						{
							// Only milling (1) and the CIR8 head (3) are handled; any other work
							// code throws.
							switch ((short)tool["codWork"].Value)
							{
								case 1:		// Fresa
									{
										switch (c.MaskSide)
										{
											// Mask 1 adds the tool length: 90 plus a 50 mm tool
											// gives 140; the listed side masks add the air
											// corrector Z, and other masks add nothing.
											case 1:// Z
												c.zMinBoccola += ((double[])tool["toolLength"].Value)[0];
												break;
											case 4: // C
											case 8:
											case 16:
											case 20:
											case 32:
											case 40:
											case 60:
												c.zMinBoccola += (double)tool["correctorZAria"].Value;
												break;
										}
									}
									break;

								case 3:		// CIR8
									{
										// controlla corretta configurazione testa: posizione in Z
										if (c.MaskSide != 1)
										{
											// A CIR8 head must work in Z (mask 1); any other mask
											// aborts the calculation.
											throw new Exception("Can't Calculate MinZ Drill Head on Corrector: " + cor0);
										}

										double dLength0 = ((double[])tool["toolLength"].Value)[0];
										double dDivLength0 = dLength0 / 2;
										// Adds half the first tool length plus the tool's Z
										// offset: length 60 and offset 5 add 35.
										c.zMinBoccola += ((double)tool["offsetZ"].Value + dDivLength0);
									}
									break;

								case 2:		// Disco
								default:
									throw new Exception("Can't Calculate MinZ Drill Head on Corrector: " + cor0);
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Returns the ID of the first machine whose ToolMin..ToolMax contains nCor, without
		/// checking Enabled; throws when none does.
		/// </summary>
		private int GetMachineIDFromCor(int nCor)
		{
			foreach (Machine m in _line.Machines.Values)
			{
				if (nCor >= m.ToolMin && nCor <= m.ToolMax)
					return m.ID;
			}
			throw new Exception("Tool not exist in any machine!");
		}

		/// <summary>
		/// Parses each head's RangeTools text into a list of positions, e.g. "1-3,7" gives 1, 2, 3,
		/// 7. An invalid range shows a message and leaves that head's list with the positions added
		/// before the error, then the next head is parsed.
		/// </summary>
		private void CreateHashPositionHeadDrill()
		{
			int j;

			foreach (ParMachineStruct m in _tecParameter.ParMachine)
			{
				foreach (ParHeadStruct h in m.ParHead)
				{
					try
					{
						// The list is replaced before parsing so repeated loads don't accumulate
						// positions.
						h.PositionsDrillHead = new ArrayList();

						if (h.RangeTools == null || h.RangeTools == "")
						{
							continue;
						}

						// Empty tokens such as the middle one in "1,,2" are skipped.
						string[] range = h.RangeTools.Split(',');

						foreach (string r in range)
						{
							if (r.Contains("-"))
							{
								string[] tmpNR = r.Split('-');

								// "1-2-3" and a reversed range such as "3-1" both throw;
								// non-numeric text throws from Int32.Parse.
								if (tmpNR.Length > 2)
								{
									throw new Exception();
								}

								int ini = Int32.Parse(tmpNR[0]);
								int fin = Int32.Parse(tmpNR[1]);

								if (fin < ini)
								{
									throw new Exception();
								}

								for (j = ini; j <= fin; j++)
								{
									int nToolPos = 0;
									nToolPos = j;
									h.PositionsDrillHead.Add(nToolPos);
								}
							}
							else if (r != "")
							{
								//this is a singole tool position
								int nToolPos = 0;
								nToolPos = Int32.Parse(r);
								h.PositionsDrillHead.Add(nToolPos);
							}
						}
					}
					catch (Exception ex)
					{
						// Parse errors only show a message and never reach LoadTecno's result.
						MessageBox.Show(ex.Message);
					}
				}
			}
		}

		/// <summary>
		/// Machine and group 0 become 1 through ref, so callers continue with the normalized
		/// values. Machine, group and tool are range-checked; the subgroup arguments are not.
		/// </summary>
		private bool IsValidData(ref int nMac, ref int nGr, int nSubgr, int nIdSubgr, int nT)
		{
			if (nMac == 0) nMac = 1;
			if (nGr == 0) nGr = 1;

			// nT is checked against MAX_IDTOOLNUM so that the same test accepts both positions and
			// full tool IDs.
			if (nMac < 1 || nMac > Const.MAX_MACHINES || nGr < 1 || nGr > Const.MAX_GROUPS || nT < 1 || nT > Const.MAX_IDTOOLNUM)
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// Returns the 1-based field nField of a list separated by comma or semicolon, or an empty
		/// string when the buffer is empty, nField is below 1 or nField is past the end.
		/// </summary>
		private string ExtractField(string szBuffer, int nField)
		{
			// controlli di validità
			if (szBuffer == "" || nField < 1)
			{
				return "";
			}
            
			// trasforma tutti i ";" in ","
			szBuffer = szBuffer.Replace(";", ",");

			// Split the string
			string[] Str = szBuffer.Split(',');
			// Example: "10;20,30" becomes "10,20,30", so field 2 is "20" and field 4 is "".
			if (Str.Length > 0 && nField <= Str.Length)
			{
				return Str[nField - 1];
			}

			return "";
		}

		private double ExtractDoubleField(string szBuffer, int nField)
		{
			string szField = ExtractField(szBuffer, nField);
			// Missing fields read as 0.0 instead of being passed to the conversion.
			if (szField == "")
			{
				return 0.0;
			}
			return ClassLibraries.Conversion.StringToDouble(szField);
		}

		/// <summary>
		/// Default 1 is used when the PARAMETER/PROGPARAMETER entry is missing.
		/// </summary>
		private long LoadActualProgParameter()
		{
			return ClassLibraries.PrinefenIni.GetIniLongInSection("PARAMETER", "PROGPARAMETER", 1);
		}

		/// <summary>
		/// True only for a non-null tool whose codSubWork equals MultifresaSubWork.
		/// </summary>
		private bool IsMultifresaTool(Tool tool)
		{
			if (tool == null || (short)tool["codSubWork"].Value != MultifresaSubWork)
			{
				return false;
			}
			return true;
		}

		private bool IsMultiprofiloTool(Tool tool)
		{
			if (tool == null || (short)tool["codSubWork"].Value != MultiprofiloSubWork)
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// Bit 0 is side 1: value 5 with bit 2 is true.
		/// </summary>
		private bool IsBitSetUInt16(ushort value, int bit)
		{
			return (value & (1 << bit)) != 0;
		}

		/// <summary>
		/// Moves a file from the system directory to the Wsc directory only when the source exists
		/// and the target does not; an existing target leaves both files untouched.
		/// </summary>
		private void MoveWSCFile(string filename)
		{
			string newFilename = ClassLibraries.PrinefenIni.GetDirWsc() + filename;
			string defaultFilename = ClassLibraries.PrinefenIni.GetDirSystem() + filename;

			// check if the default file (always .xmlng or .xmlna) exists
			if (!File.Exists(defaultFilename))
			{
				return;
			}

			if (File.Exists(newFilename))
			{
				return;
			}

			if (!Directory.Exists(ClassLibraries.PrinefenIni.GetDirWsc()))
			{
				Directory.CreateDirectory(ClassLibraries.PrinefenIni.GetDirWsc());
			}
			// Copy without overwrite, then delete, so the source is removed only after the copy
			// succeeded.
			File.Copy(defaultFilename, newFilename, false);
			File.Delete(defaultFilename);
		}

		#endregion
	}
}
