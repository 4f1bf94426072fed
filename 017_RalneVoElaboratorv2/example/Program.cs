/*
 * Example host of the elaborator: compiles the example piece (data/Albatros/Prog/EXAMPLE.CNC) for the
 * example machine of data/ and prints the rows of the output matrix, one ';'-separated row a line
 * (a profile's rows indented under its set-up row).
 * The CAD engine that turns a program into its work rows refuses without its hardware key, so
 * Optimize.OptimizeOnField stops there; the example then starts behind that check, from the rows the
 * engine stores in the report folder in its debug mode (MXPEZZOIN.TXN), and runs the elaborator's compile.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using RalneVo.ClassLibraries;
using RalneVo.Elaborator.v2;
using RalneVo.PrinefenMath;

namespace ElaboratorExample
{
    public static class Program
    {
        private const short CODOP_DEFSIDE = 2502;

        public static int Main(string[] args)
        {
            string data = args.Length > 0 ? args[0] : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data");
            string piece = args.Length > 1 ? args[1] : Path.Combine(Path.Combine(Path.Combine(data, "Albatros"), "Prog"), "EXAMPLE.CNC");
            List<RecMxPezzoOut> rows;
            string error;
            if (!Run(data, piece, Console.Out, out rows, out error))
            {
                Console.WriteLine("Error: " + error);
                return 1;
            }
            foreach (RecMxPezzoOut row in rows)
            {
                Console.WriteLine(row.ToString());
                if (row.profileList != null)
                    foreach (RecMxPezzoOut profileRow in row.profileList)
                        Console.WriteLine("    " + profileRow.ToString());
            }
            return 0;
        }

        /// <summary>
        /// Compiles the piece on the N field of the machine that the settings of the data folder describe
        /// </summary>
        public static bool Run(string data, string piece, TextWriter log, out List<RecMxPezzoOut> rows, out string error)
        {
            PrinefenIni.ChangePrinefenIniDirectory(data);
            Optimize optimize = new Optimize();
            rows = null;
            if (optimize.OptimizeOnField(piece, ExeField.N_Field, AreaMode.Area_Normal, false, 0.0, out error))
            {
                rows = optimize.MxPezzoOut;
                return true;
            }
            log.WriteLine("Optimize.OptimizeOnField refused" + (string.IsNullOrEmpty(error) ? string.Empty : ": " + error));

            // behind the CAD engine: the piece information of the program, then its stored rows and faces
            ProgramInfo pgmInfo = optimize.pgmInfo;
            pgmInfo.Reset();
            pgmInfo.pgmName = piece;
            pgmInfo.pgmField = ExeField.N_Field;
            pgmInfo.gplExecutionMode = AreaMode.Area_Normal;
            Compiler compiler = optimize._compiler;
            if (!compiler.LoadPieceInfo())
            {
                error = pgmInfo.compileError;
                return false;
            }
            string stored = Path.Combine(PrinefenIni.GetDirReport(), "MXPEZZOIN.TXN");
            compiler.mxPezzoIn = new List<RecMxPezzoIn>();
            string[] lines = File.ReadAllLines(stored);
            for (int i = 2; i < lines.Length; i++)
            {
                string[] fields = lines[i].Split(';');
                if (Convert.ToInt16(fields[0]) == CODOP_DEFSIDE)
                    AddSide(compiler.sideInfoList, fields);
                RecMxPezzoIn row = new RecMxPezzoIn(fields);
                if (!row.InvalidRow)
                    compiler.mxPezzoIn.Add(row);
            }
            if (!compiler.Compile())
            {
                error = pgmInfo.compileError;
                return false;
            }
            rows = compiler.mxPezzoOut;
            error = string.Empty;
            return true;
        }

        /// <summary>
        /// A face of the piece from its row of the engine's matrix: id, left-handed flag, then P0, P1, P2 from column 9
        /// </summary>
        private static void AddSide(Hashtable sideInfoList, string[] fields)
        {
            RecMxDefSide side = new RecMxDefSide();
            side.NumSide = Conversion.StringToShort(fields[1]);
            side.Orientation = Conversion.StringToShort(fields[2]);
            side.P0 = new Point3D(Conversion.StringToDouble(fields[9]), Conversion.StringToDouble(fields[10]), Conversion.StringToDouble(fields[11]));
            side.P1 = new Point3D(Conversion.StringToDouble(fields[12]), Conversion.StringToDouble(fields[13]), Conversion.StringToDouble(fields[14]));
            side.P2 = new Point3D(Conversion.StringToDouble(fields[15]), Conversion.StringToDouble(fields[16]), Conversion.StringToDouble(fields[17]));
            side.Face = new Face(side.P0, side.P1, side.P2, side.Orientation != 0);
            side.NumSimilSide = side.NumSide > 6 ? side.Face.GetSimilParassialFace() : side.NumSide;
            side.CompileParallelInformation(sideInfoList);
            sideInfoList.Add(side.NumSide, side);
        }
    }
}
