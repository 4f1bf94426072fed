// Stand-in for the machine's GPL/PLC runtime program: serves the GplIpc channels of the modules given
// as arguments (default module 0) every 10 ms and beats "Alive" every second. A line
// "optimizer <module> <command> [strings...]" on standard input sends a command to the Optimizer
// (1 NEWP with program and data mode, 2 NEWF, 3 ENDMODULE) and prints its answer, or "no answer" at once for
// the commands other than NEWP and NEWF, which the Optimizer does not answer; "quit" ends it.
using System;
using System.Collections.Generic;
using System.Threading;

namespace GplRuntime
{
    internal static class Program
    {
        private static void Main(string[] args)
        {
            Dictionary<int, GplModule> modules = new Dictionary<int, GplModule>();
            foreach (string module in args.Length > 0 ? args : new string[] { "0" })
                modules[int.Parse(module)] = new GplModule(int.Parse(module));
            Console.WriteLine("GPL runtime stand-in ready, modules " + string.Join(",", new List<int>(modules.Keys)));
            Thread input = new Thread(() =>
            {
                string line;
                while ((line = Console.ReadLine()) != null && line != "quit")
                {
                    string[] parts = line.Split(' ');
                    int module;
                    if (parts.Length < 3 || parts[0] != "optimizer" || !int.TryParse(parts[1], out module) || !modules.ContainsKey(module))
                        continue;
                    string answer;
                    lock (modules)
                        answer = modules[module].CommandOptimizer(line.Substring(parts[0].Length + parts[1].Length + 2).Split(' '), parts[2] == "1" || parts[2] == "2" ? 60000 : 0);
                    Console.WriteLine(answer ?? "no answer");
                }
                if (line != null)
                    Environment.Exit(0);
            });
            input.IsBackground = true;
            input.Start();
            for (int tick = 0; ; tick++)
            {
                lock (modules)
                {
                    foreach (GplModule module in modules.Values)
                    {
                        module.Poll();
                        if (tick % 100 == 0)
                            module.Beat();
                    }
                }
                Thread.Sleep(10);
            }
        }
    }
}
