/*
 * A COM-visible command front end that drives a TecnoManager object through text commands.
 * SendInfo takes a command name and a semicolon-separated argument string, runs the matching
 * outfit or tool-data operation, and stores the outcome in two string fields. ReceiveInfo then
 * returns those fields on request, so the caller must read them after each SendInfo, because the
 * next SendInfo resets both. Every command first passes through ManageTecno, which loads and
 * locates the outfit named by the command's first argument. Commands that write data are refused
 * while a process called TecnoManager is running.
 */
using System;
using System.Runtime.InteropServices;
using System.Diagnostics;
using System.Globalization;

namespace RalneVo.Tecno.v2 {
    /// <summary>
    /// AutoDual publishes the public methods through a dual class interface, so COM clients can
    /// call SendInfo and ReceiveInfo by either early or late binding.
    /// </summary>
    [ClassInterface(ClassInterfaceType.AutoDual), ComVisible(true)]
    public class OutfitChange {
        private const string CMD_CHANGEOUTFIT = "CHANGEOUTFIT";
        private const string CMD_GETOUTFIT = "GETOUTFIT";
        private const string CMD_GETFULLOUTFIT = "GETFULLOUTFIT";
        private const string CMD_GETFULLOUTFITWITHNAME = "GETFULLOUTFITWITHNAME";
        private const string CMD_READTOOLDATA = "READTOOLDATA";
        private const string CMD_WRITETOOLDATA = "WRITETOOLDATA";
        private const string GET_LASTRESULT = "LASTRESULT";
        private const string GET_LASTID = "LASTID";
        private const int MAX_NUM_TOOLS = 2000;
        /// <summary>
        /// Holds error text after a failed command, or the read value after READTOOLDATA; an empty
        /// string after a command means it succeeded.
        /// </summary>
        private string _lastResutlStr;                              // variabile dove verrà memorizzato l'ultimo risultato.
        /// <summary>
        /// Filled only by the GET commands with tool ids; "0" marks a slot without a description.
        /// </summary>
        private string _lastId;                                     // variabile dove memorizzo gli id dei tool.
        private TecnoManager _tecno;                                // oggetto per la gestione del file tecno.

        public OutfitChange() {
            _lastResutlStr = string.Empty;
            _lastId = string.Empty;
            _tecno = new TecnoManager();
        }

        ~OutfitChange() {
            _tecno = null;
        }

        /// <summary>
        /// Invia comandi per l'applicazione.
        /// </summary>
        /// <param name="InfoName">Comando da eseguire.</param>
        /// <param name="Value">Valori dei paramentri separati da ;.</param>
        public void SendInfo(string InfoName, string Value) {
            // Both results are reset first, so a ReceiveInfo after this call never returns data
            // left over from an earlier command.
            _lastResutlStr = string.Empty;
            _lastId = string.Empty;
            string Desc = string.Empty;

            // gestione dei comandi.
            try {
                // Upper-casing with the invariant culture makes command names case-insensitive
                // whatever the system culture is.
                switch (InfoName.ToUpper(CultureInfo.InvariantCulture)) {
                    case CMD_CHANGEOUTFIT:
                        // Writing the outfit while the TecnoManager application is open is
                        // refused, and only the message is set.
                        if (CheckApplicationRunning()) {
                            _lastResutlStr = "OutfitChange: Close the TecnoManager before.";
                            break;
                        }
                        // Expected order is Type;NOutfit;ToolId;NewToolPos. Empty fields are
                        // dropped, so "1;;2;3" shifts every later value, and too few fields throw
                        // an exception that the catch below turns into an error message.
                        string[] ChOut = Value.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
                        short Type = short.Parse(ChOut[0]);
                        int NOutfit = int.Parse(ChOut[1]);
                        int ToolId = int.Parse(ChOut[2]);
                        int NewToolPos = int.Parse(ChOut[3]);
                        if (ManageTecno(Type)) {
                            Tool t = null;
                            int PrevToolPos = 0;

                            // The tool's description is taken from its id and later written into
                            // the new slot; if the tool is not found, Desc stays empty.
                            t = _tecno.GetToolFromId(ToolId);
                            if(t != null && t.ContainsField("Description"))
                                Desc = t["Description"].Value.ToString();
					        // A position of 0 or less means the tool is not in this outfit, so no
					        // old slot is touched.
					        PrevToolPos = _tecno.FromToolIdToToolPos(ToolId, NOutfit);

                            // Outfit and position are 1-based here and passed 0-based: NOutfit 3
                            // and PrevToolPos 5 become ChangeOutFit(Type, 2, 4, ""). The old slot
                            // gets an empty description before the new slot is written.
                            if (PrevToolPos > 0 && !_tecno.ChangeOutFit(Type, NOutfit - 1, PrevToolPos - 1, string.Empty)) {
                                _lastResutlStr = "ChangeOutfit: failed to set outfit.";
                                break;
                        	}
                            // A NewToolPos of 0 only empties the old slot, so a tool can be
                            // removed from an outfit without being placed elsewhere.
                            if (NewToolPos > 0 && !_tecno.ChangeOutFit(Type, NOutfit - 1, NewToolPos - 1, Desc)) {
                                _lastResutlStr = "ChangeOutfit: failed to set outfit.";
                                break;
                            }
                        }
                        break;
                    case CMD_GETOUTFIT:
                        string[] GetOut = Value.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
                        short _Type = short.Parse(GetOut[0]);
                        int _NOutfit = int.Parse(GetOut[1]);
                        int _NTool = int.Parse(GetOut[2]);

                          if ( ManageTecno( _Type ) ) {
                                // Unlike ChangeOutFit, GetTool receives the outfit and tool
                                // numbers as the caller sent them, without subtracting one.
                                Tool _t = _tecno.GetTool(1, _NOutfit, _NTool);
                                if (_t != null && _t.ContainsField("Description"))
                                    Desc = _t["Description"].Value.ToString();
                                // The id is reported only when the slot has a non-empty
                                // description; otherwise the result is "0", even if a tool object
                                // was returned.
                                _lastId = Desc == null || Desc.Equals(string.Empty) ? "0" : _t["toolId"].Value.ToString();
                        }

                        break;
                    case CMD_GETFULLOUTFIT:
                        string[] GetFullOut = Value.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
                        short _TypeFull = short.Parse(GetFullOut[0]);
                        int _NOutfitFull = int.Parse(GetFullOut[1]);
                        int _StartTool = int.Parse(GetFullOut[2]);
                        int _EndTool = int.Parse(GetFullOut[3]);

                        if (ManageTecno(_TypeFull)) {
                            //get the current tools id.
                            _lastId = string.Empty;
                            // The range is inclusive. Start 1 and end 3, with ids 12 and 40 in
                            // slots 1 and 3, gives "12;0;40". If end is less than start, _lastId
                            // stays empty.
                            for (int i = _StartTool; i <= _EndTool; i++) {
                                Desc = null;
                                // A separator is added before every entry except the first, so the
                                // list has no leading or trailing ';'.
                                if(!_lastId.Equals(string.Empty))
                                    _lastId += ";";
                                Tool _tool = _tecno.GetTool(1, _NOutfitFull, i);
                                if (_tool != null && _tool.ContainsField("Description"))
                                    Desc = _tool["Description"].Value.ToString();
                                _lastId = Desc == null || Desc.Equals(string.Empty) ? _lastId + "0" : _lastId + _tool["toolId"].Value.ToString();
                            }
                        }
                        break;
                    case CMD_GETFULLOUTFITWITHNAME:
                        string[] GetFullOut2 = Value.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
                        short _TypeFull2 = short.Parse(GetFullOut2[0]);
                        int _NOutfitFull2 = int.Parse(GetFullOut2[1]);
                        int _StartTool2 = int.Parse(GetFullOut2[2]);
                        int _EndTool2 = int.Parse(GetFullOut2[3]);

                        if (ManageTecno(_TypeFull2)) {
                            //get the current tools id with names.
                            for (int i = _StartTool2; i <= _EndTool2; i++) {
                                Desc = null;
                                if (!_lastId.Equals(string.Empty))
                                    _lastId += ";";
                                Tool _tool2 = _tecno.GetTool(1, _NOutfitFull2, i);
                                if (_tool2 != null && _tool2.ContainsField("Description"))
                                    Desc = _tool2["Description"].Value.ToString();
                                // Each entry is "id:description", or "0:" for an empty slot, for
                                // example "12:Drill;0:".
                                _lastId = Desc == null || Desc.Equals(string.Empty) ? _lastId + "0:" :
                                    _lastId + _tool2["toolId"].Value.ToString() + ":" + Desc;
                            }
                        }
                        break;
                    case CMD_READTOOLDATA:
                        string[] ReadToolData = Value.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
                        short ReadToolDataType = short.Parse(ReadToolData[0]);
                        int ReadToolDataOutfit = int.Parse(ReadToolData[1]);
                        int ReadToolDataNTool = int.Parse(ReadToolData[2]);
                        // The drill number is 1-based on input and becomes a 0-based array index:
                        // "3" gives 2, and "0" or a negative number gives 0.
                        int ReadToolDataNDrill = int.Parse(ReadToolData[3]) > 0 ? int.Parse(ReadToolData[3]) - 1 : 0;
                        // The fifth field is the name of the tool field to read. It must match a
                        // field of the tool, or the command fails below.
                        string ReadParamString = ReadToolData[4];

                        if (ManageTecno(ReadToolDataType)) {
                            Tool _t = _tecno.GetTool(1, ReadToolDataOutfit, ReadToolDataNTool);

                            if (_t == null || !_t.ContainsField(ReadParamString)) {
                                _lastResutlStr = "ChangeOutfit: failed read Tool data.";
                                break;
                            }
                            // Scalar fields return their whole value, and array fields return only
                            // the element at the drill index. An index past the array's end throws
                            // and is caught below. Other types leave the result empty, as
                            // ManageTecno set it. Doubles and singles are formatted with the
                            // current culture.
                            switch (_t[ReadParamString].Type.FullName) {
                                case "System.Byte":
                                case "System.Int16":
                                case "System.Int32":
                                case "System.Double":
                                case "System.Single":
                                case "System.String":
                                    _lastResutlStr = _t[ReadParamString].Value.ToString();
                                    break;
                                case "System.Byte[]":
                                    byte[] b = (byte[])_t[ReadParamString].Value;
                                    _lastResutlStr = b[ReadToolDataNDrill].ToString();
                                    break;
                                case "System.Int16[]":
                                    short[] s = (short[])_t[ReadParamString].Value;
                                    _lastResutlStr = s[ReadToolDataNDrill].ToString();
                                    break;
                                case "System.Int32[]":
                                    int[] i = (int[])_t[ReadParamString].Value;
                                    _lastResutlStr = i[ReadToolDataNDrill].ToString();
                                    break;
                                case "System.Single[]":
                                    float[] f = (float[])_t[ReadParamString].Value;
                                    _lastResutlStr = f[ReadToolDataNDrill].ToString();
                                    break;
                                case "System.Double[]":
                                    double[] d = (double[])_t[ReadParamString].Value;
                                    _lastResutlStr = d[ReadToolDataNDrill].ToString();
                                    break;
                            }
                        }
                        break;
                    case CMD_WRITETOOLDATA:
                        if (CheckApplicationRunning()) {
                            _lastResutlStr = "OutfitChange: Close the TecnoManager before.";
                            break;
                        }
                        string[] WriteToolData = Value.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
                        short WriteToolDataType = short.Parse(WriteToolData[0]);
                        int WriteToolDataOutfit = int.Parse(WriteToolData[1]);
                        int WriteToolDataNTool = int.Parse(WriteToolData[2]);
                        // The drill number is converted to an index the same way as in
                        // READTOOLDATA: "2" becomes 1, and 0 or less becomes 0.
                        int WriteToolDataNDrill = int.Parse(WriteToolData[3]) > 0 ? int.Parse(WriteToolData[3]) - 1 : 0;
                        string WriteParamString = WriteToolData[4];
                        // The new value is always parsed as a double with the current culture, so
                        // the decimal separator must match the system settings.
                        double NewVal = double.Parse(WriteToolData[5]);

                        // The record number, id, description and bitmap-code fields are rejected
                        // without regard to case, before the outfit file is loaded.
                        if (WriteParamString.Equals("nRecord", StringComparison.OrdinalIgnoreCase) || WriteParamString.Equals("toolid", StringComparison.OrdinalIgnoreCase) ||
                            WriteParamString.Equals("description", StringComparison.OrdinalIgnoreCase) || WriteParamString.Equals("codBmp", StringComparison.OrdinalIgnoreCase)) {
                            _lastResutlStr = "ChangeOutfit: unable to modify the \"" + WriteParamString + "\" value.";
                            break;
                        }

                        if (ManageTecno(WriteToolDataType)) {
                            Tool _t = _tecno.GetTool(1, WriteToolDataOutfit, WriteToolDataNTool);
                            // Because of short-circuit evaluation, ChangeToolData runs only when
                            // the tool exists and has the field, and a false return from it gives
                            // the same failure message.
                            if (_t == null || !_t.ContainsField(WriteParamString) ||
                                !_tecno.ChangeToolData(_t, WriteToolDataNDrill, WriteParamString, NewVal)) {
                                _lastResutlStr = "ChangeOutfit: failed write Tool data.";
                                break;
                            }
                        }
                        break;
                }
            }
            catch {
                // Parse errors, missing arguments and bad indexes all end here. _lastId may keep
                // the entries that a GETFULLOUTFIT loop had already built.
                _lastResutlStr = "OutfitChange: Error during " + InfoName + " execution.";
            }
        }

        /// <summary>
        /// Restituisce informazioni dal sistema.
        /// </summary>
        /// <param name="InfoName">Tipo di Informazione richiesta.</param>
        /// <returns>Stringa dell'informazione richiesta.</returns>
        public string ReceiveInfo(string InfoName) {
            // Reading a result does not clear it, so repeated calls return the same text until the
            // next SendInfo. Unknown names return an empty string.
            switch (InfoName.ToUpper( CultureInfo.InvariantCulture )) {
                case GET_LASTRESULT: return _lastResutlStr;
                case GET_LASTID: return _lastId;
            }
            return string.Empty;
        }


        private bool CheckApplicationRunning() {
            // Any process with this name counts, whoever started it.
            Process[] Tecno = Process.GetProcessesByName("TecnoManager");
            return (Tecno != null && Tecno.Length > 0);
        }

        /// <summary>
        /// The commands pass their Type field here, and that single value is used both to load the
        /// file and to find the outfit.
        /// </summary>
        private bool ManageTecno(short NOutfit) {
            // esegue il controllo del file.
            if (!_tecno.LoadTecno(NOutfit)) {
                _lastResutlStr = "OutfitChange: Failed to load outfit file.";
                return false;
            }
            // Ricerca l'outfit .
            if (!_tecno.FindOutfit(NOutfit)) {
                _lastResutlStr = "GetOutfit: Outfit " + NOutfit.ToString() + " not found.";
                return false;
            }
            // Clearing the message on success makes sure a later empty result means that no step
            // failed.
            _lastResutlStr = string.Empty;
            return true;
        }
    }
}
