using System;
using System.Xml;
using System.IO;

using System.Collections.Generic;

using System.Drawing;

namespace RalneVo.Tecno.v2 {
    /// <summary>
    /// Classe per la gestione del file di configurazione per le frese.
    /// </summary>
    public class BushConfig {

        private const string BUSHCFG = "BushCfg";
        private const string TOOL = "ToolTypes";
        private const string SIDE = "SideTypes";
        private const string EL_START = "ElemStart";
        private const string EL_SUB = "SubElem";
        private const string COL = "Color";
        private const string CWRK = "codWork";
        private const string CSUBWRK = "codSubWork";
        private const string CSIDE = "codSide";
        private const string VAL = "value";
        private const string NAM = "name";
        private const string ID_MESS = "messageId";
        private const string UNIVER = "0";
        private const string FORO = "1";
        private const string FRESA = "2";
        private const string LAMA = "3";
        private const string INSER = "4";
        private const string MASC = "5";
        private const string TAST = "6";
        private const string FILEBUSH = "BushCfg.xml";
        private List<ToolType> _lstToolType;                // lista dei tipi di strumenti.
        private List<SideType> _lstSideType;                // lista dei tipi di lato lavoro.
        private List<Mess> _mess;                           // lista dei messagggi.
        private XmlReaderSettings readSett;                 // settings per la lettura.
        private XmlWriterSettings writeSett;                // settings per la scrittura.

        #region Inizializzazione.
        /// <summary>
        /// Costruttore.
        /// </summary>
        public BushConfig() {
            _lstToolType = new List<ToolType>();
            _lstSideType = new List<SideType>();
			_mess = new List<Mess>();

            // eseguo il controllo di esistenza del file.
            string Path = RalneVo.ClassLibraries.PrinefenIni.GetDirTecno() + System.IO.Path.DirectorySeparatorChar + FILEBUSH;
            if (!File.Exists(Path)) {
                Write(Path);
            }

            // eseguo la lettura.
            Read(Path);
        }

        /// <summary>
        /// Leggo l'xml dei messaggi dei tool.
        /// </summary>
        /// <param name="Tool">Lista tool.</param>
        /// <param name="Side">Lista lati.</param>
        private void ReadToolTecno(ref List<ToolType> Tool, ref List<SideType> Side) {
            String Path = RalneVo.ClassLibraries.PrinefenIni.GetDirTecno() + System.IO.Path.DirectorySeparatorChar + "ToolTecno.xml";
            XmlDocument Doc = new XmlDocument();
            Doc.Load(Path);
            // estraggo la definizione dei messaggi.
            XmlNodeList xMess = Doc.SelectNodes("tecno/msgdef/message");
            foreach (XmlNode xn in xMess) {
                _mess.Add(new Mess(xn.Attributes[NAM].InnerText, Int32.Parse(xn.Attributes["id"].InnerText)));
            }
            // estraggo la definizione dei tools.
            XmlNodeList xWork = Doc.SelectNodes("tecno/tooldef/fielddef");
            foreach (XmlNode xn in xWork) {
                if (xn.Attributes["field"].InnerText.Equals(CWRK)) {
                    XmlNodeList xSubElem = xn.SelectNodes("subs");
                    foreach (XmlNode xnSub in xSubElem) {
                        Tool.Add(new ToolType(Int32.Parse(xnSub.Attributes[VAL].InnerText), xnSub.Attributes[ID_MESS].InnerText, _mess));
                    }
                }
                else if (xn.Attributes["field"].InnerText.Equals(CSIDE)) {
                    XmlNodeList xSubElem = xn.SelectNodes("subs");
                    foreach (XmlNode xnSub in xSubElem) {
                        Side.Add(new SideType(Int32.Parse(xnSub.Attributes[VAL].InnerText), xnSub.Attributes[NAM].InnerText, xnSub.Attributes[ID_MESS].InnerText, _mess));
                    }
                }
            }
        }

        private void Write(String Path) {
            List<ToolType> Tool = new List<ToolType>();
            List<SideType> Side = new List<SideType>();
            // leggiamo le informazioni dalla definizione dei messaggi.
            ReadToolTecno(ref Tool, ref Side);

            foreach (ToolType tt in Tool) {
                if (tt.STypes[0].CodWork == 0) {
                    tt.STypes.Clear();
                    tt.STypes.Add(new SubType(2));
                    tt.STypes.Add(new SubType(3));
                    break;
                }
            }

            // inizializziamo gli oggetti per la gestione degli xml.
            Init();

            XmlWriter xWrite = null;
            try {
                xWrite = XmlWriter.Create(Path, writeSett);

                xWrite.WriteStartDocument();
                
                xWrite.WriteStartElement(BUSHCFG);
                xWrite.WriteStartElement(TOOL);
                foreach (ToolType tt in Tool) {
                    xWrite.WriteStartElement(EL_START);
                    xWrite.WriteAttributeString(ID_MESS, tt.MessId.ToString());
                    xWrite.WriteAttributeString(COL, tt.Col.ToString());
                    foreach (SubType st in tt.STypes) {
                        xWrite.WriteStartElement(EL_SUB);
                        xWrite.WriteAttributeString(CWRK, st.CodWork.ToString());
                        if (st.CodSubWork != 0)
                            xWrite.WriteAttributeString(CSUBWRK, st.CodSubWork.ToString());
                        xWrite.WriteEndElement();
                    }
                    xWrite.WriteEndElement();
                }
                xWrite.WriteEndElement();
                xWrite.WriteStartElement(SIDE);
                foreach (SideType st in Side) {
                    xWrite.WriteStartElement(EL_SUB);
                    xWrite.WriteAttributeString(VAL, st.Val.ToString());
                    xWrite.WriteAttributeString(NAM, st.Text);
                    xWrite.WriteAttributeString(ID_MESS, st.MessId.ToString());
                    xWrite.WriteEndElement();
                }
                xWrite.WriteEndElement();
                xWrite.WriteEndElement();

                xWrite.WriteEndDocument();
            } catch (Exception Ex) {
                throw new Exception("Error in Write BushTypes in file " + Path + ". error=" + Ex.Message);
            } finally {
                if (xWrite != null) {
                    xWrite.Flush();
                    xWrite.Close();
                }
            }
        }

        private void Read(String Path) {
            // creo un documento xml.
            XmlDocument xDoc = new XmlDocument();
            xDoc.Load(Path);
            XmlNodeList nToolTypes = xDoc.SelectNodes("BushCfg/ToolTypes/ElemStart");
            foreach (XmlNode el in nToolTypes) {
                _lstToolType.Add(new ToolType( el.Attributes[COL].InnerText, Int32.Parse( el.Attributes[ID_MESS].InnerText )));
                XmlNodeList nSubType = el.SelectNodes(EL_SUB);
                foreach (XmlNode se in nSubType) {
                    if (se.Attributes.Count > 1) {
                        _lstToolType[_lstToolType.Count - 1].STypes.Add(new SubType(Int32.Parse(se.Attributes[CWRK].InnerText), Int32.Parse(se.Attributes[CSUBWRK].InnerText)));
                    }
                    else {
                        _lstToolType[_lstToolType.Count - 1].STypes.Add(new SubType(Int32.Parse(se.Attributes[CWRK].InnerText)));
                    }
                }
            }
            XmlNodeList nSideTypes = xDoc.SelectNodes("BushCfg/SideTypes//SubElem");
            foreach (XmlNode se in nSideTypes) {
                _lstSideType.Add(new SideType(Int32.Parse(se.Attributes[VAL].InnerText), se.Attributes[NAM].InnerText, Int32.Parse(se.Attributes[ID_MESS].InnerText)));
            }
        }

        private void Init() {
            if (readSett != null)
                return;
            readSett = new XmlReaderSettings();
            writeSett = new XmlWriterSettings();
            
            readSett.IgnoreWhitespace = true;
            writeSett.Indent = true;
            writeSett.NewLineOnAttributes = false;
        }
        #endregion

        /// <summary>
        /// Ritorna la lista che rappresenta gli stili di bugno.
        /// </summary>
        public List<ToolType> ToolTypes {
            get { return _lstToolType; }
        }

        /// <summary>
        /// Ritorna la lista che rappresenta i lati bugno.
        /// </summary>
        public List<SideType> SideTypes {
            get { return _lstSideType; }
        }

        /// <summary>
        /// Ritorna la l lista contenente gli id del messaggi.
        /// </summary>
        public List<Mess> MessId {
            get { return _mess; }
        }
    }

    /// <summary>
    /// Classe che gestisce la struttura dati degli oggetti <ToolType>.
    /// </summary>
    public class ToolType {
        private Color _col;                                 // rappresenta il colore relativo al tipo.
        private int _messId;                                // id del messaggio.
        private List<SubType> _lstSubType;                  // lista che contiene tutti i sottotipi.
        
        internal ToolType(string Colore, int MessId) {
            _lstSubType = new List<SubType>();

            string Col = Colore.Remove(0, 7);
            Col = Col.Remove(Col.Length - 1);
            ColorConverter cc = new ColorConverter();
            _col = (Color)cc.ConvertFromString(Col);
            _messId = MessId;
        }

        internal ToolType(int CWork, String Msg, List<Mess> Messages) {
            _lstSubType = new List<SubType>();
			// ricerco l'id del messaggio.
			Mess m = Messages.Find(delegate(Mess mess) { return mess.Name.Equals(Msg); });
			_messId = m.Id;

            switch (CWork) {
                case 0: _col = Color.Yellow; break;
                case 2: _col = Color.Red; break;
                case 3: _col = Color.Blue; break;
                default: _col = Color.Black; break;
            } 
            _lstSubType.Add(new SubType(CWork));
        }

        /// <summary>
        /// Ritorna il colore relativo al tipo di tool.
        /// </summary>
        public Color Col {
            get { return _col; }
        }

        /// <summary>
        /// Ritorna il messid relativo al tipo di tool.
        /// </summary>
        public int MessId {
            get { return _messId; }
        }
 
        /// <summary>
        /// Ritorna una lista di sotto tipi stile bugno.
        /// </summary>
        public List<SubType> STypes {
            get { return _lstSubType; }
        }

    }

    /// <summary>
    /// Classe che gestisce la struttura dati degli oggetti <SubType>.
    /// </summary>
    public class SubType {
        private int _codWork;                               // work ex.
        private int _codSubWork;                            // subwork ex.

        /// <summary>
        /// Crea un oggetto <SubType> con un solo WORK.
        /// </summary>
        /// <param name="CWork">Codice WORK del tool.</param>
        internal SubType(int CWork) {
            _codWork = CWork;
            _codSubWork = 0;
        }

        /// <summary>
        /// Crea un oggetto <SubType> con un WORK e SUBWORK.
        /// </summary>
        /// <param name="CWork">Codice WORK del tool.</param>
        /// <param name="CSubWork">Codice SUBWORK del tool.</param>
        internal SubType(int CWork, int CSubWork) {
            _codWork = CWork;
            _codSubWork = CSubWork;
        }

        /// <summary>
        /// Ritorna il codice di WORK.
        /// </summary>
        public int CodWork {
            get { return _codWork; }
        }
        /// <summary>
        /// Ritorna il codice di SUBWORK.
        /// </summary>
        public int CodSubWork {
            get { return _codSubWork; }
        }
    }

    /// <summary>
    /// Classe che gestisce la struttura dati degli oggetti <SideType>.
    /// </summary>
    public class SideType {
        private int _val;                                   // valore del tipo di tool.
        private int _messId;                                // id del messaggio.
        private String _text;                                 // nome del tipo di tool.

        internal SideType(int Value, string Name, int IdMsg) {
            _messId = IdMsg;
            _val = Value;
            if (Name.Equals("universale")) {
                _text = "Univ.";
                return;
            }
            else if (Name.Equals("side1")) { 
                _text = "1"; 
                return; 
            }
            else if (Name.Equals("side2")) { 
                _text = "2"; 
                return; 
            }
            else if (Name.Equals("side12")) { 
                _text = "1-2"; 
                return; 
            }
            else if (Name.Equals("side3")) { 
                _text = "3"; 
                return; 
            }
            else if (Name.Equals("side4")) { 
                _text = "4"; 
                return; 
            }
            else if (Name.Equals("side5")) { 
                _text = "5"; 
                return; 
            }
            else if (Name.Equals("side6")) { 
                _text = "6"; 
                return; 
            }
            else if (Name.Equals("side35")) { 
                _text = "3-5"; 
                return; 
            }
            else if (Name.Equals("side46")) { 
                _text = "4-6"; 
                return; 
            }
            else if (Name.Equals("side3456")) { 
                _text = "3÷6"; 
                return; 
            }
            else if (Name.Equals("side13456")) { 
                _text = "1-3÷6"; 
                return; 
            }
            else if (Name.Equals("side123456")) { 
                _text = "1÷6"; 
                return; 
            }
            else { 
                _text = Name; 
            }
        }

        internal SideType(int Value, String Name, String Msg, List<Mess> Messages) {
			// ricerco l'id del messaggio.
			Mess m = Messages.Find(delegate(Mess mess) { return mess.Name.Equals(Msg); });
			_messId = m.Id;
			_val = Value;
			if (Name.Equals("universale")) {
				_text = "Univ.";
				return;
			}
			else if (Name.Equals("side1")) {
				_text = "1";
				return;
			}
			else if (Name.Equals("side2")) {
				_text = "2";
				return;
			}
			else if (Name.Equals("side12")) {
				_text = "1-2";
				return;
			}
			else if (Name.Equals("side3")) {
				_text = "3";
				return;
			}
			else if (Name.Equals("side4")) {
				_text = "4";
				return;
			}
			else if (Name.Equals("side5")) {
				_text = "5";
				return;
			}
			else if (Name.Equals("side6")) {
				_text = "6";
				return;
			}
			else if (Name.Equals("side35")) {
				_text = "3-5";
				return;
			}
			else if (Name.Equals("side46")) {
				_text = "4-6";
				return;
			}
			else if (Name.Equals("side3456")) {
				_text = "3÷6";
				return;
			}
			else if (Name.Equals("side13456")) {
				_text = "1-3÷6";
				return;
			}
			else if (Name.Equals("side123456")) {
				_text = "1÷6";
				return;
			}
			else {
				_text = Name;
			}
        }

        /// <summary>
        /// Ritorna il valore del tipo di lato lavorazione.
        /// </summary>
        public int Val {
            get { return _val; }
        }
        /// <summary>
        /// Ritorna l'id messaggio del tipo di lato lavorazione.
        /// </summary>
        public int MessId {
            get { return _messId; }
        }
        /// <summary>
        /// Ritorna il testo di visualizzazione del tipo di lato lavorazione.
        /// </summary>
        public string Text {
            get { return _text; }
        }
    }
	/// <summary>
	/// Classe per la gestione degli id dei messaggi
	/// </summary>
	public class Mess {
		private int _id;
		private string _name;
		internal Mess(String N, int id) { _name = N; _id = id; }
		internal int Id { get { return _id; } }
		internal String Name { get { return _name; } }
	}
}
