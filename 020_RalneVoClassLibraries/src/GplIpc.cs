using System;
using System.IO;
using System.Threading;

namespace RalneVo.ClassLibraries
{
	/// <summary>
	/// Raised by <see cref="GplIpc.Check"/> when the channel holds data not yet read.
	/// </summary>
	public delegate void OnIpcEventHandler();

	/// <summary>
	/// Client side of a named channel ("module:NAME") between this program and the machine's
	/// GPL/PLC runtime. A channel is one mailbox of short values in a file shared by the two
	/// programs: the writer replaces the message, the reader takes it and marks it read.
	/// The folder of the channel files is the GPLIPC_DIR environment setting, else "GplIpc"
	/// in the temporary folder, so that every program of this machine finds the same channels.
	/// File layout: int sequence (odd while a message is written), int sequence last read,
	/// int count, then count shorts.
	/// </summary>
	public class GplIpc
	{
		private const int HEADER_SIZE = 12;
		private const int SEND_WAIT_TIMEOUT = 2000;

		private string mFile;

		public event OnIpcEventHandler OnIpc;

		/// <summary>
		/// clipperHW: the runtime runs on the machine's board instead of this PC; both reach the
		/// runtime through the same channel files here.
		/// </summary>
		public GplIpc(bool clipperHW)
		{
		}

		/// <summary>
		/// The folder that the programs of this machine share for their channels (and the CNC program's entry)
		/// </summary>
		public static string ChannelFolder
		{
			get
			{
				string dir = Environment.GetEnvironmentVariable("GPLIPC_DIR");
				if (string.IsNullOrEmpty(dir))
					dir = Path.Combine(Path.GetTempPath(), "GplIpc");
				return dir;
			}
		}

		/// <summary>
		/// Opens the channel "module:NAME", creating it empty when the other side has not yet.
		/// </summary>
		public void SetName(string name)
		{
			string dir = ChannelFolder;
			Directory.CreateDirectory(dir);
			mFile = Path.Combine(dir, name.Replace(':', '_') + ".ipc");
			using (FileStream fs = Open())
			{
				if (fs.Length < HEADER_SIZE)
					fs.Write(new byte[HEADER_SIZE], 0, HEADER_SIZE);
			}
		}

		/// <summary>
		/// Raises OnIpc when a message is waiting to be read.
		/// </summary>
		public void Check()
		{
			int seq, read;
			using (FileStream fs = Open())
				ReadHeader(fs, out seq, out read);
			if (seq != read && seq % 2 == 0 && OnIpc != null)
				OnIpc();
		}

		/// <summary>
		/// Takes the waiting message into data[0..length) if there is one; returns false at once otherwise.
		/// </summary>
		public bool TestData(ref short data, int length)
		{
			while (true)
			{
				byte[] message;
				int seq, read;
				using (FileStream fs = Open())
				{
					ReadHeader(fs, out seq, out read);
					if (seq == read || seq % 2 != 0)
						return false;
					BinaryReader br = new BinaryReader(fs);
					int count = br.ReadInt32();
					message = br.ReadBytes(2 * Math.Min(count, length));
				}
				using (FileStream fs = Open())
				{
					int seqAfter, readAfter;
					ReadHeader(fs, out seqAfter, out readAfter);
					if (seqAfter != seq)
						continue;	// overwritten while read: take the new one
					fs.Position = 4;
					new BinaryWriter(fs).Write(seq);
				}
				unsafe
				{
					fixed (short* p = &data)
					{
						for (int i = 0; i < message.Length / 2; i++)
							p[i] = BitConverter.ToInt16(message, 2 * i);
					}
				}
				return true;
			}
		}

		/// <summary>
		/// Waits for a message and takes it into data[0..length).
		/// </summary>
		public void WaitData(ref short data, int length)
		{
			while (!TestData(ref data, length))
				Thread.Sleep(1);
		}

		/// <summary>
		/// Writes data[0..length) as the channel's message, replacing one not yet read.
		/// With wait not 0 it then waits, up to SEND_WAIT_TIMEOUT ms, until the other side has read it.
		/// </summary>
		public void SendData(short wait, ref short data, int length)
		{
			MemoryStream message = new MemoryStream();
			BinaryWriter bw = new BinaryWriter(message);
			bw.Write(length);
			unsafe
			{
				fixed (short* p = &data)
				{
					for (int i = 0; i < length; i++)
						bw.Write(p[i]);
				}
			}
			int seq, read;
			using (FileStream fs = Open())
			{
				ReadHeader(fs, out seq, out read);
				seq += seq % 2 == 0 ? 2 : 1;
				BinaryWriter fw = new BinaryWriter(fs);
				fs.Position = 0;
				fw.Write(seq - 1);
				fw.Flush();
				fs.Position = 8;
				fw.Write(message.ToArray());
				fw.Flush();
				fs.Position = 0;
				fw.Write(seq);
			}
			if (wait == 0)
				return;
			DateTime end = DateTime.Now.AddMilliseconds(SEND_WAIT_TIMEOUT);
			do
			{
				using (FileStream fs = Open())
					ReadHeader(fs, out seq, out read);
				if (read == seq)
					return;
				Thread.Sleep(1);
			} while (DateTime.Now < end);
		}

		/// <summary>
		/// TestData for a channel that carries one int.
		/// </summary>
		public bool Test(out int value)
		{
			short[] data = new short[2];
			bool result = TestData(ref data[0], data.Length);
			value = (ushort)data[0] | (data[1] << 16);
			return result;
		}

		public void Wait(out int value)
		{
			short[] data = new short[2];
			WaitData(ref data[0], data.Length);
			value = (ushort)data[0] | (data[1] << 16);
		}

		public void Send(short wait, int value)
		{
			short[] data = { (short)value, (short)(value >> 16) };
			SendData(wait, ref data[0], data.Length);
		}

		private FileStream Open()
		{
			return new FileStream(mFile, FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.ReadWrite | FileShare.Delete);
		}

		private static void ReadHeader(FileStream fs, out int seq, out int read)
		{
			seq = 0;
			read = 0;
			if (fs.Length < HEADER_SIZE)
				return;
			BinaryReader br = new BinaryReader(fs);
			seq = br.ReadInt32();
			read = br.ReadInt32();
		}
	}
}
