using System;
using System.Collections;
using System.Windows.Forms;
using System.Drawing;
using Microsoft.Win32;
using System.IO;
using DevComponents.DotNetBar;
using RalneVo.BeamBoard_v2.Gestori;
using System.Xml;

namespace BeamBoard
{
	public partial class BeamMainForm : DevComponents.DotNetBar.Office2007RibbonForm
	{
        public ArrayList AG_aManutenzione;
        public ArrayList AG_aPiecesParam;

        public FunzioniGlobali Funzioni;
		public string AG_strFileXml;
        public string AG_strFileXmlManuten;
        public string AG_sImmagineManuten; 
        public string AG_strFileXmlPieceParameters;
        public string AG_strFileXmlReport;
        public string AG_strFileXmlReportBackup;

        public string AG_sLingua;      // Serve per memorizzare la lingua scelta
        private void LeggeXmlPieceParameters(string strVariabile)
        {
            try
            {
                AG_aPiecesParam = new ArrayList();

                XmlDocument xDoc = new XmlDocument();
                xDoc.XmlResolver = null;
                xDoc.Load(AG_strFileXmlPieceParameters);
                foreach (XmlNode nd in xDoc.DocumentElement)
                {
                    for (int i = 0; i < 16; i++)
                    {
                        if (nd.Name == "PieceParam_" + (i + 1).ToString())
                        {
                            stPiecesParam stValore;

                            stValore = new stPiecesParam();
                            stValore.Resetta();

                            string[] sSplited = nd.Attributes[0].Value.Split(';');
                            if (sSplited.Length < 3) break;

                            stValore.sMsg = sSplited[0];
                            stValore.sDefault = sSplited[1];
                            stValore.sDescr = sSplited[2];

                            AG_aPiecesParam.Add(stValore);
                            break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Funzioni.ScriveDebug("BeamMainForm", 1, 0, "LeggeXmlPieceParameters-" + ex.Message.ToString() + ex.StackTrace.ToString(), "", "", 0, AG_sLingua, false);
            }
        }

        private void LeggeXmlManutenzione(string strVariabile)
        {
            try
            {
                XmlDocument xDoc = new XmlDocument();
                xDoc.XmlResolver = null;
                xDoc.Load(AG_strFileXmlManuten);
                foreach (XmlNode nd in xDoc.DocumentElement)
                {
                    string strValore = nd.Name;
                    if (strValore == "Image")
                    {
                        if (strVariabile == nd.Name)
                        {
                            nd.Attributes[0].Value = AG_sImmagineManuten;
                        }
                        else
                        {
                            //se strVariabile == null sono in lettura 
                            if (strVariabile == null)
                            {
                                AG_sImmagineManuten = nd.Attributes[0].Value;
                            }
                        }
                    }
                    for (int i = 0; i < 10; i++)
                    {
                        if (nd.Name == "Maintenance_" + (i + 1).ToString())
                        {
                            stManutenzione stValore;

                            stValore = new stManutenzione();
                            stValore.Resetta();

                            string[] sSplited = nd.Attributes[0].Value.Split(';');
                            if (sSplited.Length < 8) break;

                            stValore.nRiga = Convert.ToInt32(sSplited[0]);
                            stValore.nColonna = Convert.ToInt32(sSplited[1]);
                            stValore.sNomeTasto = sSplited[5];
                            stValore.sTag = sSplited[2];
                            stValore.sMsg = sSplited[3];
                            stValore.sBmp = sSplited[4];

                            AG_aManutenzione.Add(stValore);
                            break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Funzioni.ScriveDebug("BeamMainForm", 1, 0, "LeggeXmlManutenzione-" + ex.Message.ToString() + ex.StackTrace.ToString(), "", "", 0, AG_sLingua, false);
            }
        }
        private void LeggeXml5(string strVariabile)
        {
            try
            {
                string strAppo="";
                if (!File.Exists(AG_strFileXml))
                {
                    strAppo = "btnTastiFunP1R1F3;btnTastiFunP1R4F6;btnTastiFunP1R4F7;btnTastiFunP1R2F4;btnTastiFunP1R1F8;btnTastiFunP1R1F9;btnTastiFunP1R1F6;btnTastiFunP1R3F4;";
                    AggiungePulsantiRibbon(strAppo);
                    return;
                }

                XmlDocument xDoc = new XmlDocument();
                xDoc.XmlResolver = null;
                xDoc.Load(AG_strFileXml);
                foreach (XmlNode nd in xDoc.DocumentElement)
                {
                    string strValore = nd.Name;
                    if (strValore == "Forcing")
                    {
                        strAppo = nd.Attributes[0].Value;
                    }
                }
                if (strAppo == "")
                {
                    //Vengono visualizzati i pulsanti del laser,flip e sensore di bordo
                    strAppo = "btnTastiFunP1R1F3;btnTastiFunP1R4F6;btnTastiFunP1R4F7;btnTastiFunP1R2F4;btnTastiFunP1R1F8;btnTastiFunP1R1F9;btnTastiFunP1R1F6;btnTastiFunP1R3F4;";
                }
                AggiungePulsantiRibbon(strAppo);
            }
            catch (Exception ex)
            {
                Funzioni.ScriveDebug("BeamMainForm", 1, 0, "LeggeXml5-" + ex.Message.ToString() + ex.StackTrace.ToString(), "", "", 0, AG_sLingua, false);
            }
        }
        private void LeggeXmlReport(string strVariabile, out bool bRileggeReport)
        {
            try
            {
                bRileggeReport = false;
                if (!File.Exists(AG_strFileXmlReport))
                {
                    //se non esiste il file di report
                    if (File.Exists(AG_strFileXmlReportBackup))
                    {
                        File.Copy(AG_strFileXmlReportBackup, AG_strFileXmlReport);
                    }
                    bRileggeReport = true;
                    return;
                }

                XmlDocument xDoc = new XmlDocument();
                xDoc.XmlResolver = null;
                xDoc.Load(AG_strFileXmlReport);
                XmlElement root = xDoc.DocumentElement;
                int iProg = 1;
                string strName = "BeamBoard";
                foreach (XmlNode nd in root)
                {                    
                    switch (nd.Name)                    
                    {
                        case "Number":
                            //se strVariabile == nd.Name sto scrivendo e quindi aggiorno
                            if (strVariabile == nd.Name)
                            {
                                nd.InnerText = iProg.ToString();
                            }
                            else
                            {
                                //se strVariabile==null x cui la funzione viene scritta per la lettura
                                if (strVariabile == null)
                                {
                                    //leggo
                                    iProg = Convert.ToInt32(nd.InnerText);
                                }
                            }
                        break;
                        case "Name":
                            if (strVariabile == nd.Name)
                            {
                                nd.InnerText = strName;
                            }
                            else
                            {
                                if (strVariabile == null)
                                {
                                    strName = nd.InnerText;
                                }
                            }
                        break;
                    }
                }
            }
            catch(Exception ex)
            {
                if (File.Exists(AG_strFileXmlReportBackup))
                {
                    //cancella il file corrotto
                    if (File.Exists(AG_strFileXmlReport))
                    {
                        File.Delete(AG_strFileXmlReport);
                    }
                    File.Copy(AG_strFileXmlReportBackup, AG_strFileXmlReport);
                }
                bRileggeReport = true;
                Funzioni.ScriveDebug("BeamMainForm", 1, 0, "LeggeXmlReport-" + ex.Message.ToString() + ex.StackTrace.ToString(), "", "", 0, AG_sLingua, false);
            }
        }

	}
}
