using System.Diagnostics;
using System.IO;

namespace RalneVo.ClassLibraries
{
    /// <summary>
    /// A message to the running instance of another program, found by its name
    /// </summary>
    public class SinglePrgCommunication
    {
        public string ProgramName { get; set; }

        /// <summary>
        /// "Close" asks the program to close its main window
        /// </summary>
        public void SendMessage(string message)
        {
            if (string.IsNullOrEmpty(ProgramName) || message != "Close")
                return;
            foreach (Process process in Process.GetProcessesByName(Path.GetFileNameWithoutExtension(ProgramName)))
                process.CloseMainWindow();
        }
    }
}
