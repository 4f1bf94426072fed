/*
 * Links one machine module's synoptic display to an external controller over five named GplIpc
 * channels: three inbound ones carry device values, axis positions and operator messages, and two
 * outbound ones carry axis commands and device writes. The constructor names each channel after
 * the module, sizes the inbound buffers with TestData, and starts a Windows Forms timer whose
 * ticks call Check on the inbound channels. Each OnIpc handler reads a fixed-size word buffer,
 * turns it back into bytes and decodes doubles, ints and strings into the shared Module and the
 * Synoptic5 pages. The Send methods do the reverse: they pack fields with BinaryWriter, reread
 * them as 16-bit words and pass them to SendData, and can append debug lines to per-module log
 * files in the temp directory.
 */
using System;
using System.IO;
using System.Threading;
using System.Windows.Forms;

namespace BeamBoard
{
	/// <summary>
	/// One instance serves one Module, and every channel name and log file name carries
	/// module.modNum, so instances for different modules stay apart.
	/// </summary>
	public class IpcSyn
	{
		#region definizioni
		#region versione file errori
		/// <summary>
		/// Header version at the start of each monthly error file; ipcMessage_OnIpc deletes and
		/// recreates a file whose stored version differs.
		/// </summary>
		private const double FILE_ERR_VERSION = 1.0;
		#endregion
		
		#region Stringhe IPC
		/// <summary>
		/// Channel suffixes; the constructor puts the module number and a colon in front of each,
		/// so module 2 uses "2:DeviceStatus".
		/// </summary>
		private const string IPC_DEVICE_STATUS = "DeviceStatus";
		private const string IPC_QUOTE = "IpcQuote";
		private const string IPC_MESSAGE = "IpcMessage";
		private const string IPC_DEVICE_WRITE = "DeviceWrite";
		private const string IPC_AXIS_WINDOWS = "IpcAxisWindow";
		#endregion
		
		#region IPC lengths
		/// <summary>
		/// Sizes counted in 16-bit words, the unit of the GplIpc buffers: an int or float is 4
		/// bytes, or 2 words, and a double is 8 bytes, or 4 words.
		/// </summary>
		private const int IPC_STRING_LENGTH = 256;
		private const int IPC_INT_LENGTH = 2;
		private const int IPC_DOUBLE_LENGTH = 4;
		private const int IPC_FLOAT_LENGTH = 2;
		#endregion

		#region Comandi ipc
		/// <summary>
		/// Command codes, written as the second int of every packet that the SendAxis methods
		/// build.
		/// </summary>
		private const int AXIS_ABSOLUTE		= 1;
		private const int AXIS_STEP			= 2;
		private const int AXIS_JOG_POS		= 3;
		private const int AXIS_JOG_NEG		= 4;
		private const int AXIS_STOP			= 5;
		private const int AXIS_FREE			= 6;
		private const int AXIS_NORMAL		= 7;
		private const int AXIS_SETVALUE		= 8;
		#endregion

		#region windows messages
		/// <summary>
		/// First SendData argument for every axis packet and for the two-argument SendDeviceValue.
		/// </summary>
		private const int WM_START = 0x0000;
		#endregion

		#region comandi per synToGpl
		private const int VAL_NOTHING = 0x0000;		//zero						
		private const int VAL_START = 0x0001;		//start						
		private const int VAL_STOP = 0x0002;		//stop						
		private const int VAL_END = 0x0004;			//fine programma			
		private const int VAL_SIMULATION_OFF = 0x0008;		//imposta simulazione disattiva		
		private const int VAL_SIMULATION_ON = 0x88;		//imposta simulazione attiva
		private const int VAL_SETPOINT = 0x0010;	//setpoint salta attesa		
		private const int VAL_MSGBOX_RETURN = 0x0020;	//risposta messagebox		
		#endregion

		#region comandi per gplToSyn
		private const int MS_ONNOTHING = 0;				//non in simulazione		
		private const int MS_ONHOLD = 1;					//hai premuto hold		
		private const int MS_ONSTART = 2;					//hai premuto start		
		private const int MS_ONSETPOINT = 3;				//programma in setpoint		
		private const int MS_ONDIAGN = 4;					//attende diagn		
		private const int MS_ONENDBEGIN = 5;				//fine programma iso		
		private const int MS_ONENDLIST = 7;				//fine lista progr		
		private const int MS_ONHOLDSETPOINT = 8;			//attesa in setpoint		
		private const int MS_ONHOLDDIAGN = 9;				//attesa in diagn		
		private const int MS_SIMULATION_OFF = 10;			//imposta simulazione disattiva		
		private const int MS_SIMULATION_ON = 11;			//imposta simulazione attiva		
		private const int MS_ONLASERRED = 12;				//attesa di laser rosso		
		private const int MS_UPDATESTATUS = 100;				//aggiornamento status

		private const int MS_MAXIMIZEGENESIS = 200;			// comando di massimizzazione dell'applicativo GENESIS
		private const int MS_MAXIMIZECNCBOARD = 201;			// comando di massimizzazione dell'applicativo sinottico CNCBOARD

		private const int MS_GETLISTDATA = 255;				// dati sul task corrente

		private const int MS_NEWP = 256;						//nuova p in esecuzione
		private const int MS_UPDATEMXLISTER = 257;			//aggiorna il mxlister
		private const int MS_STARTTIMER = 258;				//avvia il timer principale se non è stato già avviato
		private const int MS_SETEXECUTION_ROW = 259;			//setta la riga in esecuzione		
		#endregion
		#endregion
		#region ipc
		/// <summary>
		/// Each GplIpc owns one named channel; the first three are polled and read, while
		/// ipcDeviceWrite and ipcAxisWindows are only sent on.
		/// </summary>
		private RalneVo.ClassLibraries.GplIpc ipcDeviceStatus;
		private RalneVo.ClassLibraries.GplIpc ipcQuote;
		private RalneVo.ClassLibraries.GplIpc ipcMessage;
		private RalneVo.ClassLibraries.GplIpc ipcDeviceWrite;
		private RalneVo.ClassLibraries.GplIpc ipcAxisWindows;
		#endregion

		#region altro
		private Synoptic5 synoptic;
		/// <summary>
		/// Scratch stream, writer and reader shared by all Send methods; each call replaces them,
		/// so they only ever hold the last packet built.
		/// </summary>
		private MemoryStream ms;
		private BinaryWriter bw;
		private BinaryReader br;
		private System.Windows.Forms.Timer timer1 = new System.Windows.Forms.Timer();
		private Module module;
		#endregion

		public delegate void axisUpdateDelegate();
		
		/// <summary>
		/// Raised after ipcQuote_OnIpc has copied all 128 axis records into module.axises, so
		/// handlers see a complete update.
		/// </summary>
		public event axisUpdateDelegate axisUpdate;

		public IpcSyn(Synoptic5 s, Module m)
		{
			synoptic = s;
			module = m;

			// Hardware flag, read once and passed to every channel.
			bool hw = RalneVo.ClassLibraries.TpaIni.IsClipperHW();

			ipcDeviceStatus = new RalneVo.ClassLibraries.GplIpc(hw);
			ipcQuote = new RalneVo.ClassLibraries.GplIpc(hw);
			ipcMessage = new RalneVo.ClassLibraries.GplIpc(hw);
			ipcDeviceWrite = new RalneVo.ClassLibraries.GplIpc(hw);
			ipcAxisWindows = new RalneVo.ClassLibraries.GplIpc(hw);
			
			ipcDeviceStatus.SetName(module.modNum.ToString()+":"+IPC_DEVICE_STATUS);
			ipcQuote.SetName(module.modNum.ToString()+":"+IPC_QUOTE);
			ipcMessage.SetName(module.modNum.ToString()+":"+IPC_MESSAGE);
			ipcDeviceWrite.SetName(module.modNum.ToString()+":"+IPC_DEVICE_WRITE);			
			ipcAxisWindows.SetName(module.modNum.ToString()+":"+IPC_AXIS_WINDOWS);

			// Inbound sizes in words: 2*256 = 512 words = 1024 bytes hold 128 device doubles or
			// four 256-character strings, and 5*128*4 = 2560 words = 5120 bytes hold 128 axis
			// records of 40 bytes each. The handlers allocate the same sizes.
			short[] dstatus_short_array = new short[2*IPC_STRING_LENGTH];
			short[] quote_short_array = new short[5*128*IPC_DOUBLE_LENGTH];
			short[] mess_short_array = new short[2*IPC_STRING_LENGTH];
			
			// Only these three channels get TestData and an OnIpc subscription; the two outbound
			// channels are set up by name alone.
			ipcDeviceStatus.TestData(ref dstatus_short_array[0],dstatus_short_array.Length);
			ipcQuote.TestData(ref quote_short_array[0],quote_short_array.Length);
			ipcMessage.TestData(ref mess_short_array[0],mess_short_array.Length);
			
			ipcDeviceStatus.OnIpc +=new RalneVo.ClassLibraries.OnIpcEventHandler(ipcDeviceStatus_OnIpc);
			ipcQuote.OnIpc +=new RalneVo.ClassLibraries.OnIpcEventHandler(ipcQuote_OnIpc);
			ipcMessage.OnIpc +=new RalneVo.ClassLibraries.OnIpcEventHandler(ipcMessage_OnIpc);
			
			// The interval comes from BeamMainForm1, and Tick is raised on the thread that runs
			// the form's message loop.
			timer1.Interval = s.BeamMainForm1.AG_nTimerIpcSyn;
			timer1.Tick +=new EventHandler(timer1_Tick);
			timer1.Enabled = true;
		}

		/// <summary>
		/// Polls the three inbound channels in a fixed order on each tick; the outbound channels
		/// are never polled.
		/// </summary>
		private void timer1_Tick(object sender, EventArgs e)
		{
			ipcDeviceStatus.Check();
			ipcQuote.Check();
			ipcMessage.Check();
		}

		#region funzioni per data logging
		/// <summary>
		/// Debug writer shared by all methods; each logging block opens it in append mode, writes
		/// one line and closes it.
		/// </summary>
		StreamWriter sw;
		#endregion

		/// <summary>
		/// Layout shared by every SendAxis method: int axis, int command, double value and float
		/// speed, which is 20 bytes written little-endian and read back as 10 words. For axis 3
		/// this gives s[0]=3, s[1]=0, s[2]=3 (AXIS_JOG_POS), s[3]=0, s[4..7] = 0.0 and s[8..9] =
		/// speed.
		/// </summary>
		public void SendAxisJogPos(int axis, float speed)
		{
			ms = new MemoryStream();
			bw = new BinaryWriter(ms);
			bw.Write(axis);
			bw.Write(AXIS_JOG_POS);
			bw.Write((double)0.0);
			bw.Write(speed);
			// Rewinds before reading; without this, ReadInt16 starts at the end of the stream and
			// throws EndOfStreamException.
			bw.Seek(0,SeekOrigin.Begin);
			br = new BinaryReader(ms);
			short[] s = new short[10];
			// Exactly 10 words cover the 20 bytes: a longer array would read past the end, and a
			// shorter one would drop the speed.
			for(int i=0; i<s.Length; i++)
			{
				s[i] = br.ReadInt16();
			}
			ipcAxisWindows.SendData(WM_START,ref s[0],s.Length);
			
			// The file name holds ProductName and modNum, so module 2 appends to a
			// "..._axis_mod2.log" file in the temp directory.
			if (synoptic.debug)
			{
				sw = new StreamWriter(RalneVo.ClassLibraries.TpaIni.GetDirTmp()+"\\"+System.Windows.Forms.Application.ProductName+"_axis_mod"+module.modNum.ToString()+".log",true);
				sw.WriteLine("axisToGpl mod:"+module.modNum.ToString()+" axis:"+axis+" AXIS_JOG_POS");							
				sw.Close();
			}
		}
		/// <summary>
		/// Same 10-word packet as SendAxisJogPos, with AXIS_JOG_NEG as the command and 0.0 in the
		/// value slot.
		/// </summary>
		public void SendAxisJogNeg(int axis, float speed)
		{
			ms = new MemoryStream();
			bw = new BinaryWriter(ms);
			bw.Write(axis);
			bw.Write(AXIS_JOG_NEG);
			bw.Write((double)0.0);
			bw.Write(speed);
			bw.Seek(0,SeekOrigin.Begin);
			br = new BinaryReader(ms);
			short[] s = new short[10];
			for(int i=0; i<s.Length; i++)
			{
				s[i] = br.ReadInt16();
			}
			ipcAxisWindows.SendData(WM_START,ref s[0],s.Length);

			if (synoptic.debug)
			{
				sw = new StreamWriter(RalneVo.ClassLibraries.TpaIni.GetDirTmp()+"\\"+System.Windows.Forms.Application.ProductName+"_axis_mod"+module.modNum.ToString()+".log",true);
				sw.WriteLine("axisToGpl mod:"+module.modNum.ToString()+" axis:"+axis+" AXIS_JOG_NEG");							
				sw.Close();
			}

		}
		/// <summary>
		/// val fills the double slot and speed the float slot; the log line also records val.
		/// </summary>
		public void SendAxisStep(int axis, float speed, double val)
		{
			ms = new MemoryStream();
			bw = new BinaryWriter(ms);
			bw.Write(axis);
			bw.Write(AXIS_STEP);
			bw.Write(val);
			bw.Write(speed);
			bw.Seek(0,SeekOrigin.Begin);
			br = new BinaryReader(ms);
			short[] s = new short[10];
			for(int i=0; i<s.Length; i++)
			{
				s[i] = br.ReadInt16();
			}
			ipcAxisWindows.SendData(WM_START,ref s[0],s.Length);

			if (synoptic.debug)
			{
				sw = new StreamWriter(RalneVo.ClassLibraries.TpaIni.GetDirTmp()+"\\"+System.Windows.Forms.Application.ProductName+"_axis_mod"+module.modNum.ToString()+".log",true);
				sw.WriteLine("axisToGpl mod:"+module.modNum.ToString()+" axis:"+axis+" AXIS_STEP val:"+val);							
				sw.Close();
			}
		}
		/// <summary>
		/// Same layout with AXIS_ABSOLUTE; val goes into the double slot.
		/// </summary>
		public void SendAxisAbsolute(int axis, float speed, double val)
		{
			ms = new MemoryStream();
			bw = new BinaryWriter(ms);
			bw.Write(axis);
			bw.Write(AXIS_ABSOLUTE);
			bw.Write(val);
			bw.Write(speed);
			bw.Seek(0,SeekOrigin.Begin);
			br = new BinaryReader(ms);
			short[] s = new short[10];
			for(int i=0; i<s.Length; i++)
			{
				s[i] = br.ReadInt16();
			}
			ipcAxisWindows.SendData(WM_START,ref s[0],s.Length);

			if (synoptic.debug)
			{
				sw = new StreamWriter(RalneVo.ClassLibraries.TpaIni.GetDirTmp()+"\\"+System.Windows.Forms.Application.ProductName+"_axis_mod"+module.modNum.ToString()+".log",true);
				sw.WriteLine("axisToGpl mod:"+module.modNum.ToString()+" axis:"+axis+" AXIS_ABSOLUTE val:"+val);							
				sw.Close();
			}
		}
		/// <summary>
		/// Stop, free and normal carry no value or speed, but both slots are still written as zero
		/// so the packet keeps its 20-byte, 10-word size.
		/// </summary>
		public void SendAxisStop(int axis)
		{
			ms = new MemoryStream();
			bw = new BinaryWriter(ms);
			bw.Write(axis);
			bw.Write(AXIS_STOP);
			bw.Write((double)0.0);
			// The float cast picks the 4-byte Write overload; a plain 0.0 would write an 8-byte
			// double and push the packet to 24 bytes.
			bw.Write((float)0.0);
			bw.Seek(0,SeekOrigin.Begin);
			br = new BinaryReader(ms);
			short[] s = new short[10];
			for(int i=0; i<s.Length; i++)
			{
				s[i] = br.ReadInt16();
			}
			ipcAxisWindows.SendData(WM_START,ref s[0],s.Length);

			if (synoptic.debug)
			{
				sw = new StreamWriter(RalneVo.ClassLibraries.TpaIni.GetDirTmp()+"\\"+System.Windows.Forms.Application.ProductName+"_axis_mod"+module.modNum.ToString()+".log",true);
				sw.WriteLine("axisToGpl mod:"+module.modNum.ToString()+" axis:"+axis+" AXIS_STOP");							
				sw.Close();
			}
		}
		public void SendAxisFree(int axis)
		{
			ms = new MemoryStream();
			bw = new BinaryWriter(ms);
			bw.Write(axis);
			bw.Write(AXIS_FREE);
			bw.Write((double)0.0);
			bw.Write((float)0.0);
			bw.Seek(0,SeekOrigin.Begin);
			br = new BinaryReader(ms);
			short[] s = new short[10];
			for(int i=0; i<s.Length; i++)
			{
				s[i] = br.ReadInt16();
			}
			ipcAxisWindows.SendData(WM_START,ref s[0],s.Length);

			if (synoptic.debug)
			{
				sw = new StreamWriter(RalneVo.ClassLibraries.TpaIni.GetDirTmp()+"\\"+System.Windows.Forms.Application.ProductName+"_axis_mod"+module.modNum.ToString()+".log",true);
				sw.WriteLine("axisToGpl mod:"+module.modNum.ToString()+" axis:"+axis+" AXIS_FREE");							
				sw.Close();
			}
		}
		public void SendAxisNormal(int axis)
		{
			ms = new MemoryStream();
			bw = new BinaryWriter(ms);
			bw.Write(axis);
			bw.Write(AXIS_NORMAL);
			bw.Write((double)0.0);
			bw.Write((float)0.0);
			bw.Seek(0,SeekOrigin.Begin);
			br = new BinaryReader(ms);
			short[] s = new short[10];
			for(int i=0; i<s.Length; i++)
			{
				s[i] = br.ReadInt16();
			}
			ipcAxisWindows.SendData(WM_START,ref s[0],s.Length);
			
			if (synoptic.debug)
			{
				sw = new StreamWriter(RalneVo.ClassLibraries.TpaIni.GetDirTmp()+"\\"+System.Windows.Forms.Application.ProductName+"_axis_mod"+module.modNum.ToString()+".log",true);
				sw.WriteLine("axisToGpl mod:"+module.modNum.ToString()+" axis:"+axis+" AXIS_NORMAL");							
				sw.Close();
			}
		}
		/// <summary>
		/// Only val matters here; the speed slot is written as a zero float.
		/// </summary>
		public void SendAxisSetValue(int axis, double val)
		{
			ms = new MemoryStream();
			bw = new BinaryWriter(ms);
			bw.Write(axis);
			bw.Write(AXIS_SETVALUE);
			bw.Write(val);
			bw.Write((float)0.0);
			bw.Seek(0,SeekOrigin.Begin);
			br = new BinaryReader(ms);
			short[] s = new short[10];
			for(int i=0; i<s.Length; i++)
			{
				s[i] = br.ReadInt16();
			}
			ipcAxisWindows.SendData(WM_START,ref s[0],s.Length);
			if (synoptic.debug)
			{
				sw = new StreamWriter(RalneVo.ClassLibraries.TpaIni.GetDirTmp()+"\\"+System.Windows.Forms.Application.ProductName+"_axis_mod"+module.modNum.ToString()+".log",true);
				sw.WriteLine("axisToGpl mod:"+module.modNum.ToString()+" axis:"+axis+" AXIS_SETVALUE val:"+val);							
				sw.Close();
			}
		}
		/// <summary>
		/// Device packet is shorter: int dev plus double val is 12 bytes, or 6 words, sent on the
		/// device-write channel with attesa as the first SendData argument.
		/// </summary>
		public void SendDeviceValue(short attesa,int dev, double val)
		{
			ms = new MemoryStream();
			bw = new BinaryWriter(ms);
			bw.Write(dev);
			bw.Write(val);
			bw.Seek(0,SeekOrigin.Begin);
			br = new BinaryReader(ms);
			short[] s = new short[6];
			for(int i=0; i<s.Length; i++)
			{
				s[i] = br.ReadInt16();
			}
			ipcDeviceWrite.SendData(attesa,ref s[0],s.Length);
			if (synoptic.debug)
			{
				sw = new StreamWriter(RalneVo.ClassLibraries.TpaIni.GetDirTmp()+"\\"+System.Windows.Forms.Application.ProductName+"_dev_mod"+module.modNum.ToString()+".log",true);
				sw.WriteLine("synToGpl mod:"+module.modNum.ToString()+" dev:"+dev+" val:"+val);							
				sw.Close();
			}
		}

		/// <summary>
		/// WM_START is a constant int of 0, so C# converts it to short implicitly and this call
		/// binds to the three-argument overload.
		/// </summary>
		public void SendDeviceValue(int dev, double val)
		{
			SendDeviceValue(WM_START, dev, val);
		}

		
		#region funzioni callback
		/// <summary>
		/// Reads 128 doubles, one per device index i, and applies each one to every DeviceStruct in
		/// module.devList[i].
		/// </summary>
		private void ipcDeviceStatus_OnIpc()
		{

			// With AG_bIpc off the handler returns before WaitData, so the channel data is left
			// unread.
			if (!synoptic.BeamMainForm1.AG_bIpc)
				return;
			short[] btb = new short[2*IPC_STRING_LENGTH];
			ipcDeviceStatus.WaitData(ref btb[0],btb.Length);
			double dtb;
			MemoryStream mtb = new MemoryStream();
			BinaryWriter wtb = new BinaryWriter(mtb);
			// Turns the words back into bytes so BinaryReader can decode doubles; 512 words give
			// 1024 bytes, exactly 128 doubles.
			foreach(short st in btb)
				wtb.Write(st);
			wtb.Seek(0,SeekOrigin.Begin);
			BinaryReader rtb = new BinaryReader(mtb);
			for(int i=0; i<128; i++)
			{		
				dtb = rtb.ReadDouble();
				foreach(RalneVo.DigitalSynoptic.v2.DeviceStruct d in module.devList[i])
				{
					// A digital device is on only when the value is exactly 1.0, so 0.5 or 2.0
					// turn it off; other types store the raw value.
					if(d.Type == RalneVo.DigitalSynoptic.v2.DeviceStruct.DeviceType.DIGITAL)
						d.On = (dtb == 1.0);
					else
						d.Value = dtb;
				}
			}
		}
		private void ipcQuote_OnIpc()
		{
			if (!synoptic.BeamMainForm1.AG_bIpc)
				return;
			// 2560 words give 5120 bytes, which is 128 records of 40 bytes (two doubles, a float,
			// a double and three ints), read in that order.
			short[] btb = new short[5*128*IPC_DOUBLE_LENGTH];
			ipcQuote.WaitData(ref btb[0],btb.Length);
			int	axisEnabled;
			MemoryStream mtb = new MemoryStream();
			BinaryWriter wtb = new BinaryWriter(mtb);
			foreach(short st in btb)
				wtb.Write(st);
			wtb.Seek(0,SeekOrigin.Begin);
			BinaryReader rtb = new BinaryReader(mtb);
			for(int i=0; i<128; i++)
			{		
				if(module.axises[i] != null)
				{
					module.axises[i].quotaT	= rtb.ReadDouble();
					module.axises[i].QuotaR	= rtb.ReadDouble();
					module.axises[i].vel		= rtb.ReadSingle();
					module.axises[i].ea		= rtb.ReadDouble();
					module.axises[i].stato	= rtb.ReadInt32();
					module.axises[i].modo	= rtb.ReadInt32();
					// Enabled flag: 1 enables and 0 disables; any other value leaves the axis
					// state and its panels unchanged.
					axisEnabled = rtb.ReadInt32();
					if(axisEnabled == 1)
					{
						// EnableFields runs only when the state changes, so repeated packets with
						// the same flag don't touch the panels.
						if(!module.axises[i].enabled)
						{
							// Type 0 axes may have an AxisControl in plancetta and an AxisControl5
							// in plancetta2, each checked for null; other types cast plancetta to
							// StepAxisControl.
							if(module.axises[i].axis.Type == 0)
							{
								if(module.axises[i].plancetta != null) ((AxisControl)module.axises[i].plancetta).EnableFields(true);
								if(module.axises[i].plancetta2 != null) ((AxisControl5)module.axises[i].plancetta2).EnableFields(true);
							}
							else
								((StepAxisControl)module.axises[i].plancetta).EnableFields(true);
						}
						module.axises[i].enabled = true;
					}
					else if(axisEnabled == 0)
					{
						if(module.axises[i].enabled)
						{
							if(module.axises[i].axis.Type == 0)
							{
								if(module.axises[i].plancetta != null) ((AxisControl)module.axises[i].plancetta).EnableFields(false);
								if(module.axises[i].plancetta2 != null) ((AxisControl5)module.axises[i].plancetta2).EnableFields(false);
							}
							else
								((StepAxisControl)module.axises[i].plancetta).EnableFields(false);
						}
						module.axises[i].enabled = false;
					}
				}
				else
				{
					// An axis slot with no object still consumes its 40 bytes, so the reader stays
					// aligned for the next index.
					rtb.ReadDouble();
					rtb.ReadDouble();
					rtb.ReadSingle();
					rtb.ReadDouble();
					rtb.ReadInt32();
					rtb.ReadInt32();
					rtb.ReadInt32();
				}
			}
			// Raised once per packet, after all 128 records are applied.
			if(axisUpdate != null)
				axisUpdate();
		}
		private void ipcMessage_OnIpc()
		{
			if (!synoptic.BeamMainForm1.AG_bIpc)
				return;
			string[] stringhe = new String[4]; //0=parametri 1=task 2=macchina
			string st;
			string task;
			string macchina;
			int type;
			int iCommand;
			int iTaskNo;
			int iStringDataLen;
			int iSetEXE;
			int iLog;
			int bring;

			// The buffer is 1024 bytes, and four ReadChars(256) calls fill it when every character
			// decodes from one byte, which holds for ASCII under BinaryReader's default UTF-8.
			short[] btb = new short[2*IPC_STRING_LENGTH];
			ipcMessage.WaitData(ref btb[0],btb.Length);
			MemoryStream mtb = new MemoryStream();
			BinaryWriter wtb = new BinaryWriter(mtb);
			foreach(short st_short in btb)
				wtb.Write(st_short);
			wtb.Seek(0,SeekOrigin.Begin);
			BinaryReader rtb = new BinaryReader(mtb);
			
			st = new String(rtb.ReadChars(IPC_STRING_LENGTH));
			// Split('\0')[0] keeps the text before the first null, dropping the padding of the
			// fixed 256-character field.
			stringhe[0] = st.Split('\0')[0];
			st = new String(rtb.ReadChars(IPC_STRING_LENGTH));
			stringhe[1] = st.Split('\0')[0];
			st = new String(rtb.ReadChars(IPC_STRING_LENGTH));
			stringhe[2] = st.Split('\0')[0];
			st = new String(rtb.ReadChars(IPC_STRING_LENGTH));
			stringhe[3] = st.Split('\0')[0];

			// The first string is a semicolon list: command;number;position;bring;mode;log. For
			// "1;12;3;1;1;0" this means a cycle error with number 12 at position 3, tab brought
			// forward, inserted and not logged. Fewer than six fields throws
			// IndexOutOfRangeException, and a non-numeric field throws FormatException.
			iCommand		= int.Parse(stringhe[0].Split(';')[0]);
			iTaskNo			= int.Parse(stringhe[0].Split(';')[1]);
			iStringDataLen	= int.Parse(stringhe[0].Split(';')[4]);
			iSetEXE			= int.Parse(stringhe[0].Split(';')[2]);
			iLog			= int.Parse(stringhe[0].Split(';')[5]);
			bring			= int.Parse(stringhe[0].Split(';')[3]);

			task		= stringhe[1];
			macchina	= stringhe[2];
			
			Message message = new Message();

			// The text comes from msgLang by number, except in mode -1 (clear), where no text is
			// needed.
			if(iStringDataLen != -1) message.message	= synoptic.msgLang.GetMessage(iTaskNo);
			message.messNum = iTaskNo;
			message.task	= task;
			message.module	= module.modNum;
			message.pos		= iSetEXE;

			if (synoptic.debug)
			{
				sw = new StreamWriter(RalneVo.ClassLibraries.TpaIni.GetDirTmp()+"\\"+System.Windows.Forms.Application.ProductName+"_message_mod"+module.ToString()+".log",true);
				sw.WriteLine("IpcMessage Macchine:"+macchina+" Message:["+stringhe[0]+"]["+stringhe[1]+"]["+stringhe[2]+"]["+stringhe[3]+"]");
				sw.Close();
			}
			// macchina "-1" targets all pages; any other key must exist in synPageHash, otherwise
			// the handler logs the packet and throws before any page changes.
			if(macchina != "-1" && synoptic.synPageHash.ContainsKey(macchina) == false)
			{
				if (synoptic.debug)
				{
					sw = new StreamWriter(RalneVo.ClassLibraries.TpaIni.GetDirTmp()+"\\"+System.Windows.Forms.Application.ProductName+"_message_mod"+module.ToString()+".log",true);
					sw.WriteLine("IpcMessage Invalid Machine Specified! Macchine:"+macchina+" Message:["+stringhe[0]+"]["+stringhe[1]+"]["+stringhe[2]+"]["+stringhe[3]+"]");
					sw.Close();
				}
				throw new InvalidDataException("Invalid machine specified in ipcMessage command");
			}

			// Only commands 0 and 1 change pages; any other value goes straight on to the bring
			// and log steps. Mode -1 clears, 1 inserts at index 0 so the newest entry is first,
			// and 0 removes by number; each page is then redrawn with iSetEXE.
			switch(iCommand) //message
			{			
			case 0:
				message.type = Message.MessTypeEnum.Message;	
				if(macchina == "-1")
				{
					foreach(SynopticPage page in synoptic.synPageHash.Values)
					{
						if(iStringDataLen == -1)
							page.ClearMessages(iSetEXE);
						else if(iStringDataLen == 1)
						{
							page.messList.Insert(0,message);
							page.UpdateMessages(iSetEXE);
						}
						else if(iStringDataLen == 0)
						{
							page.removeMessage(iTaskNo);
							page.UpdateMessages(iSetEXE);
						}
					}
				}
				else
				{
					if(iStringDataLen == -1)
						synoptic.synPageHash[macchina].ClearMessages(iSetEXE);
					else if(iStringDataLen == 1)
					{
						synoptic.synPageHash[macchina].messList.Insert(0,message);
						synoptic.synPageHash[macchina].UpdateMessages(iSetEXE);
					}
					else if(iStringDataLen == 0)
					{
						synoptic.synPageHash[macchina].removeMessage(iTaskNo);
						synoptic.synPageHash[macchina].UpdateMessages(iSetEXE);
					}
				}
				break;
			// Same three modes as case 0, applied to the cycle-error list of the target pages.
			case 1: //cycle error
				message.type = Message.MessTypeEnum.CycleError;
				if(macchina == "-1")
				{
					foreach(SynopticPage page in synoptic.synPageHash.Values)
					{
						if(iStringDataLen == -1)
							page.ClearCycleErrors(iSetEXE);
						else if(iStringDataLen == 1)
						{
							page.cycleList.Insert(0,message);
							page.UpdateCycleErrors(iSetEXE);
						}
						else if(iStringDataLen == 0)
						{
							page.removeCycleErrors(iTaskNo);
							page.UpdateCycleErrors(iSetEXE);
						}
					}
				}
				else
				{
					if(iStringDataLen == -1)
						synoptic.synPageHash[macchina].ClearCycleErrors(iSetEXE);
					else if(iStringDataLen == 1)
					{
						synoptic.synPageHash[macchina].cycleList.Insert(0,message);
						synoptic.synPageHash[macchina].UpdateCycleErrors(iSetEXE);
					}
					else if(iStringDataLen == 0)
					{
						synoptic.synPageHash[macchina].removeCycleErrors(iTaskNo);
						synoptic.synPageHash[macchina].UpdateCycleErrors(iSetEXE);
					}
				}
				break;
			}
			// The tab switches only for a named machine and only when more than one tab exists.
			if(bring == 1 && macchina != "-1" && synoptic.tab.TabPages.Count>1)
				synoptic.tab.SelectedIndex = synoptic.synPageHash[macchina].TabNumber;

			if (iLog == 1)
			{
				// The monthly binary file lives in the report directory, for example MONTH03.ERR
				// in March, and begins with a double version and an int year.
				string filepath =  RalneVo.ClassLibraries.TpaIni.GetDirReport() + "\\MONTH"+DateTime.Now.Month.ToString("00")+".ERR";
				BinaryWriter stream;
				FileStream fstream;
				if (File.Exists(filepath))
				{
					fstream = new FileStream(filepath,FileMode.Open,FileAccess.Read);
					BinaryReader rd = new BinaryReader(fstream);
					double dvnum = rd.ReadDouble();
					// A file from another year or version is deleted and restarted with a fresh
					// header, so last year's MONTH03.ERR is replaced instead of being appended to.
					if (rd.ReadInt32() != DateTime.Now.Year ||
						dvnum != FILE_ERR_VERSION)
					{
						fstream.Close();
						rd.Close();
						File.Delete(filepath);
						fstream = new FileStream(filepath,FileMode.Create,FileAccess.Write);
						stream = new BinaryWriter(fstream);
						stream.Write(FILE_ERR_VERSION);	
						stream.Write(DateTime.Now.Year);
					}
					fstream.Close();
					rd.Close();
					// Reopened in Append mode so the new record follows the existing header and
					// earlier records.
					fstream = new FileStream(filepath,FileMode.Append,FileAccess.Write);
					stream = new BinaryWriter(fstream);
				}
				else
				{
					fstream = new FileStream(filepath,FileMode.Create,FileAccess.Write);
					stream = new BinaryWriter(fstream);
					stream.Write(FILE_ERR_VERSION);	
					stream.Write(DateTime.Now.Year);
				}
				// Record: timestamp, then a length-prefixed string, then number, task and module.
				// Any command other than 0 is written as "Cycle".
				stream.Write(message.TimeStamp);
				if (iCommand == 0)
					stream.Write("Message");
				else
					stream.Write("Cycle");
				stream.Write(message.messNum);
				stream.Write(message.Task);
				stream.Write(message.Module);
				stream.Close();
				fstream.Close();
			}
		}
		#endregion
	}
    
}
