/*
 * Builds one synoptic page per enabled machine of a line, puts the pages into tabs, and collects
 * messages, cycle errors and system errors for them. Init stores the line, languages and password
 * level, then calls loadMachines. loadMachines creates one shared Module per module number, gives
 * each module an IPC link (new, or borrowed from SynopticOriginale), builds and initialises the
 * pages, and indexes their devices by matrix line. InitMessForm then gives every page a
 * MessageControl whose clear requests come back to ClearErrors. The Add methods push new entries
 * at the head of capped lists and refresh pages or raise updateErrorsNo, and the static page
 * settings must be set before Init.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Collections;
using System.Collections.Generic;

using RalneVo.ClassLibraries;
using RalneVo.DBConf.v2;
using RalneVo.CncInizialization.v2;
using RalneVo.DigitalSynoptic.v2;


namespace BeamBoard
{
	// Id dei messaggi della tabella lingua del sinottico (synLang)
	public enum msg { Msg_Alarm = 0, Msg_PwdInsufficent = 6003 }

	// Finestra delle impostazioni del sinottico (campo settingForm; nessuno la apre)
	public class Synoptic5SettingForm : Form { }

	/// <summary>
	/// Events raised by ClearErrors and updateErrNo; clearErrors_EventHandler is the signature of
	/// the MessageControl.clearErrors event that InitMessForm subscribes to ClearErrors.
	/// </summary>
	public delegate void updateErrorsNo_eventHandler();
	public delegate void ClearAllMessage_eventHandler();
	public delegate void ClearAllErrCycle_eventHandler();
	public delegate void ClearAllError_eventHandler();
	public delegate void clearErrors_EventHandler(Message.MessTypeEnum type);

	/// <summary>
	/// Summary description for Synoptic5.
	/// </summary>
	public class Synoptic5 : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// Total number of system errors summed over all modules, recomputed by updateErrNo;
		/// messages and cycle errors are not counted here.
		/// </summary>
		public int ErrorNumber;

		public const int NUM_DEVICE_MODULE = 128;
		public const int NUM_AXIS_MODULE = 128;
		/// <summary>
		/// Holds the same SynopticPage objects as synPageList, added in the same order by
		/// loadMachines.
		/// </summary>
		public ArrayList synoptics = new ArrayList();

		/// <summary>
		/// Pages in tab order, one per enabled machine; index 0 is the first enabled machine, which
		/// SaveDevicesInList and CompileListDevicesToSave rely on.
		/// </summary>
		public ArrayList synPageList = new ArrayList();
		
		/// <summary>
		/// Cap shared by the Add methods: once a list holds 100 entries, the last (oldest) one is
		/// removed before the new one goes in at index 0, so the count never exceeds 100.
		/// </summary>
		public const int MAX_MESSAGES_INLIST = 100;

		private Color _quoteForeColor = Color.GreenYellow;

		private System.ComponentModel.Container components;
		public Synoptic5SettingForm settingForm;
		private RalneVo.DBConf.v2.Line line;
		public RalneVo.ClassLibraries.TpaLanguage lang;
		public RalneVo.ClassLibraries.TpaLanguage msgLang;

		/// <summary>
		/// Copied into each page when loadMachines creates it; changing PasswordLevel afterwards
		/// does not reach pages already built.
		/// </summary>
		private int passlev;

		public TabControl tab;

		private Font _axisFont = null;
		/// <summary>
		/// Opened in the constructor and handed to every MessageControl by InitMessForm.
		/// </summary>
		public RalneVo.ClassLibraries.TpaLanguage synLang = new RalneVo.ClassLibraries.TpaLanguage();
		/// <summary>
		/// Pages keyed by the machine ID as a string.
		/// </summary>
		public SynPageHash synPageHash = new SynPageHash();
		public MessageForm messForm = new MessageForm();
		/// <summary>
		/// Keyed by module number; machines on the same module share one Module, its errorList and
		/// its devList.
		/// </summary>
		public ModuleHash modHash = new ModuleHash();
		/// <summary>
		/// Description of the most recent system error, or empty after system errors are cleared.
		/// </summary>
		public string LastErrorText = "";

		private bool _digitalAxisFont = false;

		public bool debug = true;
		private bool _AssiInManuale = false;

		/// <summary>
		/// Must be set before Init when AssiInManuale is true, because loadMachines then reuses the
		/// IPC objects of this control's modules.
		/// </summary>
		public Synoptic5 SynopticOriginale = null;

		public bool AG_bFormClosing;

		public BeamMainForm BeamMainForm1;

		public event updateErrorsNo_eventHandler updateErrorsNo;
		public event ClearAllMessage_eventHandler EventClearAllMessage;
		public event ClearAllErrCycle_eventHandler EventClearAllErrCycle;
		public event ClearAllError_eventHandler EventClearAllError;

		public Synoptic5()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			// Loaded at construction so synLang is ready before InitMessForm passes it to the
			// message controls.
			synLang.OpenRead(System.IO.Path.Combine(TpaIni.GetDirLanguage(), "Synoptic.xmlng"));
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.tab = new System.Windows.Forms.TabControl();
			this.SuspendLayout();
			// 
			// tab
			// 
			this.tab.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tab.Location = new System.Drawing.Point(0, 0);
			this.tab.Name = "tab";
			this.tab.SelectedIndex = 0;
			this.tab.Size = new System.Drawing.Size(424, 320);
			this.tab.TabIndex = 0;
			// 
			// Synoptic5
			// 
			this.Controls.Add(this.tab);
			this.Name = "Synoptic5";
			this.Size = new System.Drawing.Size(424, 320);
			this.ResumeLayout(false);

		}
		#endregion
	
		/// <summary>
		/// The setter only updates the field; loadMachines copies the value into each page only at
		/// load time.
		/// </summary>
		public int PasswordLevel
		{
			get
			{
				return this.passlev;
			}
			set
			{
				this.passlev = value;
			}
		}

			
		/// <summary>
		/// Creates a default 8.25 pt font on first read; loadMachines copies it into the static
		/// SynopticPage.AxisFont, so set it before Init.
		/// </summary>
		public Font AxisFont
		{
			get
			{
				if (_axisFont == null)
				{
					_axisFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
				}
				return _axisFont;
			}
			set
			{
				_axisFont = value;
			}
		}

		/// <summary>
		/// Copied into the static SynopticPage.QuoteForeColor during loadMachines, so changes after
		/// Init do not reach the pages.
		/// </summary>
		public Color QuoteForeColor
		{
			get
			{
				return _quoteForeColor;
			}
			set
			{
				_quoteForeColor = value;
			}
		}

		public bool DigitalAxisFont
		{
			get
			{
				return _digitalAxisFont;
			}
			set
			{
				_digitalAxisFont = value;
			}
		}

		/// <summary>
		/// Read by loadMachines. When true, IPC objects are shared from SynopticOriginale and the
		/// page colour follows its panel. When false, each module gets a new IpcSyn and the axis
		/// buttons are hidden.
		/// </summary>
		public bool AssiInManuale
		{
			get
			{
				return _AssiInManuale;
			}
			set
			{
				_AssiInManuale = value;
			}
		}


		/// <summary>
		/// Reads and writes only the first page; it reads false and ignores writes when no page has
		/// been loaded.
		/// </summary>
		public bool SaveDevicesInList
		{
			get
			{
				return (this.synPageList.Count > 0 && ((SynopticPage)this.synPageList[0]).SaveDevicesInList);
			}
			set
			{
				if (this.synPageList.Count > 0)
				{
					((SynopticPage)this.synPageList[0]).SaveDevicesInList = value;
				}
			}
		}

		public List<string> CompileListDevicesToSave()
		{
			if (TpaIni.GetIniStringInSection("TPA", "OffLine", "0").Equals("1"))
			{
				return new List<string>();
			}
			List<string> listDevicesToSave = new List<string>();
			SynopticPage sp = (SynopticPage)this.synPageList[0];
			for (int li = 0; li < sp.digitalSynoptic1.devices.Count; li++)
			{
				DeviceStruct devs = (DeviceStruct)sp.digitalSynoptic1.devices[li];
				if (devs.Device.SaveInList)
				{
					listDevicesToSave.Add(devs.Device.MatrixLine.ToString() + ";" + devs.Value.ToString() + ";");
				}
			}


			for (int li = 0; li < sp.digitalSynoptic1.diagnDevices.Count; li++)
			{
				DeviceStruct devs = (DeviceStruct)sp.digitalSynoptic1.diagnDevices[li];
				if (devs.Device.SaveInList)
				{
					listDevicesToSave.Add(devs.Device.MatrixLine.ToString() + ";" + devs.Value.ToString() + ";");
				}
			}


			for (int li = 0; li < sp.digitalSynoptic1.armDevices.Count; li++)
			{
				DeviceStruct devs = (DeviceStruct)sp.digitalSynoptic1.armDevices[li];
				if (devs.Device.SaveInList)
				{
					listDevicesToSave.Add(devs.Device.MatrixLine.ToString() + ";" + devs.Value.ToString() + ";");
				}
			}

			for (int li = 0; li < sp.digitalSynoptic1.bancoDevices.Count; li++)
			{
				DeviceStruct devs = (DeviceStruct)sp.digitalSynoptic1.bancoDevices[li];
				if (devs.Device.SaveInList)
				{
					listDevicesToSave.Add(devs.Device.MatrixLine.ToString() + ";" + devs.Value.ToString() + ";");
				}
			}

			for (int li = 0; li < sp.digitalSynoptic1.synoptDevices.Count; li++)
			{
				DeviceStruct devs = (DeviceStruct)sp.digitalSynoptic1.synoptDevices[li];
				if (devs.Device.SaveInList)
				{
					listDevicesToSave.Add(devs.Device.MatrixLine.ToString() + ";" + devs.Value.ToString() + ";");
				}
			}

			return listDevicesToSave;

		}



		/// <summary>
		/// Counts only Visible devices across inputs, outputs, flag bits, flag switches and
		/// selectors; loadMachines disables the device view of a page when this is zero.
		/// </summary>
		private int GetNumDivices(RalneVo.DBConf.v2.Machine tmac)
		{
			int numDevices = 0;
			foreach (RalneVo.DBConf.v2.Device dev in tmac.Inputs)
			{
				if (dev.Visible)
				{
					numDevices++;
				}
			}

			foreach (RalneVo.DBConf.v2.Device dev in tmac.Outputs)
			{
				if (dev.Visible)
				{
					numDevices++;
				}
			}

			foreach (RalneVo.DBConf.v2.Device dev in tmac.FlagBits)
			{
				if (dev.Visible)
				{
					numDevices++;
				}
			}

			foreach (RalneVo.DBConf.v2.Device dev in tmac.FlagSwitches)
			{
				if (dev.Visible)
				{
					numDevices++;
				}
			}

			foreach (RalneVo.DBConf.v2.Device dev in tmac.Selectors)
			{
				if (dev.Visible)
				{
					numDevices++;
				}
			}

			return numDevices;
		}

		/// <summary>
		/// Runs once from Init. Any exception is logged with its stack trace and not rethrown, so
		/// the control keeps whatever pages, tabs and modules were built before the failure.
		/// </summary>
		private void loadMachines(ref Panel panelManuale, BeamMainForm BeamMainForm5)
		{
			try
			{
				this.BeamMainForm1 = BeamMainForm5;
				if (this.BeamMainForm1.AG_bDebug) this.BeamMainForm1.Funzioni.ScriveDebug("Synoptic", 1, 0, "loadMachines", "", "", 1, this.BeamMainForm1.AG_sLingua, false);
				foreach (RalneVo.DBConf.v2.Machine mac1 in this.line.Machines.Values)
				{
					// ContainsKey prevents a duplicate key when several enabled machines share a
					// module, leaving a single Module per module number.
					if (mac1.Enabled && !this.modHash.ContainsKey(mac1.Module))
					{
						Module mod = new Module(mac1.Module);
						this.modHash.Add(mac1.Module, mod);
					}
				}
				if (this.BeamMainForm1.AG_bDebug) this.BeamMainForm1.Funzioni.ScriveDebug("Synoptic", 2, 0, "loadMachines", "", "", 1, this.BeamMainForm1.AG_sLingua, false);

				
				
				// Each module gets its own IpcSyn, created with a reference to this control and
				// the module.
				if (this.AssiInManuale == false)
				{
					//CREA UN NUOVO OGGETTO IPCSYN E LO ASSOCIA
					foreach (Module mod in this.modHash.Values)
					{
						mod.ipc = new IpcSyn(this, mod);
					}
				}
				else
				{
					//ASSEGNA LE RISORSE GIà IN USO CHE NEL CASO DI SYNOPTIC COME FINESTRA IL PRIMO GIà CE L'HAI QUINDI RISPARMIO RISORSE
					foreach (Module mod in this.modHash.Values)
					{
						// Matches modules by modNum against the original control; a module with no
						// match is not assigned an ipc here.
						foreach (Module modorig in this.SynopticOriginale.modHash.Values)
						{
							if (modorig.modNum == mod.modNum)
							{
								mod.ipc = modorig.ipc;
							}
						}
					}	
				}

				if (this.BeamMainForm1.AG_bDebug) this.BeamMainForm1.Funzioni.ScriveDebug("Synoptic", 3, 0, "loadMachines", "", "", 1, this.BeamMainForm1.AG_sLingua, false);
				// These are static, so they apply to every page and must be set before the first
				// SynopticPage is constructed.
				SynopticPage.AxisFont=this.AxisFont;
				SynopticPage.DigitalAxisFont=this.DigitalAxisFont;
				SynopticPage.AssiInManuale =this.AssiInManuale;
				SynopticPage.QuoteForeColor = this.QuoteForeColor;
				SynopticPage syn = null;
				int tabNum = 0;
				
				foreach (RalneVo.DBConf.v2.Machine mac in line.Machines.Values)
				{
					if (this.BeamMainForm1.AG_bDebug) this.BeamMainForm1.Funzioni.ScriveDebug("Synoptic", 4, 0, "loadMachines", "", "", 1, this.BeamMainForm1.AG_sLingua, false);
					if (mac.Enabled)
					{
						if (this.BeamMainForm1.AG_bDebug) this.BeamMainForm1.Funzioni.ScriveDebug("Synoptic", 5, 0, "loadMachines", "", "", 1, this.BeamMainForm1.AG_sLingua, false);
						int devNum = GetNumDivices(mac);
						if (this.BeamMainForm1.AG_bDebug) this.BeamMainForm1.Funzioni.ScriveDebug("Synoptic", 6, 0, "loadMachines", "", "", 1, this.BeamMainForm1.AG_sLingua, false);
						// tabNum counts only enabled machines, so a page's number matches its
						// position among the tabs and in synPageList.
						syn = new SynopticPage(this, tabNum);
						if (this.BeamMainForm1.AG_bDebug) this.BeamMainForm1.Funzioni.ScriveDebug("Synoptic", 7, 0, "loadMachines", "", "", 1, this.BeamMainForm1.AG_sLingua, false);
						syn.panelManuale = panelManuale;
						syn.PasswordLevel = this.passlev;
						if (this.BeamMainForm1.AG_bDebug) this.BeamMainForm1.Funzioni.ScriveDebug("Synoptic", 8, 0, "loadMachines", "", "", 1, this.BeamMainForm1.AG_sLingua, false);
						tabNum ++;
						this.synPageHash.Add(mac.ID.ToString(), syn);
						if (this.BeamMainForm1.AG_bDebug) this.BeamMainForm1.Funzioni.ScriveDebug("Synoptic", 9, 0, "loadMachines", "", "", 1, this.BeamMainForm1.AG_sLingua, false);
						this.synPageList.Add(syn);

						if (this.BeamMainForm1.AG_bDebug) this.BeamMainForm1.Funzioni.ScriveDebug("Synoptic", 10, 0, "loadMachines", "", "", 1, this.BeamMainForm1.AG_sLingua, false);
						// Init fills the digitalSynoptic1 device collections that the device loops
						// and CompileListDevicesToSave read, so it must run before them.
						syn.Init(mac, this.lang, modHash[mac.Module], devNum, BeamMainForm1);
						if (this.BeamMainForm1.AG_bDebug) this.BeamMainForm1.Funzioni.ScriveDebug("Synoptic", 11, 0, "loadMachines", "", "", 1, this.BeamMainForm1.AG_sLingua, false);

						syn.digitalSynoptic1.TabVerticalPosition = line.DigSynVerticalTab;
						syn.digitalSynoptic1.UseTabImage = line.UseTabImage;
						syn.digitalSynoptic1.ApplyImageTab();
						if (this.BeamMainForm1.AG_bDebug) this.BeamMainForm1.Funzioni.ScriveDebug("Synoptic", 12, 0, "loadMachines", "", "", 1, this.BeamMainForm1.AG_sLingua, false);
						
						if (this.AssiInManuale == true)
						{
							syn.digitalSynoptic1.BackColor = syn.panel.BackColor;
						}
						else
						{
							// Starts at index 1, leaving the first child control visible; the cast
							// assumes every later child is a ButtonX.
							for (int i = 1; i < syn.digitalSynoptic1.Controls.Count; i++)
							{ //tolgo visualizzazione assi
								((DevComponents.DotNetBar.ButtonX)syn.digitalSynoptic1.Controls[i]).Visible = false;
							}
						}

						if (this.BeamMainForm1.AG_bDebug) this.BeamMainForm1.Funzioni.ScriveDebug("Synoptic", 13, 0, "loadMachines", "", "", 1, this.BeamMainForm1.AG_sLingua, false);
						this.synoptics.Add(syn);
						if (this.BeamMainForm1.AG_bDebug) this.BeamMainForm1.Funzioni.ScriveDebug("Synoptic", 14, 0, "loadMachines", "", "", 1, this.BeamMainForm1.AG_sLingua, false);
						foreach (DeviceStruct dev in syn.digitalSynoptic1.devices)
						{
							modHash[mac.Module].devList[dev.Device.MatrixLine-1].Add(dev);
						}

						foreach (DeviceStruct dev in syn.digitalSynoptic1.diagnDevices)
						{
							modHash[mac.Module].devList[dev.Device.MatrixLine-1].Add(dev);
						}

						foreach (DeviceStruct dev in syn.digitalSynoptic1.synoptDevices)
						{
							modHash[mac.Module].devList[dev.Device.MatrixLine-1].Add(dev);
						}

						foreach (DeviceStruct dev in syn.digitalSynoptic1.armDevices)
						{
							modHash[mac.Module].devList[dev.Device.MatrixLine-1].Add(dev);
						}

						foreach (DeviceStruct dev in syn.digitalSynoptic1.bancoDevices)
						{
							modHash[mac.Module].devList[dev.Device.MatrixLine-1].Add(dev);
						}

						if (this.BeamMainForm1.AG_bDebug) this.BeamMainForm1.Funzioni.ScriveDebug("Synoptic", 15, 0, "loadMachines", "", "", 1, this.BeamMainForm1.AG_sLingua, false);
						if (mac != null)
						{
							TabPage tp=new TabPage(mac.Message);
							if (this.BeamMainForm1.AG_bDebug) this.BeamMainForm1.Funzioni.ScriveDebug("Synoptic", 16, 0, "loadMachines", "", "", 1, this.BeamMainForm1.AG_sLingua, false);
							this.tab.TabPages.Add(tp);
							if (this.BeamMainForm1.AG_bDebug) this.BeamMainForm1.Funzioni.ScriveDebug("Synoptic", 17, 0, "loadMachines", "", "", 1, this.BeamMainForm1.AG_sLingua, false);
							tp.Controls.Add(syn);
							if (this.BeamMainForm1.AG_bDebug) this.BeamMainForm1.Funzioni.ScriveDebug("Synoptic", 18, 0, "loadMachines", "", "", 1, this.BeamMainForm1.AG_sLingua, false);
							syn.Dock = DockStyle.Fill;
						}
						if (this.BeamMainForm1.AG_bDebug) this.BeamMainForm1.Funzioni.ScriveDebug("Synoptic", 19, 0, "loadMachines", "", "", 1, this.BeamMainForm1.AG_sLingua, false);
						// With no visible devices, the device view of this page is disabled.
						if (devNum == 0)
						{
							syn.DisableDevicesView();
						}
						if (this.BeamMainForm1.AG_bDebug) this.BeamMainForm1.Funzioni.ScriveDebug("Synoptic", 20, 0, "loadMachines", "", "", 1, this.BeamMainForm1.AG_sLingua, false);
					}
				}
				if (this.BeamMainForm1.AG_bDebug) this.BeamMainForm1.Funzioni.ScriveDebug("Synoptic", 21, 0, "loadMachines", "", "", 1, this.BeamMainForm1.AG_sLingua, false);
				// With only one tab, the tab control is dropped and the single page, which is the
				// last one created, is hosted directly.
				if (this.tab.TabPages.Count == 1 && syn != null)
				{
					this.Controls.Remove(this.tab);
					this.Controls.Add(syn);
				}

				messForm.Font = this.BeamMainForm1.AG_fontBarraMessaggi;;
				if (this.BeamMainForm1.AG_bDebug) this.BeamMainForm1.Funzioni.ScriveDebug("Synoptic", 22, 0, "loadMachines", "", "", 1, this.BeamMainForm1.AG_sLingua, false);
				// Must run after all pages exist, because it iterates synPageList to build one
				// message tab per page.
				InitMessForm();
				if (this.BeamMainForm1.AG_bDebug) this.BeamMainForm1.Funzioni.ScriveDebug("Synoptic", 23, 0, "loadMachines", "", "", 1, this.BeamMainForm1.AG_sLingua, false);
			}
			catch (Exception exe1)
			{
                this.BeamMainForm1.Funzioni.ScriveDebug("Synoptic", 1, 0, "loadMachines-" + exe1.Message.ToString() + exe1.StackTrace.ToString(), "", "", 0, this.BeamMainForm1.AG_sLingua, false);
			}
		}

		/// <summary>
		/// Handles clear requests from the MessageControls. Messages and cycle errors are cleared
		/// on each page and their event is raised. System errors are cleared in every module's
		/// errorList, then updateErrNo("") resets the count and LastErrorText before
		/// EventClearAllError fires. Any other type is ignored.
		/// </summary>
		private void ClearErrors(Message.MessTypeEnum type)
		{
			switch (type)
			{
				case Message.MessTypeEnum.Message:
					foreach (Object syn in this.synPageList)
					{
						((SynopticPage)syn).ClearAllErrors(type);
					}
					if (this.EventClearAllMessage != null)
					{
						this.EventClearAllMessage();
					}
					break;
				case Message.MessTypeEnum.CycleError:
					foreach (Object syn in this.synPageList)
					{
						((SynopticPage)syn).ClearAllErrors(type);
					}
					if (this.EventClearAllErrCycle != null)
					{
						this.EventClearAllErrCycle();
					}
					break;
				case Message.MessTypeEnum.SystemError:
					foreach (Module mod in modHash.Values)
					{
						mod.errorList.Clear();
					}
					updateErrNo("");
					if (EventClearAllError != null)
					{
						EventClearAllError();
					}
					break;
			}
		}


		/// <summary>
		/// Adds up errorList counts over all modules; for example, modules holding 3 and 5 errors
		/// give ErrorNumber 8. It then stores the text and notifies listeners.
		/// </summary>
		private void updateErrNo(string errorDescription)
		{
			int errNo = 0;
			foreach (Module mod in modHash.Values)
			{
				errNo += mod.errorList.Count;
			}
			this.ErrorNumber = errNo;
			this.LastErrorText = errorDescription;
			if (this.updateErrorsNo != null)
			{
				this.updateErrorsNo();
			}
		}

		/// <summary>
		/// Newest error goes to index 0. At 100 entries, index 99 is dropped first, so the list
		/// stays at 100. The module's error count is then refreshed.
		/// </summary>
		public void AddSystemError(Int32 module, Int32 nErrorId, string description, string task)
		{
			if (this.modHash[module].errorList.Count >= MAX_MESSAGES_INLIST)
			{
				this.modHash[module].errorList.RemoveAt(this.modHash[module].errorList.Count - 1);
			}
			Message mess = new Message();
			mess.message = description;
			mess.messNum = nErrorId;
			mess.task = task;
			mess.module = module;
			modHash[module].errorList.Insert(0, mess);
			updateErrNo(description);
		}

		/// <summary>
		/// A pos of 0 is turned into 1, so positions start at 1. The same Message object is
		/// inserted into every page whose module matches, so machines sharing a module each show
		/// it.
		/// </summary>
		public void AddCycleError(Int32 module, Int32 nErrorId, string description, string task, int pos, string device)
		{
			Message mess = new Message();
			mess.message = description;
			mess.messNum = nErrorId;
			mess.task = task;
			mess.module = module;
			mess.device = device;
			if (pos == 0)
			{
				pos = 1;
			}
			mess.pos = pos;

			foreach (SynopticPage syn in this.synPageList)
			{
				if (syn.mod.modNum == module)
				{
					if (syn.cycleList.Count >= MAX_MESSAGES_INLIST)
					{
						syn.cycleList.RemoveAt(syn.cycleList.Count - 1);
					}
					syn.cycleList.Insert(0, mess);
					syn.UpdateCycleErrors(pos);
				}
			}
		}


		/// <summary>
		/// Works like AddCycleError but fills messList and refreshes through UpdateMessages.
		/// </summary>
		public void AddMessage(Int32 module, Int32 nErrorId, string description, string task, int pos, string device)
		{			
			Message mess = new Message();
			mess.message = description;
			mess.messNum = nErrorId;
			mess.task = task;
			mess.module = module;
			mess.device = device;
			if (pos == 0)
			{
				pos = 1;
			}
			mess.pos = pos;

			foreach (SynopticPage syn in this.synPageList)
			{
				if (syn.mod.modNum == module)
				{
					if (syn.messList.Count >= MAX_MESSAGES_INLIST)
					{
						syn.messList.RemoveAt(syn.messList.Count - 1);
					}
					syn.messList.Insert(0, mess);
					syn.UpdateMessages(pos);
				}
			}
		}

		/// <summary>
		/// Creates one MessageControl per page from that page's message and cycle lists and its
		/// module's errorList. Pages on the same module receive the same errorList object.
		/// </summary>
		public void InitMessForm()
		{
			MessageControl mc = null;
			foreach (SynopticPage syn in this.synPageList)
			{
				mc = new MessageControl(syn.messList, syn.cycleList, this.modHash[syn.machine.Module].errorList, this.synLang, BeamMainForm1);
				// Routes the control's clear actions back to ClearErrors, which clears all pages
				// or modules, not only this one.
				mc.clearErrors += new BeamBoard.clearErrors_EventHandler(this.ClearErrors);
				syn.MessPage = mc;
				TabPage tp = new TabPage(syn.machine.Message);
				this.messForm.tab.TabPages.Add(tp);
				tp.Controls.Add(mc);
				mc.Dock = DockStyle.Fill;
			}
			// With a single page, the message form shows that page's control directly instead of a
			// one-tab control.
			if (messForm.tab.TabPages.Count == 1 && mc != null)
			{
				messForm.Controls.Remove(messForm.tab);
				messForm.Controls.Add(mc);
			}
		}

		/// <summary>
		/// Stores the line, languages and password level first, because loadMachines reads all of
		/// them. Call it once, after setting the static page options and, for the shared-IPC case,
		/// SynopticOriginale.
		/// </summary>
		public void Init(RalneVo.DBConf.v2.Line line, RalneVo.ClassLibraries.TpaLanguage lang, RalneVo.ClassLibraries.TpaLanguage msgLang, int pswLevel, ref Panel panelManuale, BeamMainForm BeamMainForm1)
		{
			this.line=line;
			this.lang=lang;
			this.msgLang=msgLang;
			this.passlev=pswLevel;
			this.loadMachines(ref panelManuale, BeamMainForm1);
		}
	}
}
