using System.IO;
using System.Xml;
using RalneVo.ClassLibraries;

namespace RalneVo.WscSettings.v2
{
    /// <summary>
    /// The worksuite settings (WscSettings.xml in the Wsc directory): whether the worksuite takes
    /// programs over its net connection, and whether the Y offset of a field follows the rule of X.
    /// A missing file or attribute leaves a switch off.
    /// </summary>
    public class Settings
    {
        private bool _enabledNetConnection;
        private bool _offsetYBehaviorLikeX;

        public bool EnabledNetConnection
        {
            get { return _enabledNetConnection; }
        }

        public bool OffsetYBehaviorLikeX
        {
            get { return _offsetYBehaviorLikeX; }
        }

        public bool LoadSettings()
        {
            _enabledNetConnection = false;
            _offsetYBehaviorLikeX = false;
            string file = Path.Combine(TpaIni.GetDirWsc(), "WscSettings.xml");
            if (!File.Exists(file))
                return false;
            XmlDocument doc = new XmlDocument();
            doc.Load(file);
            XmlElement e = doc.DocumentElement;
            _enabledNetConnection = e.GetAttribute("EnabledNetConnection") == "1";
            _offsetYBehaviorLikeX = e.GetAttribute("OffsetYBehaviorLikeX") == "1";
            return true;
        }
    }
}
