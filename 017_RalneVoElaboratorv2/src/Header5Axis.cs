/*
 * Stores a five-axis tool path as a 328-byte header followed by fixed-size point records, in two
 * kinds tagged TPA5AXIS and TPA5AXFW. Header5Axis holds the header fields, and ReadHeader and
 * WriteHeader move them in one fixed order. The whole-spline reader depends on MatrixRows, set by
 * that header read, to know how many records follow. The frame readers skip the header by offset
 * arithmetic and clamp the row count to what the file holds; the Copy methods then serialise rows
 * into a MemoryStream and reread it as shorts. Static helpers build the .iso, .anc and .tab paths
 * under the product directory.
 */
using System;
using System.IO;
using System.Collections;
using System.Globalization;
using RalneVo.ClassLibraries;
using RalneVo.ElabSpline.v2;

namespace RalneVo.Elaborator.v2
{
/// <summary>
/// One instance is both the in-memory header and the reader and writer. ReadHeader and
/// ReadSpline(string) overwrite its fields, while the frame readers skip the header bytes and leave
/// the fields as they were.
/// </summary>
public class Header5Axis
	{
		/// <summary>
		/// Sum of the header layout: 8 tag bytes, version 8, ToodID 4, eight tool doubles 64,
		/// fifteen limit and forced-point doubles 120, two ints 8, nine reserved ints 36, ten
		/// further doubles 80, giving 328. It is also the minimum accepted file length and the
		/// offset of the first record.
		/// </summary>
		private const int FIELDS_BYTESSIZE		= 328;
		/// <summary>
		/// Stride used for seeking and counting rows in TPA5AXIS files, e.g. row 10 starts at 328 +
		/// 10*44 = 768.
		/// </summary>
		private const int PUNTO5AXIS_BYTESSIZE		= 44;
		/// <summary>
		/// Stride used both for file seeks and for the short count in
		/// CopyRecordsFWFrameToShortArray: 48/2 = 24 shorts per row.
		/// </summary>
		public  const int PUNTO5AXIS_BYTESSIZE_FW	= 48;	//40 + 4 (int Cod) + 4 (float F)
		/// <summary>
		/// Both tags are 8 characters long and are compared in upper case, so a lower-case tag in a
		/// file is also accepted.
		/// </summary>
		internal const string STRINGHEADER_5AXIS	= "TPA5AXIS";
		internal const string STRINGHEADER_5AXIS_FW	= "TPA5AXFW";
		/// <summary>
		/// Written only while no header has been read; ReadHeader replaces it with the file's
		/// value, which WriteHeader then writes back.
		/// </summary>
		private const double COMPILED_FILE_VERSION	= 1.0;
		/// <summary>
		/// With BinaryReader's default UTF-8 decoding and an ASCII tag, these 8 chars occupy
		/// exactly 8 bytes.
		/// </summary>
		private const short DIMSTRING_HEADER		= 8;

		/// <summary>
		/// Holds the tag of the last header read or written; WriteHeader sets it from interpFw.
		/// </summary>
		private string	 _fileHeader;
		private double _fileVersion;
		
		public  int	  ToodID;
		public  double Diameter;	// Misure e dislocazioni utensile
		public  double Length;
		public  double NasoFulcro;
		public  double Disassamento1;
		public  double Disassamento2;
		public  double Disassamento3;
		public  double Disassamento4;
		public  double Disassamento5;

		public  double MinX;			// Misure area percorsa - minime
		public  double MinY;
		public  double MinZ;
		public	double MinC;
		public	double MinA;

		public  double MaxX;			// Misure area percorsa - massime
		public  double MaxY;
		public  double MaxZ;
		public	double MaxC;
		public	double MaxA;
		
		public  double XP1;				// Coordinate punto obbligato
		public  double YP1;
		public  double ZP1;
		public	double CP1;
		public	double AP1;

		/// <summary>
		/// ReadSpline(BinaryReader) reads exactly this many records. It is written as it stands, so
		/// callers must set it to the list count before WriteSpline.
		/// </summary>
		public  int	  MatrixRows;			// Numero delle righe della spline, ex "numSpline"
		public  int	  EnableTestLimits;	// Abilitazione verifiche entro finecorsa

		public  double gDouble1;
		public  double gDouble5;
		public  double gSpessorePannello;
		public  double gOffSetTotaleZ;
		public  double gTotalProfLength;
    
		/// <summary>
		/// Reserved values, read and written back unchanged; nothing else in the class uses them.
		/// </summary>
		private int[]	_futureInt;
		private double[] _futureDbl;

		public string FileHeader
		{
			get { return _fileHeader; }
		}

		public Header5Axis()
		{
			// These lengths are part of the header size: 9 ints and 5 doubles add 76 of the 328
			// bytes, so changing them moves every record offset.
			_futureInt = new int[9];
			_futureDbl = new double[5];
			_fileVersion = COMPILED_FILE_VERSION;
		}

		/// <summary>
		/// Restituisce il path (se esiste) in cui si trova il file con nome <paramref name = "fileName"></paramref>
		/// compreso il nome file.
		/// </summary>
		/// <param name="fileName">Nome del file da cercare.</param>
		/// <returns>Il path in cui si trova il file o stringa vuota se non esiste.</returns>
		public static string GetIsoPathFileName(string fileName, int numSpline)
		{
			// For example, fileName "C:\a\Pezzo.tpa" and numSpline 3 give "<product
			// dir>\Iso5\Pezzo_3.iso", and the folder and extension of fileName are dropped.
			string fullName = TpaIni.GetDirProduct() + @"\Iso5\" + Path.GetFileNameWithoutExtension(fileName) + "_" + numSpline.ToString() + ".iso";
			if (!File.Exists(fullName))
			{
				// se non esiste il file .ISO - cerca il file .ANC
				fullName = TpaIni.GetDirProduct() + @"\Sub\Curve\" + numSpline.ToString() + ".anc";
				// The fallback ignores fileName and uses only numSpline, e.g. "<product
				// dir>\Sub\Curve\3.anc"; an empty string means neither file exists.
				if (!File.Exists(fullName)) return "";
			}
			return fullName;
		}

		/// <summary>
		/// Restituisce il path in cui si trova il file con nome <paramref name = "nameCurva"></paramref>
		/// compreso il nome file.
		/// </summary>
		/// <param name="nameCurva">Nome del file da cercare.</param>
		/// <returns>Il path completo del file.</returns>
		public static string GetIsoPathFileName(string nameCurva)
		{
			// Every "~" in the name becomes a space before any other step.
			nameCurva = nameCurva.Replace("~", " ");
			// Replace acts on every "..", not only the leading one: "..\sub\x.anc" becomes
			// "<product dir>\sub\x.anc". A name that does not exist as given, relative to the
			// current directory or absolute, is prefixed with "<product dir>\sub\".
			if (nameCurva.StartsWith(@"..\"))	nameCurva = nameCurva.Replace("..", TpaIni.GetDirProduct());
				else if (!File.Exists(nameCurva)) nameCurva = TpaIni.GetDirProduct() + @"\sub\" + nameCurva;

				// The result is returned without checking that the file exists.
				return nameCurva;
		}

		/// <summary>
		/// Restituisce il nome del file .tab piú il path delle spline binarie per il calcolo provvisorio del PathCAD.
		/// </summary>
		/// <param name="fileName">Nome del file da cercare.</param>
		/// <param name="compileMode">Modo di compilazione: macchine con polso, macchine con tavola girevole.</param>
		/// <param name="curve">Numero identificativo della curva #IP in liguaggio TPAL.</param>
		/// <returns>Path e nome del file.</returns>
		public static string GetBinarySplineFileName(string fileName, AreaMode compileMode, int curve)
		{
			// For example, "Pezzo.tpa", Area_Normal and curve 2 give "<product
			// dir>\Tab5Axis\Pezzo_N_2.tab"; every other mode uses "M_".
			return (TpaIni.GetDirProduct() + @"\Tab5Axis\" + Path.GetFileNameWithoutExtension(fileName) 
				 + "_" + (compileMode == AreaMode.Area_Normal ? "N_" : "M_") + curve.ToString() + ".tab");
		}

		/// <summary>
		/// Copia il frame di punti in un array di short.
		/// </summary>
		/// <param name="spline">Array di punti contenente la spline.</param>
		/// <param name="frame">Array di short, il numero di elementi deve essere calcolato in precedenza.</param>
		public static void CopyRecordsFrameToShortArray(ArrayList spline, short[] frame)
		{
			// The points are written to memory and read back two bytes at a time, so each 8-byte
			// value becomes four shorts, lowest-order bytes first, because both BinaryWriter and
			// BinaryReader are little-endian.
			MemoryStream		ms = new MemoryStream();
			BinaryWriter		bw = new BinaryWriter(ms);

			for (int i = 0; i < spline.Count; i++)
			{
				var p5 = (Punto5Assi)spline[i];
				
				bw.Write(p5.PointXYZ.X);
				bw.Write(p5.PointXYZ.Y);
				bw.Write(p5.PointXYZ.Z);
				bw.Write(p5.A);
				bw.Write(p5.B);
			}
			// Moves the shared MemoryStream back to its start so the reader sees the bytes just
			// written.
			bw.Seek(0, SeekOrigin.Begin);
			BinaryReader br = new BinaryReader(ms);
			// The count is 40 bytes, or 20 shorts, per point: 3 points fill frame[0..59]. A frame
			// shorter than that throws IndexOutOfRangeException.
			for (int i = 0, numDoubles = spline.Count * 40 / 2; i < numDoubles; ++i)
				frame[i] = br.ReadInt16();
		}

		/// <summary>
		/// Copia il frame di punti FW in un array di short.
		/// </summary>
		/// <param name="points">Array di punti contenente la spline.</param>
		/// <param name="frame">Array di short, il numero di elementi deve essere calcolato in precedenza.</param>
		public static void CopyRecordsFWFrameToShortArray(ArrayList points, short[] frame)
		{
			MemoryStream ms = new MemoryStream();
			BinaryWriter bw = new BinaryWriter(ms);

			for (int i = 0; i < points.Count; i++)
			{
				// Any element that is not a RowIsoProfile makes the cast throw
				// InvalidCastException.
				var p = (RalneVo.ElabSpline.v2.RowIsoProfile)points[i];
				// The field order is code, X, Y, Z, A, B, F, the same as WriteSplineFW and
				// ReadSplineFWFrame.
				bw.Write((int)p.Cod);
				bw.Write(p.PointXYZ.X);
				bw.Write(p.PointXYZ.Y);
				bw.Write(p.PointXYZ.Z);
				bw.Write(p.A);
				bw.Write(p.B);
				bw.Write(p.F);
			}
			bw.Seek(0, SeekOrigin.Begin);
			BinaryReader br = new BinaryReader(ms);
			// For example, 2 rows give 2*48/2 = 48 shorts.
			for (int i = 0, numDoubles = points.Count * PUNTO5AXIS_BYTESSIZE_FW / 2; i < numDoubles; ++i)
				frame[i] = br.ReadInt16();
		}

		/// <summary>
		/// Copia il frame di righe in un array di short a partire dalla riga specificata.
		/// </summary>
		/// <param name="spline">Array di punti contenente la spline.</param>
		/// <param name="startedRow">Riga da cui iniziare la copia</param>
		/// <param name="numRows">Numero di righe da copiare</param>
		/// <param name="frame">Array di short, il numero di elementi deve essere calcolato in precedenza.</param>
		public static void CopyRecordsToShortArray(ArrayList spline, int startedRow, int numRows, short[] frame)
		{
			MemoryStream	ms = new MemoryStream();
			BinaryWriter	bw = new BinaryWriter(ms);

			// Clamps the count to the end of the list: with Count 50, startedRow 45 and numRows
			// 10, only 5 rows are packed, filling 100 shorts.
			if (startedRow + numRows > spline.Count) numRows = spline.Count - startedRow;

			for (int i = startedRow; i < startedRow + numRows; i++)
			{
				var p5 = (Punto5Assi)spline[i];
				bw.Write(p5.PointXYZ.X);
				bw.Write(p5.PointXYZ.Y);
				bw.Write(p5.PointXYZ.Z);
				bw.Write(p5.A);
				bw.Write(p5.B);
			}
			
			bw.Seek(0, SeekOrigin.Begin);

			BinaryReader br = new BinaryReader(ms);

			// Uses the clamped numRows, so the shorts filled always match the rows actually
			// written.
			for (int i = 0, numDoubles = numRows * 40 / 2; i < numDoubles; ++i)
				frame[i] = br.ReadInt16();
		}

		/// <summary>
		/// Legge i dati dell'intestazione, e verifica che il file sia del tipo corretto.
		/// </summary>
		/// <param name="fileName">Nome del file della libreria da caricare.</param>
		/// <returns>Ritorna true se caricato correttamente o false in caso di errore.</returns>
		public bool ReadHeader(string fileName)
		{
			FileStream fs = null;
			BinaryReader br = null;

			try
			{
				// FileMode.Open throws if the file is missing; the catch below rethrows that as a
				// plain Exception.
				fs = File.Open(fileName, FileMode.Open);

				// A file shorter than the 328-byte header is rejected before any read.
				if (fs.Length < FIELDS_BYTESSIZE)
					throw new Exception("Invalid 5Axis File Dimension");

				br = new BinaryReader(fs);

				string sText = new string(br.ReadChars(DIMSTRING_HEADER));
				// Accepts either tag, so this method can read the header of both kinds of file.
				if (sText.ToUpper(CultureInfo.InvariantCulture) != STRINGHEADER_5AXIS
					&& sText.ToUpper(CultureInfo.InvariantCulture) != STRINGHEADER_5AXIS_FW)
					throw new Exception("Invalid 5Axis File type");

				// Rewinds because ReadHeader(BinaryReader) reads the tag again into _fileHeader.
				fs.Seek(0, SeekOrigin.Begin);

				return ReadHeader(br);
			}
			catch (Exception ex)
			{
				// Only the message is carried over, so callers see a plain Exception and not the
				// original exception type.
				throw new Exception(ex.Message);
			}
			finally
			{
				if (fs != null) fs.Close();
			}
		}

		/// <summary>
		/// Legge i dati dell'intestazione.
		/// </summary>
		/// <param name="br">BinaryReader da cui leggere i dati.</param>
		/// <returns>Ritorna true se caricato correttamente o false in caso di errore.</returns>
		public bool ReadHeader(System.IO.BinaryReader br)
		{
			try
			{
				// This read order must stay identical to WriteHeader, field for field.
				_fileHeader	 = new string(br.ReadChars(DIMSTRING_HEADER));
				_fileVersion = br.ReadDouble();
	
				ToodID		 = br.ReadInt32();
				Diameter	 = br.ReadDouble();
				Length		 = br.ReadDouble();
				NasoFulcro	 = br.ReadDouble();
				Disassamento1= br.ReadDouble();
				Disassamento2= br.ReadDouble();
				Disassamento3= br.ReadDouble();
				Disassamento4= br.ReadDouble();
				Disassamento5= br.ReadDouble();

				MinX =br.ReadDouble();
				MinY =br.ReadDouble();
				MinZ =br.ReadDouble();
				MinC =br.ReadDouble();
				MinA =br.ReadDouble();

				MaxX =br.ReadDouble();
				MaxY =br.ReadDouble();
				MaxZ =br.ReadDouble();
				MaxC =br.ReadDouble();
				MaxA =br.ReadDouble();

				XP1  =br.ReadDouble();
				YP1  =br.ReadDouble();
				ZP1  =br.ReadDouble();
				CP1 =br.ReadDouble();
				AP1 =br.ReadDouble();

				// ReadSpline(BinaryReader) uses this value as its record count, so the header must
				// be read before the records.
				MatrixRows		=br.ReadInt32();
				EnableTestLimits=br.ReadInt32();

				for (int i=0; i<_futureInt.Length; i++)
					_futureInt[i] = br.ReadInt32();

				gDouble1			=br.ReadDouble();
				gDouble5			=br.ReadDouble();
				gSpessorePannello	=br.ReadDouble();
				gOffSetTotaleZ		=br.ReadDouble();
				gTotalProfLength	=br.ReadDouble();

				for (int i=0; i<_futureDbl.Length; i++)
					_futureDbl[i] = br.ReadDouble();
			}
			catch
			{
				// On a stream that ends early, fields read so far keep their new values and the
				// rest keep their old ones.
				return false;
			}
			return true;
		}

		/// <summary>
		/// Legge i dati relativi alla lista di punti 5 Assi.
		/// </summary>
		/// <param name="br">BinaryReader da cui leggere i dati.</param>
		/// <param name="spline">ArrayList contenente i punti 5 Assi.</param>
		/// <returns>Ritorna true se caricato correttamente o false in caso di errore.</returns>
		public bool ReadSpline(System.IO.BinaryReader br, System.Collections.ArrayList spline)
		{
			try
			{
				// The list is cleared before the count is checked, so a zero MatrixRows returns
				// false and leaves the list empty.
				if (spline == null) return false;
				spline.Clear();
				
				if (MatrixRows == 0) return false;

				for (int n=0; n<MatrixRows; n++)
				{
					Punto5Assi point = new Punto5Assi();
					point.Read(br);
					spline.Add(point);
				}
			}
			catch
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// Legge da file i dati relativi ad un frame della lista di punti 5 Assi.
		/// La posizione all'inizio del file frame viene calcolata a partire dal frame da inviare.
		/// </summary>
		/// <param name="splineFileName">Nome della spline binaria da leggere.</param>
		/// <param name="rowSend">Riga da cui iniziare la lettura dallo spline file.</param>
		/// <param name="rowsForFrame">Numero di righe da leggere.</param>
		/// <param name="spline">ArrayList contenente i punti 5 Assi.</param>
		/// <returns>Ritorna true se caricato correttamente o false in caso di errore.</returns>
		public bool ReadSplineFrame(string splineFileName, int rowSend, int rowsForFrame, System.Collections.ArrayList spline)
		{
			if (spline == null) return false;

			FileStream fs = null;
			BinaryReader br = null;

			try
			{
				fs = File.Open(splineFileName, FileMode.Open);

				if (fs.Length < FIELDS_BYTESSIZE)
					throw new Exception("Invalid 5Axis File Dimension");

				br = new BinaryReader(fs);

				string sText = new string(br.ReadChars(DIMSTRING_HEADER));
				// Only plain TPA5AXIS files are accepted; FW files go through ReadSplineFWFrame.
				if (sText.ToUpper(CultureInfo.InvariantCulture) != STRINGHEADER_5AXIS)
					throw new Exception("Invalid 5Axis File type");

				// salta l'intestazione del file e posiziona sul primo record del frame da mandare in esecuzione
				fs.Seek(FIELDS_BYTESSIZE + rowSend * PUNTO5AXIS_BYTESSIZE, SeekOrigin.Begin);

				// Verifica che non si sia posizionati oltre la fine del file
				int lastRow = ((int)fs.Length - FIELDS_BYTESSIZE) / PUNTO5AXIS_BYTESSIZE;
				// For example, a file of 328 + 100*44 bytes has lastRow 100; with rowSend 95 and
				// 10 wanted rows, only 5 are read. A rowSend past the end gives a negative count,
				// the loop reads nothing and the result is true with an empty list.
				if (lastRow - rowSend < rowsForFrame) rowsForFrame = lastRow - rowSend;

				return ReadSplineFrame(br, rowsForFrame, spline);
			}
			catch (Exception ex)
			{
				throw new Exception(ex.Message);
			}
			finally
			{
				if (fs != null) fs.Close();
			}
		}

		/// <summary>
		/// Legge da file i dati relativi ad un frame della lista di punti FW.
		/// La posizione all'inizio del file frame viene calcolata a partire dal frame da inviare.
		/// </summary>
		/// <param name="splineFileName">Nome della spline binaria da leggere.</param>
		/// <param name="rowSend">Riga da cui iniziare la lettura dallo spline file.</param>
		/// <param name="rowsForFrame">Numero di righe da leggere.</param>
		/// <param name="points">ArrayList contenente i punti FW.</param>
		/// <returns>Ritorna true se caricato correttamente o false in caso di errore.</returns>
		public bool ReadSplineFWFrame(string splineFileName, int rowSend, int rowsForFrame, System.Collections.ArrayList points)
		{
			if (points == null) return false;

			FileStream fs = null;
			BinaryReader br = null;

			try
			{
				fs = File.Open(splineFileName, FileMode.Open);

				if (fs.Length < FIELDS_BYTESSIZE)
					throw new Exception("Invalid 5Axis File Dimension");

				br = new BinaryReader(fs);

				string sText = new string(br.ReadChars(DIMSTRING_HEADER));
				// Only TPA5AXFW files are accepted here.
				if (sText.ToUpper(CultureInfo.InvariantCulture) != STRINGHEADER_5AXIS_FW)
					throw new Exception("Invalid 5Axis File type");

				// salta l'intestazione del file e posiziona sul primo record del frame da mandare in esecuzione
				fs.Seek(FIELDS_BYTESSIZE + rowSend * PUNTO5AXIS_BYTESSIZE_FW, SeekOrigin.Begin);

				// Verifica che non si sia posizionati oltre la fine del file
				int lastRow = ((int)fs.Length - FIELDS_BYTESSIZE) / PUNTO5AXIS_BYTESSIZE_FW;
				// This is the same clamp as the plain reader, with a 48-byte stride, e.g. rowSend
				// 10 starts at 328 + 480 = 808.
				if (lastRow - rowSend < rowsForFrame) rowsForFrame = lastRow - rowSend;

				return ReadSplineFWFrame(br, rowsForFrame, points);
			}
			catch (Exception ex)
			{
				throw new Exception(ex.Message);
			}
			finally
			{
				if (fs != null) fs.Close();
			}
		}

		/// <summary>
		/// Legge i dati provenienti dal file di intestazione e dal file dati.
		/// </summary>
		/// <param name="fileName">Nome del file della libreria da caricare.</param>
		/// <param name="spline">ArrayList contenente i punti 5 Assi.</param>
		/// <returns>Ritorna true se caricato correttamente o false in caso di errore.</returns>
		public bool ReadSpline(string fileName, System.Collections.ArrayList spline)
		{
			// The list is cleared before the file is opened, so it is empty on every failure path.
			if (spline == null) return false;
			spline.Clear();
				
			FileStream fs = null;
			BinaryReader br = null;

			try
			{
				fs = File.Open(fileName, FileMode.Open);

				if (fs.Length < FIELDS_BYTESSIZE)
					throw new Exception("Invalid 5Axis File Dimension");

				br = new BinaryReader(fs);

				string sText = new string(br.ReadChars(DIMSTRING_HEADER));
				// An FW file is refused here even though ReadHeader(string) accepts it.
				if (sText.ToUpper(CultureInfo.InvariantCulture) != STRINGHEADER_5AXIS)
					throw new Exception("Invalid 5Axis File type");

				fs.Seek(0, SeekOrigin.Begin);

				// The header must be read first: it sets MatrixRows and leaves the reader at byte
				// 328, where the first record starts.
				if (!ReadHeader(br)) return false;

				return ReadSpline(br, spline);
			}
			catch (Exception ex)
			{
				throw new Exception(ex.Message);
			}
			finally
			{
				if (fs != null) fs.Close();
			}
		}

		/// <summary>
		/// Scrive sul file i dati dell'intestazione.
		/// </summary>
		/// <param name="bw">BinaryWriter su cui sono scritti i dati.</param>
		/// <returns>Ritorna true se caricato correttamente o false in caso di errore.</returns>
		public bool WriteHeader(System.IO.BinaryWriter bw, bool interpFw)
		{
			// The tag is chosen from interpFw and kept in _fileHeader.
			_fileHeader	 = interpFw ? STRINGHEADER_5AXIS_FW : STRINGHEADER_5AXIS;
			// Writing the raw ASCII bytes, not the string overload that adds a length prefix,
			// keeps the tag at 8 bytes so that ReadChars(8) reads it back.
			bw.Write(System.Text.Encoding.ASCII.GetBytes(_fileHeader));	// niente terminatore
			bw.Write(_fileVersion);

			// Each field is written in the same order ReadHeader reads it, 328 bytes in all.
			bw.Write(ToodID);
			bw.Write(Diameter);
			bw.Write(Length);
			bw.Write(NasoFulcro);
			bw.Write(Disassamento1);
			bw.Write(Disassamento2);
			bw.Write(Disassamento3);
			bw.Write(Disassamento4);
			bw.Write(Disassamento5);

			bw.Write(MinX);
			bw.Write(MinY);
			bw.Write(MinZ);
			bw.Write(MinC);
			bw.Write(MinA);

			bw.Write(MaxX);
			bw.Write(MaxY);
			bw.Write(MaxZ);
			bw.Write(MaxC);
			bw.Write(MaxA);

			bw.Write(XP1);
			bw.Write(YP1);
			bw.Write(ZP1);
			bw.Write(CP1);
			bw.Write(AP1);

			// MatrixRows is not computed from any list; whatever the caller set is what readers
			// will trust.
			bw.Write(MatrixRows);
			bw.Write(EnableTestLimits);

			for (int i=0; i<_futureInt.Length; i++)
				bw.Write(_futureInt[i]);

			bw.Write(gDouble1);
			bw.Write(gDouble5);
			bw.Write(gSpessorePannello);
			bw.Write(gOffSetTotaleZ);
			bw.Write(gTotalProfLength);
			
			for (int i=0; i<_futureDbl.Length; i++)
				bw.Write(_futureDbl[i]);

			// It always returns true; a failure in the writer surfaces as an exception from bw.
			return true;
		}

		/// <summary>
		/// Scrittura dei dati dell'intestazione all'apertura del file.
		/// </summary>
		/// <param name="fileName">Nome del file della libreria da scrivere.</param>
		/// <returns>Ritorna true se scritto correttamente o false in caso di errore.</returns>
		public bool WriteHeader(string fileName)
		{
			FileStream fs = null;
			BinaryWriter bw = null;

			try
			{
				// OpenOrCreate does not truncate, so only the first 328 bytes of an existing file
				// are replaced and any following bytes stay in place.
				fs = File.Open(fileName, FileMode.OpenOrCreate);
				bw = new BinaryWriter(fs);
				// Always writes the plain TPA5AXIS tag.
				return WriteHeader(bw, false);
			}
			catch (Exception ex)
			{
				throw new Exception(ex.Message);
			}
			finally
			{
				if (fs != null) fs.Close();
			}
		}

		/// <summary>
		/// Scrive sul file i dati relativi alla lista di punti 5 Assi.
		/// </summary>
		/// <param name="spline">ArrayList contenente i punt 5 Assi.</param>
		/// <param name="bw">BinaryWriter su cui sono scritti i dati.</param>
		/// <returns>Ritorna true se caricato correttamente o false in caso di errore.</returns>
		public bool WriteSpline(System.Collections.ArrayList spline, System.IO.BinaryWriter bw)
		{
			try
			{
				// foreach casts each element to Punto5Assi; a wrong element type ends the write
				// with false after the earlier points are written.
				foreach (Punto5Assi point in spline) point.Write(bw);
			}
			catch
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// Scrive sul file i dati relativi alla lista di punti FW.
		/// </summary>
		/// <param name="spline">ArrayList contenente i punt 5 Assi.</param>
		/// <param name="bw">BinaryWriter su cui sono scritti i dati.</param>
		/// <returns>Ritorna true se caricato correttamente o false in caso di errore.</returns>
		public bool WriteSplineFW(System.Collections.ArrayList spline, System.IO.BinaryWriter bw)
		{
			try
			{
				foreach (object o in spline)
				{
					var p = (RalneVo.ElabSpline.v2.RowIsoProfile)o;
					// The code is stored as its int value, and ReadSplineFWFrame casts it back to
					// EnumOperativeCode.
					bw.Write((int)p.Cod);
					bw.Write(p.PointXYZ.X);
					bw.Write(p.PointXYZ.Y);
					bw.Write(p.PointXYZ.Z);
					bw.Write(p.A);
					bw.Write(p.B);
					bw.Write(p.F);
				}
			}
			catch
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// Scrive sul file i dati provenienti dal file di intestazione e dal file dati.
		/// </summary>
		/// <param name="spline">ArrayList contenente i punti 5 Assi.</param>
		/// <param name="fileName">Nome del file della libreria da scrivere.</param>
		/// <returns>Ritorna true se scritto correttamente o false in caso di errore.</returns>
		public bool WriteSpline(System.Collections.ArrayList spline, string fileName)
		{
			FileStream fs = null;
			BinaryWriter bw = null;

			try
			{
				fs = File.Open(fileName, FileMode.Create);
				bw = new BinaryWriter(fs);
				// The header goes first so that the records start at byte 328; this writes a plain
				// tag, and MatrixRows should equal spline.Count.
				if (!WriteHeader(bw, false)) return false;
				
				return WriteSpline (spline, bw);
			}
			catch (Exception ex)
			{
				throw new Exception(ex.Message);
			}
			finally
			{
				if (fs != null) fs.Close();
			}
		}

		/// <summary>
		/// Scrive sul file i dati provenienti dal file di intestazione e dal file dati.
		/// </summary>
		/// <param name="spline">ArrayList contenente i punti 5 Assi.</param>
		/// <param name="fileName">Nome del file della libreria da scrivere.</param>
		/// <returns>Ritorna true se scritto correttamente o false in caso di errore.</returns>
		public bool WriteSplineFW(System.Collections.ArrayList spline, string fileName)
		{
			FileStream fs = null;
			BinaryWriter bw = null;

			try
			{
				fs = File.Open(fileName, FileMode.Create);
				bw = new BinaryWriter(fs);
				// The FW tag here is what lets ReadSplineFWFrame and ReadHeader accept the file.
				if (!WriteHeader(bw, true)) return false;
				
				return WriteSplineFW(spline, bw);
			}
			catch (Exception ex)
			{
				throw new Exception(ex.Message);
			}
			finally
			{
				if (fs != null) fs.Close();
			}
		}

		/// <summary>
		/// Legge i dati del frame relativi alla lista di punti 5 Assi.
		/// </summary>
		/// <param name="br">BinaryReader da cui leggere i dati.</param>
		/// <param name="rowsForFrame">Numero di righe da leggere.</param>
		/// <param name="spline">ArrayList contenente i punti 5 Assi.</param>
		/// <returns>Ritorna true se caricato correttamente o false in caso di errore.</returns>
		private bool ReadSplineFrame(System.IO.BinaryReader br, int rowsForFrame, System.Collections.ArrayList spline)
		{
			try
			{
				if (spline == null) return false;
				spline.Clear();
				
				// A zero count returns false with a cleared list; the caller must already have
				// positioned the reader on the first wanted record.
				if (rowsForFrame == 0) return false;

				for (int n=0; n<rowsForFrame; n++)
				{
					Punto5Assi point = new Punto5Assi();
					point.Read(br);
					spline.Add(point);
				}
			}
			catch
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// Rebuilds rows in the order WriteSplineFW stores them: int code, X, Y, Z, A, B as
		/// doubles, then F as a single, 48 bytes per row. Any read error, such as an early end of
		/// stream, returns false with the rows already added kept in the list.
		/// </summary>
		private bool ReadSplineFWFrame(System.IO.BinaryReader br, int rowsForFrame, ArrayList spline)
		{
			try
			{
				if (spline == null) return false;
				spline.Clear();
				
				if (rowsForFrame == 0) return false;

				for (int i=0; i<rowsForFrame; i++)
				{
					RalneVo.ElabSpline.v2.RowIsoProfile point = new RalneVo.ElabSpline.v2.RowIsoProfile();
					// An int that matches no member of the enum is still stored as is.
					point.Cod = (RalneVo.ElabSpline.v2.EnumOperativeCode)br.ReadInt32();
					point.PointXYZ.X = br.ReadDouble();
					point.PointXYZ.Y = br.ReadDouble();
					point.PointXYZ.Z = br.ReadDouble();
					point.A = br.ReadDouble();
					point.B = br.ReadDouble();
					// F is read as a 4-byte single, which keeps the record at the 48-byte stride
					// used for seeking.
					point.F = br.ReadSingle();
					spline.Add(point);
				}
			}
			catch
			{
				return false;
			}
			return true;
		}
	}
}
