/*
 * Groups per-module state: a number, an IpcSyn link, 128 device lists, 128 axis slots and an error
 * list. The Hash classes are named typed dictionaries, and intModuleEntry converts between a
 * key/module pair and a non-generic DictionaryEntry.
 */
using System;
using System.Collections;
using System.Net.Sockets;


namespace BeamBoard
{
	/// <summary>
	/// Descrizione di riepilogo per Module.
	/// </summary>
	public class Module
	{
		public IpcSyn ipc;
		public int modNum;
		/// <summary>
		/// The constructor fills all 128 device slots, so each devList entry starts non-null, while
		/// axises entries stay null until assigned.
		/// </summary>
		public ArrayList[] devList = new ArrayList[128];
		public AxisData[] axises = new AxisData[128];
		public System.Collections.ArrayList errorList = new System.Collections.ArrayList();
		public Module(int num)
		{
			this.modNum=num;
			for (int i=0; i<128; i++)
				this.devList[i] = new ArrayList();
		}
	}

	public class ModuleHash : System.Collections.Generic.Dictionary<int, Module> { }
	public class SynPageHash : System.Collections.Generic.Dictionary<string, SynopticPage> { }
	public class IntHash : System.Collections.Generic.Dictionary<int, int> { }

	[Serializable]
	public struct intModuleEntry
	{
		private int _key;
		private Module _value;

		public intModuleEntry(int key, Module value)
		{
			this._key = key;
			this._value = value;
		}

		public int Key
		{
			get
			{
				return this._key;
			}
			set
			{
				this._key = value;
			}
		}

		public Module Value
		{
			get
			{
				return this._value;
			}
			set
			{
				this._value = value;
			}
		}

		/// <summary>
		/// A null key leaves Key at 0 and a null value leaves Value null; a non-int key or
		/// non-Module value throws InvalidCastException.
		/// </summary>
		public static implicit operator intModuleEntry(System.Collections.DictionaryEntry entry)
		{
			intModuleEntry pair = new intModuleEntry();

			if (entry.Key != null)
				pair.Key = (int)entry.Key;

			if (entry.Value != null)
				pair.Value = (Module)entry.Value;

			return pair;

		}

		public static implicit operator System.Collections.DictionaryEntry(intModuleEntry pair)
		{
			return new System.Collections.DictionaryEntry(pair.Key, pair.Value);
		}

	}
}
