/*
 * Holds one fixed-size binary record of a machining program's output, plus the codes its CodOp
 * field can take, and moves such records between a binary file, in-memory lists, grid rows, a
 * semicolon text dump and an array of 16-bit words. Read and Write fix the field order and types
 * of the 428-byte layout, and every binary path here goes through them. In the file the records
 * lie flat. FillGenericList groups the records that follow a setup record, up to and including the
 * next reset record, into that record's profileList. WriteListToFile, GetTotalRecords and
 * CopyRecordsToShortArray flatten them again in the same order. The grid helpers turn records into
 * MxPezzoOutTable rows numbered from 1 and show them read-only in an UltraGrid.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Collections;
using System.Collections.Generic;
using Infragistics.Win.UltraWinGrid;
using ColumnStyle = Infragistics.Win.UltraWinGrid.ColumnStyle;

namespace RalneVo.Elaborator.v2
{
	/// <summary>
	/// One record whose public fields match the binary layout one for one, in the order Read and
	/// Write use, plus profileList, which exists only in memory.
	/// </summary>
	public class RecMxPezzoOut
	{
		/// <summary>
		/// Values for CodOp; 89, 91 and 95 open a profile and 250 and 251 close it, as
		/// IsStartProfile and IsEndProfile test.
		/// </summary>
		public const Int32 COPOUT_PEZZO=1; // pezzo
		public const Int32 COPOUT_FACCIA=2; // faccia
		public const Int32 COPOUT_DELAY_MSG=4; // delay message
		public const Int32 COPOUT_INSERT=50;
		public const Int32 COPOUT_BASETTA=51; // jump ext. 0 then record idx size disp.
		public const Int32 COPOUT_BUSSOLA=52; // jump ext. 1 then record idx size disp.
		public const Int32 COPOUT_CERNIERA=53; // jump ext. 2 then record idx size disp.
		public const Int32 COPOUT_REGGIRIPIANO=54; // jump ext. 3 then record idx size disp.
		public const Int32 COPOUT_SPINA=55; // jump ext. 4 then record idx size disp.
		public const Int32 COPOUT_COLLA=56; // jump ext. 5 then record idx size disp.
		public const Int32 COPOUT_PERNO=58; // jump ext. 7 then record idx size disp.
		public const Int32 COPOUT_MASCHIATORE=62; // jump ext. 11 then record idx size disp.
		public const Int32 COPOUT_DRILL=81; // "drill" movements
		public const Int32 COPOUT_DRILL_WITHDUMP=85; 
		public const Int32 COPOUT_SETMILL=89;
		public const Int32 COPOUT_SETMILLALFABETA=91;
		public const Int32 COPOUT_SETSAW=95;
		public const Int32 COPOUT_DELAY=100;
		public const Int32 COPOUT_MESSAGE=101;
		public const Int32 COPOUT_RAPID=102;
		public const Int32 COPOUT_MISURE=103; // execution of machine movement enabled
		public const Int32 COPOUT_RAPID2=110;
		public const Int32 COPOUT_RESETMILL=250;
		public const Int32 COPOUT_RESETSAW=251;
		public const Int32 COPOUT_SPLINE5AXIS=323;
		public const Int32 COPOUT_LINEARE=2412; // linear
		public const Int32 COPOUT_ELICA=2413; // helix
		public const Int32 COPOUT_SAWLINEA=2450; // line
		public const Int32 COPOUT_FINEPEZZO=32000; // pezzo stop

		/// <summary>
		/// Counts the serialized values: 11 leading ints, 18 T entries, 11 q doubles, 3 floats, 4
		/// doubles, Linea, 4 doubles, RotMand, 15 doubles and 5 S ints make 73; the grid puts them
		/// at positions 1 to 73 after Row at 0.
		/// </summary>
		public const int NUMFIELDS_MXPEZZOOUT=73; // number of item in record in grid tables, same of field on MxPezzoOutTable struct without profile list field
		/// <summary>
		/// Bytes Write emits per record: 36 ints (144), 3 floats (12) and 34 doubles (272) make
		/// 428; CopyRecordsToShortArray depends on it, so adding or retyping a field means changing
		/// this, NUMFIELDS, Read, Write, Clone and ToString together.
		/// </summary>
		public const int FIELDS_BYTESSIZE=428; // size on bytes, sum of all kind of types : int ( 4 bytes ) double ( 8 bytes ) float ( 4 bytes )

		/// <summary>
		/// Operation code matched against the COPOUT_ constants; it decides where FillGenericList
		/// starts and ends a profile.
		/// </summary>
		public int CodOp; 
		public int Faccia; // faccia pezzo ( CodOp == COPOUT_PEZZO )
		public int Orig; // origine ( CodOp == COPOUT_PEZZO )
		public int	Nmacch; 
		public int	Ngroup;
		public int	nSubGru;
		public int	M1;
		public int	M2;
		public int	M3;
		public int	Gint1;
		public int	Gint2;
		/// <summary>
		/// Read, Write and Clone index entries 0 to 17, so the array must keep the 18 entries the
		/// constructor gives it.
		/// </summary>
		public int[]	T;
		public double	qX;
		public double	qY;
		public double	qZ;
		public double	qA;
		public double	qB;
		public double	qI;
		public double	qJ;
		public double	qK;
		public double	qRe;
		public double	qLav;
		public double	qRu;
		public float	vRe;
		public float	vLav;
		public float	vRu;
		public double gDouble1;
		public double gDouble2;
		public double gDouble3;
		public double Diametro;
		public Int32  Linea;
		public double gDouble4;
		public double gDouble5;
		public double rf;
		public double qUsp;
		public Int32  RotMand;
		public double gDouble6;
		public double gDouble7;
		public double gDouble8;
		public double gDouble9;
		public double gDouble10;
		public double gDouble11;
		public double gDouble12;
		public double gDouble13;
		public double gDouble14;
		public double gDouble15;
		public double gDouble16;
		public double gDouble17;
		public double gDouble18;
		public double gDouble19;
		public double gDouble20;
		public int	S;
		public int	S1;
		public int	S2;
		public int	S3;
		public int	S4;

		/// <summary>
		/// Records that followed this setup record in the file, with the closing reset record last
		/// when one was found; never written as a field, but the writers emit its entries right
		/// after their owner. Stays null unless FillGenericList, Clone or a caller fills it.
		/// </summary>
		public List<RecMxPezzoOut> profileList;

		public RecMxPezzoOut ()
		{
			// Allocated here because Read fills T in place and never creates it.
			T = new int[18];
		}

		public RecMxPezzoOut Clone()
		{
			// Deep copy: value fields are copied, T gets its own array and profile records are
			// cloned recursively.
			RecMxPezzoOut newItem=new RecMxPezzoOut();
		
			newItem.CodOp = CodOp;
			newItem.Faccia = Faccia;
			newItem.Orig = Orig;
			newItem.Nmacch = Nmacch;
			newItem.Ngroup = Ngroup;
			newItem.nSubGru = nSubGru;
			newItem.M1 = M1;
			newItem.M2 = M2;
			newItem.M3 = M3;
			newItem.Gint1 = Gint1;
			newItem.Gint2 = Gint2;
			for (int i = 0; i < 18; i++) newItem.T[i] = T[i];
			newItem.qX = qX;
			newItem.qY = qY;
			newItem.qZ = qZ;
			newItem.qA = qA;
			newItem.qB = qB;
			newItem.qI = qI;
			newItem.qJ = qJ;
			newItem.qK = qK;
			newItem.qRe = qRe;
			newItem.qLav = qLav;
			newItem.qRu = qRu;
			newItem.vRe = vRe;
			newItem.vLav = vLav;
			newItem.vRu = vRu;
			newItem.gDouble1 = gDouble1;
			newItem.gDouble2 = gDouble2;
			newItem.gDouble3 = gDouble3;
			newItem.Diametro = Diametro;
			newItem.Linea = Linea;
			newItem.gDouble4 = gDouble4;
			newItem.gDouble5 = gDouble5;
			newItem.rf = rf;
			newItem.qUsp = qUsp;
			newItem.RotMand = RotMand;
			newItem.gDouble6 = gDouble6;
			newItem.gDouble7 = gDouble7;
			newItem.gDouble8 = gDouble8;
			newItem.gDouble9 = gDouble9;
			newItem.gDouble10 = gDouble10;
			newItem.gDouble11 = gDouble11;
			newItem.gDouble12 = gDouble12;
			newItem.gDouble13 = gDouble13;
			newItem.gDouble14 = gDouble14;
			newItem.gDouble15 = gDouble15;
			newItem.gDouble16 = gDouble16;
			newItem.gDouble17 = gDouble17;
			newItem.gDouble18 = gDouble18;
			newItem.gDouble19 = gDouble19;
			newItem.gDouble20 = gDouble20;
			newItem.S = S;
			newItem.S1 = S1;
			newItem.S2 = S2;
			newItem.S3 = S3;
			newItem.S4 = S4;
		
			// An empty profileList becomes null in the copy; the flattening methods skip both null
			// and empty lists, so the result is the same for them.
			if ( profileList != null && profileList.Count > 0 )
			{
				newItem.profileList = new List<RecMxPezzoOut>();
				foreach( RecMxPezzoOut item in profileList )
					newItem.profileList.Add( item.Clone() );
			}

			return newItem;
		}

		//------------------------------------------------------------------------------
		public static bool IsSetupMill( RecMxPezzoOut item ) // CodOp == COPOUT_SETMILL or COPOUT_SETMILLALFABETA
		{
			// Unlike IsStartProfile, COPOUT_SETSAW does not count here.
			return ( item.CodOp == COPOUT_SETMILL || item.CodOp == COPOUT_SETMILLALFABETA );
		}

		//------------------------------------------------------------------------------
		public static bool IsStartProfile( RecMxPezzoOut item ) // CodOp == COPOUT_SETMILL or COPOUT_SETMILLALFABETA or COPOUT_SETSAW
		{
			// These three codes make FillGenericList collect a profile and FillArrayList(List)
			// show one.
			return ( item.CodOp == COPOUT_SETMILL || item.CodOp == COPOUT_SETMILLALFABETA || item.CodOp == COPOUT_SETSAW );
		}

		//------------------------------------------------------------------------------
		public static bool IsEndProfile( RecMxPezzoOut item ) // CodOp == COPOUT_RESETMILL or COPOUT_RESETSAW
		{
			// The closing record is stored as the last entry of the profile, not as a top-level
			// record.
			return ( item.CodOp == COPOUT_RESETMILL || item.CodOp == COPOUT_RESETSAW );
		}

		#region "Record <-> Stream (BinaryReader / BinaryWriter) functions"
		//------------------------------------------------------------------------------
		public static void Read(ref RecMxPezzoOut mx, BinaryReader br)
		{
			// Fills an existing record in place, in exactly Write's order and types, little-endian
			// as BinaryReader reads; if the stream ends mid-record the reader throws
			// EndOfStreamException and the record is left partly filled.
			mx.CodOp = br.ReadInt32(); 
			mx.Faccia = br.ReadInt32(); 
			mx.Orig = br.ReadInt32();
			mx.Nmacch = br.ReadInt32();
			mx.Ngroup = br.ReadInt32();
			mx.nSubGru = br.ReadInt32();
			mx.M1 = br.ReadInt32();
			mx.M2 = br.ReadInt32();
			mx.M3 = br.ReadInt32();
			mx.Gint1 = br.ReadInt32();
			mx.Gint2 = br.ReadInt32();
			for( int i = 0; i < 18; i++ )
				mx.T[i] = br.ReadInt32();
			mx.qX = br.ReadDouble();
			mx.qY = br.ReadDouble();
			mx.qZ = br.ReadDouble();
			mx.qA = br.ReadDouble();
			mx.qB = br.ReadDouble();
			mx.qI = br.ReadDouble();
			mx.qJ = br.ReadDouble();
			mx.qK = br.ReadDouble();
			mx.qRe = br.ReadDouble();
			mx.qLav = br.ReadDouble();
			mx.qRu = br.ReadDouble();
			mx.vRe = br.ReadSingle();
			mx.vLav = br.ReadSingle();
			mx.vRu = br.ReadSingle();
			mx.gDouble1 = br.ReadDouble();
			mx.gDouble2 = br.ReadDouble();
			mx.gDouble3 = br.ReadDouble();
			mx.Diametro = br.ReadDouble();
			mx.Linea = br.ReadInt32();
			mx.gDouble4 = br.ReadDouble();
			mx.gDouble5 = br.ReadDouble();
			mx.rf = br.ReadDouble();
			mx.qUsp = br.ReadDouble();
			mx.RotMand = br.ReadInt32();
			mx.gDouble6 = br.ReadDouble();
			mx.gDouble7 = br.ReadDouble();
			mx.gDouble8 = br.ReadDouble();
			mx.gDouble9 = br.ReadDouble();
			mx.gDouble10 = br.ReadDouble();
			mx.gDouble11 = br.ReadDouble();
			mx.gDouble12 = br.ReadDouble();
			mx.gDouble13 = br.ReadDouble();
			mx.gDouble14 = br.ReadDouble();
			mx.gDouble15 = br.ReadDouble();
			mx.gDouble16 = br.ReadDouble();
			mx.gDouble17 = br.ReadDouble();
			mx.gDouble18 = br.ReadDouble();
			mx.gDouble19 = br.ReadDouble();
			mx.gDouble20 = br.ReadDouble();
			mx.S = br.ReadInt32();
			mx.S1 = br.ReadInt32();
			mx.S2 = br.ReadInt32();
			mx.S3 = br.ReadInt32();
			mx.S4 = br.ReadInt32();

			// Zero Ngroup or Nmacch becomes 1, so a record read and written back can differ from
			// the file in these two fields.
			if ( mx.Ngroup == 0 )
				mx.Ngroup = 1;
			if ( mx.Nmacch == 0 )
				mx.Nmacch = 1;
		}

		//------------------------------------------------------------------------------
		public static void Write(RecMxPezzoOut item, BinaryWriter bw)
		{
			// Emits the 428 bytes Read expects; profileList is not written here, callers write its
			// entries after this.
			bw.Write(item.CodOp); 
			bw.Write(item.Faccia); 
			bw.Write(item.Orig);
			bw.Write(item.Nmacch);
			bw.Write(item.Ngroup);
			bw.Write(item.nSubGru);
			bw.Write(item.M1);
			bw.Write(item.M2);
			bw.Write(item.M3);
			bw.Write(item.Gint1);
			bw.Write(item.Gint2);
			for( int i = 0; i < 18; i++ )
				bw.Write(item.T[i]);
			bw.Write(item.qX);
			bw.Write(item.qY);
			bw.Write(item.qZ);
			bw.Write(item.qA);
			bw.Write(item.qB);
			bw.Write(item.qI);
			bw.Write(item.qJ);
			bw.Write(item.qK);
			bw.Write(item.qRe);
			bw.Write(item.qLav);
			bw.Write(item.qRu);
			bw.Write(item.vRe);
			bw.Write(item.vLav);
			bw.Write(item.vRu);
			bw.Write(item.gDouble1);
			bw.Write(item.gDouble2);
			bw.Write(item.gDouble3);
			bw.Write(item.Diametro);
			bw.Write(item.Linea);
			bw.Write(item.gDouble4);
			bw.Write(item.gDouble5);
			bw.Write(item.rf);
			bw.Write(item.qUsp);
			bw.Write(item.RotMand);
			bw.Write(item.gDouble6);
			bw.Write(item.gDouble7);
			bw.Write(item.gDouble8);
			bw.Write(item.gDouble9);
			bw.Write(item.gDouble10);
			bw.Write(item.gDouble11);
			bw.Write(item.gDouble12);
			bw.Write(item.gDouble13);
			bw.Write(item.gDouble14);
			bw.Write(item.gDouble15);
			bw.Write(item.gDouble16);
			bw.Write(item.gDouble17);
			bw.Write(item.gDouble18);
			bw.Write(item.gDouble19);
			bw.Write(item.gDouble20);
			bw.Write(item.S);
			bw.Write(item.S1);
			bw.Write(item.S2);
			bw.Write(item.S3);
			bw.Write(item.S4);
		}
		#endregion "Record <-> Stream (BinaryReader / BinaryWriter) functions"

		#region "File <-> List / ArrayList functions"
		//------------------------------------------------------------------------------
		public static ArrayList FillArrayList(string fileMxPezzoOut)
		{
			// Reads the file as a flat sequence, without building any profileList, and turns each
			// record into one row; ++idx numbers the rows 1, 2, 3 and so on.
			ArrayList gridTable=new ArrayList();
			// One record object is refilled on every pass and handed to each MxPezzoOutTable
			// constructor, so the rows hold distinct values only if that constructor copies them.
			RecMxPezzoOut rec=new RecMxPezzoOut();
			MxPezzoOutTable row;
			int idx=0;

			// FileMode.Open throws if the file is missing; the loop ends when Position reaches
			// Length, and a trailing partial record makes Read throw, after which finally closes
			// the reader and stream.
			FileStream fileStr=new FileStream(fileMxPezzoOut,FileMode.Open);
			BinaryReader rFile=new BinaryReader(fileStr);
			try
			{
				while (fileStr.Length>fileStr.Position)
				{
					Read(ref rec,rFile);
					row=new MxPezzoOutTable(rec);
					row.idx = ++idx;
					gridTable.Add(row);
				}
			}
			finally
			{
				rFile.Close();
				fileStr.Close();
			}

			return gridTable;
		}

		//------------------------------------------------------------------------------
		public static ArrayList FillArrayList( List<RecMxPezzoOut> records )
		{
			// Flattens like the file layout, owner then its profile entries; for records [A,
			// S{p1,p2}, B] the idx values are A=1, S=2, p1=3, p2=4, B=5.
			ArrayList gridTable=new ArrayList();
			MxPezzoOutTable row;

			int idx=0;
			foreach( RecMxPezzoOut item in records )
			{
				row=new MxPezzoOutTable(item);
				row.idx = ++idx;
				gridTable.Add(row);

				// A profileList on a record whose CodOp is not a start code is left out of the
				// grid, though GetTotalRecords and the writers still include it.
				if ( item.profileList != null && IsStartProfile( item ) )
				{
					foreach( RecMxPezzoOut profItem in item.profileList )
					{
						row=new MxPezzoOutTable(profItem);
						row.idx = ++idx;
						gridTable.Add(row);
					}
				}
			}

			return gridTable;
		}
		
		//------------------------------------------------------------------------------
		public static List<RecMxPezzoOut> FillGenericList(string fileMxPezzoOut)
		{
			// The capacity of 1000 only presizes the list; more records are still added.
			List<RecMxPezzoOut> records=new List<RecMxPezzoOut>(1000);

			FileStream fileStr=new FileStream(fileMxPezzoOut,FileMode.Open);
			BinaryReader rFile=new BinaryReader(fileStr);
			
			RecMxPezzoOut item;
			RecMxPezzoOut profItem;
			try
			{
			while( fileStr.Length > fileStr.Position )
			{
				// A new object per record, because each one is kept in the list.
				item=new RecMxPezzoOut();
				Read(ref item,rFile);

				records.Add(item);

				// add profile
				if ( IsStartProfile( item ) )
				{
					// Every record after a setup code, up to and including the first reset code,
					// goes into this profile; for codes 89, 2412, 2412, 250, 32000 the top-level
					// list holds the 89 record with three profile entries, then the 32000 record.
					// A setup code met inside a profile is stored as a plain entry, not nested.
					item.profileList = new List<RecMxPezzoOut>();

					// If the file ends before a reset record, the profile keeps what was read and
					// the outer loop ends too.
					while( fileStr.Length > fileStr.Position )
					{
						profItem=new RecMxPezzoOut();
						Read(ref profItem,rFile);

						// The reset record is kept in the profile, so writing back puts it right
						// after the last profile movement.
						item.profileList.Add(profItem);

						if ( IsEndProfile( profItem ) )
							break;
					}
				}
			}
			}
			finally
			{
				rFile.Close(); fileStr.Close();
			}

			return records;
		}
		#endregion "File <-> List / ArrayList functions"

		#region "Ultragrid functions"
		//------------------------------------------------------------------------------
		public static void FillUltraGrid(UltraGrid grid,ArrayList table)
		{
			// Columns are looked up by name on the bound MxPezzoOutTable rows, so each name must
			// match that type; positions put Row first, then the fields in serialized order, 0 to
			// 73.
			grid.DataSource=table;
			grid.DisplayLayout.Bands[0].Columns["Row"].Header.VisiblePosition=0;
			grid.DisplayLayout.Bands[0].Columns["CodOp"].Header.VisiblePosition=1;
			grid.DisplayLayout.Bands[0].Columns["Faccia"].Header.VisiblePosition=2;
			grid.DisplayLayout.Bands[0].Columns["Orig"].Header.VisiblePosition=3;
			grid.DisplayLayout.Bands[0].Columns["Nmacch"].Header.VisiblePosition=4;
			grid.DisplayLayout.Bands[0].Columns["Ngroup"].Header.VisiblePosition=5;
			grid.DisplayLayout.Bands[0].Columns["nSubGru"].Header.VisiblePosition=6;
			grid.DisplayLayout.Bands[0].Columns["M1"].Header.VisiblePosition=7;
			grid.DisplayLayout.Bands[0].Columns["M2"].Header.VisiblePosition=8;
			grid.DisplayLayout.Bands[0].Columns["M3"].Header.VisiblePosition=9;
			grid.DisplayLayout.Bands[0].Columns["Gint1"].Header.VisiblePosition=10;
			grid.DisplayLayout.Bands[0].Columns["Gint2"].Header.VisiblePosition=11;
			grid.DisplayLayout.Bands[0].Columns["T1"].Header.VisiblePosition=12;
			grid.DisplayLayout.Bands[0].Columns["T2"].Header.VisiblePosition=13;
			grid.DisplayLayout.Bands[0].Columns["T3"].Header.VisiblePosition=14;
			grid.DisplayLayout.Bands[0].Columns["T4"].Header.VisiblePosition=15;
			grid.DisplayLayout.Bands[0].Columns["T5"].Header.VisiblePosition=16;
			grid.DisplayLayout.Bands[0].Columns["T6"].Header.VisiblePosition=17;
			grid.DisplayLayout.Bands[0].Columns["T7"].Header.VisiblePosition=18;
			grid.DisplayLayout.Bands[0].Columns["T8"].Header.VisiblePosition=19;
			grid.DisplayLayout.Bands[0].Columns["T9"].Header.VisiblePosition=20;
			grid.DisplayLayout.Bands[0].Columns["T10"].Header.VisiblePosition=21;
			grid.DisplayLayout.Bands[0].Columns["T11"].Header.VisiblePosition=22;
			grid.DisplayLayout.Bands[0].Columns["T12"].Header.VisiblePosition=23;
			grid.DisplayLayout.Bands[0].Columns["T13"].Header.VisiblePosition=24;
			grid.DisplayLayout.Bands[0].Columns["T14"].Header.VisiblePosition=25;
			grid.DisplayLayout.Bands[0].Columns["T15"].Header.VisiblePosition=26;
			grid.DisplayLayout.Bands[0].Columns["T16"].Header.VisiblePosition=27;
			grid.DisplayLayout.Bands[0].Columns["T17"].Header.VisiblePosition=28;
			grid.DisplayLayout.Bands[0].Columns["T18"].Header.VisiblePosition=29;
			grid.DisplayLayout.Bands[0].Columns["qX"].Header.VisiblePosition=30;
			grid.DisplayLayout.Bands[0].Columns["qY"].Header.VisiblePosition=31;
			grid.DisplayLayout.Bands[0].Columns["qZ"].Header.VisiblePosition=32;
			grid.DisplayLayout.Bands[0].Columns["qA"].Header.VisiblePosition=33;
			grid.DisplayLayout.Bands[0].Columns["qB"].Header.VisiblePosition=34;
			grid.DisplayLayout.Bands[0].Columns["qI"].Header.VisiblePosition=35;
			grid.DisplayLayout.Bands[0].Columns["qJ"].Header.VisiblePosition=36;
			grid.DisplayLayout.Bands[0].Columns["qK"].Header.VisiblePosition=37;
			grid.DisplayLayout.Bands[0].Columns["qRe"].Header.VisiblePosition=38;
			grid.DisplayLayout.Bands[0].Columns["qLav"].Header.VisiblePosition=39;
			grid.DisplayLayout.Bands[0].Columns["qRu"].Header.VisiblePosition=40;
			grid.DisplayLayout.Bands[0].Columns["vRe"].Header.VisiblePosition=41;
			grid.DisplayLayout.Bands[0].Columns["vLav"].Header.VisiblePosition=42;
			grid.DisplayLayout.Bands[0].Columns["vRu"].Header.VisiblePosition=43;
			grid.DisplayLayout.Bands[0].Columns["gDouble1"].Header.VisiblePosition=44;
			grid.DisplayLayout.Bands[0].Columns["gDouble2"].Header.VisiblePosition=45;
			grid.DisplayLayout.Bands[0].Columns["gDouble3"].Header.VisiblePosition=46;
			grid.DisplayLayout.Bands[0].Columns["Diametro"].Header.VisiblePosition=47;
			grid.DisplayLayout.Bands[0].Columns["Linea"].Header.VisiblePosition=48;
			grid.DisplayLayout.Bands[0].Columns["gDouble4"].Header.VisiblePosition=49;
			grid.DisplayLayout.Bands[0].Columns["gDouble5"].Header.VisiblePosition=50;
			grid.DisplayLayout.Bands[0].Columns["rf"].Header.VisiblePosition=51;
			grid.DisplayLayout.Bands[0].Columns["qUsp"].Header.VisiblePosition=52;
			grid.DisplayLayout.Bands[0].Columns["RotMand"].Header.VisiblePosition=53;
			grid.DisplayLayout.Bands[0].Columns["gDouble6"].Header.VisiblePosition=54;
			grid.DisplayLayout.Bands[0].Columns["gDouble7"].Header.VisiblePosition=55;
			grid.DisplayLayout.Bands[0].Columns["gDouble8"].Header.VisiblePosition=56;
			grid.DisplayLayout.Bands[0].Columns["gDouble9"].Header.VisiblePosition=57;
			grid.DisplayLayout.Bands[0].Columns["gDouble10"].Header.VisiblePosition=58;
			grid.DisplayLayout.Bands[0].Columns["gDouble11"].Header.VisiblePosition=59;
			grid.DisplayLayout.Bands[0].Columns["gDouble12"].Header.VisiblePosition=60;
			grid.DisplayLayout.Bands[0].Columns["gDouble13"].Header.VisiblePosition=61;
			grid.DisplayLayout.Bands[0].Columns["gDouble14"].Header.VisiblePosition=62;
			grid.DisplayLayout.Bands[0].Columns["gDouble15"].Header.VisiblePosition=63;
			grid.DisplayLayout.Bands[0].Columns["gDouble16"].Header.VisiblePosition=64;
			grid.DisplayLayout.Bands[0].Columns["gDouble17"].Header.VisiblePosition=65;
			grid.DisplayLayout.Bands[0].Columns["gDouble18"].Header.VisiblePosition=66;
			grid.DisplayLayout.Bands[0].Columns["gDouble19"].Header.VisiblePosition=67;
			grid.DisplayLayout.Bands[0].Columns["gDouble20"].Header.VisiblePosition=68;
			grid.DisplayLayout.Bands[0].Columns["S"].Header.VisiblePosition=69;
			grid.DisplayLayout.Bands[0].Columns["S1"].Header.VisiblePosition=70;
			grid.DisplayLayout.Bands[0].Columns["S2"].Header.VisiblePosition=71;
			grid.DisplayLayout.Bands[0].Columns["S3"].Header.VisiblePosition=72;
			grid.DisplayLayout.Bands[0].Columns["S4"].Header.VisiblePosition=73;

			// T2 to T6 are drawn as buttons; the disabled activation below applies to them as
			// well.
			grid.DisplayLayout.Bands[0].Columns["T2"].Style=ColumnStyle.Button;
			grid.DisplayLayout.Bands[0].Columns["T3"].Style=ColumnStyle.Button;
			grid.DisplayLayout.Bands[0].Columns["T4"].Style=ColumnStyle.Button;
			grid.DisplayLayout.Bands[0].Columns["T5"].Style=ColumnStyle.Button;
			grid.DisplayLayout.Bands[0].Columns["T6"].Style=ColumnStyle.Button;

			// Every column is disabled, so the grid only displays the records.
			foreach(UltraGridColumn ugc in grid.DisplayLayout.Bands[0].Columns)
				ugc.CellActivation=Activation.Disabled;

			grid.DisplayLayout.Override.SelectTypeCell=SelectType.Single;
			grid.DisplayLayout.Override.SelectTypeCol=SelectType.None;
			grid.DisplayLayout.Override.SelectTypeRow=SelectType.Single;

			// Starts on the first row's Row cell; this indexes Rows[0], so the table needs at
			// least one entry.
			grid.Rows[0].Cells[grid.DisplayLayout.Bands[0].Columns["Row"]].Activated=true;
			grid.Rows[0].Cells[grid.DisplayLayout.Bands[0].Columns["Row"]].Selected=true;
		}
		#endregion

		//------------------------------------------------------------------------------
		public static bool WriteListToFile(string fileName, List<RecMxPezzoOut> records, ProgramInfo pgmInfo)
		{
			FileStream fileStr = null;
			BinaryWriter bw = null;
			try
			{
				// FileMode.Create replaces any existing file; each record is followed by its
				// profile entries whatever its CodOp, the flat layout FillGenericList regroups.
				fileStr=File.Open( fileName, FileMode.Create);
				bw=new BinaryWriter(fileStr);

				foreach( RecMxPezzoOut item in records )
				{
					Write(item,bw);

					if ( item.profileList != null && item.profileList.Count > 0 )
					{
						foreach( RecMxPezzoOut profItem in item.profileList )
							Write(profItem,bw);
					}
				}
			}
			catch( Exception ex )
			{
				// The failure reason is left in pgmInfo.compileError for the caller.
				pgmInfo.compileError = ex.Message;
				return false;
			}
			finally
			{
				if (fileStr!=null) fileStr.Close();
			}

			return true;
		}

		//------------------------------------------------------------------------------
		public static bool WriteMxPezzoOutText(string fileName, List<RecMxPezzoOut> records, ProgramInfo pgmInfo)
		{
			// Same as the four-argument overload with the header written.
			return WriteMxPezzoOutText(fileName, records, pgmInfo, true);
		}

		//------------------------------------------------------------------------------
		public static bool WriteMxPezzoOutText(string fileName, List<RecMxPezzoOut> records, ProgramInfo pgmInfo, bool _bHeader)
		{
			StreamWriter sw  = null;
			try
			{
				sw = new StreamWriter(fileName);

				if ( _bHeader )
				{
					// Header is the program name line and a dashed separator; pgmInfo is read only
					// here, so with _bHeader false it is not used.
					sw.WriteLine("EXT MxPezzo : " + pgmInfo.pgmName );
					sw.WriteLine("--------------|---------------|-----------------|");
				}

				foreach( RecMxPezzoOut item in records )
				{
					// One ToString line per record, profile entries after their owner, matching
					// the binary file order.
					sw.WriteLine( item.ToString() );

					if ( item.profileList != null && item.profileList.Count > 0 )
					{
						foreach( RecMxPezzoOut profItem in item.profileList )
							sw.WriteLine( profItem.ToString() );
					}
				}
			}
			catch( Exception )
			{
				// Any error gives false with no message, unlike WriteListToFile, which fills
				// compileError.
				return false;
			}
			finally
			{
				if (sw != null) sw.Close();
			}

			return true;
		}

		//------------------------------------------------------------------------------
		public static void CopyRecordsToShortArray(List<RecMxPezzoOut> records,Int32 totalRecords,Int32 startedRow,Int32 numRows,short[] frame)
		{
			// Serializes a window of the flattened records, positions startedRow to
			// startedRow+numRows-1 counted from 0 with profile entries numbered after their owner,
			// into memory, then copies the bytes into frame as 16-bit words.
			MemoryStream tmpMem = new MemoryStream();
			BinaryWriter bw=new BinaryWriter(tmpMem);

			int recordNr = 0;
			int recordOut = 0;
			foreach( RecMxPezzoOut item in records )
			{
				// For startedRow 2, numRows 3 and [A, S{p1,p2,p3}, B], positions are A=0, S=1,
				// p1=2, p2=3, p3=4, B=5; p1, p2 and p3 are written and the inner break fires at
				// recordNr 5.
				if ( recordNr >= startedRow && recordNr < (startedRow+numRows) )
				{
					Write( item, bw );
					++recordOut;
				}

				++recordNr;
				// Checked after the owner and after each profile entry, so the loop stops once the
				// window is full without walking the rest of the list.
				if ( recordNr >= (startedRow+numRows) )
					break;

				if ( item.profileList != null && item.profileList.Count > 0 )
				{
					foreach( RecMxPezzoOut profItem in item.profileList )
					{
						if ( recordNr >= startedRow && recordNr < (startedRow+numRows) )
						{
							RecMxPezzoOut.Write( profItem, bw );
							++recordOut;
						}
						
						++recordNr;
						if ( recordNr >= (startedRow+numRows) )
							break;
					}
				}

				if ( recordNr >= (startedRow+numRows) )
					break;
			}

			// Rewinds the memory stream the reader shares, so reading starts at the first written
			// byte.
			bw.Seek(0,SeekOrigin.Begin);
			BinaryReader br=new BinaryReader(tmpMem);
			// Each record is 428 bytes, 214 words; three records give 1284 bytes and 642 words,
			// and frame must hold at least that many. Words are little-endian, so each Int32 lands
			// as low word then high word and each double as four words.
			int numWord = (recordOut * FIELDS_BYTESSIZE) / sizeof(Int16);
			for( int i=0;i < numWord;i++ )
				frame[i]=br.ReadInt16();
		}

		//------------------------------------------------------------------------------
		public static Int32 GetTotalRecords(List<RecMxPezzoOut> records)
		{
			// Counts in the same flattened order as WriteListToFile and CopyRecordsToShortArray,
			// each record plus its profile entries whatever its CodOp; for [A, S{p1,p2}, B] it
			// returns 5.
			Int32 recordNr = 0;
			foreach( RecMxPezzoOut item in records )
			{
				++recordNr;

				if ( item.profileList != null && item.profileList.Count > 0 )
					recordNr += item.profileList.Count;
			}

			return recordNr;
		}

		//------------------------------------------------------------------------------
		public override string ToString()
		{
		      string outString = "";
		      // Builds the 18 T values as "value;" pieces, placed after Gint2.
		      foreach (Int32 tValue in this.T)
		      {
		            outString = outString + tValue.ToString() + ";";
		      }
		      // 73 values, each followed by a semicolon including the last; doubles and floats use
		      // the current culture's format, so the decimal separator can vary.
		      return CodOp.ToString() + ";" + this.Faccia.ToString() + ";" + this.Orig.ToString() + ";" + this.Nmacch.ToString() + ";" + this.Ngroup.ToString() + ";" + this.nSubGru.ToString() + ";" + this.M1.ToString() + ";" + this.M2.ToString() + ";" + this.M3.ToString() + ";" + this.Gint1.ToString() + ";" + this.Gint2.ToString() + ";" + outString + this.qX.ToString() + ";" + this.qY.ToString() + ";" + this.qZ.ToString() + ";" + this.qA.ToString() + ";" + this.qB.ToString() + ";" + this.qI.ToString() + ";" + this.qJ.ToString() + ";" + this.qK.ToString() + ";" + this.qRe.ToString() + ";" + this.qLav.ToString() + ";" + this.qRu.ToString() + ";" + this.vRe.ToString() + ";" + this.vLav.ToString() + ";" + this.vRu.ToString() + ";" + this.gDouble1.ToString() + ";" + this.gDouble2.ToString() + ";" + this.gDouble3.ToString() + ";" + this.Diametro.ToString() + ";" + this.Linea.ToString() + ";" + this.gDouble4.ToString() + ";" + this.gDouble5.ToString() + ";" + this.rf.ToString() + ";" + this.qUsp.ToString() + ";" + this.RotMand.ToString() + ";" + this.gDouble6.ToString() + ";" + this.gDouble7.ToString() + ";" + this.gDouble8.ToString() + ";" + this.gDouble9.ToString() + ";" + this.gDouble10.ToString() + ";" + this.gDouble11.ToString() + ";" + this.gDouble12.ToString() + ";" + this.gDouble13.ToString() + ";" + this.gDouble14.ToString() + ";" + this.gDouble15.ToString() + ";" + this.gDouble16.ToString() + ";" + this.gDouble17.ToString() + ";" + this.gDouble18.ToString() + ";" + this.gDouble19.ToString() + ";" + this.gDouble20.ToString() + ";" + this.S.ToString() + ";" + this.S1.ToString() + ";" + this.S2.ToString() + ";" + this.S3.ToString() + ";" + this.S4.ToString() + ";";
		}
	}
}
