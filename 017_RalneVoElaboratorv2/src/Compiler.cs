/*
 * Turns the input work records of a piece program into an ordered list of machine output records,
 * and can cache that list in a compiled binary file. A caller first loads the piece with
 * LoadPieceInfo and one of the LoadMxPezzoIn overloads. Compile then sets offsets and runs
 * CreateMxPezzoOut, which filters by machine, validates holes, runs matching and hands each record
 * to a static helper such as Milling or Drilling. It then arranges the output, wraps it in loading
 * and unloading records, and writes binary and text copies. The helpers are static and receive
 * their language, technology, program info and side tables from this class, so constructing a
 * Compiler rebinds that shared state. Failures return false and leave the message in
 * pgmInfo.compileError, where $1 and $2 are replaced by the failing record's side and progressive
 * number.
 */
using System;
using System.Collections.Generic;

using RalneVo.ClassLibraries;
using System.Collections;
using System.IO;
using RalneVo.Share.v2;
using RalneVo.DBConf.v2;
using RalneVo.Ini.v2;

namespace RalneVo.Elaborator.v2
{
	/// <summary>
	/// Holds the input list, output list and work table for one piece, plus the stage timings. The
	/// lists are cleared and refilled rather than replaced, because Arrangement keeps a reference
	/// to this same mxPezzoOut instance.
	/// </summary>
	internal class Compiler {
		// puntatori alle classi esterne
		private Optimize _optimize;
		/// <summary>
		/// Supplies the GetMessage lookups used to build compileError texts, and is also handed to
		/// the static compile helpers.
		/// </summary>
		private PrinefenLanguage _lang;
		/// <summary>
		/// Shared program state: file names, compile flags, offsets, order mode and compileError,
		/// which the failure paths write.
		/// </summary>
		private ProgramInfo _pgmInfo;
		private Piece _piece; // contiene : pezzo, matching, record strutturato

		/// <summary>
		/// Runs matching for DoMatching. It is built once in the constructor from the same
		/// Optimize.
		/// </summary>
		private Matching _matching;
		/// <summary>
		/// Reorders mxPezzoOut in place. It receives the list instance at construction, so
		/// mxPezzoOut must not be reassigned.
		/// </summary>
		private Arrangement _arrangement;
		/// <summary>
		/// Technology parameters: the SaveCompile flag, the offset routines and the machine limits
		/// read by the start-record checks.
		/// </summary>
		private Technology _tecno;

		/// <summary>
		/// Set by CheckFace when a record with a side above 1000 is remapped for the matching
		/// customer type. It is passed to Arrangement together with the index range below.
		/// </summary>
		private bool bFoundFace0;
		/// <summary>
		/// Output index of the first remapped record. It is taken from mxPezzoOut.Count when
		/// CheckFace runs, so it does not count the loading records inserted at the end.
		/// </summary>
		private int nIndexStartFace0;
		/// <summary>
		/// Output index of the last remapped record, forming an inclusive range with the start.
		/// Example: remapped records compiled at positions 3 and 7 give start 3 and end 7.
		/// </summary>
		private int nIndexEndFace0;

		// elenco dei profili in ingresso al compilatore
		internal List<RecMxPezzoIn> mxPezzoIn;

		/// <summary>
		/// Object form of the input. It is filled instead of mxPezzoIn when LoadMxPezzoIn is called
		/// with readOnlyMxObject true.
		/// </summary>
		internal object mxPezzoInObject;

		// elenco delle forature/fresature in uscita dal compilatore
		internal List<RecMxPezzoOut> mxPezzoOut;

		// tabella contenente le lavorazioni relative al pezzo
		internal List<RecOperaTab> mxPezzoTab;

		// elenco dei profili di ogni lato
		internal Hashtable sideInfoList;

		/// <summary>
		/// Per-side custom data filled by the piece loader. Among the static helpers, only Milling
		/// receives it.
		/// </summary>
		internal Hashtable sideCustom;

		// tempi di caricamento, matching, compilazione, salvataggio
		private TimeSpan _arrangeTime = new TimeSpan(0);  
		/// <summary>
		/// Each duration is written by its own stage, and _arrangeTime holds the time measured
		/// around DoMatching. A stage that fails or is skipped keeps the value from the previous
		/// run.
		/// </summary>
		private TimeSpan _loadPieceInfoTime = new TimeSpan(0); 
		private TimeSpan _loadMxPezzoInTime = new TimeSpan(0); 
		private TimeSpan _compileTime = new TimeSpan(0); 
		private TimeSpan _saveMxPezzoOutTime = new TimeSpan(0); 
		private TimeSpan _saveMxPezzoOutTextTime = new TimeSpan(0);

        /// <summary>
        /// Header that describes the current input. Compile compares it with the header stored in
        /// the compiled file to decide whether the cached output can be reused; this object also
        /// performs the binary read and write.
        /// </summary>
        internal HeaderCompile _headerCompile = new HeaderCompile();

		/// <summary>
		/// Captures the Optimize collaborators, allocates the lists once and wires the static
		/// helpers. The capacities only presize the lists, and later loads clear these same
		/// instances.
		/// </summary>
		public Compiler(Optimize optimize) {
			// assegno i puntatori alle classi esterne
			this._optimize = optimize;
			this._lang = optimize.lang;
			this._pgmInfo = optimize.pgmInfo;
			this._piece = optimize.piece;
			this._tecno = optimize.tecno;

            this.mxPezzoOut = new List<RecMxPezzoOut>(1000);
            this.mxPezzoTab = new List<RecOperaTab>(1000);
			this.sideInfoList = new Hashtable(100);
            this.sideCustom = new Hashtable(100);

			this._matching = new Matching(_optimize);
			// Arrangement is created after mxPezzoOut exists because it keeps that list reference
			// for every later Arrange call.
			this._arrangement = new Arrangement(mxPezzoOut, _pgmInfo);

			// assegno i puntatori alle classi di gestione fatti
            Aggregat.Language = this._lang;
            // These are static properties, so each assignment is process-wide: constructing a
            // second Compiler rebinds the helpers to its own language, technology and program
            // info.
            Aggregat.Technology = this._tecno;
            Drilling.Language = this._lang;
            Drilling.Technology = this._tecno;
            Drilling.ProgramInfo = _pgmInfo;
            FiveAxis.Language = this._lang;
            FiveAxis.Technology = this._tecno;
            FiveAxis.ProgramInfo = _pgmInfo;
            Milling.Language = this._lang;
            Milling.Technology = this._tecno;
			Milling.ProgramInfo = _pgmInfo;
            Sawing.Language = this._lang;
            Sawing.Technology = this._tecno;
            Sawing.ProgramInfo = _pgmInfo;
            Rapid.Language = this._lang;
            Rapid.Technology = this._tecno;
            Rapid.ProgramInfo = _pgmInfo;
            Inserting.Language = this._lang;
            Inserting.Technology = this._tecno;
            Inserting.ProgramInfo = _pgmInfo;
            Maschiatura.Language = this._lang;
            Maschiatura.Technology = this._tecno;
            Maschiatura.ProgramInfo = _pgmInfo;
            Measure.Language = this._lang;
            Measure.Technology = this._tecno;
			Measure.ProgramInfo = _pgmInfo;

			// Side tables are bound here and bound again at the start of Compile.
			SetSideInfoList();
		}

		#region public property

		/// <summary>
		/// Read-only views of the stage timings. Each value is a wall-clock difference between two
		/// DateTime.Now readings.
		/// </summary>
		public TimeSpan ArrangeTime {
			get {
				return this._arrangeTime;
			}
		}
		public TimeSpan LoadPieceInfoTime {
			get {
				return this._loadPieceInfoTime;
			}
		}
		public TimeSpan LoadMxPezzoInTime {
			get {
				return this._loadMxPezzoInTime;
			}
		}
		public TimeSpan CompileTime {
			get {
				return this._compileTime;
			}
		}
		public TimeSpan SaveMxPezzoOutTime {
			get {
				return this._saveMxPezzoOutTime;
			}
		}
		public TimeSpan SaveMxPezzoOutTextTime {
			get {
				return this._saveMxPezzoOutTextTime;
			}
		}
		#endregion

		#region public method

		/// <summary>
		/// Clears every list, then loads the piece data if pgmName is non-empty and names an
		/// existing file. Otherwise it returns false with a not-opened message.
		/// </summary>
		public bool LoadPieceInfo() {
			ResetAllTimer();

			DateTime t1 = DateTime.Now;

			this._piece.ClearMxPezzoIn();
			this.mxPezzoOut.Clear();
			this.mxPezzoTab.Clear();
			this.sideInfoList.Clear();
			this.sideCustom.Clear();

			// An empty name is rejected before File.Exists is called, and both failures produce
			// the same message with the name appended.
			if ( this._pgmInfo.pgmName != "" && File.Exists(this._pgmInfo.pgmName) ) {
				//Carico DatiPezzo
				if ( this._piece.LoadPieceInfo( ) == false ) {
					// A message already set by the piece loader is kept; the generic text is
					// written only when compileError is empty.
					if( this._pgmInfo.compileError == string.Empty ) {
						this._pgmInfo.compileError = _lang.GetMessage(WscMessageID.MSG_ELABORATOR_PIECE_NOT_OPENED) + " " + this._pgmInfo.pgmName;
					}
					return false;
				}
			} else {
				this._pgmInfo.compileError = _lang.GetMessage(WscMessageID.MSG_ELABORATOR_PIECE_NOT_OPENED) + " " + this._pgmInfo.pgmName;
				return false;
			}
        
			// The timing is stored only on success; the failing returns leave the previous value.
			this._loadPieceInfoTime = DateTime.Now - t1;

			return true;
		}

		/// <summary>
		/// Loads the object form of the input, with computeRF true, into mxPezzoInObject.
		/// </summary>
		public bool LoadMxPezzoInObject() {
			return LoadMxPezzoIn(true, true);
		}

		public bool LoadMxPezzoIn() {
			return LoadMxPezzoIn(true, false);
		}

		public bool LoadMxPezzoIn(bool computeRF) {
			return LoadMxPezzoIn(computeRF, false);
		}

		/// <summary>
		/// Clears all lists and asks the piece to load the program file, filling sideInfoList and
		/// sideCustom. It then publishes either the list form or the object form, depending on
		/// readOnlyMxObject; computeRF and pgmInfo.compileWithNames are passed through.
		/// </summary>
		public bool LoadMxPezzoIn(bool computeRF, bool readOnlyMxObject) {
			DateTime t1 = DateTime.Now;

			this._piece.ClearMxPezzoIn();
			this.mxPezzoOut.Clear();
            this.mxPezzoTab.Clear();
			this.sideInfoList.Clear();
            this.sideCustom.Clear();

			if ( File.Exists(this._pgmInfo.pgmName) ) {
				// A false return from the piece is passed on without setting compileError here.
				if ( this._piece.LoadMxPezzoIn(this._pgmInfo.pgmName, this.sideInfoList, computeRF, readOnlyMxObject, this._pgmInfo.compileWithNames,this.sideCustom) == false ) {
					return false;
				}
			} 
			else {
				this._pgmInfo.compileError = _lang.GetMessage(WscMessageID.MSG_ELABORATOR_NOT_OPENED) + " " + this._pgmInfo.pgmName;
				return false;
			}

			// Only one of the two fields is assigned; when the object form is loaded, mxPezzoIn is
			// not reassigned.
			if( !readOnlyMxObject )
				this.mxPezzoIn = this._piece.MxPezzoIn;
			else
				this.mxPezzoInObject = this._piece.MxPezzoInObject;

			this._loadMxPezzoInTime = DateTime.Now - t1;

			return true;
		}
		
		/// <summary>
		/// Forwards the list of disabled work numbers to the piece. Nothing happens when _piece is
		/// null.
		/// </summary>
		public void RemoveDisabledWorks(List<int> disabledWorksNames){
			if(this._piece != null)
				this._piece.RemoveDisabledWorks(disabledWorksNames);
		}

		/// <summary>
		/// Rebuilds mxPezzoOut in the order of sequencedWorks, but only when orderMode is 4.
		/// Leading records with CodOp 1 or 2 stay first, then each work's records are moved as a
		/// group in the order given. The pass stops at the first record with CodOp 32000, which is
		/// appended last; records still after it are not copied into the result.
		/// </summary>
		internal bool ReSequenceWorks(List<int> sequencedWorks)
		{
			int i=0;
			// _temp collects the new order while mxPezzoOut is emptied as records move over.
			List<RecMxPezzoOut> _temp = new List<RecMxPezzoOut>();
			
			// Any other order mode, or an empty list, leaves mxPezzoOut untouched and reports
			// success.
			if (this._pgmInfo.orderMode != 4)
				return true;

			if (this.mxPezzoOut.Count == 0)
				return true;

			//Begin break (no look at first works)
			while((this.mxPezzoOut[0].CodOp == 1) || (this.mxPezzoOut[0].CodOp == 2))
			{
				// Leading records with CodOp 1 or 2 are moved over unchanged and are never matched
				// against sequencedWorks.
				_temp.Add(this.mxPezzoOut[0]);
				this.mxPezzoOut.RemoveAt(0);

				if (this.mxPezzoOut.Count == 0)
					return true;
			}
			//End break (no look at first works)

			try
			{
				while (this.mxPezzoOut.Count>0)
				{
					if(this.mxPezzoOut[0].CodOp == 32000)
					{
						_temp.Add(this.mxPezzoOut[0]);
						this.mxPezzoOut.RemoveAt(0);
						break;
					}

					// iPrev lets the loop detect that no record matched sequencedWorks[i]. That
					// case throws, so the catch reports unknown works.
					int iPrev = i;
					//itero per tutta la lissta finché non trovo il numero di lavoro "i" della lissta che mi da il client
					for(int j=0;j<this.mxPezzoOut.Count;j++)
					{
						// Records are matched on their S work number. Once one is found, the
						// following records with the same S are removed at index j, and each
						// removal shifts the next record into place. Only that adjacent run is
						// moved for this sequence entry.
						if(this.mxPezzoOut[j].S==sequencedWorks[i])
						{
							//after found the first piece of the work "i", search all of another pieces
							while(this.mxPezzoOut[j].S== sequencedWorks[i])
							{
								_temp.Add(this.mxPezzoOut[j]);
								this.mxPezzoOut.RemoveAt(j);
							}
							j--;

							i++;
							break;
						}
					}
					if (i == iPrev)
						throw new InvalidOperationException();
				}
			}catch
			{
				// Any exception raised in the loop, including an index past the end of
				// sequencedWorks, ends here and is reported with this one message.
				this._pgmInfo.compileError = _lang.GetMessage("!308 Unknown Works Found. Piece sequences can't be modified in WSC.");
				return false;
			}

			// Clear and AddRange keep the same list instance, which Arrangement holds.
			this.mxPezzoOut.Clear();
			this.mxPezzoOut.AddRange(_temp);

			return true;
		}

		/// <summary>
		/// Runs matching for the first machine and returns its result. CreateMxPezzoOut treats a
		/// positive value as the 1-based index of the failing input record.
		/// </summary>
		public int DoMatching() {
			DateTime t1 = DateTime.Now;
			int nMatchingResult = this._matching.DoMatch( this._tecno.firstMachineID , this._lang);
			// The duration is stored in _arrangeTime and exposed as ArrangeTime.
			this._arrangeTime = DateTime.Now - t1;
			return nMatchingResult;
		}

		/// <summary>
		/// Produces mxPezzoOut for the loaded input. It reuses the compiled binary file when that
		/// file's header matches; otherwise it compiles and can save binary and text copies. The
		/// compile time is recorded in finally, so the early returns are timed too.
		/// </summary>
		public bool Compile() {
			DateTime t1 = DateTime.Now;

			// Rebinds the helpers' side tables to this instance's Hashtables, so the statics refer
			// to this object's tables even if another Compiler was constructed since.
			SetSideInfoList();
			
      try
      {
                // Fresh header that receives the header stored in the compiled file, for
                // comparison with _headerCompile.
                HeaderCompile _fileheadercompile = new HeaderCompile();

        if (_tecno.SaveCompile)
        {
          // The expected header is built from the current input and program info. The && chain
          // stops at the first failing step, so a missing file, an unreadable header, a mismatch
          // or a failed binary read all fall through to a full compile.
          this._headerCompile.AssignHeader(this.mxPezzoIn, this._pgmInfo);

          if (System.IO.File.Exists(this._pgmInfo.pgmCompiledName)
            && _fileheadercompile.ReadHeader(_pgmInfo.pgmCompiledName) 
            && HeaderCompile.IsCompiledHeaderEqual(_fileheadercompile, this._headerCompile) //header aggiornato
            && _headerCompile.ReadMxPezzoOutBinary(this._pgmInfo.pgmCompiledName, this.mxPezzoOut))
          {
            // Cache hit: mxPezzoOut now holds the stored records and nothing else runs, although
            // the finally block still records the time.
            return true;
          }
        }

        // Relative offset mode is set before CreateMxPezzoOut runs, because its start-record
        // checks read pgmOffsetTotal.
        this._tecno.SetOffsetExeField(this._pgmInfo, (int)OffsetMode.OFFSET_RELATIVE);
        this._tecno.CalcolateTotalOffset(this._pgmInfo, (int)OffsetMode.OFFSET_RELATIVE);

        // CheckFace accumulates the face-zero state across calls, so that state is reset before
        // each compile.
        ResetFace0Infos();

        // memorizzo l'elenco dei profili
        if (CreateMxPezzoOut() == true)
        {
          if (this._tecno.SaveCompile)
          {
            DateTime t2 = DateTime.Now;

            // A failed write makes the whole compile fail, even though mxPezzoOut has already been
            // built.
            if (!this._headerCompile.WriteMxPezzoOutBinary(this._pgmInfo.pgmCompiledName, this.mxPezzoOut))
            {
                this._pgmInfo.compileError = "failed to save compiled file:" + this._pgmInfo.pgmCompiledName;
                return false;
            }

            // calcolo il tempo di salvataggio dell'elenco dei profili
            this._saveMxPezzoOutTime = DateTime.Now - t2;
          }
      
          if ( this._optimize.DebugActive == true ) {
            DateTime t3 = DateTime.Now;
            // The debug text dump goes to the report directory. A simulated system uses a separate
            // file name, so simulated and real runs write different files.
            string directoryName = PrinefenIni.GetDirReport() + "\\MXPEZZOOUT.TXN";
            if ( Optimize.SimulatedSystem ) {
              directoryName = PrinefenIni.GetDirReport() + "\\MXPEZZOOUT_SIMULATION.TXN";
            }
            RecMxPezzoOut.WriteMxPezzoOutText(directoryName, this.mxPezzoOut, this._pgmInfo);
            // calcolo il tempo di salvataggio dell'elenco dei profili - Testo
            this._saveMxPezzoOutTextTime = DateTime.Now - t3;
          }

          //Cad-Expert outils
          if ( this._optimize.CompactEnabled == true ) {

            FileInfo fileInfo = new FileInfo(this._pgmInfo.pgmName);

            // Strips the extension from the file name. For "PANEL.TCN", Length 9 minus Extension
            // length 4 gives Remove(5, 4), which leaves "PANEL".
            string name = fileInfo.Name.Remove(fileInfo.Name.Length - fileInfo.Extension.Length, fileInfo.Extension.Length);
            // Mirror compile mode selects the .TXM extension; every other mode selects .TXN.
            string extension = (this._pgmInfo.compileMode == AreaMode.Area_Mirror) ? ".TXM" : ".TXN";
            string directory = this._optimize.DriveCompact + @"Albatros\Product\";
            string fileName = directory + name + extension;

            // The target directory under DriveCompact is created when it does not exist yet.
            if ( !Directory.Exists(directory) )
              Directory.CreateDirectory(directory);

            RecMxPezzoOut.WriteMxPezzoOutText(fileName, this.mxPezzoOut, this._pgmInfo, false);
          }
        
        }
        else {
          return false;
        }
      }
			finally {				
				this._compileTime = DateTime.Now - t1;
			}

			return true;
		}

		/// <summary>
		/// Builds the work table from the input list, not from mxPezzoOut.
		/// </summary>
		public bool CreateWorkTab() {
			return RecOperaTab.CreateWorkTab(this.mxPezzoIn, this.mxPezzoTab, this.sideInfoList, this._optimize.pgmInfo, this._optimize.lang,  this._tecno );
		}

		/// <summary>
		/// Reads mxPezzoOut, so it needs a completed compile, unlike CreateWorkTab, which reads the
		/// input list.
		/// </summary>
		internal bool Add4AxisAndWrapProfileToWorkTab() {
			return RecOperaTab.Add4AxisAndWrapProfileToWorkTab( this.mxPezzoOut, this.mxPezzoTab, this.sideInfoList, this._optimize.pgmInfo, this._optimize.lang,  this._tecno);
		}

		/// <summary>
		/// Replaces mxPezzoTab with the list returned for the current output order; unlike
		/// mxPezzoOut, this field may be reassigned.
		/// </summary>
		internal void ReSequenceWorkTab() {
			this.mxPezzoTab = RecOperaTab.ReSequenceWorkTab(this.mxPezzoOut, this.mxPezzoTab);
		}
		/// <summary>
		/// Loads the records of the given compiled file into mxPezzoOut; unlike Compile, no header
		/// comparison is made here.
		/// </summary>
		public bool ReadMxPezzoOutBinary(string fileName) {
			return this._headerCompile.ReadMxPezzoOutBinary(fileName, this.mxPezzoOut);
		}

		/// <summary>
		/// Encodes one tool number as a single bit spread over five words: tool n sets bit (n-1)
		/// mod 32 in word (n-1)/32. Tool 5 gives word 0 = 16, and tool 40 gives word 1 = 2^7 = 128.
		/// Tools of 0 or less, or above 160, leave all five words at zero.
		/// </summary>
		public static int [] MakeToolsBitMask( RecMxPezzoIn rec ) {
			int [] toolsBit  = new int [5];        
			if ( rec.Tool > 0 ) {
				if ( rec.Tool <= 32 ) {
					toolsBit [0] =  (int) Math.Pow(2, rec.Tool - 1);
				} 
				else if ( rec.Tool > 32  && rec.Tool <= 64 ) {
					toolsBit [1] = (int) Math.Pow(2, rec.Tool - 33);
				}
				else if ( rec.Tool > 64  && rec.Tool <= 96 ) {
					toolsBit [2] = (int) Math.Pow(2, rec.Tool - 65);
				}
				else if ( rec.Tool > 96 && rec.Tool <= 128 ) {
					toolsBit [3] = (int) Math.Pow(2, rec.Tool - 97);
				}
				else if ( rec.Tool > 128 && rec.Tool <= 160 ) {
					toolsBit [4] = (int) Math.Pow(2, rec.Tool - 129);
				}
			}
			return toolsBit;
		}

		#endregion
        // gestisco le facciate a zero
        private void CheckFace(ref short nFace, int nRec)
        {            
            // Applies only to the matching customer type. A side above 1000 marks a face-zero
            // record: the 1000 offset is removed in place through ref, and the output index range
            // is widened. Example: side 1003 at output index 4 becomes side 3, and if it is the
            // first such record, start and end are both 4.
            if (nFace > 1000 && Optimize.customerID == CustomerType.Bratelix)
            {
                nFace = (nFace > 1000) ? (short)(nFace - 1000) : nFace;

                // The start index is taken only on the first hit after ResetFace0Infos, while the
                // end index moves with every hit.
                nIndexStartFace0 = (!bFoundFace0) ? nRec : nIndexStartFace0;

                bFoundFace0 = true;
                nIndexEndFace0 = nRec;
            }
        }

        // inizializzo gli indici per gestire le facciate a zero
        private void ResetFace0Infos()
        {
            bFoundFace0 = false;

            nIndexStartFace0 = 0;
            nIndexEndFace0 = 0;
        }

        #region private method

	    /// <summary>
	    /// Points the static helpers at this instance's side tables. Aggregat gets none, and only
	    /// Milling gets sideCustom.
	    /// </summary>
	    private void SetSideInfoList() {
            Drilling.SideInfoList = this.sideInfoList;
            FiveAxis.SideInfoList = this.sideInfoList;
			Milling.SideInfoList = this.sideInfoList;
            Milling.SideCustom = this.sideCustom;
			Sawing.SideInfoList = this.sideInfoList;
			Rapid.SideInfoList = this.sideInfoList;
			Inserting.SideInfoList = this.sideInfoList;
			Maschiatura.SideInfoList = this.sideInfoList;
			Measure.SideInfoList = this.sideInfoList;
		}

		// metodi di reset
		private void ResetAllTimer() {	
		}

        /// <summary>
        /// Copies the five sequence fields from the input record to the output record with int
        /// casts. ReSequenceWorks later matches on S.
        /// </summary>
        private void CompileSequenceFields(RecMxPezzoIn rec, RecMxPezzoOut item)
        {
            item.S = (int)rec.FieldS;
            item.S1 = (int)rec.FieldS1;
            item.S2 = (int)rec.FieldS2;
            item.S3 = (int)rec.FieldS3;
            item.S4 = (int)rec.FieldS4;
        }

		/// <summary>
		/// Arranges mxPezzoOut in place. It is called before the loading and unloading records are
		/// added, so the face-zero indices still line up with the list.
		/// </summary>
		private void ArrangeMxPezzoOut() {
			this._arrangement.Arrange(bFoundFace0 , nIndexStartFace0, nIndexEndFace0);
		}

		/// <summary>
		/// Collects T[0] of each set, profile, saw and five-axis profile record, plus T[1] when it
		/// is positive, into a T queue, and pairs each entry with that record's T[9] in an M queue.
		/// The first ten tools go to loadingRec.T[0..9], and the paired values fill M1, M2 and M3
		/// and then T[10..16]. Any remaining pairs are handed out afterwards to the same record
		/// kinds, in list order.
		/// </summary>
		private void FillFirst10Tools( RecMxPezzoOut loadingRec ) {
			Queue<int> T = new Queue<int>(1000);
			Queue<int> M = new Queue<int>(1000);
			// Example: a record with T[0]=4, T[1]=6, T[9]=2 and a record with T[0]=8, T[9]=3 give
			// T 4,6,8 and M 2,2,3. So loadingRec.T[0..2] = 4,6,8, M1..M3 = 2,2,3, and nothing is
			// left for the second pass.
			foreach ( RecMxPezzoOut rec in this.mxPezzoOut ) {
				if ( rec.CodOp == (short) WscVocabulary.OPERA_SET
					|| rec.CodOp == (short) WscVocabulary.OPERA_PROFILE 
					|| rec.CodOp == (short) WscVocabulary.OPERA_SAW 
					|| rec.CodOp == (short) WscVocabulary.OPERA_FIVE_AXIS_PROFILE ) {
					T.Enqueue(rec.T[0]);
					M.Enqueue(rec.T[9]);
                    if (rec.T[1] > 0)
                    {
                        T.Enqueue(rec.T[1]);
                        M.Enqueue(rec.T[9]);
                    }
				}
			}
			// Each queue gives up at most ten values here (10 tools; 3+7 paired values). Their
			// counts therefore stay equal, and the paired M.Dequeue calls below never run out
			// before T does.
			for ( int i = 0 ; i < 10 ; i ++ ) {
				if ( T.Count > 0 ) {
					loadingRec.T[i] = T.Dequeue();
				}
			}
            if (M.Count > 0) loadingRec.M1 = M.Dequeue();
			if ( M.Count > 0 ) loadingRec.M2 = M.Dequeue();
			if ( M.Count > 0 ) loadingRec.M3 = M.Dequeue();
			for ( int i = 0 ; i < 7 ; i ++ ) {
				if ( M.Count > 0 ) {
					loadingRec.T[10 +i] = M.Dequeue();
				}
			}
			// The second pass hands out the tools beyond the tenth, starting again from the first
			// qualifying record.
			foreach ( RecMxPezzoOut rec in this.mxPezzoOut ) {
				if ( T.Count == 0 ) {
					break;
				}
				if ( rec.CodOp == (short) WscVocabulary.OPERA_SET
					|| rec.CodOp == (short) WscVocabulary.OPERA_PROFILE 
					|| rec.CodOp == (short) WscVocabulary.OPERA_SAW 
					|| rec.CodOp == (short) WscVocabulary.OPERA_FIVE_AXIS_PROFILE ) {
					if ( rec.CodOp == (short) WscVocabulary.OPERA_SET
						|| rec.CodOp == (short) WscVocabulary.OPERA_PROFILE 
						|| rec.CodOp == (short) WscVocabulary.OPERA_SAW ) {
						// Set, profile and saw records receive the values on the last element of
						// their profileList, which must not be empty. Five-axis profiles store
						// them on the record itself, in T[14]/T[11] and T[15]/T[12].
						RecMxPezzoOut primoProfiloRec = rec.profileList[rec.profileList.Count - 1];
						primoProfiloRec.Gint1 = T.Dequeue();
						primoProfiloRec.T[16] = M.Dequeue();
                        if (primoProfiloRec.T[1] > 0 && T.Count > 0)
                        {
                            primoProfiloRec.Gint2 = T.Dequeue();
                            primoProfiloRec.T[17] = M.Dequeue();
                        }
					}
					else {
						RecMxPezzoOut primoProfiloRec = rec;
						primoProfiloRec.T[14] = T.Dequeue();
						primoProfiloRec.T[11] = M.Dequeue();
                        if (primoProfiloRec.T[1] > 0 && T.Count > 0)
                        {
                            primoProfiloRec.T[15] = T.Dequeue();
                            primoProfiloRec.T[12] = M.Dequeue();
                        }
					}
				}
			}
		}
		
		/// <summary>
		/// Builds mxPezzoOut from mxPezzoIn in four stages: optional machine filtering, a
		/// validation pass that also copies sequence fields to segments, matching, and the compile
		/// loop. It finishes by arranging the list, filling the loading record's tools, and
		/// wrapping the list with loading and unloading records. Any exception becomes an
		/// "Unexpected error" compileError.
		/// </summary>
		private bool CreateMxPezzoOut() {
			bool ret;
			bool hasThroughBlindExtHoles;         
			RecMxPezzoIn mxPezzoInPrecedente = null;

			try 
			{
				this.mxPezzoOut.Clear();

				//cerco i fori ciechi che non sonpo in sega
				hasThroughBlindExtHoles = false;

				// A nonzero forMachine removes the records of other machines before anything else
				// reads mxPezzoIn.
				if ( this._pgmInfo.forMachine != 0 ) {
					CompactMxPezzoIn(this._pgmInfo.forMachine);
				}

				foreach ( RecMxPezzoIn rec in this.mxPezzoIn ) {
					if ( rec.CodOp == (short) WscVocabulary.OPERA_DRILL
						|| rec.CodOp == (short) WscVocabulary.OPERA_DRILL_BLIND
						|| rec.CodOp == (short) WscVocabulary.OPERA_HOLE ) {
						// A hole with no tool but a positive ToolFi sets the flag that is later
						// stored in loadingRec.Gint1.
						if ( rec.Tool == 0 && rec.ToolFi > 0) {

							hasThroughBlindExtHoles = true;

							// Sides of 6 or less, and sides 1001..1006, pass directly. Any other
							// side must map through sideInfoList to a similar or parallel side in
							// 1..6: side 12 with NumSimilSide 3 passes, but with both values 0 it
							// fails. A side missing from the table gives null, and the resulting
							// exception is reported by the final catch.
							if ( rec.Side > 6  ) {
								if ( rec.Side <= 1000 || rec.Side > 1006 ) {
									RecMxDefSide infoFaccia = (RecMxDefSide) this.sideInfoList[rec.Side];
									if ( infoFaccia.NumSimilSide <= 0 || infoFaccia.NumSimilSide > 6 ) {
										if ( infoFaccia.NumParalleSide <= 0 || infoFaccia.NumParalleSide > 6  ) {
											this._pgmInfo.compileError = _lang.GetMessage(WscMessageID.MSG_ELABORATOR_NOT_LATERAL_SIDE_SELECTED).Replace( "$1", rec.Side.ToString()).Replace("$2",rec.NProg.ToString());
											return false;
										}
									}	
								}								
							}
						}
					}
					// Set-like records start a contour, and the following LIN and ARC records copy
					// its five sequence fields, so a whole profile shares one work number.
					// Segments that come before any such record keep their own values.
					if ( rec.CodOp == (short) WscVocabulary.OPERA_SET 
						|| rec.CodOp == (short) WscVocabulary.OPERA_PROFILE
						|| rec.CodOp == (short) WscVocabulary.OPERA_SET_FIVE_AXIS
						|| rec.CodOp == (short) WscVocabulary.OPERA_SET_MILL_GENERATRICE
						|| rec.CodOp == (short) WscVocabulary.OPERA_SET_SAW_LIN
						|| rec.CodOp == (short) WscVocabulary.OPERA_SET_SAW_ORIENTED
						|| rec.CodOp == (short) WscVocabulary.OPERA_SAW
						|| rec.CodOp == (short) WscVocabulary.OPERA_SET_FILL_RECTANGLE 
                        || rec.CodOp == (short)WscVocabulary.OPERA_BEGINCONTOUR) {
						mxPezzoInPrecedente = rec;
					} 
					else if (rec.CodOp == (short) WscVocabulary.OPERA_LIN
						|| rec.CodOp == (short) WscVocabulary.OPERA_ARC) {
						if ( mxPezzoInPrecedente != null ) {
							rec.FieldS = mxPezzoInPrecedente.FieldS;
							rec.FieldS1 = mxPezzoInPrecedente.FieldS1;
							rec.FieldS2 = mxPezzoInPrecedente.FieldS2;
							rec.FieldS3 = mxPezzoInPrecedente.FieldS3;
							rec.FieldS4 = mxPezzoInPrecedente.FieldS4;
						}
					}
				}

				// Matching may set compileError itself; its $1/$2 placeholders are then filled
				// from the record at index nume-1.
				int nume = DoMatching();
				if ( this._pgmInfo.compileError != null && this._pgmInfo.compileError != string.Empty ) {
					this._pgmInfo.compileError = this._pgmInfo.compileError.Replace("$1", this.mxPezzoIn[nume - 1].Side.ToString()).Replace("$2", this.mxPezzoIn[nume - 1].NProg.ToString());
					return false;
				}
				// A positive result without a message is the 1-based failing record; for example,
				// nume 5 names mxPezzoIn[4].
				if ( nume > 0 ) {
					this._pgmInfo.compileError = _lang.GetMessage(WscMessageID.MSG_ELABORATOR_MATCHING_FAILED).Replace("$1", this.mxPezzoIn[nume - 1].Side.ToString()).Replace("$2", this.mxPezzoIn[nume - 1].NProg.ToString());
					return false;
				}


				// carichiamo a parte la prima max
				RecMxPezzoOut loadingRec = LoadingUnloading.CompileLoading(this._pgmInfo, this._tecno.currentProgParameters);
				// The block starts with the loading record. Side info records are appended to it
				// during compiling, and the whole block is placed at the front of mxPezzoOut at
				// the end.
				List<RecMxPezzoOut> loadRecList = new List<RecMxPezzoOut>(100);
				loadRecList.Add(loadingRec);

				// Last saw set record; its profileList receives the following saw line and that
				// line's max record.
				RecMxPezzoOut precedenteOfS = null;
				// Current set record. LIN and ARC segments append their output and max records to
				// its profileList.
				RecMxPezzoOut mxPezzoOutMax = null;
				// Previous input record, passed to the saw-line and helical compilers.
				RecMxPezzoIn mxPezzoInHeightPrecedente = null;

				// Previous output record, handed to the set and segment compilers. It starts as
				// the loading record and is replaced by each compiled record or side info record.
				RecMxPezzoOut mxPezzoOutPrecedente = loadingRec;
				// Set by an OPERA_SAW record so that the next OPERA_LIN is compiled as a saw line;
				// it is cleared after that line.
				bool saw_mode = false;

				Milling.MxPezzoIn = this.mxPezzoIn;
				FiveAxis.MxPezzoIn = this.mxPezzoIn;
				for ( int i = 0 ; i < this.mxPezzoIn.Count ;  i ++ ) {
					RecMxPezzoIn precedente = this.mxPezzoIn[i];
					// Only the first OPERA_SET_MILL_GENERATRICE record is handled. FiveAxis
					// advances i to the last record it consumed, and that block is then removed
					// from mxPezzoIn so the main loop does not see it. Example: found at index 3
					// with i returned as 7, RemoveAt(3) runs five times.
					if ( precedente.CodOp == (short) WscVocabulary.OPERA_SET_MILL_GENERATRICE) {
						int nIndexRec = i;
						if ( FiveAxis.CompileSetMillGeneratrice(precedente, ref i ,  ref this._pgmInfo.compileError) == false ) {
							this._pgmInfo.compileError = this._pgmInfo.compileError.Replace("$1", precedente.Side.ToString()).Replace("$2", precedente.NProg.ToString());
							return false;
						}
						for ( int j = nIndexRec ; j <= i ; j ++) {
							this.mxPezzoIn.RemoveAt(nIndexRec);
						}
						break; //Generatrice is the fisrt!!
					}

				}

				// Main dispatch: each input record is compiled by the helper for its CodOp, and
				// the result is appended to mxPezzoOut. A null result ends the compile with the
				// helper's message, whose $1/$2 become the record's side and progressive number.
				for ( int iMxPezzo = 0 ; iMxPezzo < this.mxPezzoIn.Count ;  iMxPezzo ++ ) {
					RecMxPezzoIn mxPezzoIn = this.mxPezzoIn[iMxPezzo];
					RecMxPezzoOut recMxPezzoOut = null;
					RecMxPezzoOut recMxPezzoOutMax = null;
					RecMxPezzoIn nextRec = null;

					// nextRec stays null for the last record.
					if ( iMxPezzo + 1  < this.mxPezzoIn.Count ) {
						nextRec = this.mxPezzoIn[iMxPezzo + 1];
					}

					switch (mxPezzoIn.CodOp) {
						case (int) WscVocabulary.OPERA_DRILL:
						case (int) WscVocabulary.OPERA_DRILL_BLIND:
							// CheckFace runs before the record is added, so the index it stores is
							// the position the new output record will take.
							CheckFace(ref mxPezzoIn.Side, this.mxPezzoOut.Count);

							recMxPezzoOut = Drilling.CompileDrill(mxPezzoIn, ref this._pgmInfo.compileError);		
							if ( recMxPezzoOut == null ) {
								this._pgmInfo.compileError = this._pgmInfo.compileError.Replace("$1", mxPezzoIn.Side.ToString()).Replace("$2", mxPezzoIn.NProg.ToString());
								return false;
							}
							this.mxPezzoOut.Add(recMxPezzoOut);
							break;
						case (int) WscVocabulary.OPERA_HOLE:
							CheckFace(ref mxPezzoIn.Side, this.mxPezzoOut.Count);

							recMxPezzoOut = Drilling.CompileDrillWithDump(mxPezzoIn, ref this._pgmInfo.compileError);
							if ( recMxPezzoOut == null ) {
								this._pgmInfo.compileError = this._pgmInfo.compileError.Replace("$1", mxPezzoIn.Side.ToString()).Replace("$2", mxPezzoIn.NProg.ToString());
								return false;
							}
							this.mxPezzoOut.Add(recMxPezzoOut);
							break;

						case (int) WscVocabulary.OPERA_SET:
						case (int) WscVocabulary.OPERA_SET_FILL_RECTANGLE:
							ProfileLengthCalculation.ResetCalc();
							
							// Set records with a nonzero FourAxisNew, for the matching customer
							// type, go to FiveAxis. It takes iMxPezzo by ref and can advance it
							// past the records it consumes.
							if(mxPezzoIn.FourAxisNew != 0 && Optimize.customerID == CustomerType.Bratelix) {
								CheckFace(ref mxPezzoIn.Side, this.mxPezzoOut.Count);

								recMxPezzoOut = FiveAxis.CompileSetMillWrap(mxPezzoIn , ref iMxPezzo, mxPezzoOutPrecedente, nextRec, ref this._pgmInfo.compileError, ref recMxPezzoOutMax);

								if (recMxPezzoOut == null) {
									this._pgmInfo.compileError = this._pgmInfo.compileError.Replace("$1", mxPezzoIn.Side.ToString()).Replace("$2", mxPezzoIn.NProg.ToString());
									return false;
								}
								this.mxPezzoOut.Add(recMxPezzoOut);
								mxPezzoOutMax = recMxPezzoOut;
								// A fresh profileList starts with each set, and the following
								// segment and max records are appended to it.
								mxPezzoOutMax.profileList = new List<RecMxPezzoOut>();	// per gestione delle variazioni max

								if(recMxPezzoOutMax!=null)
									mxPezzoOutMax.profileList.Add(recMxPezzoOutMax);
							}
							else {
								CheckFace(ref mxPezzoIn.Side, this.mxPezzoOut.Count);

								recMxPezzoOut = Milling.CompileSetMill(mxPezzoIn, iMxPezzo, mxPezzoOutPrecedente, nextRec, ref this._pgmInfo.compileError, ref recMxPezzoOutMax);							
								if (recMxPezzoOut == null) {
									this._pgmInfo.compileError = this._pgmInfo.compileError.Replace("$1", mxPezzoIn.Side.ToString()).Replace("$2", mxPezzoIn.NProg.ToString());
									return false;
								}
								this.mxPezzoOut.Add(recMxPezzoOut);
								mxPezzoOutMax = recMxPezzoOut;
								mxPezzoOutMax.profileList = new List<RecMxPezzoOut>();	// per gestione delle variazioni max

								// The set's qLav becomes the first setup point for
								// ProfileLengthCalculation, which then sums the following lines
								// and arcs.
								ProfileLengthCalculation.AddSetupPoint(0, 0, recMxPezzoOut.qLav);

								if(recMxPezzoOutMax!=null)
									mxPezzoOutMax.profileList.Add(recMxPezzoOutMax);
							}
							break;

						case (int) WscVocabulary.OPERA_PROFILE:
						case (int) WscVocabulary.OPERA_BEGINCONTOUR:
							ProfileLengthCalculation.ResetCalc();

							// Profile records choose a compiler by tool. Tool6 requires a nonzero
							// CRF, and Tool5 requires |QuotaB| = 90; without either tool, the
							// oriented mill compiler is used.
							if ( mxPezzoIn.Tool6 != 0 ) {
								if ( mxPezzoIn.CRF == 0 ) {
									this._pgmInfo.compileError = this._lang.GetMessage(WscMessageID.MSG_ELABORATOR_SET45_ISNOTPERMESSED).Replace("$1", mxPezzoIn.Side.ToString()).Replace("$2",mxPezzoIn.NProg.ToString());
									return false;
								}
								CheckFace(ref mxPezzoIn.Side, this.mxPezzoOut.Count);

								recMxPezzoOut = Milling.CompileSetMill4Axis(mxPezzoIn, iMxPezzo, mxPezzoOutPrecedente, nextRec, ref this._pgmInfo.compileError, ref recMxPezzoOutMax);

								if (recMxPezzoOut == null) {
									this._pgmInfo.compileError = this._pgmInfo.compileError.Replace("$1", mxPezzoIn.Side.ToString()).Replace("$2", mxPezzoIn.NProg.ToString());
									return false;
								}
								this.mxPezzoOut.Add(recMxPezzoOut);
							}
							else {
								if ( mxPezzoIn.Tool5 != 0 ) {
									if ( Math.Abs(mxPezzoIn.QuotaB) != 90 ) {
										this._pgmInfo.compileError = this._lang.GetMessage(WscMessageID.MSG_ELABORATOR_AXISB_SHOULD_BE_90).Replace("$1", mxPezzoIn.Side.ToString()).Replace("$2", mxPezzoIn.NProg.ToString());
										return false;
									}
									CheckFace(ref mxPezzoIn.Side, this.mxPezzoOut.Count);

									recMxPezzoOut = Milling.CompileSetMillCnc90(mxPezzoIn, iMxPezzo, mxPezzoOutPrecedente, nextRec, ref this._pgmInfo.compileError, ref recMxPezzoOutMax);								
									if (recMxPezzoOut == null) {
										this._pgmInfo.compileError = this._pgmInfo.compileError.Replace("$1", mxPezzoIn.Side.ToString()).Replace("$2", mxPezzoIn.NProg.ToString());
										return false;
									}
									this.mxPezzoOut.Add(recMxPezzoOut);
								}
								else {
									CheckFace(ref mxPezzoIn.Side, this.mxPezzoOut.Count);

									recMxPezzoOut = Milling.CompileSetMillOriented(mxPezzoIn, iMxPezzo, mxPezzoOutPrecedente, nextRec, ref this._pgmInfo.compileError, ref recMxPezzoOutMax);								

									if (recMxPezzoOut == null) {
										this._pgmInfo.compileError = this._pgmInfo.compileError.Replace("$1", mxPezzoIn.Side.ToString()).Replace("$2", mxPezzoIn.NProg.ToString());
										return false;
									}
									ProfileLengthCalculation.AddSetupPoint(0, 0, recMxPezzoOut.qLav);
									this.mxPezzoOut.Add(recMxPezzoOut);
								}
							}
							// All three profile branches share this step, so the current set for
							// later segments is the record from whichever branch ran.
							mxPezzoOutMax = recMxPezzoOut;
							mxPezzoOutMax.profileList = new List<RecMxPezzoOut>();	// per gestione delle variazioni max

							if(recMxPezzoOutMax!=null)
								mxPezzoOutMax.profileList.Add(recMxPezzoOutMax);

							break;

						case (int) WscVocabulary.OPERA_SET_SAW_LIN:
						case (int) WscVocabulary.OPERA_SET_SAW_ORIENTED:
							// una fresa con disco non puo aver B != 0
							if(mxPezzoIn.QuotaB != 0 ) {
								this._pgmInfo.compileError = this._lang.GetMessage(WscMessageID.MSG_ELABORATOR_AXISB_SHOULD_BE_90).Replace("$1", mxPezzoIn.Side.ToString()).Replace("$2",mxPezzoIn.NProg.ToString());
								return false;
							}
							// A saw set is accepted only with QuotaB 0 and side 1 or -1.
							if (Math.Abs(mxPezzoIn.Side) != 1 ) {
								this._pgmInfo.compileError = this._lang.GetMessage(WscMessageID.MSG_ELABORATOR_SAW_INVALID_SIDE).Replace("$1", mxPezzoIn.Side.ToString()).Replace("$2",mxPezzoIn.NProg.ToString());
								return false;
							}

							// Tool6 is zeroed on the input record itself, so the change stays in
							// mxPezzoIn after compiling.
							mxPezzoIn.Tool6 =  0;
							CheckFace(ref mxPezzoIn.Side, this.mxPezzoOut.Count);

							recMxPezzoOut = Milling.CompileSetMillOrientedSaw(mxPezzoIn, iMxPezzo, mxPezzoOutPrecedente, nextRec, ref this._pgmInfo.compileError, ref recMxPezzoOutMax);						
							if (recMxPezzoOut == null) {
								this._pgmInfo.compileError = this._pgmInfo.compileError.Replace("$1", mxPezzoIn.Side.ToString()).Replace("$2", mxPezzoIn.NProg.ToString());
								return false;
							}
							this.mxPezzoOut.Add(recMxPezzoOut);
							mxPezzoOutMax = recMxPezzoOut;
							mxPezzoOutMax.profileList = new List<RecMxPezzoOut>();	// per gestione delle variazioni max

							if( recMxPezzoOutMax != null )
								mxPezzoOutMax.profileList.Add(recMxPezzoOutMax);
							break;
						case (int) WscVocabulary.OPERA_SET_FIVE_AXIS:
                            ProfileLengthCalculation.ResetCalc();

                            // per ora lo lasciamo perchè gli aggancestri hanno un msg strano
                            if (Optimize.customerID == CustomerType.Bratelix && mxPezzoIn.FourAxisNew > 0)
                            {
                                CheckFace(ref mxPezzoIn.Side, this.mxPezzoOut.Count);

                                recMxPezzoOut = FiveAxis.CompileSetMill4Axis(mxPezzoIn, ref iMxPezzo, mxPezzoOutPrecedente, nextRec, ref this._pgmInfo.compileError, ref recMxPezzoOutMax);
                            }
                            else
                            {
                                // For any other customer type, or a FourAxisNew of 0, the code is
                                // rejected: the message is set here, and the null check below
                                // returns false.
                                this._pgmInfo.compileError = this._lang.GetMessage(WscMessageID.MSG_ELABORATOR_INVALID_CODE).Replace("$1", mxPezzoIn.Side.ToString()).Replace("$2", mxPezzoIn.NProg.ToString());
                            }
                            if (recMxPezzoOut == null)
                            {
                                this._pgmInfo.compileError = this._pgmInfo.compileError.Replace("$1", mxPezzoIn.Side.ToString()).Replace("$2", mxPezzoIn.NProg.ToString());
                                return false;
                            }
							this.mxPezzoOut.Add(recMxPezzoOut);
							mxPezzoOutMax = recMxPezzoOut;
							mxPezzoOutMax.profileList = new List<RecMxPezzoOut>();	// per gestione delle variazioni max

							if( recMxPezzoOutMax != null )
								mxPezzoOutMax.profileList.Add(recMxPezzoOutMax);
							break;
						
						case (int) WscVocabulary.OPERA_MULTPOINTS:
						case (int) WscVocabulary.OPERA_FIVE_AXIS_PROFILE:
							ProfileLengthCalculation.ResetCalc();
							CheckFace(ref mxPezzoIn.Side, this.mxPezzoOut.Count);

							// Five-axis and multipoint records reset the profile length but do not
							// become the current set.
							recMxPezzoOut = FiveAxis.CompileFiveAxis(mxPezzoIn, this._optimize.DebugActive, ref this._pgmInfo.compileError);
							if (recMxPezzoOut == null) {
								this._pgmInfo.compileError = this._pgmInfo.compileError.Replace("$1", mxPezzoIn.Side.ToString()).Replace("$2", mxPezzoIn.NProg.ToString());
								return false;
							}
							this.mxPezzoOut.Add(recMxPezzoOut);
							break;

						case (int) WscVocabulary.OPERA_SAW:
							CheckFace(ref mxPezzoIn.Side, this.mxPezzoOut.Count);

							recMxPezzoOut = Sawing.CompileSetSaw(mxPezzoIn, nextRec, ref this._pgmInfo.compileError);
							if (recMxPezzoOut == null) {
								this._pgmInfo.compileError = this._pgmInfo.compileError.Replace("$1", mxPezzoIn.Side.ToString()).Replace("$2", mxPezzoIn.NProg.ToString());
								return false;
							}

							// Turns saw mode on and remembers this record as the owner of the next
							// saw line.
							saw_mode = true;
							this.mxPezzoOut.Add(recMxPezzoOut);
							precedenteOfS = recMxPezzoOut;
							break;

						case (int) WscVocabulary.OPERA_LIN_SAW:
						case (int) WscVocabulary.OPERA_LIN:
							// An explicit LIN_SAW, or a LIN right after a saw set, is compiled as
							// a saw line; both its record and its max record must exist.
							if (mxPezzoIn.CodOp == (short) WscVocabulary.OPERA_LIN_SAW || saw_mode) {
								recMxPezzoOut = Sawing.CompileLinearSaw(mxPezzoIn, mxPezzoInHeightPrecedente, ref this._pgmInfo.compileError, ref recMxPezzoOutMax);
								if (recMxPezzoOut == null	|| recMxPezzoOutMax == null) {
									this._pgmInfo.compileError = this._pgmInfo.compileError.Replace("$1", mxPezzoIn.Side.ToString()).Replace("$2", mxPezzoIn.NProg.ToString());
									return false;
								}

								saw_mode = false;
								// The saw line and its max record replace any earlier profileList
								// of the saw set; they are not added to mxPezzoOut directly.
								precedenteOfS.profileList = new List<RecMxPezzoOut>();
								precedenteOfS.profileList.Add(recMxPezzoOut);
								precedenteOfS.profileList.Add(recMxPezzoOutMax);
							}
							else {
								// Milling lines are appended to the current set's profileList and
								// extend the accumulated profile length.
								recMxPezzoOut = Milling.CompileLinearMill(mxPezzoIn, nextRec, mxPezzoOutPrecedente, ref this._pgmInfo.compileError, ref recMxPezzoOutMax);
								if (recMxPezzoOut == null) {
									this._pgmInfo.compileError = this._pgmInfo.compileError.Replace("$1", mxPezzoIn.Side.ToString()).Replace("$2", mxPezzoIn.NProg.ToString());
									return false;
								}
								mxPezzoOutMax.profileList.Add(recMxPezzoOut);
								ProfileLengthCalculation.AddLine(recMxPezzoOut.qX, recMxPezzoOut.qY, recMxPezzoOut.qLav);

								if (recMxPezzoOutMax != null) {
									// Each max record gets the running total from
									// ProfileLengthCalculation in qRu, so it holds the length up
									// to and including this segment.
									recMxPezzoOutMax.qRu = ProfileLengthCalculation.TotalProfileLength;
									mxPezzoOutMax.profileList.Add(recMxPezzoOutMax);
								}
							}
							break;

						case (int) WscVocabulary.OPERA_ARC:
							recMxPezzoOut = Milling.CompileHelicMill(mxPezzoIn, nextRec, mxPezzoInHeightPrecedente, mxPezzoOutPrecedente, ref this._pgmInfo.compileError, ref recMxPezzoOutMax);
							if (recMxPezzoOut == null) {
								this._pgmInfo.compileError = this._pgmInfo.compileError.Replace("$1", mxPezzoIn.Side.ToString()).Replace("$2", mxPezzoIn.NProg.ToString());
								return false;
							}
							mxPezzoOutMax.profileList.Add(recMxPezzoOut);
							// The arc's qRu and qA are added to the length before the total is
							// read; the max record's qRu is then overwritten with that total.
							ProfileLengthCalculation.AddArc(recMxPezzoOut.qRu, recMxPezzoOut.qA);

							if (recMxPezzoOutMax != null) {
								recMxPezzoOutMax.qRu = ProfileLengthCalculation.TotalProfileLength;
								mxPezzoOutMax.profileList.Add(recMxPezzoOutMax);
							}
							break;

						case (int) WscVocabulary.OPERA_RAPID:
							CheckFace(ref mxPezzoIn.Side, this.mxPezzoOut.Count);

							recMxPezzoOut = Rapid.CompileRapid(mxPezzoIn, ref this._pgmInfo.compileError);	
							if (recMxPezzoOut == null) {
								this._pgmInfo.compileError = this._pgmInfo.compileError.Replace("$1", mxPezzoIn.Side.ToString()).Replace("$2", mxPezzoIn.NProg.ToString());
								return false;
							}
							this.mxPezzoOut.Add(recMxPezzoOut);
							break;

						case (int) WscVocabulary.OPERA_RAPID_TRANSLATION:
							CheckFace(ref mxPezzoIn.Side, this.mxPezzoOut.Count);

							recMxPezzoOut = Rapid.CompileRapid2(mxPezzoIn, ref this._pgmInfo.compileError);	
							if (recMxPezzoOut == null) {
								this._pgmInfo.compileError = this._pgmInfo.compileError.Replace("$1", mxPezzoIn.Side.ToString()).Replace("$2", mxPezzoIn.NProg.ToString());
								return false;
							}
							this.mxPezzoOut.Add(recMxPezzoOut);
							break;

						// Delay and message records are added without a null check.
						case (int) WscVocabulary.OPERA_SET_DELAY:
							CheckFace(ref mxPezzoIn.Side, this.mxPezzoOut.Count);

							recMxPezzoOut = Delay.CompileDelay(mxPezzoIn);		
							this.mxPezzoOut.Add(recMxPezzoOut);
							break;
						case (int) WscVocabulary.OPERA_SET_DELAY_MSG:
							CheckFace(ref mxPezzoIn.Side, this.mxPezzoOut.Count);

							recMxPezzoOut = Delay.CompileDelayWithMessage(mxPezzoIn);		
							this.mxPezzoOut.Add(recMxPezzoOut);
							break;
						case (int) WscVocabulary.OPERA_SET_MSG:
							CheckFace(ref mxPezzoIn.Side, this.mxPezzoOut.Count);

							recMxPezzoOut = Message.CompileMessage(mxPezzoIn);		
							this.mxPezzoOut.Add(recMxPezzoOut);
							break;
						case (int) WscVocabulary.OPERA_MEASURE:
						case (int) WscVocabulary.OPERA_MEASURE_EDGE:
						case (int) WscVocabulary.OPERA_MEASURE_THICKNESS:
							CheckFace(ref mxPezzoIn.Side, this.mxPezzoOut.Count);

							recMxPezzoOut = Measure.CompileMeasure(mxPezzoIn, ref this._pgmInfo.compileError);
							if (recMxPezzoOut == null) {
								this._pgmInfo.compileError = this._pgmInfo.compileError.Replace("$1", mxPezzoIn.Side.ToString()).Replace("$2", mxPezzoIn.NProg.ToString());
								return false;
							}
							this.mxPezzoOut.Add(recMxPezzoOut);
							break;

						case (int) WscVocabulary.OPERA_SET_INSERT_LATERAL:
						case (int) WscVocabulary.OPERA_SET_INSERTION_FRONT:
						case (int) WscVocabulary.OPERA_SET_INSERTION_BACK:
						case (int) WscVocabulary.OPERA_SET_INSERTION_CHAIR:
						case (int) WscVocabulary.OPERA_SET_INSERTION_LEFT:
						case (int) WscVocabulary.OPERA_SET_INSERTION_RIGHT:
						case (int) WscVocabulary.OPERA_SET_INSERTION_HINGE:
							CheckFace(ref mxPezzoIn.Side, this.mxPezzoOut.Count);

							recMxPezzoOut = Inserting.CompileInsert(mxPezzoIn, ref this._pgmInfo.compileError);
							if (recMxPezzoOut == null) {
								this._pgmInfo.compileError = this._pgmInfo.compileError.Replace("$1", mxPezzoIn.Side.ToString()).Replace("$2", mxPezzoIn.NProg.ToString());
								return false;
							}
							this.mxPezzoOut.Add(recMxPezzoOut);
							break;

						case (int) WscVocabulary.OPERA_SET_COLLA:
							CheckFace(ref mxPezzoIn.Side, this.mxPezzoOut.Count);

							recMxPezzoOut = Inserting.CompileColla(mxPezzoIn, ref this._pgmInfo.compileError);
							if (recMxPezzoOut == null) {
								this._pgmInfo.compileError = this._pgmInfo.compileError.Replace("$1", mxPezzoIn.Side.ToString()).Replace("$2", mxPezzoIn.NProg.ToString());
								return false;
							}
							this.mxPezzoOut.Add(recMxPezzoOut);
							break;

						case (int) WscVocabulary.OPERA_SET_MASCHIATURA:
							CheckFace(ref mxPezzoIn.Side, this.mxPezzoOut.Count);

							recMxPezzoOut = Maschiatura.CompileMaschiatura(mxPezzoIn, ref this._pgmInfo.compileError);
							if (recMxPezzoOut == null) {
								this._pgmInfo.compileError = this._pgmInfo.compileError.Replace("$1", mxPezzoIn.Side.ToString()).Replace("$2", mxPezzoIn.NProg.ToString());
								return false;
							}
							this.mxPezzoOut.Add(recMxPezzoOut);
							break;

						// The start record sets beta programmer mode for TCN programs and checks
						// the machine limits; a limit of 0 or less disables that check. Thickness
						// S plus the total Z offset is checked against MaxPieceHeight: S 30, Z 5
						// and limit 32 fail, since 35 > 32.
						case (int) WscVocabulary.OPERA_START:
							if (this._pgmInfo.pgmType == ProgramType.programTCN) {
								this._pgmInfo.betaProgrammerMode = (BetaProgMode)(short)mxPezzoIn.VRot;
							}
							double maxPieceHeight = this._tecno.tecPar.ParMachine[mxPezzoIn.Machine].DefaultAir.MaxPieceHeight;
							if (maxPieceHeight > 0 && this._pgmInfo.S + this._pgmInfo.pgmOffsetTotal.Z > maxPieceHeight) {
								this._pgmInfo.compileError = this._lang.GetMessage("!410MaxTickness");
								return false;
							}
							// The front and back space checks write their own compileError before
							// returning false.
							double freeFrontSpace = this._tecno.tecPar.ParMachine[mxPezzoIn.Machine].DefaultAir.FreeFrontSpace;
							if (freeFrontSpace > 0 && !CheckAvailableFrontSpaceY(freeFrontSpace)) {
								return false;
							}
							double freeBackSpace = this._tecno.tecPar.ParMachine[mxPezzoIn.Machine].DefaultAir.FreeBackSpace;
							if (freeBackSpace > 0 && !CheckAvailableBackSpaceY(freeBackSpace)) {
								return false;
							}
							break;

						case (int) WscVocabulary.OPERA_SIDE_INFO:
							// Side info records become the previous output record and join the
							// loading block, not mxPezzoOut.
							mxPezzoOutPrecedente = LoadingUnloading.CompileSideInfo(mxPezzoIn, this.sideInfoList);
							loadRecList.Add(mxPezzoOutPrecedente);
							break;

						// These codes produce no output and are skipped.
						case (int) WscVocabulary.OPERA_NOMEPEZZ:
						case (int) WscVocabulary.OPERA_SUBSTITUTION:
						case (int) WscVocabulary.OPERA_INICOMMENT:
						case (int) WscVocabulary.OPERA_FINECOMMENT:
						case (int) WscVocabulary.OPERA_INITIAL_MESSAGE:
						case (int) WscVocabulary.OPERA_INITIAL_MESSAGE_GO:
						case (int) WscVocabulary.OPERA_VARIABLES:
						case (int) WscVocabulary.OPERA_PIECE_INFO:
						case (int) WscVocabulary.OPERA_STOP:
							break;

						// Any other code stops the compile as invalid.
						default:
							this._pgmInfo.compileError = this._lang.GetMessage(WscMessageID.MSG_ELABORATOR_INVALID_CODE).Replace("$1", mxPezzoIn.Side.ToString()).Replace("$2", mxPezzoIn.NProg.ToString());
							return false;
					}

					// Every compiled record gets its sequence fields. For the listed work codes,
					// the loading record also accumulates their groups by bitwise OR.
					if (recMxPezzoOut != null) {
                        //setto i campi della sequenza
                        CompileSequenceFields(mxPezzoIn, recMxPezzoOut);

                        if ( recMxPezzoOut.CodOp == (int) WscVocabulary.OPERA_DRILL 
							|| recMxPezzoOut.CodOp == (int) WscVocabulary.OPERA_HOLE 
							|| recMxPezzoOut.CodOp == (int) WscVocabulary.OPERA_SET 
							|| recMxPezzoOut.CodOp == (int) WscVocabulary.OPERA_PROFILE 
							|| recMxPezzoOut.CodOp == (int) WscVocabulary.OPERA_SAW 
							|| recMxPezzoOut.CodOp == (int) WscVocabulary.OPERA_FIVE_AXIS_PROFILE
							|| recMxPezzoOut.CodOp == (int) WscVocabulary.OPERA_SET_INSERT_LATERAL
							|| recMxPezzoOut.CodOp == (int) WscVocabulary.OPERA_SET_INSERTION_FRONT 
							|| recMxPezzoOut.CodOp == (int) WscVocabulary.OPERA_SET_INSERTION_BACK 
							|| recMxPezzoOut.CodOp == (int) WscVocabulary.OPERA_SET_INSERTION_CHAIR 
							|| recMxPezzoOut.CodOp == (int) WscVocabulary.OPERA_SET_INSERTION_LEFT 
							|| recMxPezzoOut.CodOp == (int) WscVocabulary.OPERA_SET_INSERTION_RIGHT 
							|| recMxPezzoOut.CodOp == (int) WscVocabulary.OPERA_SET_COLLA 
							|| recMxPezzoOut.CodOp == (int) WscVocabulary.OPERA_SET_INSERTION_HINGE 
							|| recMxPezzoOut.CodOp == (int) WscVocabulary.OPERA_SET_MASCHIATURA ) {
							// Example: a loading Ngroup of 5 (binary 101) OR 2 (010) gives 7
							// (111). Nmacch is accumulated into nSubGru the same way.
							loadingRec.Ngroup |= recMxPezzoOut.Ngroup;
							loadingRec.nSubGru |= recMxPezzoOut.Nmacch;
						}
						mxPezzoOutPrecedente = recMxPezzoOut;
					}
						
					// A max record, when present, also gets the sequence fields and becomes the
					// previous output, overriding the assignment above.
					if ( recMxPezzoOutMax != null ) {
                        //setto i campi della sequenza
                        CompileSequenceFields(mxPezzoIn, recMxPezzoOutMax);
						mxPezzoOutPrecedente = recMxPezzoOutMax;
					}
					
					// Set for every record, skipped codes included, so the next saw line or arc
					// sees the record immediately before it.
					mxPezzoInHeightPrecedente = mxPezzoIn;

				}

				// Holds 1 when the validation pass found a hole with no tool and a positive
				// ToolFi.
				loadingRec.Gint1 = hasThroughBlindExtHoles ? 1 : 0;

				// Arranging comes first and tool filling then follows the arranged order. Only
				// after both does the unloading record get appended and the loading block get
				// inserted at index 0.
				ArrangeMxPezzoOut( );	
			
				FillFirst10Tools(loadingRec);

				this.mxPezzoOut.Add(LoadingUnloading.CompileUnloading());
				this.mxPezzoOut.InsertRange(0, loadRecList);
				ret = true;
			}
			catch( Exception ex ) {
				// Exceptions from any stage, helpers included, end here and make the method return
				// false.
				this._pgmInfo.compileError = "Unexpected error occured: " + ex.Message;
				ret = false;
			}
			return ret;
		}

		/// <summary>
		/// Fails when the negative Y offset exceeds the free front space: Y -40 against 30 gives 40
		/// &gt; 30.
		/// </summary>
		private bool CheckAvailableFrontSpaceY(double freeFrontSpace) {
			if(this._pgmInfo.pgmOffsetTotal.Y*(-1) > freeFrontSpace) {
				this._pgmInfo.compileError = this._lang.GetMessage("!412No enough space in Y minus");
				return false;
			}

			return true;
		}
		/// <summary>
		/// Fails when the Y offset plus pgmInfo.H exceeds the free back space: Y 10 and H 600
		/// against 500 give 610 &gt; 500.
		/// </summary>
		private bool CheckAvailableBackSpaceY(double freeBackSpace) {
			if(this._pgmInfo.pgmOffsetTotal.Y + this._pgmInfo.H> freeBackSpace) {
				this._pgmInfo.compileError = this._lang.GetMessage("!411No enough space in Y plus");
				return false;
			}
			return true;
		}		

		/// <summary>
		///  toglie le opere non previste per la macchina in corso 
		/// </summary>
		private void CompactMxPezzoIn( int forMachine) {
			// Machine of the last set-like record. Segment records inherit it, and segments seen
			// before any set get -1.
			short toolMachine = -1;

			for (int i = 0 ; i  < mxPezzoIn.Count; i ++ ) {
				// Start, name, side info, stop, delay and message records are kept for every
				// machine.
				if ( mxPezzoIn[i].CodOp != (int) WscVocabulary.OPERA_START 
					&& mxPezzoIn[i].CodOp != (int) WscVocabulary.OPERA_NOMEPEZZ 
					&& mxPezzoIn[i].CodOp != (int) WscVocabulary.OPERA_SIDE_INFO  
					&& mxPezzoIn[i].CodOp != (int) WscVocabulary.OPERA_STOP  
					&& mxPezzoIn[i].CodOp != (int) WscVocabulary.OPERA_SET_DELAY 
					&& mxPezzoIn[i].CodOp != (int) WscVocabulary.OPERA_SET_MSG) {

					if ( mxPezzoIn[i].CodOp == (int) WscVocabulary.OPERA_SET 
						|| mxPezzoIn[i].CodOp == (int) WscVocabulary.OPERA_PROFILE 
						|| mxPezzoIn[i].CodOp == (int) WscVocabulary.OPERA_SET_SAW_LIN
						|| mxPezzoIn[i].CodOp == (int) WscVocabulary.OPERA_SET_SAW_ORIENTED
						|| mxPezzoIn[i].CodOp == (int) WscVocabulary.OPERA_SET_FIVE_AXIS 
						|| mxPezzoIn[i].CodOp == (int) WscVocabulary.OPERA_SET_MILL_GENERATRICE 
						|| mxPezzoIn[i].CodOp == (int) WscVocabulary.OPERA_SAW ) {
						
						// Set-like records pass their machine to the segments that follow, even
						// when the set itself is then removed.
						toolMachine = mxPezzoIn[i].Machine;
					}
					// Segments take the machine of their set, so a contour is kept or removed as
					// one unit.
					if ( mxPezzoIn[i].CodOp == (int) WscVocabulary.OPERA_LIN 
						|| mxPezzoIn[i].CodOp == (int) WscVocabulary.OPERA_LIN_SAW 
						|| mxPezzoIn[i].CodOp == (int) WscVocabulary.OPERA_ARC
						|| mxPezzoIn[i].CodOp == (int) WscVocabulary.OPERA_MORTISATRICE) {
						mxPezzoIn[i].Machine  = toolMachine;
					}

					if ( mxPezzoIn[i].Machine != forMachine ) {
						// The i-- after the index is used keeps the loop on the record that shifts
						// into place. Example: with forMachine 2 and records set(machine 1), lin,
						// set(machine 2), lin, the first two are removed and the last two are
						// kept.
						mxPezzoIn.RemoveAt(i--);
						continue;
					}
				}
			}
		}
		#endregion
	}
}
