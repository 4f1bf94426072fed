using System;
using System.IO;

namespace RalneVo.ClassLibraries
{
    /// <summary>
    /// A message to the running instance of another program, found by its name: it travels on the channel
    /// "prg:NAME", which the program reads with Check.
    /// </summary>
    public class SinglePrgCommunication
    {
        private const int MAX_MESSAGE = 256;

        public string ProgramName { get; set; }

        /// <summary>
        /// Raised by Check with a message sent to ProgramName ("Close" asks the program to close)
        /// </summary>
        public event Action<string> MessageReceived;

        public void SendMessage(string message)
        {
            if (string.IsNullOrEmpty(ProgramName) || string.IsNullOrEmpty(message))
                return;
            short[] data = Array.ConvertAll(message.ToCharArray(), c => (short)c);
            Channel().SendData(0, ref data[0], Math.Min(data.Length, MAX_MESSAGE));
        }

        /// <summary>
        /// Takes the message waiting for ProgramName, if any, and raises MessageReceived with it
        /// </summary>
        public void Check()
        {
            short[] data = new short[MAX_MESSAGE];
            if (!Channel().TestData(ref data[0], data.Length) || MessageReceived == null)
                return;
            int length = Array.IndexOf(data, (short)0);
            MessageReceived(new string(Array.ConvertAll(data, s => (char)s), 0, length < 0 ? data.Length : length));
        }

        private GplIpc Channel()
        {
            GplIpc channel = new GplIpc(false);
            channel.SetName("prg:" + Path.GetFileNameWithoutExtension(ProgramName));
            return channel;
        }
    }
}
