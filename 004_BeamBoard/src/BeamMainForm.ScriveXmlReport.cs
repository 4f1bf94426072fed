/*
 * Keeps a machine activity log in an XML file and writes two settings files. It also handles
 * message, cycle-error and system-error events from the CNC layer, forwards clear requests over
 * IPC, and routes list ribbon commands. Each report method reloads the report file, scans for the
 * newest element at its level, appends a child stamped with the local time, and saves the file
 * back. The nesting is Machine > On > Power > List > Program > Piece, so calls must follow that
 * order, for example OnStart, PowerOnStart, ListStart, ProgramStart, pieces, ProgramEnd, ListEnd,
 * PowerOnEnd, OnEnd. A start whose parent level is missing appends nothing. AG_nXmlReportProg is
 * the only report counter held in memory between calls: it is reset when a new file is built and
 * is raised by ProgramStart.
 */
using System;
using System.Drawing;
using Microsoft.Win32;
using System.Windows.Forms;
using System.Diagnostics;
using System.IO;
using System.Resources;
using System.Xml;
using System.Collections.Generic;
using Tao.Platform.Windows;
using DevComponents.DotNetBar;
using System.Text;

namespace BeamBoard
{
    public partial class BeamMainForm : DevComponents.DotNetBar.Office2007RibbonForm
    {        
        #region ------------ Salvataggio dati in XML -------------

        #region -------------- Dati reali -------------

        #region ---------- Report ----------

        /// <summary>
        /// Opens a new On session in the report. If the report file is missing but the backup
        /// exists, the backup is copied in first so earlier history is kept. An existing file with
        /// a Machine root gets one more On element holding a Start time. Otherwise a new document
        /// is built with the Machine root, its Number, Name and first On. In both cases the result
        /// is saved to AG_strFileXmlReport.
        /// </summary>
        private void ScriveXmlReportOnStart()
        {
            // Every failure, whether I/O, XML parsing or the save, ends in the catch below, so the
            // caller carries on with no error signal.
            try
            {
                XmlDocument doc = new XmlDocument();
                // With no resolver, external resources named by the loaded file, such as a DTD or
                // external entities, are not fetched. Every method in this file that loads the
                // report sets it the same way.
                doc.XmlResolver = null;
                // The machine number is fixed at 1 and is written only when a new file is built;
                // an existing file keeps its own Number.
                int nNumMachine = 1;
                // The module name for index 0 is read on every call, but it is stored in the Name
                // element only in the new-file branch.
                string strNameMachine = Program.CncOleInitialization.ModuleName(0);

                // se non esiste nè  blocco è lo copio
                if ((!File.Exists(this.AG_strFileXmlReport)) && (File.Exists(this.AG_strFileXmlReportBackup)))
                {
                    // File.Copy would throw if the target already existed; the check just above
                    // makes sure it does not, so the backup becomes the live report.
                    File.Copy(this.AG_strFileXmlReportBackup, this.AG_strFileXmlReport);
                }

                // In this branch only a new On is added. Number, Name and the first/last
                // attributes stay as they are, and AG_nXmlReportProg is not reset, so program
                // codes keep counting across sessions of the same file.
                if (File.Exists(this.AG_strFileXmlReport))
                {
                    // carico xml
                    doc.Load(this.AG_strFileXmlReport);

                    // DocumentElement is the root element of the loaded file; the rest of the
                    // method works under it only.
                    XmlNode noodeRoot = doc.DocumentElement;
                    // The root name is compared without regard to case. A file whose root is not
                    // Machine gets nothing appended, yet it is still saved back unchanged.
                    if (noodeRoot.Name.ToUpperInvariant() == "MACHINE")
                    {
                        // inserisico valore di ON --------------------------------
                        XmlElement elemento1 = doc.CreateElement("On");
                        // inserisico 
                        XmlElement elemento2 = doc.CreateElement("Start");
                        // DateTime.Now is local time, so the stamps follow the machine clock and
                        // its time zone.
                        DateTime now = System.DateTime.Now;
                        string strValue = "";
                        // Each field is zero-padded to a fixed width, year to 4 digits and the
                        // others to 2 (month 3 gives "03", hour 7 gives "07"). Hour is 0 to 23, so
                        // with fixed separators the stamps sort as text in time order.
                        strValue += now.Year.ToString().PadLeft(4, '0');
                        // The date and time separators are configurable fields, so anything that
                        // parses these stamps must use the same values.
                        strValue += this.AG_sXmlReportDataSeparator;
                        strValue += now.Month.ToString().PadLeft(2, '0');
                        strValue += this.AG_sXmlReportDataSeparator;
                        strValue += now.Day.ToString().PadLeft(2, '0');
                        strValue += " ";
                        strValue += now.Hour.ToString().PadLeft(2, '0');
                        strValue += this.AG_sXmlReportHourSeparator;
                        strValue += now.Minute.ToString().PadLeft(2, '0');
                        strValue += this.AG_sXmlReportHourSeparator;
                        strValue += now.Second.ToString().PadLeft(2, '0');
                        elemento2.InnerText = strValue;
                        elemento1.AppendChild(elemento2);
                        // The new On goes last under the root. The later methods keep the last On
                        // they meet, so this session is the one they extend.
                        noodeRoot.AppendChild(elemento1);

                    }
                }
                else
                {
                    // costruisco pezzo xml
                    XmlDeclaration xmldecl;
                    // Version 1.0 is declared with no encoding or standalone value; the encoding
                    // is set on the next line.
                    xmldecl = doc.CreateXmlDeclaration("1.0", null, null);
                    // Setting Encoding on the declaration makes the saved file declare UTF-8.
                    xmldecl.Encoding = "UTF-8";
                    // DocumentElement is still null here, so InsertBefore with a null reference
                    // puts the declaration at the end of the still empty document, which makes it
                    // the first node.
                    doc.InsertBefore(xmldecl, doc.DocumentElement);

                    // A new file starts with root attributes last and first both set to "1"; none
                    // of the methods here changes them afterwards.
                    XmlNode noodeRoot = doc.CreateNode(XmlNodeType.Element, "Machine", null);
                    XmlAttribute attribute2 = doc.CreateAttribute("last");
                    attribute2.Value = "1";
                    noodeRoot.Attributes.Append(attribute2);
                    XmlAttribute attribute1 = doc.CreateAttribute("first");
                    attribute1.Value = "1";
                    noodeRoot.Attributes.Append(attribute1);
                    doc.AppendChild(noodeRoot);

                    // inserisico numero ---------------------------
                    XmlElement elemento = doc.CreateElement("Number");
                    // Stored as text, so the fixed value 1 is written as "1".
                    elemento.InnerText = nNumMachine.ToString();
                    noodeRoot.AppendChild(elemento);

                    // inserisico codice ---------------------------
                    elemento = doc.CreateElement("Name");
                    // The name read from module 0 becomes the machine Name in a newly built file.
                    elemento.InnerText = strNameMachine;
                    noodeRoot.AppendChild(elemento);

                    // inserisico valore di ON --------------------------------
                    elemento = doc.CreateElement("On");
                    // inserisico 
                    XmlElement elemento2 = doc.CreateElement("Start");
                    // Same fixed-width stamp as in the existing-file branch, built from a fresh
                    // DateTime.Now.
                    DateTime now = System.DateTime.Now;
                    string strValue = "";
                    strValue += now.Year.ToString().PadLeft(4, '0');
                    strValue += this.AG_sXmlReportDataSeparator;
                    strValue += now.Month.ToString().PadLeft(2, '0');
                    strValue += this.AG_sXmlReportDataSeparator;
                    strValue += now.Day.ToString().PadLeft(2, '0');
                    strValue += " ";
                    strValue += now.Hour.ToString().PadLeft(2, '0');
                    strValue += this.AG_sXmlReportHourSeparator;
                    strValue += now.Minute.ToString().PadLeft(2, '0');
                    strValue += this.AG_sXmlReportHourSeparator;
                    strValue += now.Second.ToString().PadLeft(2, '0');
                    elemento2.InnerText = strValue;
                    elemento.AppendChild(elemento2);
                    noodeRoot.AppendChild(elemento);

                    doc.AppendChild(noodeRoot);

                    // A new file holds no Program entries, so the counter restarts and the first
                    // Program that ProgramStart numbers gets Code "1".
                    this.AG_nXmlReportProg = 0;
                }

                // save
                doc.Save(this.AG_strFileXmlReport);
            }
            catch (Exception excp)
            {
                // The method name, exception message and stack trace go to Funzioni.ScriveDebug.
                // The exception is not rethrown, and if it happened before the save, the file on
                // disk stays as it was.
                Funzioni.ScriveDebug("BeamMainForm", 1, 0, "ScriveXmlReportOnStart-" + excp.Message.ToString() + excp.StackTrace.ToString(), "", "", 0, this.AG_sLingua, false);
            }
        }

        /// <summary>
        /// Closes the current On session by appending an End timestamp to the last On element under
        /// Machine. When the file is missing, or holds no On, nothing is appended, but the save
        /// still runs.
        /// </summary>
        private void ScriveXmlReportOnEnd()
        {
            try
            {
                XmlDocument doc = new XmlDocument();
                doc.XmlResolver = null;

                if (File.Exists(this.AG_strFileXmlReport))
                {
                    // carico xml
                    doc.Load(this.AG_strFileXmlReport);

                    XmlNode noodeRoot = doc.DocumentElement;
                    if (noodeRoot.Name.ToUpperInvariant() == "MACHINE")
                    {
                        // The flag and node are set on every match and the loop has no break, so
                        // after the scan they point to the last On in document order, which is the
                        // one OnStart added most recently.
                        bool bFindOn = false;
                        XmlNode nodeOn = null;

                        // Enumerating an XmlNode walks its direct children, including text and
                        // comment nodes. Their names start with '#', so they never match the
                        // element names compared here.
                        foreach (XmlNode childNode in noodeRoot)
                        {
                            string childNodeStr = childNode.Name.ToUpperInvariant();
                            if (childNodeStr == "ON")
                            {
                                nodeOn = childNode;
                                bFindOn = true;
                            }
                        }

                        // Without an On element the document is saved unchanged.
                        if (bFindOn)
                        {
                            // inserisico valore di End --------------------------------
                            XmlElement elemento1 = doc.CreateElement("End");
                            // inserisico 
                            DateTime now = System.DateTime.Now;
                            string strValue = "";
                            strValue += now.Year.ToString().PadLeft(4, '0');
                            strValue += this.AG_sXmlReportDataSeparator;
                            strValue += now.Month.ToString().PadLeft(2, '0');
                            strValue += this.AG_sXmlReportDataSeparator;
                            strValue += now.Day.ToString().PadLeft(2, '0');
                            strValue += " ";
                            strValue += now.Hour.ToString().PadLeft(2, '0');
                            strValue += this.AG_sXmlReportHourSeparator;
                            strValue += now.Minute.ToString().PadLeft(2, '0');
                            strValue += this.AG_sXmlReportHourSeparator;
                            strValue += now.Second.ToString().PadLeft(2, '0');
                            elemento1.InnerText = strValue;
                            // End is placed after any Power children already inside the On, so it
                            // follows them in document order.
                            nodeOn.AppendChild(elemento1);
                        }
                    }
                }

                // salva finale
                doc.Save(this.AG_strFileXmlReport);
            }
            catch (Exception excp)
            {
                Funzioni.ScriveDebug("BeamMainForm", 1, 0, "ScriveXmlReportOnEnd-" + excp.Message.ToString() + excp.StackTrace.ToString(), "", "", 0, this.AG_sLingua, false);
            }
        }

        /// <summary>
        /// Starts a Power period inside the current session: a Power element with a Start stamp is
        /// appended to the last On. If the file has no On, nothing is added, so OnStart has to run
        /// first.
        /// </summary>
        private void ScriveXmlReportPowerOnStart()
        {
            try
            {
                XmlDocument doc = new XmlDocument();
                doc.XmlResolver = null;

                if (File.Exists(this.AG_strFileXmlReport))
                {
                    // carico xml
                    doc.Load(this.AG_strFileXmlReport);

                    XmlNode noodeRoot = doc.DocumentElement;
                    if (noodeRoot.Name.ToUpperInvariant() == "MACHINE")
                    {
                        bool bFindOn = false;
                        XmlNode nodeOn = null;

                        // As in OnEnd, the last matching On wins, so Power always joins the newest
                        // session.
                        foreach (XmlNode childNode in noodeRoot)
                        {
                            string childNodeStr = childNode.Name.ToUpperInvariant();
                            if (childNodeStr == "ON")
                            {
                                nodeOn = childNode;
                                bFindOn = true;
                            }
                        }

                        if (bFindOn)
                        {
                            // inserisico valore di Power --------------------------------
                            XmlElement elemento1 = doc.CreateElement("Power");
                            // inserisico 
                            XmlElement elemento2 = doc.CreateElement("Start");
                            DateTime now = System.DateTime.Now;
                            string strValue = "";
                            strValue += now.Year.ToString().PadLeft(4, '0');
                            strValue += this.AG_sXmlReportDataSeparator;
                            strValue += now.Month.ToString().PadLeft(2, '0');
                            strValue += this.AG_sXmlReportDataSeparator;
                            strValue += now.Day.ToString().PadLeft(2, '0');
                            strValue += " ";
                            strValue += now.Hour.ToString().PadLeft(2, '0');
                            strValue += this.AG_sXmlReportHourSeparator;
                            strValue += now.Minute.ToString().PadLeft(2, '0');
                            strValue += this.AG_sXmlReportHourSeparator;
                            strValue += now.Second.ToString().PadLeft(2, '0');
                            elemento2.InnerText = strValue;
                            elemento1.AppendChild(elemento2);
                            // The new Power is the last child of that On, so the next PowerOnEnd,
                            // ListStart or ProgramStart finds it as the last Power.
                            nodeOn.AppendChild(elemento1);
                        }
                    }
                }

                // save
                doc.Save(this.AG_strFileXmlReport);
            }
            catch (Exception excp)
            {
                Funzioni.ScriveDebug("BeamMainForm", 1, 0, "ScriveXmlReportPowerOnStart-" + excp.Message.ToString() + excp.StackTrace.ToString(), "", "", 0, this.AG_sLingua, false);
            }
        }

        /// <summary>
        /// Closes the current Power period by appending End to the last Power found. The scan goes
        /// through every On and keeps the last Power in document order. If the newest On has no
        /// Power, that is a Power inside an earlier On.
        /// </summary>
        private void ScriveXmlReportPowerOnEnd()
        {
            try
            {
                XmlDocument doc = new XmlDocument();
                doc.XmlResolver = null;

                if (File.Exists(this.AG_strFileXmlReport))
                {
                    // carico xml
                    doc.Load(this.AG_strFileXmlReport);
					
					XmlNode noodeRoot = doc.DocumentElement;
                    if (noodeRoot.Name.ToUpperInvariant() == "MACHINE")
                    {
                        // bFindOn here means a Power was found, not an On.
                        bool bFindOn = false;
                        XmlNode nodePower = null;

                        // Cerco On
                        foreach (XmlNode childNode in noodeRoot)
                        {
                            string childNodeStr = childNode.Name.ToUpperInvariant();
                            if (childNodeStr == "ON")
                            {
                                // Cerco Power
                                foreach (XmlNode childNode2 in childNode)
                                {
                                    childNodeStr = childNode2.Name.ToUpperInvariant();
                                    if (childNodeStr == "POWER")
                                    {
                                        nodePower = childNode2;
                                        bFindOn = true;
                                    }
                                }
                            }
                        }

                        // With no Power anywhere in the file the document is saved unchanged.
                        if (bFindOn)
                        {
                            // inserisico valore di End Power --------------------------------
                            XmlElement elemento1 = doc.CreateElement("End");
                            // inserisico 
                            DateTime now = System.DateTime.Now;
                            string strValue = "";
                            strValue += now.Year.ToString().PadLeft(4, '0');
                            strValue += this.AG_sXmlReportDataSeparator;
                            strValue += now.Month.ToString().PadLeft(2, '0');
                            strValue += this.AG_sXmlReportDataSeparator;
                            strValue += now.Day.ToString().PadLeft(2, '0');
                            strValue += " ";
                            strValue += now.Hour.ToString().PadLeft(2, '0');
                            strValue += this.AG_sXmlReportHourSeparator;
                            strValue += now.Minute.ToString().PadLeft(2, '0');
                            strValue += this.AG_sXmlReportHourSeparator;
                            strValue += now.Second.ToString().PadLeft(2, '0');
                            elemento1.InnerText = strValue;
                            // The End stamp carries date and time, in the same format as the Start
                            // written by PowerOnStart.
                            nodePower.AppendChild(elemento1);
                        }
                    }
                }

                // salva finale
                doc.Save(this.AG_strFileXmlReport);
            }
            catch (Exception excp)
            {
                Funzioni.ScriveDebug("BeamMainForm", 1, 0, "ScriveXmlReportPowerOnEnd-" + excp.Message.ToString() + excp.StackTrace.ToString(), "", "", 0, this.AG_sLingua, false);
            }
        }

        /// <summary>
        /// Opens a List block: a List with a Start stamp is appended to the last Power found in the
        /// file, by the same scan as PowerOnEnd. Without any Power nothing is added.
        /// </summary>
        private void ScriveXmlReportListStart()
        {
            try
            {
                XmlDocument doc = new XmlDocument();
                doc.XmlResolver = null;

                if (File.Exists(this.AG_strFileXmlReport))
                {
                    // carico xml
                    doc.Load(this.AG_strFileXmlReport);

                    XmlNode noodeRoot = doc.DocumentElement;
                    if (noodeRoot.Name.ToUpperInvariant() == "MACHINE")
                    {
                        bool bFindOn = false;
                        // Despite its name, nodePower holds the last Power element; the List goes
                        // under it.
                        XmlNode nodePower = null;

                        // Cerco On
                        foreach (XmlNode childNode in noodeRoot)
                        {
                            string childNodeStr = childNode.Name.ToUpperInvariant();
                            if (childNodeStr == "ON")
                            {
                                // Cerco Power
                                foreach (XmlNode childNode2 in childNode)
                                {
                                    childNodeStr = childNode2.Name.ToUpperInvariant();
                                    if (childNodeStr == "POWER")
                                    {
                                        nodePower = childNode2;
                                        bFindOn = true;
                                    }
                                }
                            }
                        }

                        // Reached only when some On contains a Power; otherwise the save writes
                        // the file unchanged.
                        if (bFindOn)
                        {
                            // inserisico lista --------------------------------
                            XmlElement elemento = doc.CreateElement("List");
                            // inserisico 
                            XmlElement elemento2 = doc.CreateElement("Start");
                            DateTime now = System.DateTime.Now;
                            string strValue = "";
                            strValue += now.Year.ToString().PadLeft(4, '0');
                            strValue += this.AG_sXmlReportDataSeparator;
                            strValue += now.Month.ToString().PadLeft(2, '0');
                            strValue += this.AG_sXmlReportDataSeparator;
                            strValue += now.Day.ToString().PadLeft(2, '0');
                            strValue += " ";
                            strValue += now.Hour.ToString().PadLeft(2, '0');
                            strValue += this.AG_sXmlReportHourSeparator;
                            strValue += now.Minute.ToString().PadLeft(2, '0');
                            strValue += this.AG_sXmlReportHourSeparator;
                            strValue += now.Second.ToString().PadLeft(2, '0');
                            elemento2.InnerText = strValue;
                            elemento.AppendChild(elemento2);
                            // As the last List under that Power, this one is the target of the
                            // next ListEnd, ProgramStart, ProgramEnd and ProgramPiece.
                            nodePower.AppendChild(elemento);
                        }
                    }
                }

                // save
                doc.Save(this.AG_strFileXmlReport);
            }
            catch (Exception excp)
            {
                Funzioni.ScriveDebug("BeamMainForm", 1, 0, "ScriveXmlReportListStart-" + excp.Message.ToString() + excp.StackTrace.ToString(), "", "", 0, this.AG_sLingua, false);
            }
        }

        /// <summary>
        /// Closes the current List by appending an End stamp to the last List in document order,
        /// found through three nested scans: On, Power, List.
        /// </summary>
        private void ScriveXmlReportListEnd()
        {
            try
            {
                XmlDocument doc = new XmlDocument();
                doc.XmlResolver = null;

                if (File.Exists(this.AG_strFileXmlReport))
                {
                    // carico xml
                    doc.Load(this.AG_strFileXmlReport);

                    XmlNode noodeRoot = doc.DocumentElement;
                    if (noodeRoot.Name.ToUpperInvariant() == "MACHINE")
                    {
                        bool bFindOn = false;
                        // This variable ends up holding the last List, not a Power element.
                        XmlNode nodePower = null;

                        // Cerco On
                        foreach (XmlNode childNode in noodeRoot)
                        {
                            string childNodeStr = childNode.Name.ToUpperInvariant();
                            if (childNodeStr == "ON")
                            {
                                // Cerco Power
                                foreach (XmlNode childNode2 in childNode)
                                {
                                    childNodeStr = childNode2.Name.ToUpperInvariant();
                                    if (childNodeStr == "POWER")
                                    {
                                        // cerco lista
                                        foreach (XmlNode childNode3 in childNode2)
                                        {
                                            childNodeStr = childNode3.Name.ToUpperInvariant();
                                            if (childNodeStr == "LIST")
                                            {
                                                // Every List under every Power of every On
                                                // overwrites the reference, so the last one in the
                                                // file wins.
                                                nodePower = childNode3;
                                                bFindOn = true;
                                            }
                                        }
                                    }
                                }
                            }
                        }

                        // No List anywhere means nothing is appended, but the file is still
                        // rewritten.
                        if (bFindOn)
                        {
                            // inserisico valore di End --------------------------------
                            XmlElement elemento1 = doc.CreateElement("End");
                            // inserisico 
                            DateTime now = System.DateTime.Now;
                            string strValue = "";
                            strValue += now.Year.ToString().PadLeft(4, '0');
                            strValue += this.AG_sXmlReportDataSeparator;
                            strValue += now.Month.ToString().PadLeft(2, '0');
                            strValue += this.AG_sXmlReportDataSeparator;
                            strValue += now.Day.ToString().PadLeft(2, '0');
                            strValue += " ";
                            strValue += now.Hour.ToString().PadLeft(2, '0');
                            strValue += this.AG_sXmlReportHourSeparator;
                            strValue += now.Minute.ToString().PadLeft(2, '0');
                            strValue += this.AG_sXmlReportHourSeparator;
                            strValue += now.Second.ToString().PadLeft(2, '0');
                            elemento1.InnerText = strValue;
                            nodePower.AppendChild(elemento1);
                        }
                    }
                }

                // salva finale
                doc.Save(this.AG_strFileXmlReport);
            }
            catch (Exception excp)
            {
                Funzioni.ScriveDebug("BeamMainForm", 1, 0, "ScriveXmlReportListEnd-" + excp.Message.ToString() + excp.StackTrace.ToString(), "", "", 0, this.AG_sLingua, false);
            }
        }

        /// <summary>
        /// Appends a Program entry for panel sPannello to the last List. It holds a Start stamp,
        /// the panel Name and a Code. If a Program with the same Name is already in that List, its
        /// Code is reused. Otherwise AG_nXmlReportProg is raised and the new value becomes the
        /// Code.
        /// </summary>
        private void ScriveXmlReportProgramStart(string sPannello)
        {
            try
            {
                XmlDocument doc = new XmlDocument();
                doc.XmlResolver = null;

                if (File.Exists(this.AG_strFileXmlReport))
                {
                    // carico xml
                    doc.Load(this.AG_strFileXmlReport);

                    XmlNode noodeRoot = doc.DocumentElement;
                    if (noodeRoot.Name.ToUpperInvariant() == "MACHINE")
                    {
                        bool bFindOn = false;
                        // bFindCodice and strCodice are reset at each List, so only Programs in
                        // the last List decide whether the panel's code is reused.
                        bool bFindCodice = false;
                        // strCodice keeps the Code of the last Program in the last List whose
                        // preceding Name equals sPannello.
                        string strCodice = "";
                        // strNome carries the most recent Name seen. It is not reset between
                        // Programs or Lists, so a Code is matched against the Name that came
                        // before it in document order.
                        string strNome = "";
                        XmlNode nodeElenco = null;

                        // Cerco On
                        foreach (XmlNode childNode in noodeRoot)
                        {
                            string childNodeStr = childNode.Name.ToUpperInvariant();
                            if (childNodeStr == "ON")
                            {
                                // Cerco Power
                                foreach (XmlNode childNode2 in childNode)
                                {
                                    childNodeStr = childNode2.Name.ToUpperInvariant();
                                    if (childNodeStr == "POWER")
                                    {
                                        // cerco elenco
                                        foreach (XmlNode childNode3 in childNode2)
                                        {
                                            childNodeStr = childNode3.Name.ToUpperInvariant();
                                            if (childNodeStr == "LIST")
                                            {
                                                // cerco pezzo
                                                bFindCodice = false;
                                                // Each List starts with no code and no match.
                                                strCodice = "";
                                                foreach (XmlNode childNode4 in childNode3)
                                                {
                                                    childNodeStr = childNode4.Name.ToUpperInvariant();
                                                    if (childNodeStr == "PROGRAM")
                                                    {
                                                        // cerco codice o nome
                                                        foreach (XmlNode childNode5 in childNode4)
                                                        {
                                                            childNodeStr = childNode5.Name.ToUpperInvariant();
                                                            switch (childNodeStr)
                                                            {
                                                                case "NAME":
                                                                    // Name must come before Code inside a Program for
                                                                    // the Code test below to match; ProgramStart writes
                                                                    // them in that order (Start, Name, Code).
                                                                    strNome = childNode5.InnerText;
                                                                    // The match is exact and case-sensitive, since it is
                                                                    // plain string equality.
                                                                    if (childNode5.InnerText == sPannello)
                                                                    {
                                                                        bFindCodice = true;
                                                                    }
                                                                    break;

                                                                case "CODE":
                                                                    // This check uses the remembered Name instead of
                                                                    // bFindCodice, so the Code stored belongs to the
                                                                    // same Program as that Name.
                                                                    if (strNome == sPannello)
                                                                    {
                                                                        strCodice = childNode5.InnerText;
                                                                    }
                                                                    break;

                                                            }
                                                        }
                                                    }
                                                }
                                                // Set for each List met, so after the scan
                                                // nodeElenco is the last List and bFindOn means at
                                                // least one List exists.
                                                nodeElenco = childNode3;
                                                bFindOn = true;
                                            }
                                        }
                                    }
                                }
                            }
                        }

                        // Without any List the new Program is not created and the counter is not
                        // raised.
                        if (bFindOn)
                        {
                            // inserisico program --------------------------------
                            XmlElement elemento = doc.CreateElement("Program");
                            // inserisico inizio
                            XmlElement elemento2 = doc.CreateElement("Start");
                            DateTime now = System.DateTime.Now;
                            string strValue = "";
                            strValue += now.Year.ToString().PadLeft(4, '0');
                            strValue += this.AG_sXmlReportDataSeparator;
                            strValue += now.Month.ToString().PadLeft(2, '0');
                            strValue += this.AG_sXmlReportDataSeparator;
                            strValue += now.Day.ToString().PadLeft(2, '0');
                            strValue += " ";
                            strValue += now.Hour.ToString().PadLeft(2, '0');
                            strValue += this.AG_sXmlReportHourSeparator;
                            strValue += now.Minute.ToString().PadLeft(2, '0');
                            strValue += this.AG_sXmlReportHourSeparator;
                            strValue += now.Second.ToString().PadLeft(2, '0');
                            elemento2.InnerText = strValue;
                            elemento.AppendChild(elemento2);

                            // inserisico nome pannello
                            XmlElement elemento3 = doc.CreateElement("Name");
                            // The Name is written as given, and ProgramStart calls that follow
                            // compare against it.
                            elemento3.InnerText = sPannello;
                            elemento.AppendChild(elemento3);

                            // inserisico codice pannello
                            XmlElement elemento4 = doc.CreateElement("Code");
                            // Example: with AG_nXmlReportProg at 4 and no "P1" in the current
                            // List, the Program for "P1" gets Code "5". If "P1" already appears
                            // there with Code "3", the new entry gets "3" and the counter stays at
                            // 4.
                            if (bFindCodice == false)
                            {
                                // The counter is raised only when a new code is issued; reused
                                // codes leave it as is.
                                this.AG_nXmlReportProg++;
                                elemento4.InnerText = this.AG_nXmlReportProg.ToString();
                            }
                            else
                            {
                                elemento4.InnerText = strCodice;
                            }
                            elemento.AppendChild(elemento4);

                            // Appended last under the List, so ProgramEnd and ProgramPiece take
                            // this Program as the current one.
                            nodeElenco.AppendChild(elemento);
                        }
                    }
                }

                // save
                doc.Save(this.AG_strFileXmlReport);
            }
            catch (Exception excp)
            {
                Funzioni.ScriveDebug("BeamMainForm", 1, 0, "ScriveXmlReportProgramStart-" + excp.Message.ToString() + excp.StackTrace.ToString(), "", "", 0, this.AG_sLingua, false);
            }
        }
        /// <summary>
        /// Closes the open Program by appending an End stamp to the last Program in the last List.
        /// It returns false when no Program is open in that List, or when an exception occurs. It
        /// returns true after saving, including when the root is not Machine and nothing was
        /// searched.
        /// </summary>
        private bool ScriveXmlReportProgramEnd()
        {
            try
            {
                XmlDocument doc = new XmlDocument();
                doc.XmlResolver = null;

                if (File.Exists(this.AG_strFileXmlReport))
                {
                    // carico xml
                    doc.Load(this.AG_strFileXmlReport);

                    XmlNode noodeRoot = doc.DocumentElement;

                    // Declared outside the root check because they are only compared inside it.
                    // The scan resets both at each List, so they end up counting the last List
                    // only.
                    int nNumProgram = 0;
                    int nNumEndProgram = 0;

                    if (noodeRoot.Name.ToUpperInvariant() == "MACHINE")
                    {
                        bool bFindOn = false;
                        XmlNode nodePower = null;

                        // Cerco On
                        foreach (XmlNode childNode in noodeRoot)
                        {
                            string childNodeStr = childNode.Name.ToUpperInvariant();
                            if (childNodeStr == "ON")
                            {
                                // Cerco Power
                                foreach (XmlNode childNode2 in childNode)
                                {
                                    childNodeStr = childNode2.Name.ToUpperInvariant();
                                    if (childNodeStr == "POWER")
                                    {
                                        // cerco elenco
                                        foreach (XmlNode childNode3 in childNode2)
                                        {
                                            childNodeStr = childNode3.Name.ToUpperInvariant();
                                            if (childNodeStr == "LIST")
                                            {
                                                // cerco pezzo
                                                nNumProgram = 0;
                                                // Counts restart at each List, so Programs and Ends
                                                // in earlier Lists do not affect the check below.
                                                nNumEndProgram = 0;
                                                foreach (XmlNode childNode4 in childNode3)
                                                {
                                                    childNodeStr = childNode4.Name.ToUpperInvariant();
                                                    if (childNodeStr == "PROGRAM")
                                                    {
                                                        // cerco eventuali end
                                                        foreach (XmlNode childNode5 in childNode4)
                                                        {
                                                            childNodeStr = childNode5.Name.ToUpperInvariant();
                                                            // Every End child of every Program in the List is
                                                            // counted, so nNumEndProgram is the total number of
                                                            // Ends in the List.
                                                            if (childNodeStr == "END")
                                                            {
                                                                nNumEndProgram++;
                                                            }
                                                        }
                                                        // The last Program in the last List is kept as the
                                                        // node that receives End.
                                                        nodePower = childNode4;
                                                        bFindOn = true;
                                                        nNumProgram++;
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }

                        // A Program is taken as open while the List has more Programs than Ends.
                        // Example: 3 Programs and 2 Ends give 3 > 2, so End is appended to the
                        // last Program. With 3 and 3 the method returns false and nothing is
                        // written.
                        if ((bFindOn) && (nNumProgram > nNumEndProgram))
                        {
                            // inserisico End pannello --------------------------------
                            XmlElement elemento1 = doc.CreateElement("End");
                            // inserisico 
                            DateTime now = System.DateTime.Now;
                            string strValue = "";
                            strValue += now.Year.ToString().PadLeft(4, '0');
                            strValue += this.AG_sXmlReportDataSeparator;
                            strValue += now.Month.ToString().PadLeft(2, '0');
                            strValue += this.AG_sXmlReportDataSeparator;
                            strValue += now.Day.ToString().PadLeft(2, '0');
                            strValue += " ";
                            strValue += now.Hour.ToString().PadLeft(2, '0');
                            strValue += this.AG_sXmlReportHourSeparator;
                            strValue += now.Minute.ToString().PadLeft(2, '0');
                            strValue += this.AG_sXmlReportHourSeparator;
                            strValue += now.Second.ToString().PadLeft(2, '0');
                            elemento1.InnerText = strValue;
                            nodePower.AppendChild(elemento1);
                        }
                        else
                        {
                            // Returning here skips the save, so the file is left untouched on
                            // disk.
                            return false;
                        }
                    }
                }

                // salva finale
                doc.Save(this.AG_strFileXmlReport);

                // Reached after a successful save, including the case where the root was not
                // Machine and nothing was appended.
                return true;
            }
            catch (Exception excp)
            {
                Funzioni.ScriveDebug("BeamMainForm", 1, 0, "ScriveXmlReportProgramEnd-" + excp.Message.ToString() + excp.StackTrace.ToString(), "", "", 0, this.AG_sLingua, false);
            }

            // Only the catch path reaches this line.
            return false;
        }

        /// <summary>
        /// Appends a Piece to the open Program, using the same open test as ProgramEnd: the last
        /// List has more Programs than Ends. It returns false when no Program is open or an
        /// exception occurs. It returns true after saving, even if the piece was not found and
        /// nothing was added. sID is looked up with _edt.CercaPezzo2D, and the code it returns is
        /// then matched against _edt.AG_aPezzi to get dimensions.
        /// </summary>
        public bool ScriveXmlReportProgramPiece(string sID, double dSpessore, int nRipetizioni)
        {
            try
            {
                XmlDocument doc = new XmlDocument();
                doc.XmlResolver = null;

                if (File.Exists(this.AG_strFileXmlReport))
                {
                    // carico xml
                    doc.Load(this.AG_strFileXmlReport);

                    XmlNode noodeRoot = doc.DocumentElement;

                    // Counted over the last List only, because the scan below resets them for each
                    // List.
                    int nNumProgram = 0;
                    int nNumEndProgram = 0;

                    if (noodeRoot.Name.ToUpperInvariant() == "MACHINE")
                    {
                        bool bFindOn = false;
                        XmlNode nodePower = null;

                        // Cerco On
                        foreach (XmlNode childNode in noodeRoot)
                        {
                            string childNodeStr = childNode.Name.ToUpperInvariant();
                            if (childNodeStr == "ON")
                            {
                                // Cerco Power
                                foreach (XmlNode childNode2 in childNode)
                                {
                                    childNodeStr = childNode2.Name.ToUpperInvariant();
                                    if (childNodeStr == "POWER")
                                    {
                                        // cerco elenco
                                        foreach (XmlNode childNode3 in childNode2)
                                        {
                                            childNodeStr = childNode3.Name.ToUpperInvariant();
                                            if (childNodeStr == "LIST")
                                            {
                                                // cerco pezzo
                                                nNumProgram = 0;
                                                nNumEndProgram = 0;
                                                foreach (XmlNode childNode4 in childNode3)
                                                {
                                                    childNodeStr = childNode4.Name.ToUpperInvariant();
                                                    if (childNodeStr == "PROGRAM")
                                                    {
                                                        // cerco eventuali end
                                                        foreach (XmlNode childNode5 in childNode4)
                                                        {
                                                            childNodeStr = childNode5.Name.ToUpperInvariant();
                                                            if (childNodeStr == "END")
                                                            {
                                                                nNumEndProgram++;
                                                            }
                                                        }
                                                        // As in ProgramEnd, the last Program in the last
                                                        // List becomes the parent of the new Piece.
                                                        nodePower = childNode4;
                                                        bFindOn = true;
                                                        nNumProgram++;
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }

                        // Without an open Program the method returns false before touching the
                        // file.
                        if ((bFindOn) && (nNumProgram > nNumEndProgram))
                        {
                            string strID = "";
                            string strDimX = "";
                            string strDimY = "";
                            string strSpessore = "";

                            // These receive the dimensions from CercaPezzo2D through ref. They are
                            // used only as fallbacks when the stored piece has no length or
                            // height.
                            double dDimX = 0;
                            double dDimY = 0;

                            // Cerco le dimensioni x,y del pezzo
                            if (_edt.CercaPezzo2D(sID, ref dDimX, ref dDimY, ref strID))
                            {

                                // Set only when an AG_aPezzi entry matches the code that
                                // CercaPezzo2D returned; no match leaves the document unchanged.
                                bool bFind = false;
                                // cerco le informazioni X altezza codice, spessori e materiali bordi
                                if (_edt != null)
                                {
                                    // An empty or null list leaves bFind false, so no Piece is
                                    // written but true is still returned after the save.
                                    if ((_edt.AG_aPezzi != null) && (_edt.AG_aPezzi.Count >= 1))
                                    {
                                        for (int nCnt = 0; nCnt < _edt.AG_aPezzi.Count; nCnt++)
                                        {
                                            // AG_aPezzi holds Editor.stPezzo values as objects, so
                                            // each entry is cast before use.
                                            Editor.stPezzo objPezzo = (Editor.stPezzo)_edt.AG_aPezzi[nCnt];
                                            // The match uses strID, the code filled in by
                                            // CercaPezzo2D, not the incoming sID. Entries with
                                            // AG_nPezzo below 1 are skipped.
                                            if ((objPezzo.AG_nPezzo >= 1) && (objPezzo.AG_sCodice == strID))
                                            {
                                                // Dim x
                                                if ((objPezzo.AG_sLunghezza == "") || (objPezzo.AG_sLunghezza == "0"))
                                                {
                                                    // A missing or "0" length falls back to the size
                                                    // from CercaPezzo2D, formatted with double.ToString
                                                    // in the current culture. For example 600.5 gives
                                                    // "600.5" or "600,5" depending on the culture.
                                                    strDimX = dDimX.ToString();
                                                }
                                                else
                                                {
                                                    strDimX = objPezzo.AG_sLunghezza;
                                                }

                                                // Dim y
                                                if ((objPezzo.AG_sAltezza == "") || (objPezzo.AG_sAltezza == "0"))
                                                {
                                                    strDimY = dDimY.ToString();
                                                }
                                                else
                                                {
                                                    // A stored height other than "" or "0" is used as it
                                                    // is, without reformatting.
                                                    strDimY = objPezzo.AG_sAltezza;
                                                }

                                                // spee mate bordo 1
                                                string strB1 = objPezzo.AG_sSpesBordo1 + " - " + objPezzo.AG_sMatBordo1;

                                                // spee mate bordo 2
                                                string strB2 = objPezzo.AG_sSpesBordo2 + " - " + objPezzo.AG_sMatBordo2;

                                                // spee mate bordo 3
                                                string strB3 = objPezzo.AG_sSpesBordo3 + " - " + objPezzo.AG_sMatBordo3;

                                                // spee mate bordo 4
                                                string strB4 = objPezzo.AG_sSpesBordo4 + " - " + objPezzo.AG_sMatBordo4;

                                                // spessore
                                                strSpessore = dSpessore.ToString();

                                                bFind = true;
                                                // Unlike the XML scans, which keep the last match,
                                                // this search stops at the first matching entry.
                                                break;
                                            }
                                        }
                                    }
                                }

                                // Reached only when a stored piece matched; otherwise the file is
                                // saved unchanged and true is returned.
                                if (bFind)
                                {
                                    // ricavo l'ora
                                    DateTime now = System.DateTime.Now;
                                    // The Piece holds only a time of day; its date has to be taken
                                    // from the Start of the enclosing Program.
                                    string strValue = now.Hour.ToString().PadLeft(2, '0');
                                    strValue += this.AG_sXmlReportHourSeparator;
                                    strValue += now.Minute.ToString().PadLeft(2, '0');
                                    strValue += this.AG_sXmlReportHourSeparator;
                                    strValue += now.Second.ToString().PadLeft(2, '0');


                                    // Piece stores all its data in attributes, while the higher
                                    // levels use child elements.
                                    XmlNode pezzo1 = doc.CreateNode(XmlNodeType.Element, "Piece", null);

                                    XmlAttribute attributeEnd = doc.CreateAttribute("End");
                                    attributeEnd.Value = strValue;
                                    pezzo1.Attributes.Append(attributeEnd);

                                    XmlAttribute attributeRipetizioni = doc.CreateAttribute("Repetitions");
                                    // Repetitions is written as the caller passed it, with no
                                    // check of its range.
                                    attributeRipetizioni.Value = nRipetizioni.ToString();
                                    pezzo1.Attributes.Append(attributeRipetizioni);

                                    XmlAttribute attributeDimensioni = doc.CreateAttribute("Dimensions");
                                    // X, Y and thickness are joined with ';', and a ';' follows
                                    // the last one too. Example: length "600", height "0" with
                                    // dDimY 400, and thickness 18 give "600;400;18;".
                                    attributeDimensioni.Value = strDimX + ";" + strDimY + ";" + strSpessore + ";";
                                    pezzo1.Attributes.Append(attributeDimensioni);

                                    XmlAttribute attributeNomePezzo = doc.CreateAttribute("Name");
                                    // Name holds the code returned by CercaPezzo2D, which can
                                    // differ from the sID the caller passed.
                                    attributeNomePezzo.Value = strID;
                                    pezzo1.Attributes.Append(attributeNomePezzo);

                                    // Pieces are appended in call order after the Program's Start,
                                    // Name and Code, and before any End that follows.
                                    nodePower.AppendChild(pezzo1);
                                }
                            }
                        }
                        else
                        {
                            // No open Program: the method returns false and the file is not saved.
                            return false;
                        }
                    }
                }

                // salva finale
                doc.Save(this.AG_strFileXmlReport);

                // true means the document was saved, not that a Piece was added.
                return true;
            }
            catch (Exception excp)
            {
                Funzioni.ScriveDebug("BeamMainForm", 1, 0, "ScriveXmlReportProgramPiece-" + excp.Message.ToString() + excp.StackTrace.ToString(), "", "", 0, this.AG_sLingua, false);
            }

            // Only the catch path reaches this line.
            return false;
        }

        #endregion

        #endregion

        #region ------------- Salvataggio parametri per richiesta pezzi -------------

        /// <summary>
        /// Rewrites the whole piece-parameters file from AG_aPiecesParam. An Opzioni root is built
        /// from an inline string, and each list entry becomes one element with its fields in a
        /// Valore attribute. The earlier file content is not read, so the file ends up matching the
        /// list in memory exactly.
        /// </summary>
        private void ScriveXmlPieceParameters()
        {
            try
            {
                // Generazione file xml
                XmlDocument doc = new XmlDocument();

                // Modifico intero file xml con quello caricato in memoria
                doc.LoadXml("<?xml version=\"1.0\" encoding=\"utf-8\" ?><Opzioni></Opzioni>");

                // Get configuration Node:
                XmlNode noodeRoot = doc.DocumentElement;

                // Inserisco nell'xml i codici prelevandoli dalle variabili in memoria
                for (int nCnt = 0; nCnt < AG_aPiecesParam.Count; nCnt++)
                {
                    // Entries are stored as objects and cast to BeamMainForm.stPiecesParam.
                    BeamMainForm.stPiecesParam Edit = (BeamMainForm.stPiecesParam)AG_aPiecesParam[nCnt];

                    // Element names are numbered from 1 in list order (PieceParam_1, PieceParam_2,
                    // ...), so the order of entries in memory becomes the numbering in the file.
                    XmlElement elemento1 = doc.CreateElement("PieceParam_" + (nCnt + 1).ToString());
                    XmlAttribute attribute2 = doc.CreateAttribute("Valore");

                    // The three fields are joined with ';' and a ';' follows the last one. A ';'
                    // inside any field would shift the fields for anything that splits this value.
                    attribute2.Value = Edit.sMsg + ";" + Edit.sDefault + ";" + Edit.sDescr + ";";

                    // With an empty list only the Opzioni root is written.
                    elemento1.Attributes.Append(attribute2);

                    noodeRoot.AppendChild(elemento1);
                }

                // Salva:
                doc.Save(this.AG_strFileXmlPieceParameters);
            }
            catch (Exception excp)
            {
                Funzioni.ScriveDebug("BeamMainForm", 1, 0, "ScriveXmlPieceParameters-" + excp.Message.ToString() + excp.StackTrace.ToString(), "", "", 0, this.AG_sLingua, false);
            }
        }

        #endregion

        #region ------------- Salvataggio Parametri per la manutenzione -------------

        /// <summary>
        /// Rewrites the maintenance file from memory. An Image element with AG_sImmagineManuten
        /// comes first, then one Maintenance_N element per entry of AG_aManutenzione, each with a
        /// ';'-joined Valore attribute. Nothing from the existing file is kept.
        /// </summary>
        private void ScriveXmlManutenzione()
        {
            try
            {
                // Generazione file xml
                XmlDocument doc = new XmlDocument();

                // Modifico intero file xml con quello caricato in memoria
                doc.LoadXml("<?xml version=\"1.0\" encoding=\"utf-8\" ?><Opzioni></Opzioni>");

                // Get configuration Node:
                XmlNode noodeRoot = doc.DocumentElement;

                // The Image element always comes before the numbered entries, and it is written
                // even when the list is empty.
                XmlElement elemento1 = doc.CreateElement("Image");
                XmlAttribute attribute2 = doc.CreateAttribute("Valore");
                attribute2.Value = AG_sImmagineManuten.ToString();
                elemento1.Attributes.Append(attribute2);
                noodeRoot.AppendChild(elemento1);

                // Inserisco nell'xml i codici prelevandoli dalle variabili in memoria
                for (int nCnt = 0; nCnt < AG_aManutenzione.Count; nCnt++)
                {
                    // Entries are stored as objects and cast to BeamMainForm.stManutenzione.
                    BeamMainForm.stManutenzione Edit = (BeamMainForm.stManutenzione)AG_aManutenzione[nCnt];

                    // The element and attribute variables are reused. Each pass creates new nodes,
                    // so earlier appended nodes are not affected.
                    elemento1 = doc.CreateElement("Maintenance_" + (nCnt + 1).ToString());
                    attribute2 = doc.CreateAttribute("Valore");

                    // nRiga and nColonna are turned into text by string concatenation. Seven
                    // fields follow in a fixed order, each followed by ';'. Example: row 2, column
                    // 3 gives a value starting "2;3;".
                    attribute2.Value = Edit.nRiga + ";" + Edit.nColonna + ";" + Edit.sTag + ";" + Edit.sMsg + ";" + Edit.sBmp + ";" + Edit.sNomeTasto + ";" + Edit.sDescr + ";";

                    elemento1.Attributes.Append(attribute2);

                    noodeRoot.AppendChild(elemento1);
                }

                // Salva:
                doc.Save(this.AG_strFileXmlManuten);
            }
            catch (Exception excp)
            {
                Funzioni.ScriveDebug("BeamMainForm", 1, 0, "ScriveXmlManutenzione-" + excp.Message.ToString() + excp.StackTrace.ToString(), "", "", 0, this.AG_sLingua, false);
            }
        }

        #endregion

        #endregion

        #region --------------------- GESTIONE COMUNICAZIONE CNC -----------------------

        #region ---------------- CncOleInitialization ------------------

        /// <summary>
        /// Adds a message to the device and message view, or removes one. GetMessage splits the
        /// incoming code into a message number and a device. When add is false and both msg and the
        /// code text are empty, every synoptic page clears the messages for numInfo. Otherwise each
        /// page drops every message with that number, for the given device or, when the device is
        /// empty, for any device.
        /// </summary>
        private void CncOleInitialization_NewMessage(bool add, short nMod, string task, object code, string msg, int numInfo)
        {
            string strDevice = "";
            int nMessageCode;

            // GetMessage fills both out values here; the number and device it returns drive both
            // the add and the removal below.
            GetMessage(code, out nMessageCode, out strDevice);

            // aggiungo al messagio
            if (add == true)
            {
                this._devicesAndMsg.AddMessage(nMod, nMessageCode, msg, task, numInfo, strDevice);
            }
            else
            {
                // Driver azzera messaggio
                foreach (SynopticPage page in this._devicesAndMsg.synPageList)
                {
                    // An empty message and an empty code together ask for a bulk clear. The value
                    // -1 for numInfo is passed on as 0.
                    if ((msg == "") && (code.ToString() == ""))
                    {
                        // clear del numInfo indicato (numInfo == -1 tutti i numInfo tranne quello zero e movimenti assi)
                        page.ClearMessages(numInfo == -1 ? 0 : numInfo);
                    }
                    else
                    {
                        int i = 0;
                        // The index advances only when nothing is removed, because Remove shifts
                        // the later items down one place. Otherwise the item after a removed one
                        // would be skipped.
                        while (i < page.messList.Count)
                        {
                            Message val = (Message)page.messList[i];
                            // An empty device works as a wildcard. Example: code 12 with no device
                            // removes message 12 for every device on the page.
                            if ((val.messNum == nMessageCode) && ((val.device == strDevice) || (strDevice == "")))
                            {
                                page.messList.Remove(val);
                                // The page view is refreshed after each single removal, so several
                                // matches cause several refreshes.
                                page.UpdateMessages(numInfo);
                            }
                            else
                            {
                                i++;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Works like the message handler, but on each page's cycle error list: with add true it
        /// calls AddCycleError; otherwise it clears in bulk or removes by number and device.
        /// </summary>
        private void CncOleInitialization_NewCycleError(bool add, short nMod, string task, object code, string msg, int numInfo)
        {
            string strDevice = "";
            int nMessageCode;

            GetMessage(code, out nMessageCode, out strDevice);

            // aggiungo al messagio
            if (add == true)
            {
                this._devicesAndMsg.AddCycleError(nMod, nMessageCode, msg, task, numInfo, strDevice);
            }
            else
            {
                // Driver azzera messaggio
                foreach (SynopticPage page in this._devicesAndMsg.synPageList)
                {
                    // Empty message and empty code text ask for a bulk clear of cycle errors, with
                    // numInfo -1 passed on as 0.
                    if ((msg == "") && (code.ToString() == ""))
                    {
                        // clear del numInfo indicato (numInfo == -1 tutti i numInfo tranne quello zero e movimenti assi)
                        page.ClearCycleErrors(numInfo == -1 ? 0 : numInfo);
                    }
                    else
                    {
                        int i = 0;
                        // The index advances only when nothing was removed, for the same reason as
                        // in the message loop.
                        while (i < page.cycleList.Count)
                        {
                            Message val = (Message)page.cycleList[i];
                            // An empty device matches every device with the same number.
                            if ((val.messNum == nMessageCode) && ((val.device == strDevice) || (strDevice == "")))
                            {
                                page.cycleList.Remove(val);
                                page.UpdateCycleErrors(numInfo);
                            }
                            else
                            {
                                i++;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Reports system errors. Only the add case is handled, so a call with add false has no
        /// effect here.
        /// </summary>
        private void CncOleInitialization_NewError(bool add, short nMod, string task, object code, string msg, int numInfo)
        {
            // aggiungo al messagio
            if (add == true)
            {
                // The cast to int unboxes code, so code must hold a boxed int; any other type
                // throws InvalidCastException to the caller, because this handler has no try.
                this._devicesAndMsg.AddSystemError(nMod, (int)code, msg, task);
            }
        }

        #endregion

        #region ----------------------- ResendMessages --------------------------

        /// <summary>
        /// Queues the system-error text and count update on the form's UI thread with BeginInvoke,
        /// which returns without waiting. LastErrorText and ErrorNumber are read now, at the time
        /// of the call, not when the delegate runs.
        /// </summary>
        private void synoptic_updateErrorsNo()
        {
            // Aggiorna il numero di errori di sistema
            this.BeginInvoke(this.SetSystemErrorTextDelegate, new Object[] { this._devicesAndMsg.LastErrorText, this._devicesAndMsg.ErrorNumber });
        }

        #endregion

        #endregion

        #region --------------------- GESTIONE EVENTI ERRORI/MESSAGGI ------------------

        /// <summary>
        /// Does nothing when AG_bIpc is false; otherwise it asks the communication module to clear
        /// system errors. Local lists are not cleared here.
        /// </summary>
        private void synoptic_EventClearAllError()
        {
            // verifica IPC attivo
            if (AG_bIpc == false) return;

            // indico al server di comm di azzerare gli errori di sistema
            _moduleIpcComm.SendClearSystemError();
        }

        /// <summary>
        /// Same pattern as the system-error clear: no request is sent unless IPC is active.
        /// </summary>
        private void synoptic_EventClearAllErrCycle()
        {
            // verifica IPC attivo
            if (AG_bIpc == false) return;

            // indico al server di comm di azzerare gli errori di ciclo
            _moduleIpcComm.SendClearErrCycle();
        }

        /// <summary>
        /// Sends the clear-messages request only when IPC is active; the message lists are changed
        /// only when a later removal event arrives through the handlers above.
        /// </summary>
        private void synoptic_EventClearAllMessage()
        {
            // verifica IPC attivo
            if (AG_bIpc == false) return;

            // indico al server di comm di azzerare i messaggi
            _moduleIpcComm.SendClearMessage();
        }

        #endregion

        #region ----------------------- RIBBON_LIST -------------------

        /// <summary>
        /// Ribbon command that only delegates to NewExeList; the new list is created there.
        /// </summary>
        private void cmdNewList_Executed(object sender, EventArgs e)
        {
            this.NewExeList();
        }

        /// <summary>
        /// Delegates to SaveExeList; no check is made here before saving.
        /// </summary>
        private void cmdSaveList_Executed(object sender, EventArgs e)
        {
            this.SaveExeList();

        }

        /// <summary>
        /// Delegates to SaveAllExeList.
        /// </summary>
        private void cmdSaveAllList_Executed(object sender, EventArgs e)
        {
            this.SaveAllExeList();
        }

        /// <summary>
        /// Delegates to SaveAsExeList.
        /// </summary>
        private void cmdSaveAsList_Executed(object sender, EventArgs e)
        {
            this.SaveAsExeList();
        }


        #endregion
    }
}
