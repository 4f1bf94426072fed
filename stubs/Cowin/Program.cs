// Stand-in for the external cutting optimiser COWIN.EXE that BeamBoard's Optimizer tab starts with /START="<macro>".
// It reads the line fDir = "<list>" of the macro, lays the Part and Extra rows of that list (name;length;height at
// fields 1-3, quantity at 6) in strips across the Material sheets (name;length;height;thickness;quantity at 1-5),
// the blade of the Tech row between them, and answers in the form BeamBoard imports: one panel program
// <list>_<n>.Xml per sheet in the Export folder beside it, then the report <list>.Txt in its Data folder.
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;

namespace Cowin
{
    internal static class Program
    {
        private static int Main(string[] args)
        {
            string macro = args.Length > 0 && args[0].StartsWith("/START=", StringComparison.OrdinalIgnoreCase) ? args[0].Substring(7).Trim('"') : "";
            string list = null;
            if (File.Exists(macro))
                foreach (string line in File.ReadAllLines(macro))
                    if (line.Trim().StartsWith("fDir ="))
                        list = line.Substring(line.IndexOf('=') + 1).Trim().Trim('"');
            if (list == null || !File.Exists(list))
                return 1;
            string home = AppDomain.CurrentDomain.BaseDirectory;
            string data = Directory.CreateDirectory(Path.Combine(home, "Data")).FullName;
            string export = Directory.CreateDirectory(Path.Combine(home, "Export")).FullName;
            string name = Path.GetFileNameWithoutExtension(list);
            List<string[]> sheets = new List<string[]>(), parts = new List<string[]>();
            double blade = 0;
            foreach (string line in File.ReadAllLines(list))
            {
                string[] f = line.Split(';');
                if (f[0] == "Material" && f.Length > 5)
                    sheets.Add(f);
                else if ((f[0] == "Part" || f[0] == "Extra") && f.Length > 6)
                    parts.Add(f);
                else if (f[0] == "Tech" && f.Length > 1)
                    double.TryParse(f[1], out blade);
            }
            parts.Sort((a, b) => Number(b[3]).CompareTo(Number(a[3])));
            int[] left = parts.ConvertAll(p => (int)Number(p[6])).ToArray();
            List<string> report = new List<string>();
            int sheetNo = 0;
            foreach (string[] sheet in sheets)
            {
                double l = Number(sheet[2]), h = Number(sheet[3]);
                for (int copy = 0; copy < (int)Number(sheet[5]); copy++)
                {
                    // strips of one part each, as many of it side by side as the sheet's length holds
                    List<int[]> strips = new List<int[]>();
                    double y = 0;
                    for (int p = 0; p < parts.Count; p++)
                    {
                        double pl = Number(parts[p][2]), ph = Number(parts[p][3]);
                        int across = pl > 0 ? (int)((l + blade) / (pl + blade)) : 0;
                        while (left[p] > 0 && across > 0 && ph > 0 && y + ph <= h)
                        {
                            int n = Math.Min(across, left[p]);
                            strips.Add(new int[] { p, n });
                            left[p] -= n;
                            y += ph + blade;
                        }
                    }
                    if (strips.Count == 0)
                        break;
                    WriteSheet(Path.Combine(export, name + "_" + (++sheetNo) + ".Xml"), sheet, parts, strips);
                    report.Add("Sheet " + sheetNo + " " + sheet[1] + " " + strips.Count + " strips");
                }
            }
            for (int p = 0; p < parts.Count; p++)
                report.Add("Part " + parts[p][1] + " " + ((int)Number(parts[p][6]) - left[p]) + " of " + (int)Number(parts[p][6]));
            File.WriteAllLines(Path.Combine(data, name + ".Txt"), report.ToArray());
            return 0;
        }

        private static double Number(string text)
        {
            double value;
            return double.TryParse(text, out value) ? value : 0;
        }

        /// <summary>One sheet as a panel program: its size and data, its pieces, and PANEL, STRIPE, ELEMENT... with each piece's LABEL</summary>
        private static void WriteSheet(string file, string[] sheet, List<string[]> parts, List<int[]> strips)
        {
            XmlDocument doc = new XmlDocument();
            doc.LoadXml("<?xml version=\"1.0\" encoding=\"utf-8\" ?><MAIN></MAIN>");
            XmlElement draw = doc.CreateElement("DRAW");
            foreach (XmlElement section in new XmlElement[] { doc.DocumentElement, draw })
            {
                Add(section, "DIM", "L", sheet[2], "H", sheet[3], "T", sheet[4]);
                Add(section, "DIMTRIMS", "PreCut", "0", "LongCut", "0", "TransvCut", "0", "ZCut", "0");
                Add(section, "DATA", "NumRepPan", "1", "Rep", "1", "CutSpeed", "0", "StripesSeq", "0", "NoOverlap", "0", "RearTrim", "0", "RepCuts", "0", "Optim", "2");
                XmlElement pieces = Add(section, "PIECESLIST");
                foreach (int[] strip in strips)
                    if (pieces.SelectSingleNode("PIECE[@Code='" + parts[strip[0]][1] + "']") == null)
                        Add(pieces, "PIECE", "Code", parts[strip[0]][1], "L", parts[strip[0]][2], "H", parts[strip[0]][3]);
            }
            doc.DocumentElement.AppendChild(draw);
            int id = 1;
            XmlElement panel = Add(draw, "PANEL", "ID", (id++).ToString(), "REP", "1", "L", sheet[2], "H", sheet[3]);
            foreach (int[] strip in strips)
            {
                string[] part = parts[strip[0]];
                XmlElement stripe = Add(panel, "STRIPE", "ID", (id++).ToString(), "REP", "1", "L", sheet[2], "H", part[3]);
                XmlElement element = Add(stripe, "ELEMENT", "ID", (id++).ToString(), "REP", strip[1].ToString(), "L", part[2], "H", part[3]);
                XmlElement z = Add(element, "ELEMENTZ", "ID", (id++).ToString(), "REP", "1", "L", part[2], "H", part[3]);
                XmlElement w = Add(z, "ELEMENTW", "ID", (id++).ToString(), "REP", "1", "L", part[2], "H", part[3]);
                Add(w, "LABEL", "Code", part[1], "Rep", "1");
            }
            doc.Save(file);
        }

        private static XmlElement Add(XmlElement parent, string name, params string[] attributes)
        {
            XmlElement element = parent.OwnerDocument.CreateElement(name);
            for (int i = 0; i + 1 < attributes.Length; i += 2)
                element.SetAttribute(attributes[i], attributes[i + 1]);
            parent.AppendChild(element);
            return element;
        }
    }
}
