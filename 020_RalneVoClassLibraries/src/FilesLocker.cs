using System.Collections.Generic;
using System.IO;

namespace RalneVo.ClassLibraries
{
    /// <summary>
    /// Keeps files open for reading only while a list runs, so that nobody writes them meanwhile
    /// </summary>
    public class FilesLocker
    {
        private readonly Dictionary<string, FileStream> _locked = new Dictionary<string, FileStream>();

        public void LockFile(string path)
        {
            if (_locked.ContainsKey(path) || !File.Exists(path))
                return;
            _locked.Add(path, new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.Read));
        }

        public void UnLockFiles()
        {
            foreach (FileStream stream in _locked.Values)
                stream.Close();
            _locked.Clear();
        }
    }
}
