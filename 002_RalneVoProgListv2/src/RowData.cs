/*
 * One row of the program list: its cells, the program variables it exposes, its list or child
 * role, the works marked disabled or sequenced, and up to five workbench positions. Read first
 * loads the referenced program to fill the variable columns and dimensions, then overwrites cells
 * from the row's XML. Write and SaveBanch produce the matching XML, and GetRowData flattens the
 * cells into a tagged string. varCaptions, built during loading, is the shared key that lets Read,
 * Write and GetRowData match variable numbers to variable columns. CompareTo orders rows by
 * descending index and keeps children next to their father.
 */
using System;
using System.Xml;
using System.Collections;
using System.Drawing;
using System.Globalization;
using Infragistics.Win.UltraWinGrid;
using System.ComponentModel;
using System.Reflection;
using System.IO;
using System.Text;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Security.Permissions;

using RalneVo.WorkBed.v2;

using System.Security.Principal;
using RalneVo.ClassLibraries;
using System.Security.AccessControl;
using System.Xml.Schema;
using Infragistics.Win.UltraWinTabControl;
using RalneVo.StandardOptim.v2;

namespace RalneVo.ProgList.v2
{
	#region RowData Class
	public class RowData:IComparable
	{		
		public bool isChild;						//la riga è da considerarsi un figlio o no
		public bool islist;						//la riga riguarda una lista o una cam
		public bool lastChild;					//la raga è da considerarsi l'ultimo figlio della lista
		public bool hasChild;						//la riga ha dei figli
		public bool expanded;						//la riga èespansa o no 
		public bool selected;						//la riga è selezionata o no 
		public bool executed;						//la riga representa un file già eseguito 
		public bool customColor;					//applica un colore differente dallo standard per la riga
		/// <summary>
		/// Holds "number=Description" pairs joined and ended by "||", one per filled variable
		/// column in column order, for example "12=Width||7=Depth||".
		/// </summary>
		public string varCaptions="";				//caption delle variabili 
		public System.Drawing.Color customBackColor;//colore dello sfonda nel caso di colore differente 
		public System.Drawing.Color customForeColor;//colore del testo nel caso di colore differente
		public bool redraw;							//necessita di un ridraw ?? no se riga non creata 
		public bool toBeClosed;						//è da chiudere a seguito dello spostamento di una label su di una precedente, (vedi tpa029)
		public bool start;							//flag di start per k i cicli non si tengono traccia (vedi file cnc) 
		public bool end;							//flag di end per k i cicli non si tengo traccia (vedi file cnc)
		public bool firstExeChild;					//flag di gestione grafica di figli con ciclo 
		public ArrayList sons = new ArrayList();	//elenco figli di una riga 
		public int startTick;						//orario di inizio al secondo della lavorazione delle lavorazione
		public int yPos;							//localizzazione sul file di inizio della lavorazione  
		public bool CompiledBySequence;
		public long CompiledID;
		public bool ChangedID;
		public int index;							//indice della riga 
		public int genIndex;						//indice di generazione dei file, è diverso rispetto a index in esecuzione di cicli 
		public int currRepeater;					//indice o valore del numero di ripetizioni del ciclo in corso 
		public CellData[] cells;					//cellule della riga 
		public int varCount=0;						//numero di variabili (per gestione piede lista) 
		public RowData father;						//riga padre ,in caso di figlio punta al padre se è un padre punta a se stesso 
		public string fullFileName;					//indirizzo completo file correlato alla riga, se è una lista punta al nome della lista  
		
		/// <summary>
		/// Integers are saved only for non-list rows, at most 60 per XML element. Clone and Copy
		/// share these lists with the original row instead of copying them.
		/// </summary>
		public List<int> disabledWorks = new List<int>();
		public List<int> sequencedWscWorks = new List<int>();

		public static string[] Delimiter = new string[] { ";" };
		public BenchPosition benchData;
		public bool hasBanchData;
		/// <summary>
		/// Indexed by position minus one and created with MAXBENCHPOSITIONING slots on first use. A
		/// null slot means that position is not set.
		/// </summary>
		BenchPosition[] rowBenchData;
		/// <summary>
		/// When true, SaveBanch writes no positions for this row.
		/// </summary>
		private bool _externalBenchDataFile;

		/// <summary>
		/// The 1-based number of the active bench position, where 0 means none is active.
		/// </summary>
		private int activePositioning;

		public const int MAXBENCHPOSITIONING = 5;

		private const string CODE_SEQUENCE_WORKS = "SequencedWscWorks";
		private const string CODE_DISABLED_WORKS = "DisabledWorks";

		const string ATTR_SAVED_ID = "SavedID";
		/// <summary>
		/// Written as the SavedID attribute. Read sets both SavedID and CompiledID from that
		/// attribute.
		/// </summary>
		public long SavedID = 0;

		/// <summary>
		/// All cellNumber slots start null. Clone, Copy, Write and GetRowData dereference every
		/// slot, so each must be filled before those are called.
		/// </summary>
		public RowData(int cellNumber)
		{
			cells = new CellData[cellNumber];
		}

		#region Properties
		public bool ExternalBenchData
		{
			get {return _externalBenchDataFile;}
			set {_externalBenchDataFile=value;}
		}

		#endregion




		#region RowData Methods

		/// <summary>
		/// Copies the flags and gives each cell a new CellData with the same value, processedValue
		/// and tag. sons, father, benchData and the two works lists are the original's objects.
		/// rowBenchData, activePositioning, SavedID and CompiledID are not carried over, so the
		/// clone starts with no bench positions.
		/// </summary>
		public RowData Clone()
		{
			RowData newRow = new RowData(cells.Length);

			newRow.isChild = this.isChild;
			newRow.islist = this.islist;
			newRow.lastChild = this.lastChild;
			newRow.hasChild = this.hasChild;
			newRow.expanded = this.expanded;
			newRow.selected = this.selected;
			newRow.executed = this.executed;
			newRow.customColor = this.customColor;
			newRow.customBackColor = this.customBackColor;
			newRow.customForeColor = this.customForeColor;
			newRow.redraw = this.redraw;
			newRow.toBeClosed = this.toBeClosed;
			newRow.start = this.start;
			newRow.end = this.end;
			newRow.firstExeChild = this.firstExeChild;
			newRow.varCaptions = this.varCaptions;
			newRow.startTick = this.startTick;
			newRow.yPos = this.yPos;
			newRow.index = this.index;
			newRow.genIndex = this.genIndex;
			newRow.currRepeater = this.currRepeater;
			newRow.varCount = this.varCount;
			newRow.sons = this.sons;
			newRow.father = this.father;
			newRow.fullFileName = this.fullFileName;

			newRow.benchData=this.benchData;			
			newRow.disabledWorks = this.disabledWorks;
			newRow.sequencedWscWorks = this.sequencedWscWorks;
			newRow.hasBanchData=this.hasBanchData;
			for(int ix=0; ix< cells.Length;ix++)
			{
				newRow.cells[ix] = new CellData(cells[ix].column);
				newRow.cells[ix].value=this.cells[ix].value;
				newRow.cells[ix].processedValue=this.cells[ix].processedValue;
				newRow.cells[ix].tag=this.cells[ix].tag;
			}          

			return newRow;
		}

		/// <summary>
		/// Returns false and leaves the active position unchanged when the slot is empty or no
		/// positions exist yet. Once the array exists, positions outside 1 to 5 throw.
		/// </summary>
		public bool ActiveBenchPositioning(int position)
		{
			if (IsBenchDataPositionSetted(position))
			{
				if (rowBenchData[position - 1] != null)
				{
					activePositioning = position;
					return true;
				}
				return false;				
			}
			return false;
		}

		/// <summary>
		/// Returns null when no positions have been set or the slot is empty.
		/// </summary>
		public BenchPosition GetBenchPositioning(int position)
		{
			if (rowBenchData != null && rowBenchData[position - 1] != null)
				return rowBenchData[position - 1];
			
			else
				return null;
		}

		/// <summary>
		/// Stores benchData.Clone() rather than the caller's object and makes that position the
		/// active one.
		/// </summary>
		public void SetBenchPositioning(int position, BenchPosition benchData)
		{
			if (rowBenchData == null)
				rowBenchData = new BenchPosition[MAXBENCHPOSITIONING];
			rowBenchData[position - 1] = benchData.Clone();
			activePositioning = position;
		}

		public void ResetActivePositioning()
		{
			activePositioning = 0;
		}
		public int GetActivePositioning()
		{
			return activePositioning;
		}

		/// <summary>
		/// Picks the lowest set position, or 0 when none is set. With positions 2 and 4 set, the
		/// active position becomes 2.
		/// </summary>
		public void InizializeActivePositioning()
		{
			activePositioning = 0;
			if (rowBenchData != null)
			{
				for (int ix = 0; ix < rowBenchData.Length; ix++)
				{
					if (rowBenchData[ix] != null)
					{
						activePositioning = ix + 1;
						return;
					}
				}
			}
		}

		public int GetBenchPositioningCount()
		{
			int count = 0;
			if (rowBenchData != null)
			{
				foreach(BenchPosition currElement in rowBenchData)
				{
					if(currElement!=null)
						count++;
				}
				
			}
			return count;
		}

		/// <summary>
		/// The active position is always chosen again from scratch. With 1, 3 and 5 set and 5
		/// active, clearing 3 makes 1 active.
		/// </summary>
		public void ResetBenchPositioning(int position)
		{
			if (rowBenchData != null)
				rowBenchData[position - 1] = null;
			InizializeActivePositioning();
		}
		public bool IsBenchDataPositionSetted(int position)
		{
			return rowBenchData != null && rowBenchData[position - 1] != null;
		}

		/// <summary>
		/// Deep-copies the cells through CellData.Copy and the sons recursively, but copies only
		/// some fields. executed, customColor, benchData and the bench positions stay at their
		/// defaults. disabledWorks and sequencedWscWorks are shared with the original.
		/// </summary>
		public RowData Copy()
		{
			RowData newData = new RowData(this.cells.Length);
			for(int i=0; i<this.cells.Length; i++)
			{
				newData.cells[i] = this.cells[i].Copy();
			}
			//Piede lista
			newData.isChild = this.isChild;
			newData.lastChild = this.lastChild;
			newData.hasChild = this.hasChild;
			newData.expanded = this.expanded;
			newData.selected = this.selected;
			newData.varCaptions = this.varCaptions;
			newData.sons = new ArrayList();
	
			foreach(RowData curRow in this.sons)
			{
				RowData sonCopy = curRow.Copy();
				sonCopy.father = newData;
				(newData.sons).Add(sonCopy);
			}

			newData.fullFileName = this.fullFileName;
			newData.islist	     = this.islist;				
			newData.index       = this.index;
			newData.varCount		= this.varCount;

			newData.disabledWorks=this.disabledWorks;
			newData.sequencedWscWorks=this.sequencedWscWorks;

			return newData;
		}



			
		/// <summary>
		/// Clears the row's redraw flag and that of every cell, so every cell must be non-null.
		/// </summary>
		public void resetRedraw()
		{
			this.redraw = false;
			foreach(CellData curCell in this.cells)
			{
				curCell.redraw = false;
			}
		}

		/// <summary>
		/// Child rows write nothing and still return true. A top-level row whose fullFileName
		/// equals listName returns false without writing. Any other row becomes one Row element
		/// with Index, SavedID and FileName attributes.
		/// </summary>
		public bool Write(XmlWriter writer, string listName)
		{
			if(!this.isChild)
			{
				if(this.fullFileName == listName)
					return false;

				writer.WriteStartElement("Row");
						
				writer.WriteAttributeString("Index",this.index.ToString());
				writer.WriteAttributeString(ATTR_SAVED_ID,this.SavedID.ToString());
				// The file-name cell and its value must be non-null here.
				writer.WriteAttributeString("FileName", this.cells[ColumnData.FileNameColKey].value.ToString());

				int posCampo = 0;
				// RemoveEmptyEntries drops the empty piece after the final "||", so variabili
				// holds one entry per variable column.
				string[] variabili =this.varCaptions.Split(new string[]{"||"},StringSplitOptions.RemoveEmptyEntries);
				// List rows keep only the CAM file-name columns. They also keep length, height,
				// depth and file description when EnabledListDimensions is on, and every other
				// cell is skipped.
				if(this.islist)
				{
					foreach(CellData curCell in this.cells)
					{					
						if(curCell.column.dataType != (int)ColumnData.FIELD_TYPE.CAM_FILE_NAME_SHORT && curCell.column.dataType != (int)ColumnData.FIELD_TYPE.CAM_COMPILED_FILE_NAME &&
							curCell.column.dataType != (int)ColumnData.FIELD_TYPE.CAM_COMPILED_FILE_RIGHT && curCell.column.dataType != (int)ColumnData.FIELD_TYPE.CAM_COMPILED_FILE_NAME_SHORT 
							&& !(ColumnData.EnabledListDimensions &&( curCell.column.dataType == (int)ColumnData.FIELD_TYPE.LENGTH 
							|| curCell.column.dataType==(int)ColumnData.FIELD_TYPE.HEIGHT || curCell.column.dataType == (int)ColumnData.FIELD_TYPE.DEPTH 
							|| curCell.column.dataType ==(int)ColumnData.FIELD_TYPE.FILE_DESCRIPTION)))
							continue;
					
						// posCampo is passed by ref, so each CellData.Write can move the shared
						// position in variabili forward from one cell to the next.
						curCell.Write(writer,variabili,ref posCampo);
					}
				}
				else
				{
					foreach(CellData curCell in this.cells)
					{
						curCell.Write(writer,variabili,ref posCampo);
					}

					// Works lists are written only for non-list rows, after the cells. Read
					// accepts them mixed in among the Cell elements.
					WriteDisabledWorks(writer);
					WriteSequencedWscWorks(writer);
				}
				writer.WriteEndElement();
			}
			return true;
		}

		/// <summary>
		/// Entries go 60 per element, each followed by ';'. For example, 130 entries give elements
		/// of 60, 60 and 10. An empty list writes no element at all.
		/// </summary>
		private void WriteSequencedWscWorks(XmlWriter writer)
		{
			string works=string.Empty;
			if(this.sequencedWscWorks.Count == 0)
				return;

			for(int ix=0; ix< this.sequencedWscWorks.Count;ix++)
			{
				if(ix>0 && ix %60 ==0)
				{
					writer.WriteStartElement(CODE_SEQUENCE_WORKS);
					writer.WriteString(works);
					writer.WriteEndElement();
					works=string.Empty;
				}
				works+= this.sequencedWscWorks[ix]+";";
			}
			writer.WriteStartElement(CODE_SEQUENCE_WORKS);
			writer.WriteString(works);
			writer.WriteEndElement();
		}

		/// <summary>
		/// Uses the same 60-per-element chunking as WriteSequencedWscWorks. ReadDisabledWorks
		/// appends the entries of each element, so the chunks join again in order.
		/// </summary>
		private void WriteDisabledWorks(XmlWriter writer)
		{
			string works=string.Empty;
			if(this.disabledWorks.Count == 0)
				return;

			for(int ix=0; ix< this.disabledWorks.Count;ix++)
			{
				if(ix>0 && ix %60 ==0)
				{
					writer.WriteStartElement(CODE_DISABLED_WORKS);
					writer.WriteString(works);
					writer.WriteEndElement();
					works=string.Empty;
				}
				works+= this.disabledWorks[ix]+";";
			}
			writer.WriteStartElement(CODE_DISABLED_WORKS);
			writer.WriteString(works);
			writer.WriteEndElement();
		}

		/// <summary>
		/// Clears both works lists and loads the program data for non-list rows. It then reads
		/// sibling elements until the first node that is not a Cell, DisabledWorks or
		/// SequencedWscWorks element. A malformed cell throws an Exception that names the row as
		/// index + 1.
		/// </summary>
		public bool Read(string fullFileName, string shortFileName, XmlReader reader,bool isList)
		{
			string valore="";
			redraw=true;
			int colpos;
			
			disabledWorks.Clear();
			sequencedWscWorks.Clear();

			VariableList listVarR = null;

			// This must come before the cell loop. It fills varCaptions and the default variable
			// and dimension values; the CAM_VAR lookups below need varCaptions, and the saved cell
			// values then overwrite the defaults.
			if(!isList)
				LoadDataFromProgram(fullFileName, out listVarR);
	
			string savedID=reader.GetAttribute(ATTR_SAVED_ID);
			// A missing or empty SavedID gives 0, and a non-numeric one makes long.Parse throw.
			// CompiledID starts equal to SavedID.
			this.CompiledID = this.SavedID = (string.IsNullOrEmpty(savedID))?0:long.Parse(reader.GetAttribute(ATTR_SAVED_ID));

			// Only when GenericLister is "1" is the passed path kept. Otherwise fullFileName is
			// whatever LoadDataFromProgram set, which happens only for non-list rows.
			if(TpaIni.GetIniStringInSection("CNCBOARD","GenericLister","0") == "1")
			{
				this.fullFileName=fullFileName;
			}

			// The loop relies on reader.Read landing directly on the next element, so any other
			// node type ends it.
			while(reader.Read() && reader.NodeType == XmlNodeType.Element && (reader.Name =="Cell" || reader.Name == CODE_DISABLED_WORKS || reader.Name == CODE_SEQUENCE_WORKS))
			{
				if(reader.Name == CODE_SEQUENCE_WORKS)
					ReadSequencedWscWorks(reader);
				else if(reader.Name == CODE_DISABLED_WORKS)
					ReadDisabledWorks(reader);
				else
				{
					if(reader.AttributeCount == 0)
						throw new Exception("Missing some Attribute in row "+(index+1));

					// DataType selects the column. CAM_VAR cells also need an Index attribute that
					// carries the variable number.
					int campo = int.Parse(reader.GetAttribute("DataType"));
					if(campo==(int)ColumnData.FIELD_TYPE.CAM_VAR)
					{
						if(reader.AttributeCount <= 1)throw new Exception("Missing some Attribute in row "+(index+1)+" field="+campo);

						int numVar = int.Parse(reader.GetAttribute("Index"));

						valore = reader.ReadString();

						int  position = -1;
						int  varIndex=0;
						// position counts entries in varCaptions order. For example, varCaptions
						// "12=Width||7=Depth||" with Index 7 gives position 1, the second variable
						// column. A variable number not found there is read and discarded.
						string [] values= this.varCaptions.Split(new string[]{"||"},StringSplitOptions.None);

						foreach(string value in values)
						{
							if(value.Split('=')[0]==numVar.ToString())
							{//controlla se la posizione della variabile numVar nella lista delle nuove variabili coincide con quella sul file di partenza
                                //vedi cnc027 prima non faceva la travoro  
								position= varIndex;
								break;
							}
							varIndex++;
						}
						if(position != -1)
						{
							colpos = ColumnData.FindVarPosition(position);
							if(colpos != -1)
							{
								this.cells[colpos].value = TypeConversion.StringToValue(this.cells[colpos].type,valore,this.cells[colpos].column.decimals);
							}
						}
					}
					else
					{
						colpos = ColumnData.FindColPosition(campo);
						valore = reader.ReadString();
						int campoCombo;

						// Cells whose column is not found, or whose column has loadFromFile set to
						// false, are read and dropped.
						if(colpos != -1 && this.cells[colpos].column.loadFromFile == true)
						{
							// A non-zero msgStart marks a combo column, where the saved value is a
							// 1-based item number. A value of 2 selects ComboItems[1] and stores 2
							// as the tag. Non-integer text throws.
							if(this.cells[colpos].column.msgStart != 0)
							{
								if(!int.TryParse(valore,out campoCombo))throw new Exception("Invalid Format in row "+(index+1)+" field="+campo);
							
								// Fictitious-field numbers above msgCount are looked up through
								// FictitusFieldName instead of ComboItems, and unknown numbers
								// throw.
								if(this.cells[colpos].column.dataType == (int)ColumnData.FIELD_TYPE.FICTITUS_FIELD && campoCombo > this.cells[colpos].column.msgCount)
								{
									if(ColumnData.ExistFictitusField(campoCombo))
									{
										this.cells[colpos].value =ColumnData.FictitusFieldName(campoCombo);
										this.cells[colpos].tag	 =campoCombo;
									}
									else
										throw new Exception("Combo element out off range in row "+(index+1)+" field="+campo);
								}
								else
								{
									this.cells[colpos].value = this.cells[colpos].column.ComboItems[campoCombo-1];
									this.cells[colpos].tag = campoCombo;
								}
							}
							else
							{
								try
								{
								
									this.cells[colpos].value = TypeConversion.StringToValue(this.cells[colpos].type,valore,this.cells[colpos].column.decimals);
								}
								catch
								{
									// Conversion to the column type may fail while list dimensions
									// are enabled. In that case the dimension and status columns
									// keep the raw text as a string, and every other failure
									// throws Invalid Format.
									if (ColumnData.EnabledListDimensions)
									{
										if (this.cells[colpos].column.dataType == (int)ColumnData.FIELD_TYPE.LENGTH ||
											this.cells[colpos].column.dataType == (int)ColumnData.FIELD_TYPE.HEIGHT ||
											this.cells[colpos].column.dataType == (int)ColumnData.FIELD_TYPE.DEPTH ||
											  this.cells[colpos].column.dataType == (int)ColumnData.FIELD_TYPE.STATUS_DESCRIPTION_SELLER ||
											this.cells[colpos].column.dataType == (int)ColumnData.FIELD_TYPE.STATUS_DESCRIPTION_CAM ||
											this.cells[colpos].column.dataType == (int)ColumnData.FIELD_TYPE.STATUS_SELLER)
										{
											this.cells[colpos].value = TypeConversion.StringToValue("String", valore, this.cells[colpos].column.decimals);

										}
										else
											throw new Exception("Invalid Format in row " + (index + 1) + " field=" + campo);
									}
									else
										throw new Exception("Invalid Format in row " + (index + 1) + " field=" + campo);
								}
							}
						}
					}
				}
			}
			return true;
		}

		/// <summary>
		/// Appends rather than replaces, so several chunked elements add up. RemoveEmptyEntries
		/// absorbs the trailing ';', and a non-integer entry throws.
		/// </summary>
		private void ReadSequencedWscWorks(XmlReader reader)
		{
			string workString=reader.ReadString();

			string[] works = workString.Split(new char[]{';'},StringSplitOptions.RemoveEmptyEntries);
			foreach(string curWork in works)
			{
				this.sequencedWscWorks.Add(int.Parse(curWork));
			}
		}

		private void ReadDisabledWorks(XmlReader reader)
		{
			string workString=reader.ReadString();

			string[] works = workString.Split(new char[]{';'},StringSplitOptions.RemoveEmptyEntries);
			foreach(string curWork in works)
			{
				this.disabledWorks.Add(int.Parse(curWork));
			}
		}

		/// <summary>
		/// .TCN and .CNC files have their header fields read directly. Any other extension goes
		/// through CadOptiClass.Optmize with blade number "0". A non-zero error code returns false
		/// before any cell is touched, leaving listVarR empty.
		/// </summary>
		public bool LoadDataFromProgram(string szPathFile,out VariableList listVarR)
		{
			object tabella	= null;
			string descrizioneL="",descrizioneF="",numLama="",alfaLama="";
			string numPezzi="1";
			string zAttacco="",utensileAttacco="",codice="",utensileLama="",pezzoRuotato="";
			string tempPrg="",tempAtt="",tempCiclo="",testaTaglio="";
			int errore;
			short unitF=0; 
			double lung=0,alt = 0,prof=0,offX=0,offY=0,offZ=0;
			listVarR = new VariableList ();
			List<FieldSpec> fieldSpecs = new List<FieldSpec>();

			if(Path.GetExtension(szPathFile).ToUpper(CultureInfo.InvariantCulture).Equals(".TCN") || Path.GetExtension(szPathFile).ToUpper(CultureInfo.InvariantCulture).Equals(".CNC"))
			{
				errore = CadOptiClass.ReadDataField(szPathFile,ref descrizioneL,ref descrizioneF,ref numLama ,ref zAttacco ,ref utensileAttacco,ref codice  ,ref utensileLama,ref pezzoRuotato,ref tempPrg,ref tempAtt,ref tempCiclo,ref testaTaglio);
			}
			else
			{
				CadOptiClass.InitMode();
				numLama="0";
				errore = CadOptiClass.Optmize(szPathFile,descrizioneL,alfaLama,numPezzi,numLama,zAttacco,utensileAttacco,codice,utensileLama,ref testaTaglio,ref tabella);
			}

			if(errore != 0)return false;

			if(zAttacco == string.Empty)
				CadOptiClass.GetDims(tabella, out unitF, out lung, out alt, out prof);
			else
				CadOptiClass.GetDims(zAttacco, out unitF, out lung, out alt, out prof);

			CadOptiClass.GetOffset(utensileAttacco,out offX, out offY, out offZ );

			VariableList listVar;

			listVar = CadOptiClass.GetVarsR (utensileLama);

			// Real and integer variables are kept only when their value passes
			// IsValidNumericValue. String variables are always kept, and any other kind is
			// dropped.
			foreach(Variable item in listVar)
			{
				if((item.KindOf == enVarType.varREAL && Conversion.IsValidNumericValue(item.Value) )|| (item.KindOf == enVarType.varINTEGER && Conversion.IsValidNumericValue(item.Value))||  item.KindOf == enVarType.varSTRING)//if string type is also passed to listVarR
					listVarR.Add(item);
			}

			int posV;
			int indice=0;

			
			// Kept variables fill the variable columns in order, with the n-th one going to
			// FindVarPosition(n). When that gives -1, the variable gets no column and no caption
			// entry. varCaptions and varCount are appended to, not reset.
			foreach(Variable item in listVarR)
			{
				posV = ColumnData.FindVarPosition(indice++);
				if(posV != -1)
				{
					varCaptions+=item.number+"="+item.Description+"||";
					this.cells[posV].header = item.Description;
					varCount++;
					this.cells[posV].disabled = false;
					// The column type follows the variable's kind, and the value is converted with
					// that type.
					switch(item.KindOf)
					{
						case enVarType.varREAL:
							this.cells[posV].type = "Double";
							break;						
						case enVarType.varINTEGER:
							this.cells[posV].type= "Int32";
							break;
						case enVarType.varSTRING:
							this.cells[posV].type= "String";
							break;
					}
					this.cells[posV].value = TypeConversion.StringToValue(this.cells[posV].type,item.Value,this.cells[posV].column.decimals);
				}
			}

			if(ColumnData.FileDescriptionColKey != -1 )
				this.cells[ColumnData.FileDescriptionColKey].value=descrizioneF;

			// Combo unit columns store ComboItems[unitF] and the tag unitF + 1, matching the
			// 1-based tags that Read uses. For example, unitF 0 gives the first item and tag 1.
			// Plain unit columns store unitF itself.
			if(ColumnData.FileUnitColKey != -1)
			{
				if(this.cells[ColumnData.FileUnitColKey].column.msgStart != 0)
				{
					this.cells[ColumnData.FileUnitColKey].value=this.cells[ColumnData.FileUnitColKey].column.ComboItems[unitF];
					this.cells[ColumnData.FileUnitColKey].tag=unitF + 1;
				}
				else
					this.cells[ColumnData.FileUnitColKey].value=unitF;
			}

			// Each dimension and offset column is filled only when its key is not -1.
			if(ColumnData.LengthColKey != -1)
				this.cells[ColumnData.LengthColKey].value=(lung);

			if(ColumnData.HeightColKey != -1)
				this.cells[ColumnData.HeightColKey].value=(alt);

			if(ColumnData.DepthColKey != -1)
				this.cells[ColumnData.DepthColKey].value=(prof);

			if(ColumnData.OffsetXColKey != -1)
				this.cells[ColumnData.OffsetXColKey].value=(offX);

			if(ColumnData.OffsetYColKey != -1)
				this.cells[ColumnData.OffsetYColKey].value=(offY);

			if(ColumnData.OffsetZColKey != -1)
				this.cells[ColumnData.OffsetZColKey].value=(offZ);

			this.fullFileName=szPathFile;

			return true;
		}		

		/// <summary>
		/// Joins every cell as "key=value;". Variable cells use "@" plus the variable number taken
		/// from varCaptions, and other cells use "#" plus the column data type. Null values become
		/// "0" for Double and Int32 columns and "" otherwise.
		/// </summary>
		public string GetRowData()
		{
			StringBuilder valori = new StringBuilder("");

			int posCampo = 0;
			// Splitting with None keeps the empty piece after the final "||". The empty check
			// below skips that piece while posCampo still advances.
			string [] variabili =this.varCaptions.Split(new string[]{"||"},StringSplitOptions.None);
			string valore;
			string [] descVar;
			foreach(CellData curCell in this.cells)
			{
				
				if(curCell.value == null)
				{
					if(curCell.column.colType == "Double" || curCell.column.colType == "Int32")
						valore = "0";
					else
						valore = "";
				}
				else
					valore = curCell.value.ToString();

				if(curCell.column.dataType == (int)ColumnData.FIELD_TYPE.CAM_VAR)
				{
					if(posCampo < variabili.Length)
					{
						ColumnData.FindVarPosition(posCampo);
						
						if(variabili[posCampo] != "")
						{
							descVar = variabili[posCampo].Split('=');
							// For example, the caption "12=Width" with value 600 gives "@12=600;".
							valori.Append("@"+descVar[0]+"="+valore+";");
						}
						posCampo ++;
					}
				}
				else if(curCell.column.colType == "Boolean")
				{
					if(curCell.value == null || !((bool)curCell.value) )
						valori.Append("#"+curCell.column.dataType+"=0;");
					else
						valori.Append("#"+curCell.column.dataType+"=1;");
				}
				else if(curCell.column.msgStart != 0)
					valori.Append("#"+curCell.column.dataType+"="+curCell.tag+";");
				else
					valori.Append("#"+curCell.column.dataType+"="+valore+";");
			}
			return valori.ToString();
		}

		public void ClearDisableAndSequenceInfo()
		{
			this.disabledWorks.Clear();
			this.sequencedWscWorks.Clear();
		}


		private string ReduceBenchFileName(string fileName)
		{
			return fileName;
		}

		/// <summary>
		/// List rows, child rows and rows with external bench data write nothing and count as
		/// success. For other rows, each set position is saved with the row index and its 1-based
		/// number. Saving stops at the first failure and returns false.
		/// </summary>
		internal bool SaveBanch(BenchPosition benchData,XmlWriter writer)
		{
			if (this.islist || this.isChild)
				return true;
            if (rowBenchData != null && !ExternalBenchData)
			{
				for (int ix = 0; ix < rowBenchData.Length; ix++)
				{
					if (rowBenchData[ix] != null)
					{
						if (!benchData.SaveBench(writer, rowBenchData[ix], index, ix + 1))
							return false;
					}
				}
			}
			return true;
		}	


		#region IComparable Members


		/// <summary>
		/// Orders rows by descending index, using the father's index for a child, so a family stays
		/// together. Within a family, children come before the father, higher child index first.
		/// For example, indexes 3 and 5 give 1, which places 5 first. The argument must be a
		/// RowData, and every child needs a father.
		/// </summary>
		public int CompareTo(object y)
		{
			RowData x = this;
			RowData yR = (RowData)y;

			int xIndex;

			if(x.isChild)
				xIndex = x.father.index;
			else
				xIndex = x.index;

			int yIndex;

			if(yR.isChild)
				yIndex = yR.father.index;
			else
				yIndex = yR.index;
		
			if(xIndex < yIndex)
				return 1;
			else if(xIndex == yIndex)
			{
				if(x.isChild && !yR.isChild)
					return -1;

				if(!x.isChild && yR.isChild)
					return 1;

				if(x.isChild && yR.isChild)
				{
					if(x.index > yR.index)
						return -1;
					else if(x.index < yR.index)
						return 1;
					else
						return 0;
				}
				return 0;
			}
			return -1;
		}

		#endregion
		#endregion
	}
	#endregion
}
