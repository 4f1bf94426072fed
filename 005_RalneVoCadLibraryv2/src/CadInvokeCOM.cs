/*
 * Wraps one late-bound object and calls its methods and properties through reflection; instead of
 * the object it can hold a ResourceManager over an assembly's resources. The object is created
 * either from a COM ProgID or from a type named "<assembly>.<type>" inside an assembly. The
 * constructors call InvokeCOM, which tries the file path, then the assembly name, then a COM
 * ProgID, and stops at the first that gives an instance. Failures are stored in ErrorMessage and
 * SourceMessage and are not thrown. The Map and Remove methods link and unlink this wrapper's
 * events and the object's same-named events by reflection. DestroyCOM, which the finalizer also
 * runs, undoes the mappings, calls the object's Destroy method and releases the reference.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;
using System.Reflection;
using System.Resources;
using System.IO;

namespace RalneVo.CadLibrary.v2
{
	public sealed class CadInvokeCOM
	{
		/// <summary>
		/// With an empty type name, MethodPath returns at once. With a type name, it loads from the
		/// file like Method, but if that fails it stops before the Assembly.Load and ProgID
		/// fallbacks.
		/// </summary>
		public enum CadInvoke : short { Method = 0, ResourceStrings = 1, ResourceBitmaps = 2, MethodPath = 3 }

		#region "Események..."

		public delegate void ComEventDelegate(string sValue);

		public event ComEventDelegate EventToClient;
		/// <summary>
		/// The null-conditional call makes raising the event with no subscribers a no-op.
		/// </summary>
		private void OnEventToClient(string sValue)
		{
            EventToClient?.Invoke(sValue);
		}

		public event ComEventDelegate EventFromClient;
		/// <summary>
		/// MapEventFromClient finds this method by its name through reflection, so renaming it
		/// makes that mapping return false.
		/// </summary>
		public void OnEventFromClient(string sValue)
		{
            EventFromClient?.Invoke(sValue);
		}
		#endregion

		private Type _objtype;
		private string _objprogid;
		private string _assemblyname;

		/// <summary>
		/// Null whenever creation failed, in resource mode, and after DestroyCOM; every Invoke
		/// method checks it and returns null.
		/// </summary>
		private object _objinstance;
		private bool isSigned = false;
		private bool isTpa_Signed = false;

		private string _nParent = String.Empty;

		private bool _mappedEventToClient = false;
		private bool _mappedEventFromClient = false;

		private string _exMessage = String.Empty;
		private string _exSource = String.Empty;

		private ResourceManager rmResource;

		/// <summary>
		/// Holds the key bytes only while the signature is checked; every exit path of InvokeCOM
		/// sets these back to null.
		/// </summary>
		private byte[] pKey;
		private byte[] pKeyToken;

		#region  Konstruktorok / Destruktorok 

		/// <summary>
		/// When the ProgID is not registered, GetTypeFromProgID gives null and
		/// Activator.CreateInstance throws. The message is then recorded and Instance stays null.
		/// </summary>
		public CadInvokeCOM(string ProgId)
		{
			_nParent = String.Empty;
			_exMessage = String.Empty;
			_exSource = String.Empty;

			try
			{
				_objprogid = ProgId;
				_objtype = Type.GetTypeFromProgID(_objprogid);
				_objinstance = Activator.CreateInstance(_objtype);
			}
			catch (Exception eProba)
			{
				_exMessage = eProba.Message;
				_exSource = eProba.Source;
			}
		}

		public CadInvokeCOM(string pathName, string typeName)
		{
			_nParent = String.Empty;
			_exMessage = String.Empty;
			_exSource = String.Empty;

			InvokeCOM(pathName, typeName, CadInvoke.Method);
		}

		public CadInvokeCOM(string pathName, string typeName, CadInvoke bMode)
		{
			_nParent = String.Empty;
			_exMessage = String.Empty;
			_exSource = String.Empty;

			InvokeCOM(pathName, typeName, bMode);
		}

		/// <summary>
		/// Cleanup therefore also runs on the finalizer thread for wrappers that were never
		/// destroyed explicitly.
		/// </summary>
		~CadInvokeCOM()
		{
			DestroyCOM();
		}
		#endregion

		#region "Get / Set Procedures"

		public object Instance
		{
			get
			{
				return _objinstance;
			}
		}

		public string ErrorMessage
		{
			get
			{
				return _exMessage;
			}
		}

		public string SourceMessage
		{
			get
			{
				return _exSource;
			}
		}

		public string nameParent
		{
			get
			{
				return _nParent;
			}
			set
			{
				_nParent = value;
			}
		}

		/// <summary>
		/// Returns false without an instance even when the flag is still set. Resource mode never
		/// sets the flag.
		/// </summary>
		public bool Signed
		{
			get
			{
				if (_objinstance == null)
				{
					return false;
				}
				else
				{
					return isSigned;
				}
			}
		}

		public bool SignedTPA
		{
			get
			{
				if (_objinstance == null)
				{
					return false;
				}
				else
				{
					return isTpa_Signed;
				}
			}
		}

		public ResourceManager ResInstance
		{
			get
			{
				return rmResource;
			}
		}

		#endregion

		/// <summary>
		/// Succeeds only if the wrapped type declares an EventToClient event with at least one
		/// subscriber and its signature fits OnEventFromClient. CreateDelegate throws on a
		/// mismatch, and the outer catch turns that into false. Only then is
		/// CadInvokeCOM_EventFromClient attached to this wrapper's own EventFromClient.
		/// </summary>
		public bool MapEventFromClient()
		{
			if (_mappedEventFromClient == true) // Már regisztrálva van az Event
			{
				return true;
			}
			else
			{
				if (_objtype == null || _objinstance == null) // Nem létezik a példányosítás
				{
					return false;
				}
				string cEvent = "EventToClient";
				string cEventToken = "OnEventFromClient";

				_mappedEventFromClient = false;

				try
				{
					// Looks up the event on the wrapped object's type, which is different from
					// this class's own EventToClient.
					EventInfo eventInfo = _objtype.GetEvent(cEvent, BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public);
					if (eventInfo == null)
					{
						return false;
					}
					MethodInfo handler = this.GetType().GetMethod(cEventToken, BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public);
					if (handler == null)
					{
						return false;
					}
					Delegate d = Delegate.CreateDelegate(eventInfo.EventHandlerType, this, handler);
					if (d == null)
					{
						return false;
					}
					// Ellenőrizzük, hogy az Event tartalmaz-e érvényes feliratkozott metódusokat
					if (_objtype.GetField(cEvent, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance) != null)
					{
						try
						{
							// A backing field that is not a delegate makes the cast throw, and the
							// inner catch returns false.
							MulticastDelegate mEvent = (MulticastDelegate)_objtype.GetField(cEvent, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance).GetValue(_objinstance);

							if (mEvent == null)
							{
								return false;
							}
							if (mEvent.GetInvocationList() == null || mEvent.GetInvocationList().GetLength(0) == 0)
							{
								return false;
							}
						}
						catch
						{
							return false;
						}
					}
					else
					{
						// No field has the event's name, so any instance field that holds a
						// non-empty delegate counts as a subscriber. A field holding a string, for
						// example, fails the cast and is skipped.
						bool isEvent = false;
						foreach (FieldInfo f in _objtype.GetFields(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance))
						{
							try
							{
								MulticastDelegate mEvent = (MulticastDelegate)f.GetValue(_objinstance);
								if (mEvent == null)
								{
									continue;
								}
								if (mEvent.GetInvocationList() == null || mEvent.GetInvocationList().GetLength(0) == 0)
								{
									continue;
								}
							}
							catch
							{
								continue;
							}
							isEvent = true;
							break;
						}
						if (isEvent == false)
						{
							return false;
						}
					}
					// From now on, a call to OnEventFromClient on this wrapper reaches
					// CadInvokeCOM_EventFromClient, which passes the value to the wrapped object's
					// EventToClient subscribers.
					EventFromClient += CadInvokeCOM_EventFromClient;
					_mappedEventFromClient = true;
				}
				catch (Exception Ex)
				{

				}
				return _mappedEventFromClient;
			}
		}

		/// <summary>
		/// Attaches CadInvokeCOM_EventFromClient to the wrapped object's EventFromClient event. The
		/// forwarding only passes values on once MapEventFromClient has also succeeded, because the
		/// handler checks _mappedEventFromClient.
		/// </summary>
		public bool MapEventToClient()
		{
			if (_mappedEventToClient == true) // Már regisztrálva van az Event
			{
				return true;
			}
			else
			{
				if (_objtype == null || _objinstance == null) // Nem létezik a példányosítás
				{
					return false;
				}
				string cEvent = "EventFromClient";
				string cEventToken = "CadInvokeCOM_EventFromClient";

				_mappedEventToClient = false;
				try
				{
					EventInfo eventInfo = _objtype.GetEvent(cEvent, BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public);
					if (eventInfo == null)
					{
						return false;
					}
					// Only NonPublic | Instance is searched, which matches the handler's private
					// declaration.
					MethodInfo handler = this.GetType().GetMethod(cEventToken, BindingFlags.NonPublic | BindingFlags.Instance);
					if (handler == null)
					{
						return false;
					}
					Delegate d = Delegate.CreateDelegate(eventInfo.EventHandlerType, this, handler);
					if (d != null)
					{
						eventInfo.AddEventHandler(_objinstance, d);
					}
					// The flag is set even when no handler was added, so a second call returns
					// true at once.
					_mappedEventToClient = true;
				}
				catch (Exception eProba)
				{
					return false;
				}
				return _mappedEventToClient;
			}
		}

		public void RemoveEventFromClient()
		{
			if (_mappedEventFromClient == false)
			{
				return;
			}
			EventFromClient -= CadInvokeCOM_EventFromClient;
			_mappedEventFromClient = false;
		}

		/// <summary>
		/// The flag is cleared before the instance check, so a later MapEventToClient registers the
		/// handler again even if nothing could be detached here.
		/// </summary>
		public void RemoveEventToClient()
		{
			if (_mappedEventToClient == false)
			{
				return;
			}
			_mappedEventToClient = false;

			if (_objtype == null || _objinstance == null)
			{
				return;
			}

			string cEvent = "EventFromClient";
			string cEventToken = "CadInvokeCOM_EventFromClient";
			try
			{
				// Without BindingFlags this finds public events only. A non-public EventFromClient
				// that MapEventToClient attached to is not found here.
				EventInfo eventInfo = _objtype.GetEvent(cEvent);
				if (eventInfo == null)
				{
					return;
				}
				MethodInfo handler = this.GetType().GetMethod(cEventToken, BindingFlags.NonPublic | BindingFlags.Instance);
				if (handler == null)
				{
					return;
				}
				// Builds a new delegate over the same target and method. Delegates with equal
				// target and method compare equal, which lets RemoveEventHandler match the one
				// that was added.
				Delegate d = Delegate.CreateDelegate(eventInfo.EventHandlerType, this, handler);
				if (d != null)
				{
					eventInfo.RemoveEventHandler(_objinstance, d);
				}
			}
			catch (Exception eProba)
			{

			}
		}

		private void RemoveAllEvent()
		{
			RemoveEventFromClient();
			RemoveEventToClient();
		}

		/// <summary>
		/// Each subscriber is called on its own through reflection, and its exceptions are
		/// swallowed, so one failing handler does not stop the rest.
		/// </summary>
		private void CadInvokeCOM_EventFromClient(string sValue)
		{
			if (_objtype == null || _objinstance == null)
			{
				return;
			}
			if (_mappedEventFromClient == false)
			{
				return;
			}
			try
			{
				EventInfo eventInfo = _objtype.GetEvent("EventToClient", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public);
				// Ellenőrizzük, hogy az Event tartalmaz-e érvényes feliratkozott metódusokat
				if (_objtype.GetField("EventToClient", BindingFlags.NonPublic | BindingFlags.Instance) != null)
				{
					try
					{
						MulticastDelegate mEvent = (MulticastDelegate)_objtype.GetField("EventToClient", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(_objinstance);
						if (mEvent != null)
						{
							foreach (Delegate d in mEvent.GetInvocationList())
							{
								try
								{
									d.Method.Invoke(d.Target, new Object[] { sValue });
								}
								catch
								{
								}
							}
						}
					}
					catch
					{
					}
				}
				else
				{
					// The fallback calls every instance field that holds a non-empty delegate with
					// sValue, not only the one behind EventToClient.
					foreach (FieldInfo f in _objtype.GetFields(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance))
					{
						try
						{
							MulticastDelegate mEvent = (MulticastDelegate)f.GetValue(_objinstance);
							if (mEvent == null)
							{
								continue;
							}
							if (mEvent.GetInvocationList() == null || mEvent.GetInvocationList().GetLength(0) == 0)
							{
								continue;
							}
							foreach (Delegate d in mEvent.GetInvocationList())
							{
								try
								{
									d.Method.Invoke(d.Target, new Object[] { sValue });
								}
								catch
								{
								}
							}
						}
						catch
						{
						}
					}
				}
			}
			catch (Exception eProba)
			{
			}
		}
		#region  Construct and Destruct Procedures

		/// <summary>
		/// The order matters. Events are removed first, and the Destroy call comes next, because
		/// both need _objtype and the instance. After _objtype is cleared, any further Invoke
		/// returns null.
		/// </summary>
		public void DestroyCOM()
		{
			RemoveAllEvent();
			InvokeCOMMethod("Destroy", null);

			_objtype = null;

			if (_objinstance != null)
			{
				try
				{
					// Calls ReleaseComObject up to 11 times and stops once the count reaches 0.
					// For a managed object that is not a COM object, the call throws, and finally
					// still nulls the instance.
					for (int sleepCount = 0; sleepCount <= 10; sleepCount += 1)
					{
						if (_objinstance == null || Marshal.ReleaseComObject(_objinstance) == 0)
						{
							break;
						}
					}
				}
				catch
				{

				}
				finally
				{
					_objinstance = null;
				}
			}
			rmResource = null;
			isSigned = false;
			isTpa_Signed = false;
		}
		#endregion

		#region Invoke methods...

		/// <summary>
		/// A void method and a failed call both return null, so the result cannot tell them apart.
		/// </summary>
		public object InvokeCOMMethod(string method, object[] args, ParameterModifier[] mods)
		{
			if (_objtype == null || _objinstance == null)
			{
				return null;
			}
			try
			{
				return _objtype.InvokeMember(method, BindingFlags.InvokeMethod, null, _objinstance, args, mods, null, null);
			}
			catch (Exception Ex)
			{
				return null;
			}
		}

		public object InvokeCOMMethod(string method, object[] args)
		{
			if (_objtype == null || _objinstance == null)
			{
				return null;
			}
			try
			{
				return _objtype.InvokeMember(method, BindingFlags.InvokeMethod, null, _objinstance, args);
			}
			catch
			{
				return null;
			}
		}

		public object InvokeCOMGetProperty(string method)
		{
			if (_objtype == null || _objinstance == null)
			{
				return null;
			}
			try
			{
				// GetField is combined with GetProperty, so a public field of that name is read as
				// well.
				return _objtype.InvokeMember(method, BindingFlags.GetProperty | BindingFlags.GetField, null, _objinstance, null, null, null, null);
			}
			catch
			{
				return null;
			}
		}

		public object InvokeCOMSetProperty(string method, object[] args)
		{
			if (_objtype == null || _objinstance == null)
			{
				return null;
			}
			try
			{
				return _objtype.InvokeMember(method, BindingFlags.SetProperty, null, _objinstance, args, null, null, null);
			}
			catch
			{
				return null;
			}
		}
		#endregion

		/// <summary>
		/// Returns "" when there is no ResourceManager or the lookup throws. For a name that is
		/// missing, the result is whatever ResourceManager.GetString gives, which is null.
		/// </summary>
		public string GetString(string name)
		{
			if (ResInstance == null)
			{
				return "";
			}
			try
			{
				return ResInstance.GetString(name);
			}
			catch
			{

			}
			return "";
		}

		#region "Private Procedures"
		/// <summary>
		/// Resets the key state and errors, then builds the type name and tries each way of loading
		/// in turn.
		/// </summary>
		private void InvokeCOM(string pathName, string typeName, CadInvoke bMode)
		{
			_exMessage = String.Empty;
			_exSource = String.Empty;

			pKey = null;
			pKeyToken = null;

			if (String.IsNullOrEmpty(pathName))
			{
				return;
			}
			// An empty type name is allowed only in the resource modes, which default to
			// "resStrings" or "resBitmaps". In Method or MethodPath mode, an empty type name
			// leaves everything unset.
			string cMyType = typeName;
			if (String.IsNullOrEmpty(typeName))
			{
				if (bMode == CadInvoke.ResourceStrings)
				{
					cMyType = "resStrings";
				}
				else if (bMode == CadInvoke.ResourceBitmaps)
				{
					cMyType = "resBitmaps";
				}
				else
				{
					return;
				}
			}

			try
			{
				// For "Foo.Tools.dll" this gives "Foo.Tools", and the type name becomes
				// "Foo.Tools.resStrings" in ResourceStrings mode.
				_assemblyname = Path.GetFileNameWithoutExtension(pathName);
			}
			catch (Exception eProba)
			{
				_assemblyname = String.Empty;
				_exMessage = eProba.Message;
				_exSource = eProba.Source;
			}

			if (String.IsNullOrEmpty(_assemblyname))
			{
				return;
			}

			_objprogid = _assemblyname + "." + cMyType;

			Assembly AssemblyObj = null;
			string PublicKey = String.Empty;
			string PublicKeyToken = String.Empty;

			_exMessage = String.Empty;
			_exSource = String.Empty;

			try
			{
				// When the file loads, the assembly's real simple name replaces the one taken from
				// the file name.
				AssemblyObj = File.Exists(pathName) ? Assembly.LoadFile(pathName) : null;
				if (AssemblyObj != null && AssemblyObj.GetName() != null)
				{
					_assemblyname = AssemblyObj.GetName().Name;
					_objprogid = _assemblyname + "." + cMyType;

					if (bMode == CadInvoke.ResourceStrings || bMode == CadInvoke.ResourceBitmaps)
					{
						// Resource mode does not return here. It falls through to the bMode check
						// below, which returns before the later fallbacks.
						rmResource = new System.Resources.ResourceManager(_objprogid, AssemblyObj);
					}
					else
					{
						_objtype = AssemblyObj.GetType(_objprogid);
						if (_objtype != null)
						{
							_objinstance = Activator.CreateInstance(_objtype);
							if (_objinstance != null)
							{
								if (AssemblyObj.GetName() != null && AssemblyObj.GetName().GetPublicKey() != null && AssemblyObj.GetName().GetPublicKey().GetLength(0) > 0)
								{
									isSigned = true;
									pKey = AssemblyObj.GetName().GetPublicKey();
									pKeyToken = AssemblyObj.GetName().GetPublicKeyToken();
									// Each byte is appended as a decimal number with no separator.
									// For example, the bytes 0, 36, 4 become "0364".
									foreach (int val in pKey)
									{
										PublicKey = PublicKey + val.ToString();
									}
									foreach (int val in pKeyToken)
									{
										PublicKeyToken = PublicKeyToken + val.ToString();
									}
									if (CadTitkositott.MatchesCodeType(PublicKey, 144) && CadTitkositott.MatchesCodeType(PublicKeyToken, 233))
									{
										isTpa_Signed = true;
									}
								}
							}
							// Returns as soon as the type was found, even if no instance was
							// created. Only a missing type goes on to Assembly.Load.
							pKey = null;
							pKeyToken = null;
							return;
						}
					}
				}
			}
			catch (Exception eProba)
			{
				_objtype = null;
				_objinstance = null;
				isSigned = false;
				isTpa_Signed = false;
				_exMessage = eProba.Message;
				_exSource = eProba.Source;
			}

			// Only Method mode goes on to Assembly.Load and the COM ProgID fallbacks.
			if (bMode != CadInvoke.Method)
			{
				pKey = null;
				pKeyToken = null;
				return;
			}
			// Clears errors from the file attempt, so only the last failure stays visible.
			_exMessage = String.Empty;
			_exSource = String.Empty;

			try
			{
				// Loads by simple name through normal assembly resolution, which reaches
				// assemblies that are not at pathName.
				AssemblyObj = Assembly.Load(_assemblyname);
				if (AssemblyObj != null && AssemblyObj.GetName() != null)
				{
					_assemblyname = AssemblyObj.GetName().Name;
					_objprogid = _assemblyname + "." + cMyType;
					_objtype = AssemblyObj.GetType(_objprogid);

					if (_objtype != null)
					{
						_objinstance = Activator.CreateInstance(_objtype);
						if (_objinstance != null)
						{
							if (AssemblyObj.GetName() != null && AssemblyObj.GetName().GetPublicKey() != null && AssemblyObj.GetName().GetPublicKey().GetLength(0) > 0)
							{
								isSigned = true;
								pKey = AssemblyObj.GetName().GetPublicKey();
								pKeyToken = AssemblyObj.GetName().GetPublicKeyToken();
								foreach (int val in pKey)
								{
									PublicKey = PublicKey + val.ToString();
								}
								foreach (int val in pKeyToken)
								{
									PublicKeyToken = PublicKeyToken + val.ToString();
								}
								if (CadTitkositott.MatchesCodeType(PublicKey, 144) && CadTitkositott.MatchesCodeType(PublicKeyToken, 233))
								{
									isTpa_Signed = true;
								}
							}
							// Returns only when an instance exists. A type found without an
							// instance falls through to the ProgID attempt.
							pKey = null;
							pKeyToken = null;
							return;
						}
					}
				}
			}
			catch (Exception eProba)
			{
				_objtype = null;
				_objinstance = null;
				isSigned = false;
				isTpa_Signed = false;
				_exMessage = eProba.Message;
				_exSource = eProba.Source;
			}

			pKey = null;
			pKeyToken = null;

			_exMessage = String.Empty;
			_exSource = String.Empty;

			// The last attempt treats "<assembly>.<type>" as a COM ProgID.
			try
			{
				_objprogid = _assemblyname + "." + cMyType;
				_objtype = Type.GetTypeFromProgID(_objprogid);
				if (_objtype != null)
				{
					_objinstance = Activator.CreateInstance(_objtype);
				}
				if (_objinstance == null)
				{
					// Turns "no instance" into an exception so that the catch records an error
					// message and resets the state.
					throw new TypeLoadException();
				}
			}
			catch (Exception eProba)
			{
				_objtype = null;
				_objinstance = null;
				isSigned = false;
				isTpa_Signed = false;
				_exMessage = eProba.Message;
				_exSource = eProba.Source;
			}
		}

		#endregion

	}
}
