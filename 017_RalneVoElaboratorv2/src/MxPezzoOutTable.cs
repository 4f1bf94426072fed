/*
 * Wraps one RecMxPezzoOut record as read-only properties. The constructor keeps the object
 * returned by table.Clone(), and every getter reads straight from it, so values are fetched on
 * each access rather than held separately. T1 to T18 expose positions 0 to 17 of the record's T
 * array one by one. Row exposes the public idx field, which the constructor does not set, so it
 * stays 0 until a caller assigns it.
 */
namespace RalneVo.Elaborator.v2
{
    public class MxPezzoOutTable
    {
        /// <summary>
        /// Holds the record returned by Clone(); nothing here assigns it after construction, so
        /// every getter below reads this one object.
        /// </summary>
        RecMxPezzoOut campi;
        /// <summary>
        /// Public and writable by any caller; Row only echoes it, so a row number exists only if
        /// the code that builds these objects stores one here.
        /// </summary>
        public int idx;

        public MxPezzoOutTable(RecMxPezzoOut table)
        {
            campi = table.Clone();
        }

        /// <summary>
        /// Returns idx as it stands at the moment of the read, so reassigning idx later changes
        /// what Row reports.
        /// </summary>
        public int Row { get { return idx; } }
        public int CodOp { get { return campi.CodOp; } }
        public int Faccia { get { return campi.Faccia; } }
        public int Orig { get { return campi.Orig; } }
        public int Nmacch { get { return campi.Nmacch; } }
        public int Ngroup { get { return campi.Ngroup; } }
        public int nSubGru { get { return campi.nSubGru; } }
        public int M1 { get { return campi.M1; } }
        public int M2 { get { return campi.M2; } }
        public int M3 { get { return campi.M3; } }
        public int Gint1 { get { return campi.Gint1; } }
        public int Gint2 { get { return campi.Gint2; } }
        /// <summary>
        /// T1 to T18 index T on every read (T1 is T[0], T18 is T[17]), so T must hold at least 18
        /// entries before T18 is read, or an IndexOutOfRangeException is thrown.
        /// </summary>
        public int T1 { get { return campi.T[0]; } }
        public int T2 { get { return campi.T[1]; } }
        public int T3 { get { return campi.T[2]; } }
        public int T4 { get { return campi.T[3]; } }
        public int T5 { get { return campi.T[4]; } }
        public int T6 { get { return campi.T[5]; } }
        public int T7 { get { return campi.T[6]; } }
        public int T8 { get { return campi.T[7]; } }
        public int T9 { get { return campi.T[8]; } }
        public int T10 { get { return campi.T[9]; } }
        public int T11 { get { return campi.T[10]; } }
        public int T12 { get { return campi.T[11]; } }
        public int T13 { get { return campi.T[12]; } }
        public int T14 { get { return campi.T[13]; } }
        public int T15 { get { return campi.T[14]; } }
        public int T16 { get { return campi.T[15]; } }
        public int T17 { get { return campi.T[16]; } }
        public int T18 { get { return campi.T[17]; } }
        public double qX { get { return campi.qX; } }
        public double qY { get { return campi.qY; } }
        public double qZ { get { return campi.qZ; } }
        public double qA { get { return campi.qA; } }
        public double qB { get { return campi.qB; } }
        public double qI { get { return campi.qI; } }
        public double qJ { get { return campi.qJ; } }
        public double qK { get { return campi.qK; } }
        public double qRe { get { return campi.qRe; } }
        public double qLav { get { return campi.qLav; } }
        public double qRu { get { return campi.qRu; } }
        /// <summary>
        /// Unlike the q-prefixed values, which are double, these three are returned as float.
        /// </summary>
        public float vRe { get { return campi.vRe; } }
        public float vLav { get { return campi.vLav; } }
        public float vRu { get { return campi.vRu; } }
        public double gDouble1 { get { return campi.gDouble1; } }
        public double gDouble2 { get { return campi.gDouble2; } }
        public double gDouble3 { get { return campi.gDouble3; } }
        public double Diametro { get { return campi.Diametro; } }
        public int Linea { get { return campi.Linea; } }
        public double gDouble4 { get { return campi.gDouble4; } }
        public double gDouble5 { get { return campi.gDouble5; } }
        public double rf { get { return campi.rf; } }
        public double qUsp { get { return campi.qUsp; } }
        public int RotMand { get { return campi.RotMand; } }
        public double gDouble6 { get { return campi.gDouble6; } }
        public double gDouble7 { get { return campi.gDouble7; } }
        public double gDouble8 { get { return campi.gDouble8; } }
        public double gDouble9 { get { return campi.gDouble9; } }
        public double gDouble10 { get { return campi.gDouble10; } }
        public double gDouble11 { get { return campi.gDouble11; } }
        public double gDouble12 { get { return campi.gDouble12; } }
        public double gDouble13 { get { return campi.gDouble13; } }
        public double gDouble14 { get { return campi.gDouble14; } }
        public double gDouble15 { get { return campi.gDouble15; } }
        public double gDouble16 { get { return campi.gDouble16; } }
        public double gDouble17 { get { return campi.gDouble17; } }
        public double gDouble18 { get { return campi.gDouble18; } }
        public double gDouble19 { get { return campi.gDouble19; } }
        public double gDouble20 { get { return campi.gDouble20; } }
        public int S  { get { return campi.S; } }
        public int S1 { get { return campi.S1; } }
        public int S2 { get { return campi.S2; } }
        public int S3 { get { return campi.S3; } }
        public int S4 { get { return campi.S4; } }
    }
}
