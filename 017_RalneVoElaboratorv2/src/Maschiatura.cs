using System;
using System.Windows.Forms;
using System.Collections;  
using RalneVo.ClassLibraries;
using RalneVo.DBConf.v2;
using RalneVo.Tecno.v2;
using RalneVo.PrinefenMath;

namespace RalneVo.Elaborator.v2
{
	/// <summary>
	/// Description of Maschiatura.
	/// </summary>
	internal class Maschiatura
	{
		//logical constant
		const double			DEF_QARIAINSERT = 10.0;
		const float				VLAVINSERT = 1.0f;		//velocità foratura
		const float				VENINSERT = 0.5f;		//velocità accelerazione
		const float				VUSINSERT = 0.5f;		//velocità uscita	
		
		//local object
		private static RalneVo.ClassLibraries.PrinefenLanguage    _lang;    /// <summary>Lingua correntemente utilizzata</summary>
		private static Technology   _tecno;					/// <summary>Tecnologie della macchina in uso</summary>
		private static Hashtable	_sideInfoList;	/// <summary>Info faccia utilizzata nel calcolo</summary>
		private static ProgramInfo _pgmInfo;			/// <summary>Info programma relativo alla macchina in uso</summary>
		
		#region Access
	
		public static RalneVo.ClassLibraries.PrinefenLanguage Language { get { return _lang;}  set { _lang = value;}}
		public static Technology  Technology { get { return _tecno;}  set { _tecno = value;}}
		public static Hashtable SideInfoList { get { return _sideInfoList;}  set { _sideInfoList=value;}}
		public static ProgramInfo ProgramInfo { get { return _pgmInfo;}  set { _pgmInfo=value;}}
	
		#endregion
	
		/// <summary>static constructor.</summary>
		static Maschiatura()
		{
		
		}
		
		public static RecMxPezzoOut CompileMaschiatura(
			RecMxPezzoIn rec,
			ref string errorMessage
			)
		{	
			//default implicit value
			if(rec.Group == 0) rec.Group = 1;
			if(rec.Machine == 0) rec.Machine = 1;
			
			//syntax check
			if(rec.Machine < 1 || rec.Machine > 32 ||
				rec.Group < 1 || rec.Group > 4 || rec.Tool < 1 || rec.Tool > 2000)
			{//Mascchinatura errata
				errorMessage = _lang.GetMessage(12);
				return null;
			}
			
			//get Axis type
			AxisParam axisParam = _tecno.axisLimits.GetToolLimitsFromPosition(rec.Tool);
			if(axisParam == null)
			{
				errorMessage = "Side $1, line $2, impossible load axis limit for tool=" + rec.Tool;
				return null;
			}
			int machine_id = axisParam.machineID;
			
			RecMxPezzoOut recPgm = new RecMxPezzoOut();

			//Set the fixed elements from the command
			recPgm.CodOp 	= rec.CodOp;		//Codice operazione
			recPgm.Faccia 	= rec.Side;	//Faccia dell'operazione
			recPgm.Nmacch 	= machine_id;		//Numero macchina assoluta (1.....32)
			recPgm.Ngroup	= rec.Group;		//Numero gruppo foratura
			recPgm.T[ 0]	= rec.Tool;			//Attrezzo da usare o (espresso da ritorno con protocollo di speedline !)
			recPgm.Orig		= (int) rec.FieldO;		//Riferimento da usare per questo pezzo
			recPgm.qI		= rec.QuotaX;		//Quota X
			recPgm.qJ		= rec.QuotaY;		//Quota Y
			recPgm.qK		= rec.QuotaZ;		//Quota Z
			recPgm.M1		= (int) rec.M1;		//M function per tappetino sopra
			recPgm.M2		= (int) rec.M2;		//M function per tappetino sottto
			recPgm.M3		= (int) rec.M3;		//M function generica (pari pezze passanti, dispari no)
			recPgm.qA		= rec.QuotaC;		//angolo C
			recPgm.qB		= rec.QuotaB;
			recPgm.T[15]	= rec.Tool6;		// campo disponibile ogni codice può usare come vuole
			recPgm.gDouble5 = rec.FlagOptiS3;

			RecMxDefSide recMxDefSide = (RecMxDefSide)SideInfoList[rec.Side]; 
		
			if(rec.Side > 6)
			{	//Eseguire la faccia equivalente, testa la richiesta.
				recPgm.Faccia = recMxDefSide.NumSimilSide;
				recPgm.Gint1 = rec.Side;
			}
		
			if(recPgm.Faccia <1 || recPgm.Faccia >6 || recPgm.Faccia == 2)
			{//Faccia Hidden o errata
				errorMessage = _lang.GetMessage(6);
				return null;
			}

			//dati disponibili
			int side	= recPgm.Faccia;
			
			int tool	= recPgm.T[ 0];
			int machine	= recPgm.Nmacch;
			int group 	= recPgm.Ngroup;
			int toolin  = rec.Tool;
			
			//parametri di correzione
			ParCorrectorStruct sCorrector = _tecno.tecPar.GetParCorrector(group-1);
			ParMachineStruct sMacchina = _tecno.tecPar.GetParMachine(machine-1);
			ParGeneralStruct sGenerale = _tecno.tecPar.ParGeneral;
			
			//carica un aggregato selezionando la chiave giusta.
			Aggregat aggregat = new Aggregat();
			if(!aggregat.LoadAggregat(side,machine,group,toolin,0,ProgramInfo,ref errorMessage))
				return null;
			
			if(aggregat.ToolDataInfo.type != 5)
			{// l'operazione è definita nella maschiatura
				errorMessage = _lang.GetMessage(12);
				return null;
			}

			//costruisce parametri utili di ingresso alla funzione yielded
			double profondita_m;
			double lunghezza_utile_m;				
			double lunghezza_extra_e;
			double lunghezza_std_c;
			double lunghezza_mordenza_d;
			double diametro_carotaggio_f;
			short  faccia_abilitata;
				
			Drilling.GetInfoFromTool(
				aggregat.ToolDataInfo.tool,side,ProgramInfo.compileMode,
				out diametro_carotaggio_f,out lunghezza_extra_e,
				out lunghezza_mordenza_d, out profondita_m,
				out lunghezza_std_c, out lunghezza_utile_m,
				out faccia_abilitata);
			
			if(!BitUtils.IsBitSetInt32(faccia_abilitata,side - 1))
			{
				errorMessage = _lang.GetMessage(6);
				return null;
			}
							
			recPgm.Diametro = diametro_carotaggio_f;
			recPgm.gDouble2 = aggregat.ToolDataInfo.type;			//tipo operazione
			recPgm.gDouble3 = aggregat.ToolDataInfo.subType;
			recPgm.gDouble7 = (float) aggregat.ToolDataInfo.tool["waitTime"].Value;

			Drilling.SetToolMask(tool,rec,recPgm);
				
			//CALCOLI SU QUOTE DI TRAVAGLIO
			double spessParFissaggio = sMacchina.DefaultAir.DefaultAirInsert;
			if(spessParFissaggio < 0.1)
				spessParFissaggio = DEF_QARIAINSERT;    //righe fissate o default Test!	
			
			double quotaStallonceno = (double) aggregat.ToolDataInfo.tool["correctorZAria"].Value;
			if(System.Math.Abs(quotaStallonceno) < 0.001)
				quotaStallonceno = DEF_QARIAINSERT;
			
			double offset_extra_uscita_attacco = lunghezza_extra_e +lunghezza_mordenza_d;
			
			Point3D pt_zero_lavoro = new Point3D(sMacchina.ParHead[group-1].Offs0X,sMacchina.ParHead[group-1].Offs0Y,sMacchina.ParHead[group-1].Offs0Z);
			Point3D p_aria;p_aria = new Point3D();
			double pz_aria;
			
			if(Optimize.IsMTMachine() && Optimize.customerID == CustomerType.Bratelix)
			{
				//calcola il piano di lavoro in funzione degli zero pezzo
				double piano_lavoro_calcolato =  - _pgmInfo.pgmOffsetTotal.Z;
				Point3D p_lav = new Point3D(rec.QuotaX, rec.QuotaY, rec.QuotaZ);
				Drilling.ComputeMaxDepth(recMxDefSide ,side , p_lav , out p_aria);
				
				//VERIFICA LIMITE ASSOLUTO sqz - sqa - s - tryCentrare in condizioni di sicurezza!
				if(piano_lavoro_calcolato > p_aria.Z)
				{
					//fuori dai limiti raggiungibili	
					errorMessage = _lang.GetMessage(39);
					return null;
				}
			
			}
						
			Drilling.ComputeAirQuote(recMxDefSide,new Point3D(rec.QuotaX,rec.QuotaY,rec.QuotaZ),side,offset_extra_uscita_attacco,spessParFissaggio,quotaStallonceno,_pgmInfo.GetMaxHeightQAria(sMacchina.DefaultAir),out p_aria,out pz_aria);
			
			recPgm.qX = p_aria.X + aggregat.ToolDataInfo.f_corX + _pgmInfo.pgmOffsetTotal.X + pt_zero_lavoro.X;
			recPgm.qY = p_aria.Y + aggregat.ToolDataInfo.f_corY + _pgmInfo.pgmOffsetTotal.Y + pt_zero_lavoro.Y;
			recPgm.qZ = p_aria.Z + aggregat.ToolDataInfo.f_corZ + _pgmInfo.pgmOffsetTotal.Z + pt_zero_lavoro.Z;
				
			recPgm.gDouble1 = pz_aria + aggregat.ToolDataInfo.f_corZ + _pgmInfo.pgmOffsetTotal.Z + pt_zero_lavoro.Z;//q aria senza correzioni già sq	

			//calcolo anche dello sqaDE				
			if(!Drilling.ComputeDecelerationQuote(rec,recPgm,spessParFissaggio,lunghezza_mordenza_d,ref errorMessage))
				return null;
				
			if(rec.VRe < 0.001)
				rec.VRe = (float) aggregat.ToolDataInfo.tool["defaultWorkFeed"].Value;
			if(rec.VRe < 0.001)
				rec.VRe = VLAVINSERT;
			
			recPgm.vLav =  rec.VRe;
			
			//velocità di ingresso ed uscita se non impostate
			if((float) aggregat.ToolDataInfo.tool["defaultPenetrationFeed"].Value < 0.001)
				recPgm.vRe =  recPgm.vLav * sMacchina.Speed.PercRallIn / 100.0f;
			else
				recPgm.vRe = (float)aggregat.ToolDataInfo.tool["defaultPenetrationFeed"].Value;
			
			if(recPgm.vRe < 0.001) recPgm.vRe = VENINSERT;
							
			if((float) aggregat.ToolDataInfo.tool["defaultPenetration2Feed"].Value < 0.001)
				recPgm.vRu =  recPgm.vLav * sMacchina.Speed.PercRallOut / 100.0f;
			else
				recPgm.vRu = (float) aggregat.ToolDataInfo.tool["defaultPenetration2Feed"].Value;
			
			if(recPgm.vRu < 0.001) recPgm.vRu = VUSINSERT;
	
			
			//test limiti
			//verifica limite orizzontali --------------------------------------------------------------
			if(!axisParam.TestLimiteX(recPgm.qX))
			{
				//fuori dai limiti raggiungibili	
				errorMessage = _lang.GetMessage(100) + axisParam.ExtraLimitInfo;
				return null;
			}
			
			if(!axisParam.TestLimiteY(recPgm.qY))
			{//fuori dai limiti raggiungibili	
				errorMessage = _lang.GetMessage(101) + axisParam.ExtraLimitInfo;
				return null;
			}
			
			if(!axisParam.TestLimiteZ(recPgm.qZ,Technology.EnableZ2))
			{//fuori dai limiti raggiungibili	
				errorMessage = _lang.GetMessage(102) + axisParam.ExtraLimitInfo;
				return null;
			}
			
			//test limite asse verticale
			if(axisParam.machineType != Machine.MachineType.four_AxisVertical
				)//non è necessario l'asse z
			{
				if(!axisParam.TestLimitZHead(sMacchina.ParHead[group-1].HeadHeight,_pgmInfo.GetMaxHeightQAriaMinHead(sMacchina.DefaultAir),recPgm.qZ))
				{//fuori dai limiti raggiungibili	
					errorMessage = _lang.GetMessage(103) + axisParam.ExtraLimitInfo;
					return null;
				}
					
				if(!axisParam.TestLimiteZ(recPgm.gDouble1,Technology.EnableZ2))
				{//fuori dai limiti raggiungibili	
					errorMessage = _lang.GetMessage(102) + axisParam.ExtraLimitInfo;
					return null;
				}
			}

			
			//Managed diferent workFlow Sides!
			switch(side)
			{
				case 1://verticale quota Z
				{
					if(!axisParam.TestLimiteZ(recPgm.gDouble1 + recPgm.qRe + recPgm.qLav + recPgm.qRu + recPgm.qUsp,Technology.EnableZ2))
					{//fuori dai limiti raggiungibili	
						errorMessage = _lang.GetMessage(102) + axisParam.ExtraLimitInfo;
						return null;
					}
				
					if(axisParam.machineType != Machine.MachineType.four_AxisVertical && !axisParam.TestLimitZHead(sMacchina.ParHead[group-1].HeadHeight,_pgmInfo.GetMaxHeightQAriaMinHead(sMacchina.DefaultAir),recPgm.gDouble1 + recPgm.qRe + recPgm.qLav + recPgm.qRu + recPgm.qUsp))
					{
						errorMessage = _lang.GetMessage(103) + axisParam.ExtraLimitInfo;
						return null;
					}
					break;
				}
				case 3: case 5://orizzontali
				{
					if(!axisParam.TestLimiteY(recPgm.qY + recPgm.qRe + recPgm.qLav + recPgm.qRu + recPgm.qUsp))
					{//fuori dai limiti raggiungibili	
						errorMessage = _lang.GetMessage(101) + axisParam.ExtraLimitInfo;
						return null;
					}
					break;
				}
				case 4: case 6:
				{
					if(!axisParam.TestLimiteX(recPgm.qX + recPgm.qRe + recPgm.qLav + recPgm.qRu + recPgm.qUsp))
					{//fuori dai limiti raggiungibili	
						errorMessage = _lang.GetMessage(100) + axisParam.ExtraLimitInfo;
						return null;
					}
					break;
				}
			
			
						
			}
			return recPgm;		
		}
	}
}
