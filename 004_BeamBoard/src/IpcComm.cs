/*
 * Connects the BeamBoard main form to an embedded controller through named GplIpc channels, one
 * set per module number. The constructor names the channels "<module>:<name>", attaches handlers
 * to the three incoming channels and starts a Windows Forms timer whose ticks call Check on those
 * same three channels. Outgoing commands are built as fixed 256-char text fields, written to a
 * stream, reread as little-endian shorts and pushed with SendData. Incoming buffers are unpacked
 * the same way in reverse and dispatched to BeamMainForm methods or to the open list control. All
 * sends and handlers do nothing while AG_bIpc is false, and with cnc.Debug set each message is
 * appended to a log file in the temp directory.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Text;
using System.Globalization;
using System.Threading;
using Microsoft.Win32;

using RalneVo.ClassLibraries;

namespace BeamBoard
{
	// ==> QUANDO SI CAMBIANO LE COSTANTI, SI DEVE CAMBIARE ANCHE IN "GplIpc.h"
	internal class IpcComm
	{
		/// <summary>
		/// Channel name suffixes; the constructor prefixes each with the module number and a colon,
		/// so module 2 listens on "2:GplMessage" and sends on "2:CncBoardMessage".
		/// </summary>
		private const string IPC_GPLTOPLANCIA = "GplMessage";
		private const string IPC_PLANCIATOGPL = "CncBoardMessage";
		private const string IPC_MXLISTER = "MxListerMessage";
		private const string IPC_GPLMSGBOXPLANCIA = "GplMsgBoxShow";
		private const string IPC_ALIVE = "Alive";
		private const string IPC_ALIVERESPONSE = "AliveResponse";
		/// <summary>
		/// Width in chars of each text field in a packet; four such fields of ASCII text make the
		/// 1024 bytes that fill a 512-short buffer.
		/// </summary>
		private const int IPC_STRING_LENGTH = 256;
		private const int IPC_INT_LENGTH = 2;
		private const int IPC_DOUBLE_LENGTH = 4;
		/// <summary>
		/// WM_ and VAL_ codes go to the embedded side as decimal text in the first field of a
		/// CncBoardMessage packet; for example VAL_CLEARMESSAGE is sent as the characters "1024"
		/// followed by nulls.
		/// </summary>
		private const int WM_CLOSE = -1;
		private const int WM_START = 0;
		private const int WM_COMMANDFAILED = -2;
		private const int WM_TECHNOLOGY = -3;
		private const int VAL_NOTHING = 0;            // Non fare nulla
		private const int VAL_START = 1;              // Comando START lista
		private const int VAL_STOP = 2;               // Comando STOP lista
		private const int VAL_END = 4;                // Comando END lista
		private const int VAL_SIMULATION_OFF = 8;      // Disattiva simulazione
		private const int VAL_SETPOINT = 16;         // Comando "SET POINT"
		private const int VAL_MSGBOX_RETURN = 32;     // Risposta MessageBox
		private const int VAL_LASER = 64;             // Comando "LASER"
		private const int VAL_SIMULATION_ON = 136;     // Attiva simulazione
		private const int VAL_OLE_ADDROW = 512;       // add dynamic row
		private const int VAL_CLEARMESSAGE = 1024;     // cancella messaggio
		private const int VAL_CLEARERRCYCLE = 2048;    // cancella errCycle
		private const int VAL_CLEARSYSTEMERROR = 3072;    // cancella SystemError
		/// <summary>
		/// MS_ codes arrive as the third ';'-separated part of the first field of a GplMessage
		/// packet and select the branch taken in mIPCGplToPC_OnIpc; infoCommand maps most of them
		/// back to names for the log.
		/// </summary>
		private const int MS_ONNOTHING = 0;
		private const int MS_ONHOLD = 1;                  // END o HOLD OK 
		private const int MS_ONSTART = 2;                 // START OK
		private const int MS_ONSETPOINT = 3;              // FlashPoint Ok
		private const int MS_ONDIAGN = 4;                 // DIAGN Ok
		private const int MS_ONENDBEGIN = 5;              // Restart Ok
		private const int MS_ONENDLIST = 7;               // ENDLIST Ok
		private const int MS_ONHOLDSETPOINT = 8;          // HOLD setpoint che era attaccato a END
		private const int MS_ONHOLDDIAGN = 9;             // Hold diagnostica
		private const int MS_SIMULATION_OFF = 10;
		private const int MS_SIMULATION_ON = 11;
		private const int MS_ONLASERRED = 12;     // Red Laser Ok
		private const int MS_UPDATESTATUS = 100;          // Aggiorna il BYTE di stato della macchina
		private const int MS_MAXIMIZEALBATROS = 200;      // Maximize Albatros Dialog
		private const int MS_MAXIMIZECNCBOARD = 201;      // Maximize CncBoard Dialog
		private const int MS_SENDQUOTETODISPLAY = 210;	   // Send quote to display
		private const int MS_SENDMXTRAVERSE = 212;        // Send MxTraverse infos to app manager
		private const int MS_SENDMXROUTERTABLEDATA = 213;        // Send MxRouterTable data to app manager

		private const int MS_GETLISTDATA = 255;             // Get List data from gpl macro
		private const int MS_NEWP = 256;                    // Change List Data to MxLister
		private const int MS_UPDATEMXLISTER = 257;          // Aggiorna MxLister con sequenza passata nel messaggio *.BTL
		private const int MS_STARTTIMER = 258;              // Start TIMER MXLISTER
		private const int MS_SETEXECUTION_ROW = 259;        // Set Execution Row MxLister
		private const int MS_HPGLTOLASER = 260;             // Start Laser HP
		private const int MS_OFFLASER = 261;                // Stop Laser
		private const int MS_HOLDTIMER = 262;               // Stop TIMER MXLISTER
		private const int MS_SETROWCOLOR = 263;             // SET COLOR ROW
		private const int MS_RESETROWCOLOR = 264;           // RESET COLOR ROW
		private const int MS_RESETROWSCOLOR = 265;          // RESET COLOR ALL ROWS
		private const int MS_GETLISTREPETITIONS = 266;             // Get List Repetitions
		private const int MS_GETLISTROWS = 267;             // Get List Rows
		private const int MS_GETROUTERTABLEDATA = 268;      // Get RouterTable values
		private const int MS_GETFICTITIUSFIELDSDATA = 269;      // Get Fictitious values
		private const int MS_GETCOUNTROWPOSITIONING = 270;        // Get Count RowPositioning
		private const int MS_GETPODSPARAMETERS = 271;             // Get Pods parameters
		private const int MS_GETFIELDSPARAMETERS = 272;           // Get Fields parameters

		private const int MS_DRAWROW = 273;                 // Draw a row
		private const int MS_RESETDRAW = 274;               // Reset draw
		private const int MS_DRAWAREA = 275;                // Draw area
		private const int MS_RESETAREA = 276;               // Reset area
		private const int MS_NEXTROWTOEXEC = 277;           // Get Next row to exec
		private const int MS_FIELDSABILITATION = 278;    // Field abilitation
		private const int MS_OPENEDLISTSNUMBER = 279;    // Opened lists number
		private const int MS_RESETEXECUTEDINFO = 280;    // Reset executed info
		private const int MS_SETEXECOLOR = 281;    // Select Exec color
		private const int MS_GETRAILSPARAMETERS = 282;        // Get Rails parameters

		private const int MS_TECCHANGED = 283;           // tecnologia cambiata
		private const int MS_GETTECDATA = 284;           // richiesta dati tecnologia corrente
		private const int MS_SETDIMWITHLASER = 285;      // update panel dimension with laser

		/// <summary>
		/// Incoming channel for command packets of 512 shorts, handled by mIPCGplToPC_OnIpc.
		/// </summary>
		private GplIpc mIPCGplToPC;
		/// <summary>
		/// Incoming channel for message-box requests of 256 shorts, read as two ANSI-encoded
		/// 256-byte fields.
		/// </summary>
		private GplIpc mIPCGplMsg;
		/// <summary>
		/// Outgoing channel used by every send method except SendListData.
		/// </summary>
		private GplIpc mIPCPcToGpl = null;
		/// <summary>
		/// Outgoing channel used only by SendListData, which sends the larger 1280-short packet.
		/// </summary>
		private GplIpc mIPCPcLister = null;
		/// <summary>
		/// Heartbeat pair: the int received on mIPCAlive is sent back unchanged on
		/// mIPCAliveResponse.
		/// </summary>
		private GplIpc mIPCAlive = null;
		private GplIpc mIPCAliveResponse = null;
		private GplIpc mIPCWscDevicesStatus = null;

		/// <summary>
		/// Windows Forms timer, so its Tick and the Check calls it makes run on the UI thread.
		/// </summary>
		private System.Windows.Forms.Timer timer1 = new System.Windows.Forms.Timer();

		private System.DateTime AG_dtPrima = DateTime.MinValue;

		public System.DateTime dtPrima = System.DateTime.Now;

		/// <summary>
		/// Shared scratch objects: every send method replaces ms, bw and br with new instances for
		/// its own packet, so they hold only the latest outgoing message. sw is reused by both send
		/// and receive code for the debug log.
		/// </summary>
		private System.IO.MemoryStream ms;
		private System.IO.BinaryWriter bw;
		private System.IO.BinaryReader br;
		private System.IO.StreamWriter   sw;
		private int module = 0;
		/// <summary>
		/// Receives the dispatched callbacks and supplies Debug and the timer interval;
		/// BeamMainForm1 supplies AG_bIpc, AG_bDebug and the debug writer.
		/// </summary>
		private BeamMainForm cnc = null;

		public BeamMainForm BeamMainForm1;

		/// <summary>
		/// Order matters here: BeamMainForm1 is set first because the progress traces and the catch
		/// block use it, the channels are named before TestData and Test, handlers are attached
		/// before WM_START goes out, and polling starts last. The numbered ScriveDebug calls locate
		/// how far setup got; on an exception the instance is left with whatever was done so far,
		/// possibly without the timer running.
		/// </summary>
		public IpcComm(BeamMainForm cnc, int module, BeamMainForm BeamMainForm5)
		{
			try
			{
				BeamMainForm1 = BeamMainForm5;
				if (BeamMainForm1.AG_bDebug)
				{
					BeamMainForm1.Funzioni.ScriveDebug("IpcComm", 1, 0, "", "", "", 1, BeamMainForm1.AG_sLingua, false);
				}

				this.cnc = cnc;
				this.module = module;
				// The same hardware flag is passed to every GplIpc channel created below.
				bool bClipperHW = PrinefenIni.IsClipperHW();
				if (BeamMainForm1.AG_bDebug)
				{
					BeamMainForm1.Funzioni.ScriveDebug("IpcComm", 2, 0, "", "", "", 1, BeamMainForm1.AG_sLingua, false);
				}

				mIPCGplToPC = new GplIpc(bClipperHW);
				if (BeamMainForm1.AG_bDebug)
				{
					BeamMainForm1.Funzioni.ScriveDebug("IpcComm", 3, 0, "", "", "", 1, BeamMainForm1.AG_sLingua, false);
				}

				mIPCPcToGpl = new GplIpc(bClipperHW);
				if (BeamMainForm1.AG_bDebug)
				{
					BeamMainForm1.Funzioni.ScriveDebug("IpcComm", 4, 0, "", "", "", 1, BeamMainForm1.AG_sLingua, false);
				}

				mIPCGplMsg = new GplIpc(bClipperHW);
				if (BeamMainForm1.AG_bDebug)
				{
					BeamMainForm1.Funzioni.ScriveDebug("IpcComm", 5, 0, "", "", "", 1, BeamMainForm1.AG_sLingua, false);
				}

				mIPCPcLister = new GplIpc(bClipperHW);
				if (BeamMainForm1.AG_bDebug)
				{
					BeamMainForm1.Funzioni.ScriveDebug("IpcComm", 6, 0, "", "", "", 1, BeamMainForm1.AG_sLingua, false);
				}

				mIPCAlive = new GplIpc(bClipperHW);
				if (BeamMainForm1.AG_bDebug)
				{
					BeamMainForm1.Funzioni.ScriveDebug("IpcComm", 7, 0, "", "", "", 1, BeamMainForm1.AG_sLingua, false);
				}

				mIPCAliveResponse = new GplIpc(bClipperHW);
				if (BeamMainForm1.AG_bDebug)
				{
					BeamMainForm1.Funzioni.ScriveDebug("IpcComm", 8, 0, "", "", "", 1, BeamMainForm1.AG_sLingua, false);
				}

				mIPCWscDevicesStatus = new GplIpc(bClipperHW);
				if (BeamMainForm1.AG_bDebug)
				{
					BeamMainForm1.Funzioni.ScriveDebug("IpcComm", 9, 0, "", "", "", 1, BeamMainForm1.AG_sLingua, false);
				}

				// Names must match the ones used on the embedded side; module 0 gives
				// "0:GplMessage", "0:GplMsgBoxShow", "0:CncBoardMessage" and so on.
				mIPCGplToPC.SetName(module.ToString() + ":" + IPC_GPLTOPLANCIA);
				mIPCGplMsg.SetName(module.ToString() + ":" + IPC_GPLMSGBOXPLANCIA);
				mIPCPcToGpl.SetName(module + ":" + IPC_PLANCIATOGPL);
				mIPCPcLister.SetName(module.ToString() + ":" + IPC_MXLISTER);
				mIPCAlive.SetName(module.ToString() + ":" + IPC_ALIVE);
				mIPCAliveResponse.SetName(module.ToString() + ":" + IPC_ALIVERESPONSE);

				if (BeamMainForm1.AG_bDebug)
				{
					BeamMainForm1.Funzioni.ScriveDebug("IpcComm", 10, 0, "", "", "", 1, BeamMainForm1.AG_sLingua, false);
				}

				// Probe buffers sized like the ones the handlers later pass to WaitData: 512
				// shorts for command packets and 256 for message-box packets.
				short[] sIndati = new short[512];
				short[] sIndatiMsg = new short[IPC_STRING_LENGTH];

				mIPCGplToPC.TestData(ref sIndati[0], sIndati.Length);
				mIPCGplMsg.TestData(ref sIndatiMsg[0], sIndatiMsg.Length);
				int iTemp = 0;
				// The heartbeat channel carries a single int, so it is probed with Test rather
				// than TestData, matching the Wait and Send calls in mIPCAlive_OnIpc.
				mIPCAlive.Test(out iTemp);


				if (BeamMainForm1.AG_bDebug)
				{
					BeamMainForm1.Funzioni.ScriveDebug("IpcComm", 11, 0, "", "", "", 1, BeamMainForm1.AG_sLingua, false);
				}
				// Handlers go only on the three incoming channels the timer polls; the remaining
				// channels are only sent on.
				mIPCGplToPC.OnIpc += new OnIpcEventHandler(mIPCGplToPC_OnIpc);
				mIPCGplMsg.OnIpc += new OnIpcEventHandler(mIPCGplMsg_OnIpc);
				mIPCAlive.OnIpc += new OnIpcEventHandler(mIPCAlive_OnIpc);

				if (BeamMainForm1.AG_bDebug)
				{
					BeamMainForm1.Funzioni.ScriveDebug("IpcComm", 12, 0, "", "", "", 1, BeamMainForm1.AG_sLingua, false);
				}
				// When AG_bIpc is false this WM_START is dropped inside SendGplIPCValueMessage,
				// though the channels are still created and polled.
				SendGplIPCValueMessage(WM_START, "WM_START");

				if (BeamMainForm1.AG_bDebug)
				{
					BeamMainForm1.Funzioni.ScriveDebug("IpcComm", 13, 0, "", "", "", 1, BeamMainForm1.AG_sLingua, false);
				}
				// The interval is read from cnc, the first constructor argument, not from
				// BeamMainForm1.
				timer1.Interval = cnc.AG_nTimerIpcComm;
				timer1.Tick += new System.EventHandler(timer1_Tick);
				timer1.Enabled = true;

				if (BeamMainForm1.AG_bDebug)
				{
					BeamMainForm1.Funzioni.ScriveDebug("IpcComm", 14, 0, "", "", "", 1, BeamMainForm1.AG_sLingua, false);
				}
			}
			catch (Exception esp)
			{
				// The exception message and stack trace are logged with flag 0, where the progress
				// traces above pass 1.
				BeamMainForm1.Funzioni.ScriveDebug("IpcComm", 1, 0, esp.Message.ToString() + esp.StackTrace.ToString(), "", "", 0, BeamMainForm1.AG_sLingua, false);
			}
		}

		/// <summary>
		/// Returns the active list only when exactly one list is open; zero lists or several lists
		/// give null, which the list commands treat as a failure.
		/// </summary>
		private ListUserCtrl GetPossibleStartedList()
		{
			if (cnc.ListsManager.ListsCount == 0 || cnc.ListsManager.ListsCount > 1)
				return null;
			return cnc.ListsManager.GetActiveList();
		}

		//+Funzione per debug IPC 
		private string infoCommand(int comm)
		{
			string strComm;
			// The returned text is used only in the debug log, not in dispatch; codes without a
			// case here, such as MS_SENDMXROUTERTABLEDATA, log as "unknown".
			switch (comm)
			{
				case MS_ONNOTHING:
					strComm = "MS_ONNOTHING";
					break;
				case MS_ONHOLD:
					strComm = "MS_ONHOLD";
					break;
				case MS_ONSTART:
					strComm = "MS_ONSTART";
					break;
				case MS_ONSETPOINT:
					strComm = "MS_ONSETPOINT";
					break;
				case MS_ONDIAGN:
					strComm = "MS_ONDIAGN";
					break;
				case MS_ONENDBEGIN:
					strComm = "MS_ONENDBEGIN";
					break;
				case MS_ONENDLIST:
					strComm = "MS_ONENDLIST";
					break;
				case MS_ONHOLDSETPOINT:
					strComm = "MS_ONHOLDSETPOINT";
					break;
				case MS_ONHOLDDIAGN:
					strComm = "MS_ONHOLDDIAGN";
					break;
				case MS_SIMULATION_ON:
					strComm = "MS_SIMULATION_ON";
					break;
				case MS_ONLASERRED:
					strComm = "MS_ONLASERRED";
					break;
				case MS_SIMULATION_OFF:
					strComm = "MS_SIMULATION_OFF";
					break;
				case MS_UPDATESTATUS:
					strComm = "MS_UPDATESTATUS";
					break;
				case MS_MAXIMIZEALBATROS:
					strComm = "MS_MAXIMIZEALBATROS";
					break;
				case MS_MAXIMIZECNCBOARD:
					strComm = "MS_MAXIMIZECNCBOARD";
					break;
				case MS_GETLISTDATA:
					strComm = "MS_GETLISTDATA";
					break;
				case MS_GETLISTREPETITIONS:
					strComm = "MS_GETLISTREPETITIONS";
					break;
				case MS_GETLISTROWS:
					strComm = "MS_GETLISTROWS";
					break;
				case MS_GETROUTERTABLEDATA:
					strComm = "MS_GETROUTERTABLEDATA";
					break;
				case MS_GETFICTITIUSFIELDSDATA:
					strComm = "MS_GETFICTITIUSFIELDSDATA";
					break;
				case MS_GETCOUNTROWPOSITIONING:
					strComm = "MS_GETCOUNTROWPOSITIONING";
					break;
				case MS_GETPODSPARAMETERS://271
					strComm = "MS_GETPODSPARAMETERS";
					break;
				case MS_GETRAILSPARAMETERS://282
					strComm = "MS_GETRAILSPARAMETERS";
					break;
				case MS_GETFIELDSPARAMETERS://272
					strComm = "MS_GETFIELDSSPARAMETERS";
					break;
				case MS_DRAWROW:
					strComm = "MS_DRAWROW";
					break;
				case MS_RESETDRAW:
					strComm = "MS_RESETDRAW";
					break;
				case MS_NEWP:
					strComm = "MS_NEWP";
					break;
				case MS_UPDATEMXLISTER:
					strComm = "MS_UPDATEMXLISTER";
					break;
				case MS_STARTTIMER:
					strComm = "MS_STARTTIMER";
					break;
				case MS_SETEXECUTION_ROW:
					strComm = "MS_SETEXECUTION_ROW";
					break;
				case MS_SENDMXTRAVERSE:
					strComm = "MS_SENDMXTRAVERSE";
					break;
				case MS_SENDQUOTETODISPLAY:
					strComm = "MS_SENDQUOTETODISPLAY";
					break;
				case MS_HPGLTOLASER:
					strComm = "MS_HPGLTOLASER";
					break;
				case MS_OFFLASER:
					strComm = "MS_OFFLASER";
					break;
				case MS_HOLDTIMER:
					strComm = "MS_HOLDTIMER";
					break;
				case MS_SETROWCOLOR:
					strComm = "MS_SETROWCOLOR";
					break;
				case MS_RESETROWCOLOR:
					strComm = "MS_RESETROWCOLOR";
					break;
				case MS_RESETROWSCOLOR:
					strComm = "MS_RESETROWSCOLOR";
					break;
				case MS_DRAWAREA:
					strComm = "MS_DRAWAREA";
					break;
				case MS_RESETAREA:
					strComm = "MS_RESETAREA";
					break;
				case MS_NEXTROWTOEXEC:
					strComm = "MS_NEXTROWTOEXEC";
					break;
				case MS_FIELDSABILITATION:
					strComm = "MS_FIELDSABILITATION";
					break;
				case MS_OPENEDLISTSNUMBER:
					strComm = "MS_OPENEDLISTSNUMBER";
					break;
				case MS_RESETEXECUTEDINFO:
					strComm = "MS_RESETEXECUTEDINFO";
					break;
				case MS_SETEXECOLOR:
					strComm = "MS_SETEXECOLOR";
					break;
				case MS_TECCHANGED: // 283
					strComm = "MS_TECCHANGED";
					break;
				case MS_GETTECDATA: // 284
					strComm = "MS_GETTECDATA";
					break;
				case MS_SETDIMWITHLASER: // 285
					strComm = "MS_SETDIMWITHLASER";
					break;
				default:
					strComm = "unknown";
					break;
			}
			return strComm;
		}


		// -------------------------------------------------
		// ------- Write ANSI string to binary stream ------
		// -------------------------------------------------
		private void WriteANSIStringToBinaryWriter(string chars, BinaryWriter bw)
		{
			// Set enconding per byte
			byte[] writableBytes = System.Text.Encoding.GetEncoding(GetNonUnicodeLanguageByRegistry().TextInfo.ANSICodePage).GetBytes(chars);
			// Writes the encoded bytes with no length prefix, so a 256-char padded field takes 256
			// bytes when the code page is single-byte. The code page is looked up in the registry
			// again on every call.
			bw.Write(writableBytes);
		}

		// Verifica stile MessageBox
		// -------------------------
		private MessageBoxButtons MessButtStyle(string style)
		{
			// Only the text after the first ':' is checked, by substring tests in this order;
			// "YNC" has to be tested before "YN" because "YN" is contained in "YNC". For example
			// "MB:YNC" gives YesNoCancel, while no ':' or no match gives OK.
			string[] sec = style.Split(':');
			if (sec.Length > 1)
			{
				if (sec[1].IndexOf("ARI") != -1)
				{
					return MessageBoxButtons.AbortRetryIgnore;
				}
				else if (sec[1].IndexOf("RC") != -1)
				{
					return MessageBoxButtons.RetryCancel;
				}
				else if (sec[1].IndexOf("YNC") != -1)
				{
					return MessageBoxButtons.YesNoCancel;
				}
				else if (sec[1].IndexOf("YN") != -1)
				{
					return MessageBoxButtons.YesNo;
				}
				else if (sec[1].IndexOf("OC") != -1)
				{
					return MessageBoxButtons.OKCancel;
				}
				else
				{
					return MessageBoxButtons.OK;
				}
			}
			else
			{
				return MessageBoxButtons.OK;
			}
		}

		/// <summary>
		/// Uses the same ':' split; '*', '?' and '!' are tested in that order, and anything else,
		/// including a style with no ':', gives the Hand icon.
		/// </summary>
		private MessageBoxIcon MessIcoStyle(string style)
		{
			string[] sec = style.Split(':');
			if (sec.Length > 1)
			{
				if (sec[1].IndexOf("*") != -1)
				{
					return MessageBoxIcon.Asterisk;
				}
				else if (sec[1].IndexOf("?") != -1)
				{
					return MessageBoxIcon.Question;
				}
				else if (sec[1].IndexOf("!") != -1)
				{
					return MessageBoxIcon.Exclamation;
				}
				else
				{
					return MessageBoxIcon.Hand;
				}
			}
			else
			{
				return MessageBoxIcon.Hand;
			}
		}

		/// <summary>
		/// Tests for '2' before '3', so a style part like "32" gives Button2; no ':' or neither
		/// digit gives Button1.
		/// </summary>
		private MessageBoxDefaultButton MessDefStyle(string style)
		{
			string[] sec = style.Split(':');
			if (sec.Length > 1)
			{
				if (sec[1].IndexOf("2") != -1)
				{
					return MessageBoxDefaultButton.Button2;
				}
				else if (sec[1].IndexOf("3") != -1)
				{
					return MessageBoxDefaultButton.Button3;
				}
				else
				{
					return MessageBoxDefaultButton.Button1;
				}
			}
			else
			{
				return MessageBoxDefaultButton.Button1;
			}
		}

		// Send a value message from PC application to embedded
		// -----------------------------------------------------
		private void SendGplIPCValueMessage(int value, string debugInfo)
		{
			// With IPC disabled nothing is sent and nothing is logged.
			if (!BeamMainForm1.AG_bIpc)
			{
				return;
			}
			ms = new MemoryStream();
			bw = new BinaryWriter(ms);
			// BinaryWriter.Write(char) uses UTF-8 by default, so digits, the minus sign and '\0'
			// take one byte each and 1024 chars become exactly the 1024 bytes read back as 512
			// shorts. Example: 1024 becomes "1024" plus 1020 nulls, and the first short is 0x3031,
			// '1' in the low byte and '0' in the high byte.
			foreach (char c in value.ToString().PadRight(1024, '\0'))
			{
				bw.Write(c);
			}
			// Rewinds so the reader sees the bytes just written; ReadInt16 joins each byte pair
			// little-endian.
			bw.Seek(0, SeekOrigin.Begin);

			br = new BinaryReader(ms);
			short[] so = new short[512];
			for (int i = 0; i < so.Length; i++)
			{
				so[i] = br.ReadInt16();
			}
			//Send data
			mIPCPcToGpl.SendData(0, ref so[0], so.Length);
			if (cnc.Debug)
			{
				// Appends to <temp>\<ProductName>_mod<module>.log and closes it at once, so each
				// logged message reopens the file.
				sw = new StreamWriter(PrinefenIni.GetDirTmp() + "\\" + System.Windows.Forms.Application.ProductName + "_mod" + module.ToString() + ".log", true);
				sw.WriteLine("CncBoardMessage Command:" + debugInfo + " Message:[" + value.ToString() + "]");
				sw.Close();
			}
		}
		//+overload di parametri
		// Send a value message from PC application to embedded
		// -----------------------------------------------------
		private void SendGplIPCValueMessage(int value, string machineList, string debugInfo)
		{
			if (!BeamMainForm1.AG_bIpc)
			{
				return;
			}
			ms = new MemoryStream();
			bw = new BinaryWriter(ms);
			// Layout: value, machineList, then two all-null fields, 256 chars each. PadRight never
			// shortens, so a machineList longer than 256 chars pushes the null fields along, and
			// bytes past the first 1024 are not read into so.
			string vstr = value.ToString().PadRight(IPC_STRING_LENGTH, '\0');
			foreach (char c in vstr.ToCharArray())
			{
				bw.Write(c);
			}
			string mstr = machineList.PadRight(IPC_STRING_LENGTH, '\0');
			foreach (char c in mstr.ToCharArray())
			{
				bw.Write(c);
			}
			string pstr = new String('\0', IPC_STRING_LENGTH);
			foreach (char c in pstr.ToCharArray())
			{
				bw.Write(c);
			}
			string qstr = new String('\0', IPC_STRING_LENGTH);
			foreach (char c in qstr.ToCharArray())
			{
				bw.Write(c);
			}

			bw.Seek(0, SeekOrigin.Begin);

			br = new BinaryReader(ms);
			short[] so = new short[512];
			for (int i = 0; i < so.Length; i++)
			{
				so[i] = br.ReadInt16();
			}
			//Send data
			mIPCPcToGpl.SendData(0, ref so[0], so.Length);
			if (cnc.Debug)
			{
				// Trimming removes the padding so the log shows only field text; the two null
				// fields log as [].
				char[] charsToTrim = { '\0', ' ', '\t' };
				sw = new StreamWriter(PrinefenIni.GetDirTmp() + "\\" + System.Windows.Forms.Application.ProductName + "_mod" + module.ToString() + ".log", true);
				sw.WriteLine("CncBoardMessage Command:" + debugInfo + " Message:[" + vstr.TrimEnd(charsToTrim) + "][" + mstr.TrimEnd(charsToTrim) + "][" + pstr.TrimEnd(charsToTrim) + "][" + qstr.TrimEnd(charsToTrim) + "]");
				sw.Close();
			}
		}

		private void SendGplIPCValueMessageData(int value, string data, string debugInfo)
		{
			if (!BeamMainForm1.AG_bIpc)
			{
				return;
			}
			ms = new MemoryStream();
			bw = new BinaryWriter(ms);
			// Padding the value to 512 chars fills both the first and second fields, so data lands
			// in the third 256-char field and the fourth stays null; the log shows the empty
			// second field as [ ].
			foreach (char c in value.ToString().PadRight(512, '\0'))
			{
				bw.Write(c);
			}
			data = data.PadRight(IPC_STRING_LENGTH, '\0');
			foreach (char c in data.ToCharArray())
			{
				bw.Write(c);
			}
			string pstr = new String('\0', IPC_STRING_LENGTH);
			foreach (char c in pstr.ToCharArray())
			{
				bw.Write(c);
			}
			bw.Seek(0, SeekOrigin.Begin);

			br = new BinaryReader(ms);
			short[] so = new short[512];
			for (int i = 0; i < so.Length; i++)
			{
				so[i] = br.ReadInt16();
			}
			//Send data
			mIPCPcToGpl.SendData(0, ref so[0], so.Length);
			if (cnc.Debug)
			{
				char[] charsToTrim = { '\0', ' ', '\t' };
				sw = new StreamWriter(PrinefenIni.GetDirTmp() + "\\" + System.Windows.Forms.Application.ProductName + "_mod" + module.ToString() + ".log", true);
				sw.WriteLine("CncBoardMessage Command:" + debugInfo + " Message:[" + value.ToString() + "][ ][" + data.TrimEnd(charsToTrim) + "][" + pstr.TrimEnd(charsToTrim) + "]");
				sw.Close();
			}
		}
		//+overload di parametri
		// Send a value message from PC application to embedded
		// -----------------------------------------------------
		private void SendGplIPCValueMessageData(int value, string machineList, String data, string debugInfo)
		{
			if (!BeamMainForm1.AG_bIpc)
			{
				return;
			}
			ms = new MemoryStream();
			bw = new BinaryWriter(ms);
			// Layout: value, machineList, data and a null field, 256 chars each, 1024 bytes for
			// ASCII text.
			string vstr = value.ToString().PadRight(IPC_STRING_LENGTH, '\0');
			foreach (char c in vstr.ToCharArray())
			{
				bw.Write(c);
			}
			string mstr = machineList.PadRight(IPC_STRING_LENGTH, '\0');
			foreach (char c in mstr.ToCharArray())
			{
				bw.Write(c);
			}
			data = data.PadRight(IPC_STRING_LENGTH, '\0');
			foreach (char c in data.ToCharArray())
			{
				bw.Write(c);
			}
			string qstr = new String('\0', IPC_STRING_LENGTH);
			foreach (char c in qstr.ToCharArray())
			{
				bw.Write(c);
			}

			bw.Seek(0, SeekOrigin.Begin);

			br = new BinaryReader(ms);
			short[] so = new short[512];
			for (int i = 0; i < so.Length; i++)
			{
				so[i] = br.ReadInt16();
			}
			//Send data
			mIPCPcToGpl.SendData(0, ref so[0], so.Length);
			if (cnc.Debug)
			{
				char[] charsToTrim = { '\0', ' ', '\t' };
				sw = new StreamWriter(PrinefenIni.GetDirTmp() + "\\" + System.Windows.Forms.Application.ProductName + "_mod" + module.ToString() + ".log", true);
				sw.WriteLine("CncBoardMessage Command:" + debugInfo + " Message:[" + vstr.TrimEnd(charsToTrim) + "][" + mstr.TrimEnd(charsToTrim) + "][" + data.TrimEnd(charsToTrim) + "][" + qstr.TrimEnd(charsToTrim) + "]");
				sw.Close();
			}
		}

		/// <summary>
		/// Board init successfull completed
		/// </summary>
		public void BoardStarted()
		{
			// Sends the same WM_START packet the constructor sends.
			SendGplIPCValueMessage(WM_START, "WM_START");
		}

		/// <summary>
		/// Send close applicationMessage from PC application to embedded
		/// </summary>
		public void SendClose()
		{
			SendGplIPCValueMessage(WM_CLOSE, "WM_CLOSE");
		}

		/// <summary>
		/// Clear PCMessage 
		/// </summary>
		public void SendClearMessage()
		{
			SendGplIPCValueMessage(VAL_CLEARMESSAGE, "VAL_CLEARMESSAGE");
		}

		/// <summary>
		/// Clear errCycle
		/// </summary>
		public void SendClearErrCycle()
		{
			SendGplIPCValueMessage(VAL_CLEARERRCYCLE, "VAL_CLEARERRCYCLE");
		}

		/// <summary>
		/// Clear SystemError
		/// </summary>
		public void SendClearSystemError()
		{
			SendGplIPCValueMessage(VAL_CLEARSYSTEMERROR, "VAL_CLEARSYSTEMERROR");
		}

		/// <summary>
		/// Simulation on message
		/// </summary>
		public void SendSimOn()
		{
			SendGplIPCValueMessage(VAL_SIMULATION_ON, "VAL_SIMULATION_ON");
		}

		/// <summary>
		/// Simulation off message
		/// </summary>
		public void SendSimOff()
		{
			SendGplIPCValueMessage(VAL_SIMULATION_OFF, "VAL_SIMULATION_OFF");
		}

		/// <summary>
		/// Start message
		/// </summary>
		public void SendStart()
		{
			SendGplIPCValueMessage(VAL_START, "VAL_START");
		}

		/// <summary>
		/// Setpoint message
		/// </summary>
		public void SendSetpoint()
		{
			SendGplIPCValueMessage(VAL_SETPOINT, "VAL_SETPOINT");
		}

		/// <summary>
		/// Laser message
		/// </summary>
		public void SendLaser()
		{
			SendGplIPCValueMessage(VAL_LASER, "VAL_LASER");
		}

		/// <summary>
		/// End message
		/// </summary>
		public void SendEnd()
		{
			SendGplIPCValueMessage(VAL_END, "VAL_END");
		}

		/// <summary>
		/// Hold message
		/// </summary>
		public void SendHold()
		{
			SendGplIPCValueMessage(VAL_STOP, "VAL_STOP");
		}

		/// <summary>
		/// Answers a message box on the command channel: VAL_MSGBOX_RETURN and Machine take 256
		/// chars each, and the message is padded to 512 so it fills the last two fields.
		/// </summary>
		public void SendMessageReturn(string Machine, string message)
		{
			if (!BeamMainForm1.AG_bIpc)
			{
				return;
			}
			ms = new MemoryStream();
			bw = new BinaryWriter(ms);
			string mstr;
			foreach (char c in VAL_MSGBOX_RETURN.ToString().PadRight(IPC_STRING_LENGTH, '\0').ToCharArray())
			{
				bw.Write(c);
			}
			foreach (char c in Machine.PadRight(IPC_STRING_LENGTH, '\0').ToCharArray())
			{
				bw.Write(c);
			}
			// A message longer than 512 chars extends the stream beyond 1024 bytes, and only the
			// first 1024 bytes are read into so.
			mstr = message.PadRight(512, '\0');
			foreach (char c in mstr.ToCharArray())
			{
				bw.Write(c);
			}

			bw.Seek(0, SeekOrigin.Begin);

			br = new BinaryReader(ms);
			short[] so = new short[512];
			for (int i = 0; i < so.Length; i++)
			{
				so[i] = br.ReadInt16();
			}
			//Send data
			mIPCPcToGpl.SendData(0, ref so[0], so.Length);
			if (cnc.Debug)
			{
				sw = new StreamWriter(PrinefenIni.GetDirTmp() + "\\" + System.Windows.Forms.Application.ProductName + "_mod" + module.ToString() + ".log", true);
				sw.WriteLine("CncBoardMessage Command:VAL_MSGBOX_RETURN Machine:" + Machine + " Message:[" + VAL_MSGBOX_RETURN.ToString() + "][" + Machine + "][" + message + "]");
				sw.Close();
			}
		}

		/// <summary>
		/// Send List data message from PC application to embedded
		/// </summary>
		public void SendListData(string Machine, string Data, string ListName, string ProgName, string Vars)
		{
			if (!BeamMainForm1.AG_bIpc)
			{
				return;
			}
			ms = new MemoryStream();
			bw = new BinaryWriter(ms);
			string mstr, lstr, pstr;
			string[] Var = new string[7];


			// Header field is "Machine;Data", followed by the list name and program name; unlike
			// the command packets these are encoded with the registry ANSI code page.
			mstr = Machine + ";" + Data;
			mstr = mstr.PadRight(IPC_STRING_LENGTH, '\0');
			WriteANSIStringToBinaryWriter(mstr, bw);
			lstr = ListName;
			lstr = lstr.PadRight(IPC_STRING_LENGTH, '\0');
			WriteANSIStringToBinaryWriter(lstr, bw);
			pstr = ProgName;
			pstr = pstr.PadRight(IPC_STRING_LENGTH, '\0');
			WriteANSIStringToBinaryWriter(pstr, bw);
			// Vars is cut into seven pieces of at most 255 chars, each padded to 256 so every
			// piece keeps at least one null terminator. Example: 600 chars give pieces of 255, 255
			// and 90 chars plus four empty fields; text beyond 1785 chars is not sent.
			for (int i = 0; i < 7; i++)
			{
				if (Vars.Length > 255 * (i + 1))
				{
					Var[i] = Vars.Substring(i * 255, 255);
				}
				else if (Vars.Length > 255 * i)
				{
					Var[i] = Vars.Substring(i * 255, Vars.Length - i * 255);
				}
				else
				{
					Var[i] = "";
				}
				Var[i] = Var[i].PadRight(IPC_STRING_LENGTH, '\0');
				WriteANSIStringToBinaryWriter(Var[i], bw);
			}
			bw.Seek(0, SeekOrigin.Begin);

			br = new BinaryReader(ms);
			// Ten 256-byte fields make 2560 bytes, read as 5 × 256 = 1280 shorts.
			short[] so = new short[5 * IPC_STRING_LENGTH];
			for (int i = 0; i < so.Length; i++)
			{
				so[i] = br.ReadInt16();
			}
			//Send data
			mIPCPcLister.SendData(1, ref so[0], so.Length);
			if (cnc.Debug)
			{
				sw = new StreamWriter(PrinefenIni.GetDirTmp() + "\\" + System.Windows.Forms.Application.ProductName + "_mod" + module.ToString() + ".log", true);
				// The log shows the inputs without padding, with Vars in one piece.
				sw.WriteLine("MxListerMessage Machine:" + Machine + " Message:[" + Machine + ";" + Data + "][" + ListName + "][" + ProgName + "][" + Vars + "]");
				sw.Close();
			}
		}

		// Send a value message from PC application to embedded
		// -----------------------------------------------------
		public void CommandExecutionFailed()
		{
			// Sends WM_COMMANDFAILED; the list commands in mIPCGplToPC_OnIpc call it after showing
			// their error box.
			SendGplIPCValueMessage(WM_COMMANDFAILED, "WM_COMMANDFAILED");
		}

		private void timer1_Tick(object sender, System.EventArgs e)
		{
			// Polls only the three channels that have handlers; the send-only channels are never
			// checked.
			mIPCGplToPC.Check();
			mIPCGplMsg.Check();
			mIPCAlive.Check();
		}

		private void mIPCAlive_OnIpc()
		{
			if (!BeamMainForm1.AG_bIpc)
			{
				return;
			}
			int aliveValue = 0;
			// Gets the heartbeat value and sends it back unchanged on AliveResponse with first
			// argument 0.
			mIPCAlive.Wait(out aliveValue);
			mIPCAliveResponse.Send(0, aliveValue);
		}

		private void mIPCGplToPC_OnIpc()
		{
			if (!BeamMainForm1.AG_bIpc)
			{
				return;
			}
			int val;
			string mess, machine, mill;
			int indexMess;
			ListUserCtrl pList = null;
			short[] sIndati = new short[512];
			string[] AG_MS_GPLTOPC_PARMS = new string[4];
			// Reads a 512-short packet, then writes the shorts into a stream to get back the 1024
			// bytes in their original order.
			mIPCGplToPC.WaitData(ref sIndati[0], sIndati.Length);

			MemoryStream ms = new MemoryStream();
			BinaryWriter bw = new BinaryWriter(ms);
			foreach (short s in sIndati)
			{
				bw.Write(s);
			}
			bw.Seek(0, SeekOrigin.Begin);

			BinaryReader br = new BinaryReader(ms);
			// setta al loro posto i valori passati

			mess = new string(br.ReadChars(IPC_STRING_LENGTH));
			// Each of the four fields is 256 chars decoded with the reader's default UTF-8 and cut
			// at the first null, so any text after an embedded null is dropped.
			AG_MS_GPLTOPC_PARMS[0] = mess.Split('\0')[0];

			mess = new string(br.ReadChars(IPC_STRING_LENGTH));
			AG_MS_GPLTOPC_PARMS[1] = mess.Split('\0')[0];
			mess = new string(br.ReadChars(IPC_STRING_LENGTH));
			AG_MS_GPLTOPC_PARMS[2] = mess.Split('\0')[0];
			mess = new string(br.ReadChars(IPC_STRING_LENGTH));
			AG_MS_GPLTOPC_PARMS[3] = mess.Split('\0')[0];

			// compone dalla prima variabile, separata da ';',
			// le nuove variabili (macchina, comando)
			// -----------------------------------------------------------
			mill = AG_MS_GPLTOPC_PARMS[0].Split(';')[0];
			// The first field must hold at least three ';' parts; for example "0;M1;2" gives
			// machine "M1" and command 2 (MS_ONSTART). Fewer parts or a non-numeric command throw
			// here, before anything is logged or dispatched.
			machine = AG_MS_GPLTOPC_PARMS[0].Split(';')[1];
			val = int.Parse(AG_MS_GPLTOPC_PARMS[0].Split(';')[2]);
			if (cnc.Debug)
			{
				sw = new StreamWriter(PrinefenIni.GetDirTmp() + "\\" + System.Windows.Forms.Application.ProductName + "_mod" + module.ToString() + ".log", true);
				// infoCommand turns the code into a readable name for this log line only.
				sw.WriteLine("GplMessage Command:" + infoCommand(val) + " Macchine:" + machine + " Message:[" + AG_MS_GPLTOPC_PARMS[0] + "][" + AG_MS_GPLTOPC_PARMS[1] + "][" + AG_MS_GPLTOPC_PARMS[2] + "][" + AG_MS_GPLTOPC_PARMS[3] + "]");
				sw.Close();
			}
			// in base al valore del comando si effettuano le azioni adatte
			// ------------------------------------------------------------
			switch (val)
			{
				// Codes with an empty case, and codes with no case at all, are accepted without
				// action and without a failure reply. MS_ONNOTHING and MS_ONENDLIST both end
				// through SetEndOk, and MS_ONHOLD and MS_ONHOLDSETPOINT both through SetHoldOk.
				case MS_ONNOTHING:
					cnc.SetEndOk();
					break;
				case MS_ONHOLD:
					cnc.SetHoldOk();
					break;
				case MS_ONSTART:
					cnc.StartOk();
					break;
				case MS_ONSETPOINT:
					cnc.SetPointOK();
					break;
				case MS_ONDIAGN:
					break;
				case MS_ONENDBEGIN:
					cnc.SetEndBeginOk();
					break;
				case MS_ONENDLIST:
					cnc.SetEndOk();
					break;
				case MS_ONHOLDSETPOINT:
					cnc.SetHoldOk();
					break;
				case MS_ONHOLDDIAGN:
					break;
				case MS_SIMULATION_OFF:
					cnc.SimOffOk();
					break;
				case MS_SIMULATION_ON:
					cnc.SimOnOk();
					break;
				case MS_ONLASERRED:
					cnc.LaserOk();
					break;
				case MS_UPDATESTATUS:
					break;
				case MS_MAXIMIZEALBATROS:
					cnc.MaxAlbatros();
					break;
				case MS_MAXIMIZECNCBOARD:
					cnc.MaxCnC();
					break;
				case MS_GETLISTDATA:
					// List commands need exactly one open list; otherwise a modal error box shows
					// the whole packet and WM_COMMANDFAILED is sent back.
					pList = GetPossibleStartedList();
					if (pList == null)
					{
						MessageBox.Show("Invalid IPC Command, MS_GETLISTDATA can't be processed because " +
							"impossible activate a list \nMacchine:" + machine + " Message:[" + AG_MS_GPLTOPC_PARMS[0] + "][" + AG_MS_GPLTOPC_PARMS[1] + "][" + AG_MS_GPLTOPC_PARMS[2] + "][" + AG_MS_GPLTOPC_PARMS[3] + "]");
						CommandExecutionFailed();
						return;
					}
					// The fourth field carries the repetition number as decimal text; a
					// non-numeric value throws here.
					int ripetAt = int.Parse(AG_MS_GPLTOPC_PARMS[3]);
					pList.GetListData(module, machine, ripetAt);
					break;
				case MS_GETLISTREPETITIONS:
					pList = GetPossibleStartedList();
					if (pList == null)
					{
						MessageBox.Show("Invalid IPC Command, MS_GETLISTREPETITIONS can't be processed because " +
							"impossible activate a list \nMacchine:" + machine + " Message:[" + AG_MS_GPLTOPC_PARMS[0] + "][" + AG_MS_GPLTOPC_PARMS[1] + "][" + AG_MS_GPLTOPC_PARMS[2] + "][" + AG_MS_GPLTOPC_PARMS[3] + "]");
						CommandExecutionFailed();
						return;
					}
					pList.GetListRipetitions(module, machine);
					break;
				case MS_GETLISTROWS:
					pList = GetPossibleStartedList();
					if (pList == null)
					{
						MessageBox.Show("Invalid IPC Command, MS_GETLISTROWS can't be processed because " +
							"impossible activate a list \nMacchine:" + machine + " Message:[" + AG_MS_GPLTOPC_PARMS[0] + "][" + AG_MS_GPLTOPC_PARMS[1] + "][" + AG_MS_GPLTOPC_PARMS[2] + "][" + AG_MS_GPLTOPC_PARMS[3] + "]");
						CommandExecutionFailed();
						return;
					}
					pList.GetListRows(module, machine);
					break;
				case MS_GETROUTERTABLEDATA:
					break;
				case MS_GETFICTITIUSFIELDSDATA:
					break;
				case MS_GETCOUNTROWPOSITIONING:
					break;
				case MS_UPDATEMXLISTER:
					// The row index is parsed before the list check, so a bad index throws even
					// when no list is open; the second field holds the row values separated by
					// ';'.
					int index = int.Parse(AG_MS_GPLTOPC_PARMS[3]);
					string[] v = AG_MS_GPLTOPC_PARMS[1].Split(';');
					pList = GetPossibleStartedList();
					if (pList == null)
					{
						MessageBox.Show("Invalid IPC Command, MS_UPDATEMXLISTER can't be processed because " +
							"impossible activate a list \nMacchine:" + machine + " Message:[" + AG_MS_GPLTOPC_PARMS[0] + "][" + AG_MS_GPLTOPC_PARMS[1] + "][" + AG_MS_GPLTOPC_PARMS[2] + "][" + AG_MS_GPLTOPC_PARMS[3] + "]");
						CommandExecutionFailed();
						return;
					}
					pList.programList.WriteRowData(index, v);
					break;
				case MS_STARTTIMER:
					cnc.SetTimer();
					break;
				case MS_SETEXECUTION_ROW:
					pList = GetPossibleStartedList();
					// Besides the single-list rule, this command also requires the list to be
					// running; index reuses the variable declared in the MS_UPDATEMXLISTER
					// section, since switch sections share one scope.
					index = int.Parse(AG_MS_GPLTOPC_PARMS[3]);
					if (pList == null || !pList.ListInRun)
					{
						MessageBox.Show("Invalid IPC Command, MS_SETEXECUTION_ROW can't be processed because " +
							"the list isn't in run \nMacchine:" + machine + " Message:[" + AG_MS_GPLTOPC_PARMS[0] + "][" + AG_MS_GPLTOPC_PARMS[1] + "][" + AG_MS_GPLTOPC_PARMS[2] + "][" + AG_MS_GPLTOPC_PARMS[3] + "]");
						CommandExecutionFailed();
						return;
					}
					pList.SetExecRow(index, 0);
					// After recording the row on cnc, its text is fetched from the list at index 0
					// of ListsManager so the values after two markers can be copied to cnc.
					cnc.AG_nSetExecRow = index;
					string strRow = "";
					cnc.ListsManager.GetListByIndex(0).programList.GetRow(index, ref strRow);
					if (strRow.Trim() != "")
					{
						string[] rowFields = strRow.Split(';');
						for (int i = 0; i < rowFields.Length; i++)
						{
							// get ricorrenza
							indexMess = rowFields[i].IndexOf("#288=");
							int ric;
							// Each ';' part is searched for "#288=" and "#602=", and the rest of
							// the part must parse fully as an int: "#288=3" sets AG_nSetExecRowRep
							// to 3, while "#288=3x" is ignored. A later matching part overwrites
							// an earlier one.
							if (indexMess >= 0 && int.TryParse(rowFields[i].Substring(indexMess + "#288=".Length), out ric))
							{
								cnc.AG_nSetExecRowRep = ric;
							}
							// get panello
							indexMess = rowFields[i].IndexOf("#602=");
							int pann;
							if (indexMess >= 0 && int.TryParse(rowFields[i].Substring(indexMess + "#602=".Length), out pann))
							{
								cnc.AG_nSetExecRowPann = pann;
							}
						}
					}
					break;
				case MS_SENDMXTRAVERSE:
					break;
				case MS_SENDQUOTETODISPLAY:
					break;
				case MS_HPGLTOLASER:
					break;
				case MS_OFFLASER:
					break;
				case MS_HOLDTIMER:
					cnc.ResetTimer();
					break;
				case MS_SETROWCOLOR:
					break;
				case MS_RESETROWCOLOR:
					break;
				case MS_RESETROWSCOLOR:
					break;
				case MS_DRAWROW:
					break;
				case MS_RESETDRAW:
					break;
				case MS_DRAWAREA:
					break;
				case MS_RESETAREA:
					break;
				case MS_NEXTROWTOEXEC:
					// Without a single list this reports the end through SetEndOk instead of a
					// failure; otherwise the fourth field is the index passed to
					// GetNextExeRowIndex.
					pList = GetPossibleStartedList();
					if (pList == null)
					{
						cnc.SetEndOk();
						return;
					}
					pList.GetNextExeRowIndex(module, machine, int.Parse(AG_MS_GPLTOPC_PARMS[3]));
					break;
				case MS_FIELDSABILITATION:
					break;
				case MS_OPENEDLISTSNUMBER:
					break;
				case MS_RESETEXECUTEDINFO:
					// Refused only while the single list is running; with no usable list nothing
					// is reset and no failure is sent.
					pList = GetPossibleStartedList();
					if (pList != null && pList.ListInRun)
					{
						MessageBox.Show("Invalid IPC Command, MS_RESETEXECUTEDINFO can't be processed because " +
							"list in start");
						CommandExecutionFailed();
						return;
					}
					if (pList != null)
						pList.programList.ListControl.ResetExecutedValues();
					break;
				case MS_SETEXECOLOR:
					break;
				case MS_GETRAILSPARAMETERS:
					break;
				case MS_GETFIELDSPARAMETERS:
					break;
				case MS_GETPODSPARAMETERS: //271
					break;
				case MS_TECCHANGED: // 283
					break;
				case MS_SETDIMWITHLASER:
					// The fourth field carries "first;second"; for example "1200;3000" puts 1200
					// in txtLarg and 3000 in txtLung, and the texts as they stand after the two
					// Aggiorna calls are stored in the Prec fields. Nothing changes when _edt is
					// null, when the field is empty or when it has no ';'.
					if (cnc._edt != null)
						if (AG_MS_GPLTOPC_PARMS[3] != null && AG_MS_GPLTOPC_PARMS[3] != "")
						{
							mess = AG_MS_GPLTOPC_PARMS[3];
							string[] arrDim = mess.Split(';');
							if (arrDim.Length > 1)
							{
								cnc._edt.txtLarg.Text = arrDim[0];
								cnc._edt.txtLung.Text = arrDim[1];
								cnc._edt.txtLargAggiorna();
								cnc._edt.txtLungAggiorna();
								cnc._edt.AG_sLargPrec = cnc._edt.txtLarg.Text;
								cnc._edt.AG_sLungPrec = cnc._edt.txtLung.Text;
							}
						}
					break;
			}
		}




		// -----------------------------------------------------------
		// ---- Attende info ricezione messaggio da ambiente PC  -----
		// ---- e formatta messaggio in modo corretto            -----
		// -----------------------------------------------------------
		private void mIPCGplMsg_OnIpc()
		{
			if (!BeamMainForm1.AG_bIpc)
			{
				return;
			}
			// Message-box packets are 256 shorts: a 256-byte header and a 256-byte body, both
			// decoded with the registry ANSI code page instead of UTF-8.
			short[] sIndati = new short[IPC_STRING_LENGTH];

			mIPCGplMsg.WaitData(ref sIndati[0], sIndati.Length);

			MemoryStream ms = new MemoryStream();
			BinaryWriter bw = new BinaryWriter(ms);
			foreach (short s in sIndati)
			{
				bw.Write(s);
			}
			bw.Seek(0, SeekOrigin.Begin);

			BinaryReader br = new BinaryReader(ms);
			string AG_MS_GPLMSGBOXPC_PARMS;
			string mess;

			// setta al loro posto i valori passati
			int ANSICodePage;
			ANSICodePage = GetNonUnicodeLanguageByRegistry().TextInfo.ANSICodePage;

			// decodifica messaggio in formato ANSI (prima char[] poi string)
			byte[] Data;
			Data = br.ReadBytes(IPC_STRING_LENGTH);
			mess = Encoding.GetEncoding(ANSICodePage).GetString(Data);
			// Cut at the first null and then trimmed of surrounding whitespace.
			mess = mess.Split('\0')[0];
			mess = mess.Trim();
			AG_MS_GPLMSGBOXPC_PARMS = mess;

			// decodifica messaggio in formato ANSI (prima char[] poi string)
			Data = br.ReadBytes(IPC_STRING_LENGTH);
			mess = Encoding.GetEncoding(ANSICodePage).GetString(Data);
			mess = mess.Split('\0')[0];
			mess = mess.Trim();

			// An empty header is logged to the module 0 file, whatever the module, and dropped
			// with no reply.
			if (AG_MS_GPLMSGBOXPC_PARMS == "")
			{
				if (cnc.Debug)
				{
					sw = new StreamWriter(PrinefenIni.GetDirTmp() + "\\" + System.Windows.Forms.Application.ProductName + "_mod0.log", true);
					sw.WriteLine("GplMsgBoxShow INVALID MESSAGE! command:[" + AG_MS_GPLMSGBOXPC_PARMS + "] Message:[" + mess + "]");
					sw.Close();
				}
				return;
			}

			// setta al loro posto i valori passati
			string macchina = AG_MS_GPLMSGBOXPC_PARMS.Split(';')[0];
			// The header needs three ';' parts: machine, machine name and style. For example
			// "1;M1;MB:YN?2" gives YesNo buttons, a Question icon and Button2 as default; fewer
			// parts throw.
			string MacchinaNome = AG_MS_GPLMSGBOXPC_PARMS.Split(';')[1];
			string stili = AG_MS_GPLMSGBOXPC_PARMS.Split(';')[2];

			if (cnc.Debug)
			{
				// This log file is named after the machine part of the header, not after module.
				sw = new StreamWriter(PrinefenIni.GetDirTmp() + "\\" + System.Windows.Forms.Application.ProductName + "_mod" + macchina.ToString() + ".log", true);
				sw.WriteLine("GplMsgBoxShow  Macchina:" + MacchinaNome + " Message:[" + AG_MS_GPLMSGBOXPC_PARMS + "][" + mess + "]");
				sw.Close();
			}
			cnc.ShowMess(macchina, MacchinaNome, MessButtStyle(stili), MessIcoStyle(stili), MessDefStyle(stili), mess);
		}

		/// <summary>
		/// Reads the system locale id from HKLM Nls\Language, using the "Default" value or else the
		/// key's unnamed value, and returns the specific culture with that LCID. Example: "0409"
		/// parses to 1033, which matches en-US.
		/// </summary>
		private CultureInfo GetNonUnicodeLanguageByRegistry()
		{
			int cultureCode;
			string localeIdHex;
			RegistryKey reg = Microsoft.Win32.Registry.LocalMachine.OpenSubKey("SYSTEM\\CurrentControlSet\\Control\\Nls\\Language\\");

			object obj = reg.GetValue("Default");
			if (obj == null)
				obj = reg.GetValue(null);
			reg.Close();

			localeIdHex = obj.ToString();
			// NumberStyles.HexNumber does not accept a "0x" prefix, so the registry value has to
			// be bare hex digits.
			cultureCode = int.Parse(localeIdHex, NumberStyles.HexNumber);
			CultureInfo[] cultures = CultureInfo.GetCultures(CultureTypes.SpecificCultures); //all specific cultures

			foreach (System.Globalization.CultureInfo cultureInfo in cultures)
			{
				// Returns the first specific culture whose LCID matches; when none matches, the
				// current thread culture is used.
				if (cultureInfo.LCID == cultureCode)
					return cultureInfo;
			}
			return System.Threading.Thread.CurrentThread.CurrentCulture;
		}

	}
}
