/*
 * Holds the technological parameters (a general block, one entry per corrector group and one per
 * machine) and moves them between memory and an XML file in the directory returned by
 * PrinefenIni.GetDirTecno. Load reads that XML. When only the older binary file exists, Load first
 * fills the fields from the binary file and then calls Save to produce the XML. Save writes the
 * whole set back and bumps a counter in the ini file. Four conversion methods rescale speeds and
 * positions in place by the shared Globals.ConvVal factor, which Load(bool) sets; nothing here
 * calls them, so the caller decides when they run relative to Load and Save.
 */
using System;

using System.IO;
using System.Xml;
using System.Runtime.InteropServices;

using RalneVo.ClassLibraries;
using RalneVo.Tecno.v2;

namespace RalneVo.Tecno.v2
{
    /// <summary>
    /// AutoDual gives COM clients a dual interface built from the public members, so the public
    /// fields and methods below are reachable from COM; the conversion methods are hidden again
    /// with ComVisible(false).
    /// </summary>
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [ComVisible(true)]
    public class TecParameter
    {
        /// <summary>
        /// Name of the XML file that Load reads and Save writes, joined to the tecno directory in
        /// the constructor.
        /// </summary>
        private const string TECPAR_FILENAME      = "TecData.xml";
        /// <summary>
        /// Binary file that is read only as the source of a one-time conversion, when the XML file
        /// is absent.
        /// </summary>
        private const string TECPAROLD_FILENAME   = "TecData.par";
        /// <summary>
        /// Written by Save as the version attribute of the root element; Load does not read it back
        /// or compare it.
        /// </summary>
        private const string TECPAR_XMLRELEASE     = "1.0";

        /// <summary>
        /// Filled only when the binary file is converted; neither Save nor Load touches it, so
        /// after a plain XML load it keeps its constructor state.
        /// </summary>
        public  HeaderStruct      Header;
        public  ParGeneralStruct  ParGeneral;
        /// <summary>
        /// Sized Const.MAX_GROUPS. In memory it is indexed from 0, while the XML Group attribute
        /// counts from 1, so Group 3 lives at index 2.
        /// </summary>
        public  ParCorrectorStruct[] ParCorrector;
        /// <summary>
        /// Sized Const.MAX_MACHINES; the XML Machine attribute is one-based in the same way as
        /// Group.
        /// </summary>
        public  ParMachineStruct[] ParMachine;

        /// <summary>
        /// Full paths fixed once in the constructor, so a later change to the tecno directory
        /// setting does not move an existing instance's files.
        /// </summary>
        private string _fileName;
        private string _fileNameOld;

        //#####################################################################
        public TecParameter()
        {
            // Built by plain concatenation with the platform separator, e.g. a directory "C:\Tec"
            // gives "C:\Tec\TecData.xml" on Windows.
            _fileName = PrinefenIni.GetDirTecno() + System.IO.Path.DirectorySeparatorChar + TECPAR_FILENAME;
            _fileNameOld = PrinefenIni.GetDirTecno() + System.IO.Path.DirectorySeparatorChar + TECPAROLD_FILENAME;
            Header = new HeaderStruct();
            ParGeneral = new ParGeneralStruct();
            // Every slot gets its own object so Load, Save and the conversion loops can index any
            // element without null checks; entries absent from the XML keep these defaults.
            ParCorrector = new ParCorrectorStruct[Const.MAX_GROUPS];
            for (int i = 0; i < ParCorrector.Length; i++)
                ParCorrector[i] = new ParCorrectorStruct();
            ParMachine = new ParMachineStruct[Const.MAX_MACHINES];
            for (int i = 0; i < ParMachine.Length; i++)
                ParMachine[i] = new ParMachineStruct();
        }

        /// <summary>
        /// Zero-based, unlike the XML attribute: Group 1 is index 0, and an index outside
        /// 0..MAX_GROUPS-1 throws IndexOutOfRangeException.
        /// </summary>
        public ParCorrectorStruct GetParCorrector(int index)
        {
            return ParCorrector[index];
        }

        /// <summary>
        /// Zero-based like GetParCorrector; machine 1 in the XML is index 0, and indexes outside
        /// 0..MAX_MACHINES-1 throw.
        /// </summary>
        public ParMachineStruct GetParMachine(int index)
        {
            return ParMachine[index];
        }

        /// <summary>
        /// Returns false only when the binary conversion fails or one of the element Read calls
        /// reports failure. A missing file is not an error. Exceptions from XmlReader.Create,
        /// Int32.Parse or bad indexes are not caught and reach the caller, with the reader already
        /// closed by the finally block.
        /// </summary>
        public bool Load()
        {
            // 12.9 verifico se esiste il file xml altrimenti ne cerco uno vecchio
            if (!File.Exists(_fileName))
                if (File.Exists(_fileNameOld))
                    if (!ConvertTecParameterBinaryToXML(_fileNameOld, _fileName))
                        return false;

            // Checked again because the conversion above may have just created the file. If
            // neither file exists, Load returns true and every field keeps its constructor
            // defaults.
            if (File.Exists(_fileName))
            {
                XmlReaderSettings settings = new XmlReaderSettings();
                // Without this, whitespace between elements would come back as extra nodes during
                // the scan.
                settings.IgnoreWhitespace = true;

                // Created before the try block, so if opening fails there is no reader to close
                // and the exception propagates directly.
                XmlReader reader = XmlReader.Create(_fileName, settings);

                try
                {
                    // Walks the whole document once and reacts only to four element names,
                    // wherever they sit in the tree. Every other node, including the root and
                    // wrapper elements written by Save, is passed over.
                    while (reader.Read())
                    {
                        // An empty element such as <VersionInfo/> has no content to parse, so it
                        // is skipped and the target keeps its current values.
                        if (reader.NodeType == XmlNodeType.Element && reader.Name == "VersionInfo")
                            if (!reader.IsEmptyElement)
                            {
                                // Returning here still runs the finally block, so the file is
                                // closed even when parsing stops part-way through.
                                if (!ParGeneral.Version.Read(reader)) return false;
                                continue;
                            }

                        if (reader.NodeType == XmlNodeType.Element && reader.Name == "ToolChanger")
                            if (!reader.IsEmptyElement)
                            {
                                // Index is one-based: Index="1" fills ChToolInfo[0]. A missing
                                // attribute makes GetAttribute return null, and Int32.Parse then
                                // throws; Index="0" or a value past the array end throws
                                // IndexOutOfRangeException.
                                int i = Int32.Parse(reader.GetAttribute("Index"));
                                if (!ParGeneral.ChToolInfo[i - 1].Read(reader)) return false;
                                continue;
                            }

                        if (reader.NodeType == XmlNodeType.Element && reader.Name == "Corrector")
                            if (!reader.IsEmptyElement)
                            {
                                // Group is one-based and matches what Save writes as i + 1. For
                                // example, Group="2" is read back into ParCorrector[1].
                                int i = Int32.Parse(reader.GetAttribute("Group"));
                                if (!ParCorrector[i - 1].Read(reader)) return false;
                                continue;
                            }

                        if (reader.NodeType == XmlNodeType.Element && reader.Name == "MachineParameters")
                            if (!reader.IsEmptyElement)
                            {
                                // Machine is one-based and mirrors Save; with no continue after
                                // it, the loop simply moves on to the next node.
                                int i = Int32.Parse(reader.GetAttribute("Machine"));
                                if (!ParMachine[i - 1].Read(reader)) return false;
                            }
                    }
                }
                finally
                {
                    // Runs on normal completion, on an early return false and on any exception
                    // thrown inside the loop.
                    reader.Close();
                }
            }

            // Reached after a full scan or when no file exists at all, so true does not mean that
            // any data was read.
            return true;
        }

        /// <summary>
        /// Sets the shared conversion factor before loading. The value stays in Globals.ConvVal
        /// after Load returns and decides what every later Convert* call does, including calls made
        /// from other instances.
        /// </summary>
        public bool Load(bool ConversionRequest)
        {
            // Any other value than 1 for ConvVal makes the Convert* methods act; Load itself
            // applies no conversion to the values it reads.
            Globals.ConvVal = ConversionRequest ? Const.CONV_MM_TO_INCH : Const.NO_CONV;
            return Load();
        }

        /// <summary>
        /// Rewrites the XML file in full from the current fields. Returns false if writing throws,
        /// true otherwise; the ini counter is bumped either way.
        /// </summary>
        public bool Save()
        {
            // Increments the PROGPARAMETER counter before writing. For a missing key the default 1
            // gives a stored value of 2. Because this runs first, a save that later fails still
            // advances the counter.
            PrinefenIni.PutIniLongInSection("PARAMETER", "PROGPARAMETER", PrinefenIni.GetIniLongInSection("PARAMETER", "PROGPARAMETER", 1) + 1);

            string dir = PrinefenIni.GetDirTecno();
            // Ensures the target directory exists, since XmlWriter.Create would fail on a missing
            // folder.
            if (!Directory.Exists(dir)) Directory.CreateDirectory(dir);

            // Indented output with attributes kept on the element line, so each Corrector or
            // MachineParameters tag reads as one line.
            XmlWriterSettings settings = new XmlWriterSettings();
            settings.Indent = true;
            settings.NewLineOnAttributes = false;
            
            XmlWriter writer = null;
            try
            {
                // Replaces any existing file; if an exception occurs later, the file may be left
                // holding only part of the document.
                writer = XmlWriter.Create(_fileName, settings);
                writer.WriteStartDocument();
                // Root element; Load does not look for it by name and only scans for the inner
                // elements.
                writer.WriteStartElement("TechnologicalParameters");
                writer.WriteAttributeString("version", TECPAR_XMLRELEASE);
                writer.WriteStartElement("GeneralParameters");
                // ParGeneral writes its own children inside this wrapper; Load finds them again
                // through the VersionInfo and ToolChanger names, not through GeneralParameters.
                ParGeneral.Write(writer);
                writer.WriteEndElement();
                writer.WriteStartElement("Correctors");
                // Writes every group, including untouched defaults, so the file always holds
                // MAX_GROUPS Corrector elements in order.
                for (int i = 0; i < Const.MAX_GROUPS; i++)
                {
                    writer.WriteStartElement("Corrector");
                    // One-based on disk: slot 0 is written as Group="1", which Load turns back
                    // into index 0.
                    writer.WriteAttributeString("Group", (i + 1).ToString());
                    ParCorrector[i].Write(writer);
                    writer.WriteEndElement();
                }
                writer.WriteEndElement();
                writer.WriteStartElement("LineParameters");
                // Same pattern for machines: all MAX_MACHINES entries are written, with Machine
                // numbered from 1.
                for (int i = 0; i < Const.MAX_MACHINES; i++)
                {
                    writer.WriteStartElement("MachineParameters");
                    writer.WriteAttributeString("Machine", (i + 1).ToString());
                    ParMachine[i].Write(writer);
                    writer.WriteEndElement();
                }
                writer.WriteEndElement();
                // Closes the root; the earlier end calls closed Correctors and LineParameters in
                // nesting order.
                writer.WriteEndElement();
                writer.WriteEndDocument();
            }
            catch (Exception)
            {
                // Any failure from creation through the last write becomes false; the finally
                // block still flushes and closes whatever was opened.
                return false;
            }
            finally
            {
                // Writer is null only when Create itself failed, in which case there is nothing to
                // flush or close.
                if (writer != null)
                {
                    writer.Flush();
                    writer.Close();
                }
            }

            return true;
        }

        /// <summary>
        /// Rescales the nine speed values of every machine in place, rounding to two decimals. It
        /// is not idempotent: a second call applies the factor again.
        /// </summary>
        [ComVisible(false)]
        public void ConvertSpeedToWrite()
        {
            // A factor of 1 means no conversion, so the values are left exactly as they are,
            // without rounding.
            if (Globals.ConvVal == 1f) return;
            for (int i = 0; i <= ParMachine.GetUpperBound(0); i++)
            {
                // Each speed is multiplied by ConvVal * 0.06; with ConvVal 2, a speed of 100
                // becomes 100 * 0.12 = 12.
                ParMachine[i].Speed.VelInBlade      = (float)Math.Round( ParMachine[i].Speed.VelInBlade      * (Globals.ConvVal * 0.06), 2);
                ParMachine[i].Speed.VelInHorDrill   = (float)Math.Round( ParMachine[i].Speed.VelInHorDrill   * (Globals.ConvVal * 0.06), 2);
                ParMachine[i].Speed.VelInInsert     = (float)Math.Round( ParMachine[i].Speed.VelInInsert     * (Globals.ConvVal * 0.06), 2);
                ParMachine[i].Speed.VelInMeasure    = (float)Math.Round( ParMachine[i].Speed.VelInMeasure    * (Globals.ConvVal * 0.06), 2);
                ParMachine[i].Speed.VelInRouter     = (float)Math.Round( ParMachine[i].Speed.VelInRouter     * (Globals.ConvVal * 0.06), 2);
                ParMachine[i].Speed.VelInsertedArc  = (float)Math.Round( ParMachine[i].Speed.VelInsertedArc  * (Globals.ConvVal * 0.06), 2);
                ParMachine[i].Speed.VelInterpBlade  = (float)Math.Round( ParMachine[i].Speed.VelInterpBlade  * (Globals.ConvVal * 0.06), 2);
                ParMachine[i].Speed.VelInterpRouter = (float)Math.Round( ParMachine[i].Speed.VelInterpRouter * (Globals.ConvVal * 0.06), 2);
                ParMachine[i].Speed.VelInVerDrill   = (float)Math.Round( ParMachine[i].Speed.VelInVerDrill   * (Globals.ConvVal * 0.06), 2);
            }
        }

        /// <summary>
        /// Inverse of ConvertSpeedToWrite: it multiplies by 1000 / (60 * ConvVal), which equals 1 /
        /// (ConvVal * 0.06), and rounds to two decimals.
        /// </summary>
        [ComVisible(false)]
        public void ConvertReadSpeed()
        {
            // As in the write direction, a factor of 1 returns before any rounding.
            if (Globals.ConvVal == 1f) return;
            for (int i = 0; i <= ParMachine.GetUpperBound(0); i++)
            {
                // Round trip with ConvVal 2: 12 * (1000 / 120) = 100.0. Small values lose
                // precision through the two-decimal rounding: 0.05 is written as 0.006, stored as
                // 0.01, and read back as 0.08.
                ParMachine[i].Speed.VelInBlade      = (float)Math.Round( ParMachine[i].Speed.VelInBlade      * (1000 / (60 * Globals.ConvVal)), 2);
                ParMachine[i].Speed.VelInHorDrill   = (float)Math.Round( ParMachine[i].Speed.VelInHorDrill   * (1000 / (60 * Globals.ConvVal)), 2);
                ParMachine[i].Speed.VelInInsert     = (float)Math.Round( ParMachine[i].Speed.VelInInsert     * (1000 / (60 * Globals.ConvVal)), 2);
                ParMachine[i].Speed.VelInMeasure    = (float)Math.Round( ParMachine[i].Speed.VelInMeasure    * (1000 / (60 * Globals.ConvVal)), 2);
                ParMachine[i].Speed.VelInRouter     = (float)Math.Round( ParMachine[i].Speed.VelInRouter     * (1000 / (60 * Globals.ConvVal)), 2);
                ParMachine[i].Speed.VelInsertedArc  = (float)Math.Round( ParMachine[i].Speed.VelInsertedArc  * (1000 / (60 * Globals.ConvVal)), 2);
                ParMachine[i].Speed.VelInterpBlade  = (float)Math.Round( ParMachine[i].Speed.VelInterpBlade  * (1000 / (60 * Globals.ConvVal)), 2);
                ParMachine[i].Speed.VelInterpRouter = (float)Math.Round( ParMachine[i].Speed.VelInterpRouter * (1000 / (60 * Globals.ConvVal)), 2);
                ParMachine[i].Speed.VelInVerDrill   = (float)Math.Round( ParMachine[i].Speed.VelInVerDrill   * (1000 / (60 * Globals.ConvVal)), 2);
            }
        }

        /// <summary>
        /// Multiplies positional values by ConvVal in place, rounding to five decimals. This covers
        /// tool-changer deltas, corrector and spindle offsets, machine limits, field offsets and
        /// head heights. Calling it twice scales twice.
        /// </summary>
        [ComVisible(false)]
        public void ConvertQuoteToWrite()
        {
            // No work and no rounding when the factor is 1.
            if (Globals.ConvVal == 1f) return;
            for (int i = 0; i <= ParGeneral.ChToolInfo.GetUpperBound(0); i++)
            {
                // Tool-changer values are cast back to float after rounding in double, so they
                // keep float precision rather than all five decimals.
                ParGeneral.ChToolInfo[i].DeltaX      = (float)Math.Round(ParGeneral.ChToolInfo[i].DeltaX * Globals.ConvVal, 5);
                ParGeneral.ChToolInfo[i].DeltaY      = (float)Math.Round(ParGeneral.ChToolInfo[i].DeltaY * Globals.ConvVal, 5);
                ParGeneral.ChToolInfo[i].FulcroX     = (float)Math.Round(ParGeneral.ChToolInfo[i].FulcroX * Globals.ConvVal, 5);
                ParGeneral.ChToolInfo[i].FulcroY     = (float)Math.Round(ParGeneral.ChToolInfo[i].FulcroY * Globals.ConvVal, 5);
                ParGeneral.ChToolInfo[i].QXprelievo  = (float)Math.Round(ParGeneral.ChToolInfo[i].QXprelievo * Globals.ConvVal, 5);
                ParGeneral.ChToolInfo[i].QYprelievo  = (float)Math.Round(ParGeneral.ChToolInfo[i].QYprelievo * Globals.ConvVal, 5);
            }
            // Loop bounds come from each array's own upper bound, so nested arrays of any length
            // are covered without relying on Const values.
            for (int i = 0; i <= ParCorrector.GetUpperBound(0); i++)
            {
                for (int j = 0; j <= ParCorrector[i].Corrector.GetUpperBound(0); j++)
                {
                    ParCorrector[i].Corrector[j].CorrX                 = Math.Round(ParCorrector[i].Corrector[j].CorrX * Globals.ConvVal, 5);
                    ParCorrector[i].Corrector[j].CorrY                 = Math.Round(ParCorrector[i].Corrector[j].CorrY * Globals.ConvVal, 5);
                    ParCorrector[i].Corrector[j].CorrZ                 = Math.Round(ParCorrector[i].Corrector[j].CorrZ * Globals.ConvVal, 5);
                    ParCorrector[i].Corrector[j].DepthLimit            = Math.Round(ParCorrector[i].Corrector[j].DepthLimit * Globals.ConvVal, 5);
                    ParCorrector[i].Corrector[j].DistanceNextPosition  = Math.Round(ParCorrector[i].Corrector[j].DistanceNextPosition * Globals.ConvVal, 5);
                    ParCorrector[i].Corrector[j].MaximumDiameterAllowed= Math.Round(ParCorrector[i].Corrector[j].MaximumDiameterAllowed * Globals.ConvVal, 5);
                    ParCorrector[i].Corrector[j].MaximumLengthAllowed  = Math.Round(ParCorrector[i].Corrector[j].MaximumLengthAllowed * Globals.ConvVal, 5);
                    ParCorrector[i].Corrector[j].zMinBoccola           = Math.Round(ParCorrector[i].Corrector[j].zMinBoccola * Globals.ConvVal, 5);
                }
                // Spindle entries of the same group get the same scaling as the correctors above.
                for (int j = 0; j <= ParCorrector[i].Spindle.GetUpperBound(0); j++)
                {
                    ParCorrector[i].Spindle[j].CorrectorX= Math.Round(ParCorrector[i].Spindle[j].CorrectorX * Globals.ConvVal, 5);
                    ParCorrector[i].Spindle[j].CorrectorY= Math.Round(ParCorrector[i].Spindle[j].CorrectorY * Globals.ConvVal, 5);
                    ParCorrector[i].Spindle[j].CorrectorZ= Math.Round(ParCorrector[i].Spindle[j].CorrectorZ * Globals.ConvVal, 5);
                    ParCorrector[i].Spindle[j].Offset1   = Math.Round(ParCorrector[i].Spindle[j].Offset1 * Globals.ConvVal, 5);
                    ParCorrector[i].Spindle[j].Offset2   = Math.Round(ParCorrector[i].Spindle[j].Offset2 * Globals.ConvVal, 5);
                    ParCorrector[i].Spindle[j].Offset3   = Math.Round(ParCorrector[i].Spindle[j].Offset3 * Globals.ConvVal, 5);
                    ParCorrector[i].Spindle[j].Offset4   = Math.Round(ParCorrector[i].Spindle[j].Offset4 * Globals.ConvVal, 5);
                    ParCorrector[i].Spindle[j].Offset5   = Math.Round(ParCorrector[i].Spindle[j].Offset5 * Globals.ConvVal, 5);
                    ParCorrector[i].Spindle[j].Pistone2  = Math.Round(ParCorrector[i].Spindle[j].Pistone2 * Globals.ConvVal, 5);
                    ParCorrector[i].Spindle[j].Pistone3  = Math.Round(ParCorrector[i].Spindle[j].Pistone3 * Globals.ConvVal, 5);
                    ParCorrector[i].Spindle[j].PistoneLav= Math.Round(ParCorrector[i].Spindle[j].PistoneLav * Globals.ConvVal, 5);
                }
            }
            // Machine-level limits are scaled first, then each field's offsets and each head's
            // values for that machine.
            for (int i = 0; i <= ParMachine.GetUpperBound(0); i++)
            {
                ParMachine[i].DefaultAir.DefaultAirBlade = Math.Round(ParMachine[i].DefaultAir.DefaultAirBlade * Globals.ConvVal, 5);
                ParMachine[i].DefaultAir.DefaultAirHor = Math.Round(ParMachine[i].DefaultAir.DefaultAirHor * Globals.ConvVal, 5);
                ParMachine[i].DefaultAir.DefaultAirInsert = Math.Round(ParMachine[i].DefaultAir.DefaultAirInsert * Globals.ConvVal, 5);
                ParMachine[i].DefaultAir.DefaultAirLateral = Math.Round(ParMachine[i].DefaultAir.DefaultAirLateral * Globals.ConvVal, 5);
                ParMachine[i].DefaultAir.DefaultAirRouter = Math.Round(ParMachine[i].DefaultAir.DefaultAirRouter * Globals.ConvVal, 5);
                ParMachine[i].DefaultAir.DefaultAirVer = Math.Round(ParMachine[i].DefaultAir.DefaultAirVer * Globals.ConvVal, 5);
                ParMachine[i].DefaultAir.MaxStopHeight = Math.Round(ParMachine[i].DefaultAir.MaxStopHeight * Globals.ConvVal, 5);
                ParMachine[i].DefaultAir.MaxVicesHeight = Math.Round(ParMachine[i].DefaultAir.MaxVicesHeight * Globals.ConvVal, 5);
                ParMachine[i].DefaultAir.MaxPieceHeight = Math.Round(ParMachine[i].DefaultAir.MaxPieceHeight * Globals.ConvVal, 5);
                ParMachine[i].DefaultAir.FreeBackSpace = Math.Round(ParMachine[i].DefaultAir.FreeBackSpace * Globals.ConvVal, 5);
                ParMachine[i].DefaultAir.FreeFrontSpace = Math.Round(ParMachine[i].DefaultAir.FreeFrontSpace * Globals.ConvVal, 5);
                // Every field holds eight named sub-fields, each with an X and a Y offset, and all
                // sixteen values are scaled.
                for (int j = 0; j <= ParMachine[i].Fields.GetUpperBound(0); j++)
                {
                    ParMachine[i].Fields[j].A2Field.OffSetX = Math.Round(ParMachine[i].Fields[j].A2Field.OffSetX * Globals.ConvVal, 5);
                    ParMachine[i].Fields[j].A2Field.OffSetY = Math.Round(ParMachine[i].Fields[j].A2Field.OffSetY * Globals.ConvVal, 5);
                    ParMachine[i].Fields[j].AField.OffSetX = Math.Round(ParMachine[i].Fields[j].AField.OffSetX * Globals.ConvVal, 5);
                    ParMachine[i].Fields[j].AField.OffSetY = Math.Round(ParMachine[i].Fields[j].AField.OffSetY * Globals.ConvVal, 5);
                    ParMachine[i].Fields[j].M2Field.OffSetX = Math.Round(ParMachine[i].Fields[j].M2Field.OffSetX * Globals.ConvVal, 5);
                    ParMachine[i].Fields[j].M2Field.OffSetY = Math.Round(ParMachine[i].Fields[j].M2Field.OffSetY * Globals.ConvVal, 5);
                    ParMachine[i].Fields[j].MField.OffSetX = Math.Round(ParMachine[i].Fields[j].MField.OffSetX * Globals.ConvVal, 5);
                    ParMachine[i].Fields[j].MField.OffSetY = Math.Round(ParMachine[i].Fields[j].MField.OffSetY * Globals.ConvVal, 5);
                    ParMachine[i].Fields[j].N2Field.OffSetX = Math.Round(ParMachine[i].Fields[j].N2Field.OffSetX * Globals.ConvVal, 5);
                    ParMachine[i].Fields[j].N2Field.OffSetY = Math.Round(ParMachine[i].Fields[j].N2Field.OffSetY * Globals.ConvVal, 5);
                    ParMachine[i].Fields[j].NField.OffSetX = Math.Round(ParMachine[i].Fields[j].NField.OffSetX * Globals.ConvVal, 5);
                    ParMachine[i].Fields[j].NField.OffSetY = Math.Round(ParMachine[i].Fields[j].NField.OffSetY * Globals.ConvVal, 5);
                    ParMachine[i].Fields[j].T2Field.OffSetX = Math.Round(ParMachine[i].Fields[j].T2Field.OffSetX * Globals.ConvVal, 5);
                    ParMachine[i].Fields[j].T2Field.OffSetY = Math.Round(ParMachine[i].Fields[j].T2Field.OffSetY * Globals.ConvVal, 5);
                    ParMachine[i].Fields[j].TField.OffSetX = Math.Round(ParMachine[i].Fields[j].TField.OffSetX * Globals.ConvVal, 5);
                    ParMachine[i].Fields[j].TField.OffSetY = Math.Round(ParMachine[i].Fields[j].TField.OffSetY * Globals.ConvVal, 5);
                }
                // Head heights, zero offsets and Y2 limits for each head of the machine.
                for (int j = 0; j <= ParMachine[i].ParHead.GetUpperBound(0); j++)
                {
                    ParMachine[i].ParHead[j].DrillHeadHeight = Math.Round(ParMachine[i].ParHead[j].DrillHeadHeight * Globals.ConvVal, 5);
                    ParMachine[i].ParHead[j].HeadHeight = Math.Round(ParMachine[i].ParHead[j].HeadHeight * Globals.ConvVal, 5);
                    ParMachine[i].ParHead[j].Offs0X = Math.Round(ParMachine[i].ParHead[j].Offs0X * Globals.ConvVal, 5);
                    ParMachine[i].ParHead[j].Offs0Y = Math.Round(ParMachine[i].ParHead[j].Offs0Y * Globals.ConvVal, 5);
                    ParMachine[i].ParHead[j].Offs0Z = Math.Round(ParMachine[i].ParHead[j].Offs0Z * Globals.ConvVal, 5);
                    ParMachine[i].ParHead[j].QuotaMaxY2 = Math.Round(ParMachine[i].ParHead[j].QuotaMaxY2 * Globals.ConvVal, 5);
                    ParMachine[i].ParHead[j].QuotaMinY2 = Math.Round(ParMachine[i].ParHead[j].QuotaMinY2 * Globals.ConvVal, 5);
                }
            }
        }

        /// <summary>
        /// Inverse of ConvertQuoteToWrite: it divides by ConvVal with the same five-decimal
        /// rounding. With ConvVal 2, a value written as 10 reads back as 5.
        /// </summary>
        [ComVisible(false)]
        public void ConvertReadQuote()
        {
            // A factor of 1 skips the pass, matching the write side so that unconverted values are
            // never rounded.
            if (Globals.ConvVal == 1f) return;
            for (int i = 0; i <= ParGeneral.ChToolInfo.GetUpperBound(0); i++)
            {
                // Cast back to float like the write direction, so a write and read pair returns
                // the original value up to float precision and rounding.
                ParGeneral.ChToolInfo[i].DeltaX = (float)Math.Round(ParGeneral.ChToolInfo[i].DeltaX / Globals.ConvVal, 5);
                ParGeneral.ChToolInfo[i].DeltaY = (float)Math.Round(ParGeneral.ChToolInfo[i].DeltaY / Globals.ConvVal, 5);
                ParGeneral.ChToolInfo[i].FulcroX = (float)Math.Round(ParGeneral.ChToolInfo[i].FulcroX / Globals.ConvVal, 5);
                ParGeneral.ChToolInfo[i].FulcroY = (float)Math.Round(ParGeneral.ChToolInfo[i].FulcroY / Globals.ConvVal, 5);
                ParGeneral.ChToolInfo[i].QXprelievo = (float)Math.Round(ParGeneral.ChToolInfo[i].QXprelievo / Globals.ConvVal, 5);
                ParGeneral.ChToolInfo[i].QYprelievo = (float)Math.Round(ParGeneral.ChToolInfo[i].QYprelievo / Globals.ConvVal, 5);
            }
            // Traverses the same corrector and spindle fields as the write side, in the same
            // order, so each write has a matching read.
            for (int i = 0; i <= ParCorrector.GetUpperBound(0); i++)
            {
                for (int j = 0; j <= ParCorrector[i].Corrector.GetUpperBound(0); j++)
                {
                    ParCorrector[i].Corrector[j].CorrX = Math.Round(ParCorrector[i].Corrector[j].CorrX / Globals.ConvVal, 5);
                    ParCorrector[i].Corrector[j].CorrY = Math.Round(ParCorrector[i].Corrector[j].CorrY / Globals.ConvVal, 5);
                    ParCorrector[i].Corrector[j].CorrZ = Math.Round(ParCorrector[i].Corrector[j].CorrZ / Globals.ConvVal, 5);
                    ParCorrector[i].Corrector[j].DepthLimit = Math.Round(ParCorrector[i].Corrector[j].DepthLimit / Globals.ConvVal, 5);
                    ParCorrector[i].Corrector[j].DistanceNextPosition = Math.Round(ParCorrector[i].Corrector[j].DistanceNextPosition / Globals.ConvVal, 5);
                    ParCorrector[i].Corrector[j].MaximumDiameterAllowed = Math.Round(ParCorrector[i].Corrector[j].MaximumDiameterAllowed / Globals.ConvVal, 5);
                    ParCorrector[i].Corrector[j].MaximumLengthAllowed = Math.Round(ParCorrector[i].Corrector[j].MaximumLengthAllowed / Globals.ConvVal, 5);
                    ParCorrector[i].Corrector[j].zMinBoccola = Math.Round(ParCorrector[i].Corrector[j].zMinBoccola / Globals.ConvVal, 5);
                }
                for (int j = 0; j <= ParCorrector[i].Spindle.GetUpperBound(0); j++)
                {
                    ParCorrector[i].Spindle[j].CorrectorX = Math.Round(ParCorrector[i].Spindle[j].CorrectorX / Globals.ConvVal, 5);
                    ParCorrector[i].Spindle[j].CorrectorY = Math.Round(ParCorrector[i].Spindle[j].CorrectorY / Globals.ConvVal, 5);
                    ParCorrector[i].Spindle[j].CorrectorZ = Math.Round(ParCorrector[i].Spindle[j].CorrectorZ / Globals.ConvVal, 5);
                    ParCorrector[i].Spindle[j].Offset1 = Math.Round(ParCorrector[i].Spindle[j].Offset1 / Globals.ConvVal, 5);
                    ParCorrector[i].Spindle[j].Offset2 = Math.Round(ParCorrector[i].Spindle[j].Offset2 / Globals.ConvVal, 5);
                    ParCorrector[i].Spindle[j].Offset3 = Math.Round(ParCorrector[i].Spindle[j].Offset3 / Globals.ConvVal, 5);
                    ParCorrector[i].Spindle[j].Offset4 = Math.Round(ParCorrector[i].Spindle[j].Offset4 / Globals.ConvVal, 5);
                    ParCorrector[i].Spindle[j].Offset5 = Math.Round(ParCorrector[i].Spindle[j].Offset5 / Globals.ConvVal, 5);
                    ParCorrector[i].Spindle[j].Pistone2 = Math.Round(ParCorrector[i].Spindle[j].Pistone2 / Globals.ConvVal,5);
                    ParCorrector[i].Spindle[j].Pistone3 = Math.Round(ParCorrector[i].Spindle[j].Pistone3 / Globals.ConvVal, 5);
                    ParCorrector[i].Spindle[j].PistoneLav = Math.Round(ParCorrector[i].Spindle[j].PistoneLav / Globals.ConvVal, 5);
                }
            }
            // Machine, field and head values are divided in the same layout in which
            // ConvertQuoteToWrite multiplies them.
            for (int i = 0; i <= ParMachine.GetUpperBound(0); i++)
            {
                ParMachine[i].DefaultAir.DefaultAirBlade = Math.Round(ParMachine[i].DefaultAir.DefaultAirBlade / Globals.ConvVal, 5);
                ParMachine[i].DefaultAir.DefaultAirHor = Math.Round(ParMachine[i].DefaultAir.DefaultAirHor / Globals.ConvVal, 5);
                ParMachine[i].DefaultAir.DefaultAirInsert = Math.Round(ParMachine[i].DefaultAir.DefaultAirInsert / Globals.ConvVal, 5);
                ParMachine[i].DefaultAir.DefaultAirLateral = Math.Round(ParMachine[i].DefaultAir.DefaultAirLateral / Globals.ConvVal, 5);
                ParMachine[i].DefaultAir.DefaultAirRouter = Math.Round(ParMachine[i].DefaultAir.DefaultAirRouter / Globals.ConvVal, 5);
                ParMachine[i].DefaultAir.DefaultAirVer = Math.Round(ParMachine[i].DefaultAir.DefaultAirVer / Globals.ConvVal, 5);
                ParMachine[i].DefaultAir.MaxStopHeight = Math.Round(ParMachine[i].DefaultAir.MaxStopHeight / Globals.ConvVal, 5);
                ParMachine[i].DefaultAir.MaxVicesHeight = Math.Round(ParMachine[i].DefaultAir.MaxVicesHeight / Globals.ConvVal, 5);
                ParMachine[i].DefaultAir.MaxPieceHeight = Math.Round(ParMachine[i].DefaultAir.MaxPieceHeight / Globals.ConvVal, 5);
                ParMachine[i].DefaultAir.FreeBackSpace = Math.Round(ParMachine[i].DefaultAir.FreeBackSpace / Globals.ConvVal, 5);
                ParMachine[i].DefaultAir.FreeFrontSpace = Math.Round(ParMachine[i].DefaultAir.FreeFrontSpace / Globals.ConvVal, 5);
                for (int j = 0; j <= ParMachine[i].Fields.GetUpperBound(0); j++)
                {
                    ParMachine[i].Fields[j].A2Field.OffSetX = Math.Round(ParMachine[i].Fields[j].A2Field.OffSetX / Globals.ConvVal, 5);
                    ParMachine[i].Fields[j].A2Field.OffSetY = Math.Round(ParMachine[i].Fields[j].A2Field.OffSetY / Globals.ConvVal, 5);
                    ParMachine[i].Fields[j].AField.OffSetX = Math.Round(ParMachine[i].Fields[j].AField.OffSetX / Globals.ConvVal, 5);
                    ParMachine[i].Fields[j].AField.OffSetY = Math.Round(ParMachine[i].Fields[j].AField.OffSetY / Globals.ConvVal, 5);
                    ParMachine[i].Fields[j].M2Field.OffSetX = Math.Round(ParMachine[i].Fields[j].M2Field.OffSetX / Globals.ConvVal, 5);
                    ParMachine[i].Fields[j].M2Field.OffSetY = Math.Round(ParMachine[i].Fields[j].M2Field.OffSetY / Globals.ConvVal, 5);
                    ParMachine[i].Fields[j].MField.OffSetX = Math.Round(ParMachine[i].Fields[j].MField.OffSetX / Globals.ConvVal, 5);
                    ParMachine[i].Fields[j].MField.OffSetY = Math.Round(ParMachine[i].Fields[j].MField.OffSetY / Globals.ConvVal, 5);
                    ParMachine[i].Fields[j].N2Field.OffSetX = Math.Round(ParMachine[i].Fields[j].N2Field.OffSetX / Globals.ConvVal, 5);
                    ParMachine[i].Fields[j].N2Field.OffSetY = Math.Round(ParMachine[i].Fields[j].N2Field.OffSetY / Globals.ConvVal, 5);
                    ParMachine[i].Fields[j].NField.OffSetX = Math.Round(ParMachine[i].Fields[j].NField.OffSetX / Globals.ConvVal, 5);
                    ParMachine[i].Fields[j].NField.OffSetY = Math.Round(ParMachine[i].Fields[j].NField.OffSetY / Globals.ConvVal, 5);
                    ParMachine[i].Fields[j].T2Field.OffSetX = Math.Round(ParMachine[i].Fields[j].T2Field.OffSetX / Globals.ConvVal, 5);
                    ParMachine[i].Fields[j].T2Field.OffSetY = Math.Round(ParMachine[i].Fields[j].T2Field.OffSetY / Globals.ConvVal, 5);
                    ParMachine[i].Fields[j].TField.OffSetX = Math.Round(ParMachine[i].Fields[j].TField.OffSetX / Globals.ConvVal, 5);
                    ParMachine[i].Fields[j].TField.OffSetY = Math.Round(ParMachine[i].Fields[j].TField.OffSetY / Globals.ConvVal, 5);
                }
                for (int j = 0; j <= ParMachine[i].ParHead.GetUpperBound(0); j++)
                {
                    ParMachine[i].ParHead[j].DrillHeadHeight = Math.Round(ParMachine[i].ParHead[j].DrillHeadHeight / Globals.ConvVal, 5);
                    ParMachine[i].ParHead[j].HeadHeight = Math.Round(ParMachine[i].ParHead[j].HeadHeight / Globals.ConvVal, 5);
                    ParMachine[i].ParHead[j].Offs0X = Math.Round(ParMachine[i].ParHead[j].Offs0X / Globals.ConvVal, 5);
                    ParMachine[i].ParHead[j].Offs0Y = Math.Round(ParMachine[i].ParHead[j].Offs0Y / Globals.ConvVal, 5);
                    ParMachine[i].ParHead[j].Offs0Z = Math.Round(ParMachine[i].ParHead[j].Offs0Z / Globals.ConvVal, 5);
                    ParMachine[i].ParHead[j].QuotaMaxY2 = Math.Round(ParMachine[i].ParHead[j].QuotaMaxY2 / Globals.ConvVal, 5);
                    ParMachine[i].ParHead[j].QuotaMinY2 = Math.Round(ParMachine[i].ParHead[j].QuotaMinY2 / Globals.ConvVal, 5);
                }
            }
        }

        /// <summary>
        /// Reads the binary file into the in-memory fields and then writes them out as XML through
        /// Save. Returns false only when the binary file does not exist.
        /// </summary>
        private bool ConvertTecParameterBinaryToXML(string fileNameOld, string fileName)
        {
            // Load has already checked this; the check also covers direct calls and a file removed
            // between the two checks.
            if (!File.Exists(fileNameOld)) return false;
            
            // Opened read-only with shared read access, so other readers of the old file are not
            // blocked.
            BinaryReader readerTecParameter = new BinaryReader(new FileStream(fileNameOld, FileMode.Open, FileAccess.Read, FileShare.Read));

            try
            {
            // Read order must follow the layout of the binary file: header, general block, all
            // MAX_GROUPS correctors, then all MAX_MACHINES machines. Reordering these calls would
            // misread every later value.
            Header.Read(readerTecParameter);
            
            ParGeneral.Read(readerTecParameter);
            
            for (int i = 0; i < Const.MAX_GROUPS; i++)
                ParCorrector[i].Read(readerTecParameter);

            for (int i = 0; i < Const.MAX_MACHINES; i++)
                ParMachine[i].Read(readerTecParameter);

            }
            finally
            {
                // Closing here releases the file even when a Read throws; the exception then
                // passes up through Load, with no XML written.
                readerTecParameter.Close();
            }
            
            // The result of Save is not checked, so this method returns true once the binary read
            // completes. If the write fails, Load finds no XML and returns true with the binary
            // values still in memory. The binary file is left in place, and once the XML exists
            // later loads skip the conversion.
            Save();

            return true;
        }        
    }
}
