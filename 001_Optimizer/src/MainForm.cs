/*
 * Main window of the optimizer service: initialises the cutting-sequence engine, serves one IpcModule
 * per machine module of the line, lists the modules and opens their info window. It closes when the
 * CNC program sends it "Close".
 */
using System;
using System.Windows.Forms;

using RalneVo.ClassLibraries;
using RalneVo.OptiCutter.v2;

namespace Optimizer
{
	public class MainForm : Form
	{
		private ElaCutter _cutter;
		private IpcManager _ipcManager;
		private ListBox _lstModules = new ListBox();
		private Button _btnModuleInfo = new Button();
		private SinglePrgCommunication _communication = new SinglePrgCommunication();
		private Timer _timerMessages = new Timer();

		public MainForm()
		{
			Text = "Optimizer";
			_btnModuleInfo.Text = "Module info";
			_btnModuleInfo.Dock = DockStyle.Bottom;
			_btnModuleInfo.Click += new EventHandler( btnModuleInfo_Click );
			_lstModules.Dock = DockStyle.Fill;
			Controls.Add( _lstModules );
			Controls.Add( _btnModuleInfo );

			string msgError = string.Empty;
			_cutter = new ElaCutter();
			if( _cutter.Inizializza( ref msgError ) != ElaCutter.ERR_ELA_NO_ERROR )
				_lstModules.Items.Add( msgError );

			_ipcManager = new IpcManager( _cutter, new ProgramInfo() );
			foreach( IpcManager.ModuleInfo info in _ipcManager.ModulesInfo )
				_lstModules.Items.Add( "Module " + info.Module + ": " + info.State );

			_communication.ProgramName = Application.ExecutablePath;
			_communication.MessageReceived += new Action<string>( communication_MessageReceived );
			_timerMessages.Interval = 200;
			_timerMessages.Tick += delegate { _communication.Check(); };
			_timerMessages.Enabled = true;
		}

		private void communication_MessageReceived( string message )
		{
			if( message == "Close" )
				Close();
		}

		private void btnModuleInfo_Click( object sender, EventArgs e )
		{
			new ModuleInfoForm( _ipcManager ).Show( this );
		}
	}
}
