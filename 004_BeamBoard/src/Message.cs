/*
 * Holds one logged message with its task, module, number and kind; read-only properties expose the
 * fields for display, and construction stamps the local time.
 */
using System;
using System.Net.Sockets;
using RalneVo.ClassLibraries;

namespace BeamBoard
{
	/// <summary>
	/// Descrizione di riepilogo per Message.
	/// </summary>
	public class Message
	{
		public string task;
		public string message;
		public int messNum;
		public int module;
		public MessTypeEnum type;
		public DateTime time;
		public int pos;
		
		public string device="";
		/// <summary>
		/// Hours are not zero-padded, so nine o'clock shows as 9:07:03, not 09:07:03.
		/// </summary>
		public string TimeStamp{get{return time.ToString("dd/MM/yy H':'mm':'ss");}}
		public int MessId {get{return this.messNum;}}
		public string Mess {get{return this.message;}}
		public string Task {get{return this.task;}}
		public int Module{get{return this.module;}}
		
		public Message()
		{
			this.time=DateTime.Now;
		}

		public enum MessTypeEnum	
		{
			Message,
			CycleError,
			SystemError
		}
	}
}
