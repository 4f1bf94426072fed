/*
 * Builds one IpcModule per distinct machine module found in the loaded production line and then
 * handles those modules as a group. The constructor fills the module map once. After that, the
 * properties report the module count and a snapshot of each module's number and state. DebugActive
 * passes its flag to every module, and the lock methods lock every module except one or unlock
 * them all.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Forms;
using System.Timers;

using RalneVo.DBConf.v2;
using RalneVo.OptiCutter.v2;

using Timer = System.Timers.Timer;

namespace Optimizer
{
	#region IpcManager
	//================================================================================
	public class IpcManager
	{
		#region enums

		#endregion

		#region structs
		//================================================================================
		public struct ModuleInfo
		{
			/// <summary>
			/// ModuleInfo is a struct, so each entry added to the ArrayList is a boxed copy, and
			/// editing it never changes the module.
			/// </summary>
			private int _module;
			public int Module { get { return _module; } set { _module = value; } }

			private string _state;
			public string State { get { return _state; } set { _state = value; } }
		}
		#endregion

		#region fields
		// Dimesione del dictionary
		private const int MAX_MODULE = 16;

		private bool _debug;

		/// <summary>
		/// Keyed by module number, so each module is held at most once; MAX_MODULE only sets the
		/// initial capacity and does not cap the count.
		/// </summary>
		private Dictionary<int, IpcModule> _modules = new Dictionary<int, IpcModule>( MAX_MODULE );
		#endregion
		
		#region properties
		public int ConnectedModules { get { return _modules.Count; } }

		//================================================================================
		public bool DebugActive
		{
			get { return _debug; }
			set
			{
				_debug = value;
				foreach( IpcModule ipcModule in _modules.Values )
					ipcModule.DebugActive = _debug;
			}
		}

		//================================================================================
		public ArrayList ModulesInfo
		{
			get
			{
				ArrayList info = new ArrayList( _modules.Count );
				foreach( IpcModule ipcModule in _modules.Values )
				{
					ModuleInfo current = new ModuleInfo();
					current.Module = ipcModule.Module;
					// State is stored as text at snapshot time, so later state changes in the
					// module are not reflected here.
					current.State = ipcModule.State.ToString();
					info.Add( current );
				}

				return info;
			}
		}

		#endregion

		#region methods
		// Costruttore
		//================================================================================
		public IpcManager( ElaCutter ElabCustom, ProgramInfo PgmInfo )
		{
			Line myLine = new Line();
			myLine.Load();

			// Several machines can share one module number; only the first machine with that
			// number creates an IpcModule, and the rest are skipped.
			foreach( Machine mach in myLine.Machines.Values )
			{
				// Eseguo un controllo sul modulo
				if( !_modules.ContainsKey( mach.Module ) )
				{
					IpcModule module = new IpcModule( mach.Module, this, ElabCustom, PgmInfo );
					_modules.Add( mach.Module, module );
				}
			}
		}

		#region Gestione disconnessione

		//================================================================================
		public void LockOtherModules( int numModule )
		{
			// The module numbered numModule is left untouched; if no module has that number, every
			// module gets locked.
			foreach( IpcModule module in _modules.Values )
				if( module.Module != numModule )
					module.LockModule();
		}
		
		//================================================================================
		public void UnlockModules()
		{
			foreach( IpcModule module in _modules.Values )
				module.UnlockModule();
		}

		#endregion

		#endregion
	}
	#endregion
}
