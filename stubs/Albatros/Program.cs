// Stand-in for the CNC controller program that 019's CncError.InitConnection starts and connects to.
// It publishes its automation object on a loopback TCP channel and writes the entry
// "Albatros.objref" (its assembly path, then the object reference) in GplIpc's channel folder, where
// InitConnection finds it.
// Arguments: the names of the modules (default "Module1"). Lines on standard input report to the
// connected programs: "error|cycle|message <module> <task> <code> <text>" adds one, a leading "-"
// ("-error 0 T1 12") removes it; "quit" ends the program.
using System;
using System.Collections;
using System.IO;
using System.Net;
using System.Reflection;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Tcp;
using System.Runtime.Serialization.Formatters;
using System.Runtime.Serialization.Formatters.Binary;
using System.Threading;

namespace Albatros
{
    internal static class Program
    {
        private static void Main(string[] args)
        {
            BinaryServerFormatterSinkProvider provider = new BinaryServerFormatterSinkProvider();
            provider.TypeFilterLevel = TypeFilterLevel.Full;
            Hashtable properties = new Hashtable();
            properties["port"] = 0;
            properties["bindTo"] = IPAddress.Loopback.ToString();
            properties["machineName"] = IPAddress.Loopback.ToString();
            ChannelServices.RegisterChannel(new TcpChannel(properties, new BinaryClientFormatterSinkProvider(), provider), false);

            Application application = new Application(args.Length > 0 ? args : new string[] { "Module1" });
            ObjRef reference = RemotingServices.Marshal(application);
            Directory.CreateDirectory(RalneVo.ClassLibraries.GplIpc.ChannelFolder);
            string entry = Path.Combine(RalneVo.ClassLibraries.GplIpc.ChannelFolder, "Albatros.objref");
            using (FileStream stream = File.Create(entry))
            {
                BinaryFormatter formatter = new BinaryFormatter();
                formatter.Serialize(stream, Assembly.GetExecutingAssembly().Location);
                formatter.Serialize(stream, reference);
            }
            Console.WriteLine("ready");
            try
            {
                string line;
                while ((line = Console.ReadLine()) != null && line != "quit")
                {
                    string[] parts = line.Split(new char[] { ' ' }, 5);
                    if (parts.Length < 4)
                        continue;
                    bool add = !parts[0].StartsWith("-");
                    application.Report(parts[0].TrimStart('-'), add, short.Parse(parts[1]), parts[2], int.Parse(parts[3]), parts.Length > 4 ? parts[4] : "");
                }
                if (line == null)
                    Thread.Sleep(Timeout.Infinite);
            }
            finally
            {
                File.Delete(entry);
            }
        }
    }
}
