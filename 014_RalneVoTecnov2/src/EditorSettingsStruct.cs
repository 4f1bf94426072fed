/*
 * Holds the CAD editor's display colours and on/off options, and stores them as a fixed-layout
 * binary file in the CAD config directory. Initialize must run first because it allocates the
 * 30-entry colour array. LoadGeneralSettings fills that array and SaveGeneralSettings writes it,
 * so without Initialize both loops throw on a null array. Loading reads 30 ARGB integers and then
 * 17 one-byte flags in a set order. Saving writes the same order followed by zero padding. When no
 * file exists, loading saves the current values instead, which creates the file.
 */
using System.IO;
using System.Drawing;
using RalneVo.ClassLibraries;

namespace RalneVo.Tecno.v2 
{
	public class EditorSettingsStruct
	{
		private const string SETTINGS_FILENAME = "GeneralSettings.par";
		private const int MaxColors = 30; //numero dei colori;
		private const int MaxBoolean = 50; //numero dei campi che occupano un byte
		/// <summary>
		/// Number of flags actually stored. Together with MaxBoolean it sets the padding to 50 - 17
		/// = 33 false bytes, so a saved file is 30*4 + 17 + 33 = 170 bytes.
		/// </summary>
		private const int ActualBoolean = 17; 
		
		public Color[] colors;
		public bool autoLinkDXF;
		public bool importFile;
		public bool exportFile;
		public bool convTool;	
		public bool subToolbar;
		public bool loadSubBmp;
		public bool showSubHelp;
		public bool viewFaceDown;
		public bool viewGeneral;
        public bool view3D;
		public bool viewSingleFace;
		public bool fictFace;
		public bool showDesc;
		public bool extSel;
		public bool showPath;
        public bool showOnlyRF;
        
		public bool calcAlphaBeta;
		// le variabili sono public perchè a parte alcune operazioni di classe 
		// si deve poter accedere da tutte le altre viste
		public void Initialize()
		{
            // Entries start as Color.Empty, so a first save with no existing file writes every
            // colour as ARGB 0.
            colors = new Color[MaxColors];
            autoLinkDXF = true;
			importFile = true;
			exportFile = false;
			convTool = true;
			subToolbar = true;
			showSubHelp = true;
			loadSubBmp = true;
			viewFaceDown = false;
			viewGeneral = true;
			viewSingleFace = true;
			view3D = true;
			fictFace = true;
			showDesc = true;
			extSel = true;
			calcAlphaBeta = true;
			showPath = true;
            showOnlyRF = false;
        }

		public void LoadGeneralSettings()
		{			
			string fileGeneralSettings = TpaIni.GetDirCadConfig() + "\\" + SETTINGS_FILENAME;
			if (File.Exists(fileGeneralSettings))
			{
				using (FileStream fp = new FileStream(fileGeneralSettings, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
				{
					BinaryReader br = new BinaryReader(fp);				
					// The field order here must match SaveGeneralSettings exactly, because any
					// reordering shifts every later value. The trailing padding is left unread.
					for (int i = 0; i < colors.Length; i++ )
						colors[i] = Color.FromArgb(br.ReadInt32());
					autoLinkDXF = br.ReadBoolean();			
					importFile = br.ReadBoolean();	
					exportFile = br.ReadBoolean(); 
					convTool = br.ReadBoolean();
					subToolbar = br.ReadBoolean();
					showSubHelp = br.ReadBoolean();
					loadSubBmp = br.ReadBoolean();
					viewFaceDown = br.ReadBoolean();
					viewGeneral = br.ReadBoolean();
					viewSingleFace = br.ReadBoolean();
					view3D = br.ReadBoolean();
					fictFace = br.ReadBoolean();
					showDesc = br.ReadBoolean();
					extSel = br.ReadBoolean();
					calcAlphaBeta = br.ReadBoolean();
					showPath = br.ReadBoolean();
					showOnlyRF = br.ReadBoolean();
				}
			}
			else 
				SaveGeneralSettings();
		}


		public void SaveGeneralSettings()
		{			
			string fileGeneralSettings = TpaIni.GetDirCadConfig() + "\\" + SETTINGS_FILENAME;
			using (FileStream fp = new FileStream(fileGeneralSettings, FileMode.Create)) 
			{
				BinaryWriter br = new BinaryWriter(fp);
				for (int i=0; i<colors.Length; i++)
					br.Write(colors[i].ToArgb());
				br.Write(autoLinkDXF);
				br.Write(importFile);
				br.Write(exportFile);
				br.Write(convTool);
				br.Write(subToolbar);
				br.Write(showSubHelp);
				br.Write(loadSubBmp);
				br.Write(viewFaceDown);
				br.Write(viewGeneral);
				br.Write(viewSingleFace);
				br.Write(view3D);
				br.Write(fictFace);
				br.Write(showDesc);
				br.Write(extSel);
				br.Write(calcAlphaBeta);
				br.Write(showPath);
                br.Write(showOnlyRF);
                //QUESTA deve sempre essere alla fine
                bool [] dummy = new bool [MaxBoolean-ActualBoolean];
				for (int i=0; i<MaxBoolean-ActualBoolean; i++)
					br.Write(dummy[i]); 
			}
		}
	}
}
