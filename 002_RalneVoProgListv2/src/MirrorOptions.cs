/*
 * Holds one mirror flag per field and keeps the flags in DEFMIRROR.TXT in the system directory,
 * stored as semicolon-separated 0 and 1 values. The constructor reads that file and sizes the
 * array in one of three ways: from the caller's field count, from the number of entries in the
 * file, or as 20 when neither gives a size. File entries past the end of the array are dropped.
 * Assigning MirrorSettings replaces the array and rewrites the whole file at once, so the file
 * always holds the last assigned flags.
 */
using System;
using Infragistics.Win.UltraWinGrid;
using System.IO;
using System.Text;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using System.Security.Cryptography;
using System.Security.Permissions;

using RalneVo.WorkBed.v2;
using System.Security.Principal;
using RalneVo.ClassLibraries;
using System.Security.AccessControl;
using System.Xml.Schema;
using Infragistics.Win.UltraWinTabControl;

namespace RalneVo.ProgList.v2
{
    /// <summary>
    /// Summary description for MirrorOptions.
    /// </summary>
    public class MirrorOptions
    {
		/// <summary>
		/// The name is appended straight to the system directory path, so the leading separator
		/// joins them.
		/// </summary>
		static readonly string MIRROR_FILE=Path.DirectorySeparatorChar+"DEFMIRROR.TXT";
		bool[] _AreaDefinition;
		
		/// <summary>
		/// With numFields 5 and a file holding "0;1;1", the flags are false, true, true, false,
		/// false. With numFields 0 and the same file, there are three flags.
		/// </summary>
		public MirrorOptions(int numFields)
		{
			string[] fileMirrorText = LoadMirrorOptions();

			if(numFields==0)
			{
				if(fileMirrorText == null || fileMirrorText.Length==0)
				{
					numFields = 20;
				}
			}
			if(numFields>0)
				_AreaDefinition = new bool[numFields];
			else
				_AreaDefinition = new bool[fileMirrorText.Length];

			if(fileMirrorText == null || fileMirrorText.Length==0)
				return;
			for(int i=0;i<fileMirrorText.Length;i++)
			{
				if(i > _AreaDefinition.Length-1)return;
				_AreaDefinition[i] = fileMirrorText[i].Equals("1");
			}
		}

		public bool[] MirrorSettings
		{
			get{return _AreaDefinition;}
			// Every assignment saves the file. If the write fails, the error only goes to a
			// message box and the new array stays in memory.
			set
			{
				_AreaDefinition = value;
				SaveOnFile();
			}
		}
		private string[] LoadMirrorOptions()
		{
			if(!System.IO.File.Exists(RalneVo.ClassLibraries.TpaIni.GetDirSystem()+MIRROR_FILE))
				return null;

			StreamReader reader = null;
			string fileMirrorText;
			try
			{
				reader = new StreamReader(RalneVo.ClassLibraries.TpaIni.GetDirSystem()+MIRROR_FILE);
				fileMirrorText = reader.ReadToEnd();
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message);
				return null;
			}
			finally
			{
				if (reader != null)
					reader.Close();
			}
			return fileMirrorText.Split(';');
		}

		private bool SaveOnFile()
		{
			StreamWriter sw = null;
			string mirrorText="";
			try 
			{
				sw = new StreamWriter(RalneVo.ClassLibraries.TpaIni.GetDirSystem()+MIRROR_FILE,false);//true to append
				if(_AreaDefinition != null)
				{
					StringBuilder builder = new StringBuilder("");
					for(int i=0;i<_AreaDefinition.Length;i++)
					{
						if(!_AreaDefinition[i])
							builder.Append("0;");
						else builder.Append("1;");
					}
					mirrorText = builder.ToString();
					// Each flag adds a trailing ';', so the last one is cut off. An empty or null
					// array writes an empty file.
					if(mirrorText.Length>0)
						mirrorText = mirrorText.Substring(0,mirrorText.Length-1);
				}
				sw.Write(mirrorText);
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message);
				return false;
			}
			finally
			{
				if (sw != null) 
					sw.Close();
			}
			return true;
		}

    }
}
