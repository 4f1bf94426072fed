/*
 * The debug files of the five-axis elaboration: ';'-separated text files, one row a point, that
 * Create5AxCurve, GestSpline and GestioneRampe write into PathReport when InDebug is set.
 */
using System.Collections;
using System.IO;

namespace RalneVo.ElabSpline.v2
{
    /// <summary>
    /// Every writer here opens its file with append set to false, so an existing file is
    /// overwritten, and the using block closes the file even when a write throws.
    /// </summary>
    internal static class DebugInfo5Assi
    {
        public static void CreaFileDebugDatiUtensile(Utensile utensile, EnumTecnoTesta tecnologiaTesta, string fileName)
        {
            using (StreamWriter sw = new StreamWriter(fileName, false))
            {
                // Values are joined by string concatenation, so numbers take the current culture's
                // format; a comma decimal separator still does not clash with the ';' field
                // separator.
                sw.WriteLine("TecnologiaTesta;" + tecnologiaTesta);
                sw.WriteLine("Lunghezza;" + utensile.Lunghezza);
                sw.WriteLine("Diametro;" + utensile.Diametro);
                sw.WriteLine("NasoFulcro;" + utensile.NasoFulcro);
                sw.WriteLine("RaggioToroide;" + utensile.RaggioToroide);
                sw.WriteLine("Disassamento1;" + utensile.Disassamento1);
                sw.WriteLine("Disassamento2;" + utensile.Disassamento2);
                sw.WriteLine("Disassamento3;" + utensile.Disassamento3);
                sw.WriteLine("Disassamento4;" + utensile.Disassamento4);
                sw.WriteLine("Disassamento5;" + utensile.Disassamento5);
                sw.WriteLine("OffsetA;" + utensile.OffsetA);
                sw.WriteLine("OffsetB;" + utensile.OffsetB);
            }
        }

        /// <summary>
        /// Passes realTime 0, so the T[ms] column is 0 on every row.
        /// </summary>
        public static void CreaFileDebugMatricePrimaDiSpline(ArrayList tabella, ArrayList datiAggiuntivi, string fileName)
        {
            ScriviTabella(tabella, datiAggiuntivi, fileName, 0);
        }

        /// <summary>The table with its time: one row every realTime milliseconds.</summary>
        public static void CreaFileDebugMatriceSpline(ArrayList tabella, ArrayList datiAggiuntivi, string fileName, short realTime)
        {
            ScriviTabella(tabella, datiAggiuntivi, fileName, realTime);
        }

        public static void CreaFileDebugMatriceSpline(ArrayList tabella, string fileName, short realTime)
        {
            // With no extra data, the header and every row keep the eight base columns.
            ScriviTabella(tabella, null, fileName, realTime);
        }

        private static void ScriviTabella(ArrayList tabella, ArrayList datiAggiuntivi, string fileName, short realTime)
        {
            using (StreamWriter sw = new StreamWriter(fileName, false))
            {
                // The header gets the three extra columns whenever datiAggiuntivi is given, but a
                // row past the end of that list keeps eight fields, so a shorter list gives short
                // rows under a full header.
                sw.WriteLine("N;T[ms];X;Y;Z;A;B;PosOrig" + (datiAggiuntivi != null ? ";Vel;Ac;TipoPunto" : ""));
                for (int i = 0; i < tabella.Count; i++)
                {
                    // Every item of tabella must be a Punto5Assi, and each item of datiAggiuntivi
                    // a DatiAggiuntiviPunto5Assi matched to its point by index, or the cast throws
                    // InvalidCastException.
                    Punto5Assi punto = (Punto5Assi)tabella[i];
                    // T is the row index times realTime: with realTime 4, rows 0, 1 and 2 get 0, 4
                    // and 8.
                    string riga = i + ";" + (i * realTime) + ";" + punto.PointXYZ.X + ";" + punto.PointXYZ.Y + ";" + punto.PointXYZ.Z + ";" +
                                  punto.A + ";" + punto.B + ";" + punto.PosOrig;
                    if (datiAggiuntivi != null && i < datiAggiuntivi.Count)
                    {
                        DatiAggiuntiviPunto5Assi dati = (DatiAggiuntiviPunto5Assi)datiAggiuntivi[i];
                        riga += ";" + dati.Vel + ";" + dati.Ac + ";" + dati.TipoPunto;
                    }
                    sw.WriteLine(riga);
                }
            }
        }
    }
}
