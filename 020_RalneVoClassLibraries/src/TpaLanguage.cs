using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using System.Xml;

using RalneVo.CadLibrary.v2;

namespace RalneVo.ClassLibraries
{
    /// <summary>
    /// Messages of a language file, read by number (005 CadLng). TpaLanguage and PrinefenLanguage are this one API under
    /// two names; each converts to the other and both then share the same open file.
    /// </summary>
    public abstract class LanguageFile
    {
        private sealed class OpenFile
        {
            internal CadLng lng = new CadLng();
            internal Dictionary<int, string> xmlng;
        }

        private readonly OpenFile _file;

        protected LanguageFile()
        {
            _file = new OpenFile();
        }

        protected LanguageFile(LanguageFile other)
        {
            _file = other._file;
        }

        /// <summary>
        /// Opens a language file: a full path, or a bare name looked for in the language directory
        /// </summary>
        public bool OpenRead(string fileName)
        {
            if (string.IsNullOrEmpty(fileName))
                return false;
            if (Path.GetFileName(fileName) == fileName && !Path.HasExtension(fileName))
                fileName = Path.Combine(TpaIni.GetDirLanguage(), fileName + ".lng");
            _file.lng = new CadLng();
            _file.xmlng = null;
            if (Path.GetExtension(fileName).ToLowerInvariant() == ".xmlng")
                return ReadXmlng(fileName);
            return _file.lng.OpenRead(fileName) == 0;
        }

        /// <summary>
        /// A program's message file (.xmlng): the "m" elements (id, text) of its "lang" element named as the Windows
        /// language of the settings, else of its first one
        /// </summary>
        private bool ReadXmlng(string fileName)
        {
            if (!File.Exists(fileName))
                return false;
            XmlDocument doc = new XmlDocument();
            doc.Load(fileName);
            string language = TpaIni.GetIniStringInSection("TecnoPassAPerTe", "WinLanguage", "");
            XmlNode lang = doc.SelectSingleNode("//lang[@name='" + language + "']") ?? doc.SelectSingleNode("//lang");
            _file.xmlng = new Dictionary<int, string>();
            if (lang != null)
                foreach (XmlNode m in lang.SelectNodes("m[@id]"))
                    _file.xmlng[int.Parse(m.Attributes["id"].Value)] = m.InnerText;
            return true;
        }

        /// <summary>
        /// The message with this number, empty when the file has none
        /// </summary>
        public string GetMessage(int id)
        {
            string message;
            if (_file.xmlng != null)
                return _file.xmlng.TryGetValue(id, out message) ? message : "";
            return _file.lng.GetMessage(id);
        }

        /// <summary>
        /// The captions of a toolbar's tools, as ApplyMessagesToControl does for controls
        /// </summary>
        public void ApplyMessagesToUltraToolbar(Infragistics.Win.UltraWinToolbars.UltraToolbarsManager toolbars)
        {
            foreach (Infragistics.Win.UltraWinToolbars.ToolBase tool in toolbars.Tools)
                tool.SharedProps.Caption = GetMessage(tool.SharedProps.Caption);
        }

        public void ApplyMessagesToForm(Form form)
        {
            ApplyMessagesToControl(form);
        }

        /// <summary>
        /// A text written "!&lt;number&gt;&lt;default&gt;" becomes the message with that number, or the default when there is none;
        /// the same for the controls inside
        /// </summary>
        public void ApplyMessagesToControl(Control control)
        {
            control.Text = GetMessage(control.Text);
            foreach (Control child in control.Controls)
                ApplyMessagesToControl(child);
        }

        /// <summary>
        /// A text written "!&lt;number&gt;&lt;default&gt;": the message with that number, or the default when there is none;
        /// any other text as it is
        /// </summary>
        public string GetMessage(string text)
        {
            if (string.IsNullOrEmpty(text) || text[0] != '!')
                return text;
            int end = 1;
            while (end < text.Length && char.IsDigit(text[end]))
                end++;
            if (end == 1)
                return text;
            string message = GetMessage(int.Parse(text.Substring(1, end - 1)));
            return string.IsNullOrEmpty(message) ? text.Substring(end) : message;
        }
    }

    public class TpaLanguage : LanguageFile
    {
        public TpaLanguage()
        {
        }

        private TpaLanguage(LanguageFile other) : base(other)
        {
        }

        public static implicit operator TpaLanguage(PrinefenLanguage language)
        {
            return language == null ? null : new TpaLanguage(language);
        }
    }

    public class PrinefenLanguage : LanguageFile
    {
        public PrinefenLanguage()
        {
        }

        private PrinefenLanguage(LanguageFile other) : base(other)
        {
        }

        public static implicit operator PrinefenLanguage(TpaLanguage language)
        {
            return language == null ? null : new PrinefenLanguage(language);
        }
    }
}
