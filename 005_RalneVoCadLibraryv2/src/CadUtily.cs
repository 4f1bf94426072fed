using System;
using System.IO;
using System.Runtime.CompilerServices;
using System.Text;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows;
using Microsoft.Win32;

namespace RalneVo.CadLibrary.v2 {
	//
	// 	Componenti comuni
	//
	public static class CadUtily {

		#region Path/Files

		/// <summary>
		/// Tests the file types.
		/// </summary>
		/// <param name="stTypes">The st types.</param>
		/// <param name="bOnlyFirst">if set to <c>true</c> [b only first].</param>
		/// <param name="stTypeDef">The st type def.</param>
		/// <returns></returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static string TestFileTypes(string stTypes, bool bOnlyFirst, string stTypeDef) {
			if (String.IsNullOrEmpty(stTypes)) {
				return stTypeDef;
				}

			string stRet = String.Empty;

			string[] aTypes = stTypes.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
			char[] aInvalidName = Path.GetInvalidFileNameChars();

			foreach (var item in aTypes) {

				string stType = item.ToLowerInvariant();

				// Validazione del tipo
				if (stType.Length <= 2 || stType.Length > 12 || !(stType.StartsWith(".")))
					{
					if (bOnlyFirst) {
						break;
						}
					else {
						continue;
						}
					}


				// Altre validazioni
				if (stType.IndexOf('.', 2) >= 0 || stType.IndexOfAny(aInvalidName, 2) >= 0) {
					if (bOnlyFirst) {
						break;
						}
					else {
						continue;
						}
					}


				// Aggiungo a stringa
				if (!String.IsNullOrEmpty(stRet)) {
					stRet += ";";
					}
				stRet += stType;
				if (bOnlyFirst) {
					break;
					}
				}


			if (!String.IsNullOrEmpty(stRet)) {
				return stRet;
				}
			return stTypeDef;
			}

		// --------------------------------------------------------------------

		/// <summary>
		/// Reduces the path.
		/// </summary>
		/// <param name="stPath">The st path.</param>
		/// <param name="maxLen">The max len.</param>
		/// <returns></returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static string ReducePath(string stPath, short maxLen) {
			if (String.IsNullOrEmpty(stPath)) {
				return "";
				}
			if (stPath.Length <= maxLen) {
				return stPath;
				}
			int p1 = stPath.IndexOf(".");
			int p2 = stPath.LastIndexOf(".");
			if (p1 < 0 || p2 < 0 || p1 == p2) {
				return stPath;
				}
			int lp = stPath.Length;
			int diff = (p2 - p1) - 3;
			if (lp - diff >= maxLen) {
				return stPath.Substring(0, p1 + 1) + "..." + stPath.Substring(p2);
				}
			// Cerco
			int i1 = p1;
			while (true) {
				int i2 = stPath.IndexOf(".", i1 + 1);
				if (i2 == p2) {
					break;
					}
				if (lp - (i2 - p1) + 3 <= maxLen) {
					p2 = i2;
					break;
					}
				i1 = i2;
				}
			// Sistemo
			return stPath.Substring(0, p1 + 1) + "..." + stPath.Substring(p2);
			}

		// --------------------------------------------------------------------

		/// <summary>
		/// Reduces the path.
		/// </summary>
		/// <param name="stPath">The st path.</param>
		/// <param name="stPathRef">The st path ref.</param>
		/// <returns></returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static string ReducePath(string stPath, string stPathRef) {
			if (String.IsNullOrEmpty(stPath)) {
				return "";
				}
			if (String.IsNullOrEmpty(stPathRef) || stPath.Length < stPathRef.Length) {
				return stPath;
				}
			string sx = stPathRef.TrimEnd(new char[] { '\\' }) + ".";
			if (stPath.StartsWith(sx, StringComparison.InvariantCultureIgnoreCase)) {
				if (stPath.Length == sx.Length) {
					return "";
					}
				return stPath.Substring(sx.Length);
				}
			sx = sx.TrimEnd(new char[] { '\\' });
			int pxx = sx.LastIndexOf('\\');
			if (pxx < 2) {
				return stPath;
				}
			sx = sx.Substring(0, pxx + 1);
			if (stPath.StartsWith(sx, StringComparison.InvariantCultureIgnoreCase)) {
				pxx = sx.Length;
				sx = @"..\" + stPath.Substring(pxx);
				return sx;
				}
			return stPath;
			}

		// --------------------------------------------------------------------

		/// <summary>
		/// Resolves the path.
		/// </summary>
		/// <param name="stPath">The st path.</param>
		/// <param name="stPathRef">The st path ref.</param>
		/// <returns></returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static string ResolvePath(string stPath, string stPathRef) {
			if (String.IsNullOrEmpty(stPathRef)) {
				return stPath;
				}
			if (String.IsNullOrEmpty(stPath)) {
				return stPathRef;
				}
			if (stPath.StartsWith(@"\\")) {
				return stPath;
				}
			if (stPath.IndexOf(':') >= 0) {
				return stPath;
				}
			string stRet = stPathRef.TrimEnd(new char[] { '\\' }) + ".";
			if (!(stPath.StartsWith(@"..\"))) {
				return stRet + stPath;
				}
			stRet = stRet.TrimEnd(new char[] { '\\' });
			int pxx = stRet.LastIndexOf('\\');
			if (pxx < 2) {
				return stPath;
				}
			stRet = stRet.Substring(0, pxx + 1);
			stRet += stPath.Substring(3);
			if (stRet.IndexOf(@"..\") >= 0) {
				return stPath;
				}
			return stRet;
			}

		#endregion

		#region File/Dir

		/// <summary>
		/// Gets the temporary file.
		/// </summary>
		/// <param name="Prefix">The prefix.</param>
		/// <param name="PathName">Name of the path.</param>
		/// <returns></returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static string GetTempFile(string Prefix, string PathName) {
			string Prefix2 = String.IsNullOrEmpty(Prefix) ? String.Empty : Prefix;
			string Path2 = String.IsNullOrEmpty(PathName) ? GetTempDirectory("") : PathName;
			StringBuilder TempFile = new StringBuilder(255);
			try {
				NativeMethods.GetTempFileName(Path2, Prefix2, 0, TempFile);
				return TempFile.ToString();
				}
			catch {
				return String.Empty;
				}
			}

		// --------------------------------------------------------------------

		/// <summary>
		/// Gets the temporary file.
		/// </summary>
		/// <param name="Prefix">The prefix.</param>
		/// <param name="PathName">Name of the path.</param>
		/// <param name="stExtension">The st extension.</param>
		/// <returns></returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static string GetTempFile(string Prefix, string PathName, string stExtension) {
			if (String.IsNullOrEmpty(stExtension)) {
				return GetTempFile(Prefix, PathName);
				}
			string Prefix2 = String.IsNullOrEmpty(Prefix) ? String.Empty : Prefix;
			string Path2 = String.IsNullOrEmpty(PathName) ? GetTempDirectory("") : PathName;
			string TempFileName = String.Empty;
			StringBuilder TempFile = new StringBuilder(255);
			while (true) {
				try {
					NativeMethods.GetTempFileName(Path2, Prefix2, 0, TempFile);
					TempFileName = TempFile.ToString();
					EliminaFile(TempFileName);
					TempFileName = Path.ChangeExtension(TempFileName, stExtension);
					if (!(File.Exists(TempFileName))) {
						return TempFileName;
						}
					}
				catch {
					return String.Empty;
					}
				}
			}

		// --------------------------------------------------------------------

		/// <summary>
		/// Gets the temporary directory.
		/// </summary>
		/// <param name="TempPath">The temporary path.</param>
		/// <returns></returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static string GetTempDirectory(string TempPath) {
			string Path2 = String.IsNullOrEmpty(TempPath) ? "" : TempPath;
			string TempFileName = "";
			try {
				TempFileName = Path.Combine(Path2, Path.GetRandomFileName());
				}
			catch {
				return String.Empty;
				}
			while (true) {
				if (!(Directory.Exists(TempFileName))) {
					break;
					}
				TempFileName = Path.Combine(Path2, Path.GetRandomFileName());
				}
			CreateDirectory(TempFileName);
			if (String.IsNullOrEmpty(TempFileName) || !(Directory.Exists(TempFileName))) {
				return String.Empty;
				}
			return TempFileName;
			}

		// --------------------------------------------------------------------

		/// <summary>
		/// Determines whether [is empty directory] [the specified sz path].
		/// </summary>
		/// <param name="szPath">The sz path.</param>
		/// <param name="searchPattern">The search pattern.</param>
		/// <param name="bSubFolder">if set to <c>true</c> [b sub folder].</param>
		/// <returns>
		///   <c>true</c> if [is empty directory] [the specified sz path]; otherwise, <c>false</c>.
		/// </returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool IsEmptyDirectory(string szPath, string searchPattern, bool bSubFolder) {
			if (String.IsNullOrEmpty(szPath)) {
				return false;
				}
			if (!(Directory.Exists(szPath))) {
				return true;
				}
			try {
				DirectoryInfo di = new DirectoryInfo(szPath);
				FileInfo[] aFi = String.IsNullOrEmpty(searchPattern) ? di.GetFiles() : di.GetFiles(searchPattern);
				if (aFi != null && aFi.GetLength(0) > 0) {
					return false;
					}
				if (bSubFolder) {
					DirectoryInfo[] aDi = di.GetDirectories();
					if (aDi != null && aDi.GetLength(0) > 0) {
						return false;
						}
					}
				return true;
				}
			catch {
				}
			return false;
			}

		// --------------------------------------------------------------------

		/// <summary>
		/// Creates the directory.
		/// </summary>
		/// <param name="szPath">The sz path.</param>
		/// <returns>
		///   <c>true</c> if [is empty directory] [the specified sz path]; otherwise, <c>false</c>.
		/// </returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool CreateDirectory(string szPath) {
			if (String.IsNullOrEmpty(szPath)) {
				return false;
				}
			if (Directory.Exists(szPath)) {
				return true;
				}
			try {
				Directory.CreateDirectory(szPath);
				}
			catch {
				return false;
				}
			return true;
			}

		// --------------------------------------------------------------------

		/// <summary>
		/// Removes the directory.
		/// </summary>
		/// <param name="szPath">The sz path.</param>
		/// <param name="recursive">Recursive operation.</param>
		/// <returns>
		///   <c>true</c> if [is empty directory] [the specified sz path]; otherwise, <c>false</c>.
		/// </returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool RemoveDirectory(string szPath, bool recursive) {
			if (String.IsNullOrEmpty(szPath)) {
				return false;
				}
			if (!(Directory.Exists(szPath))) {
				return true;
				}
			try {
				Directory.Delete(szPath, recursive);
				}
			catch {
				}
			if (Directory.Exists(szPath)) {
				return false;
				}
			return true;
			}

		// --------------------------------------------------------------------

		/// <summary>
		/// Determines whether [can read file] [the specified path name].
		/// </summary>
		/// <param name="PathName">Name of the path.</param>
		/// <param name="bWrite">Indica se fare il controllo anche in scrittura.</param>
		/// <returns>
		///   <c>true</c> if [can read file] [the specified path name]; otherwise, <c>false</c>.
		/// </returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool CanReadFile(string PathName, bool bWrite) {
			if (String.IsNullOrEmpty(PathName)) {
				return false;
				}
			if (!(File.Exists(PathName))) {
				return false;
				}
			bool bRet;
			if (!(bWrite)) {
				try {
					using (File.Open(PathName, FileMode.Open, FileAccess.Read)) {
						}
					bRet = true;
					}
				catch {
					bRet = false;
					}
				}
			else {
				try {
					using (File.Open(PathName, FileMode.Open, FileAccess.ReadWrite)) {
						}
					bRet = true;
					}
				catch {
					bRet = false;
					}
				}
			return bRet;
			}

		// --------------------------------------------------------------------

		/// <summary>
		/// Validates the file path.
		/// </summary>
		/// <param name="PathName">Name of the path.</param>
		/// <returns></returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool ValidateFilePath(string PathName) {
			bool bRet = false;

			try {
				new FileInfo(PathName);
				bRet = true;
				}
			catch (ArgumentException) {
				}
			catch (PathTooLongException) {
				}
			catch (NotSupportedException) {
				}
			catch {
				}

			return bRet;
			}

		// --------------------------------------------------------------------

		/// <summary>
		/// Validates the directory.
		/// </summary>
		/// <param name="nameDirectory">The name directory.</param>
		/// <returns></returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool ValidateDirectory(string nameDirectory) {
			if (String.IsNullOrEmpty(nameDirectory)) {
				return false;
				}
			char[] achCheckChars = Path.GetInvalidPathChars();
			if (nameDirectory.IndexOfAny(achCheckChars) >= 0) {
				return false;
				}

			bool bRet = false;
			try {
				if (!(String.IsNullOrEmpty(System.IO.Path.GetFullPath(nameDirectory)))) {
					bRet = true;
					}
				}
			catch {
				}

			return bRet;
			}

		// --------------------------------------------------------------------

		/// <summary>
		/// Validates the name of the file.
		/// </summary>
		/// <param name="FileName">Name of the file.</param>
		/// <returns></returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool ValidateFileName(string FileName) {
			if (String.IsNullOrEmpty(FileName)) {
				return false;
				}
			char[] achCheckChars = Path.GetInvalidFileNameChars();
			if (FileName.IndexOfAny(achCheckChars) >= 0) {
				return false;
				}
			if (FileName.Length >= 260) {
				return false;
				}
			return true;
			}

		// --------------------------------------------------------------------

		/// <summary>
		/// Elimina file.
		/// </summary>
		/// <param name="FileName">The source file.</param>
		/// <returns></returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool EliminaFile(string FileName) {
			if (String.IsNullOrEmpty(FileName)) {
				return false;
				}
			if (File.Exists(FileName)) {
				try {
					File.SetAttributes(FileName, FileAttributes.Normal);
					}
				catch {
					}
				try {
					File.Delete(FileName);
					}
				catch {
					}
				if (File.Exists(FileName)) {
					return false;
					}
				}
			return true;
			}

		// --------------------------------------------------------------------

		/// <summary>
		/// Copia file.
		/// </summary>
		/// <param name="sourceFileName">The source file.</param>
		/// <param name="destFileName">The dest file.</param>
		/// <returns></returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool CopiaFile(string sourceFileName, string destFileName) {
			EliminaFile(destFileName);
			if (File.Exists(destFileName)) {
				return false;
				}
			if (String.IsNullOrEmpty(sourceFileName) || !(File.Exists(sourceFileName))) {
				return false;
				}
			try {
				File.Copy(sourceFileName, destFileName);
				}
			catch {
				return false;
				}
			return true;
			}

		// --------------------------------------------------------------------

		/// <summary>
		/// Rinomina file.
		/// </summary>
		/// <param name="sourceFileName">The source file.</param>
		/// <param name="destFileName">The dest file.</param>
		/// <returns></returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool RinominaFile(string sourceFileName, string destFileName) {
			if (String.Compare(sourceFileName, destFileName, StringComparison.InvariantCultureIgnoreCase) == 0) {
				return false;
				}
			if (String.IsNullOrEmpty(sourceFileName) || !(File.Exists(sourceFileName))) {
				return false;
				}
			EliminaFile(destFileName);
			if (File.Exists(destFileName)) {
				return false;
				}
			try {
				File.SetAttributes(sourceFileName, FileAttributes.Normal);
				}
			catch {
				}
			try {
				File.Move(sourceFileName, destFileName);
				}
			catch {
				return false;
				}
			if (!(File.Exists(destFileName))) {
				return false;
				}
			EliminaFile(sourceFileName);
			return true;
			}

		#endregion

		#region Image

		/// <summary>
		/// Finds the image file.
		/// </summary>
		/// <param name="stPath">The st path.</param>
		/// <param name="stName">Name of the st.</param>
		/// <returns></returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static string FindImageFile(string stPath, string stName) {
			// bitmap bmp o jpg
			if (File.Exists(stPath + "." + stName + ".bmp")) {
				return stPath + "." + stName + ".bmp";
				}
			if (File.Exists(stPath + "." + stName + ".jpg")) {
				return stPath + "." + stName + ".jpg";
				}
			if (File.Exists(stPath + "." + stName + ".jpeg")) {
				return stPath + "." + stName + ".jpeg";
				}
			return "";
			}

		// --------------------------------------------------------------------

		/// <summary>
		/// Images from file.
		/// </summary>
		/// <param name="fileName">Name of the file.</param>
		/// <param name="bEgual">if set to <c>true</c> [b egual].</param>
		/// <param name="nMin">The n min.</param>
		/// <param name="nMax">The n max.</param>
		/// <returns></returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static Image ImageFromFile(string fileName, bool bEgual, int nMin, int nMax) {
			// Carico immagine
			Image img = ImageFromFile(fileName, false);
			if (img == null || img.Size.IsEmpty) {
				return null;
				}
			// Controllo grandezza uguale (quadrata)
			if (bEgual && img.Size.Height != img.Size.Width) {
				return null;
				}
			if ((nMin > 0 && (img.Size.Height < nMin || img.Size.Width < nMin))
				|| (nMax > 0 && (img.Size.Height > nMax || img.Size.Width > nMax))
				) {
				return null;
				}
			return img;
			}

		// --------------------------------------------------------------------

		/// <summary>
		/// Read an image from storage
		/// </summary>
		/// <param name="fileName">file name</param>
		/// <param name="useEmbeddedColorManagement">the UseEmbeddedColorManagement flag on the FileStream call</param>
		/// <returns></returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static Image ImageFromFile(string fileName, bool useEmbeddedColorManagement) {
			if (String.IsNullOrEmpty(fileName) || !(File.Exists(fileName))) {
				return null;
				}
			//
			// Per sicurezza non lo usa perché sembra causi problemi nella conversione dei colori.
			// https://support.microsoft.com/en-us/kb/815196
			//
			try {
				using (FileStream fileStream = new FileStream(fileName, FileMode.Open, FileAccess.Read)) {
					if (useEmbeddedColorManagement) {
						return Image.FromStream(fileStream, useEmbeddedColorManagement);
						}
					else {
						return Image.FromStream(fileStream);
						}
					}
				}
			catch {
				}

			return null;
			}

		// --------------------------------------------------------------------

		/// <summary>
		/// read bitmap from storage (si usa anche quando carica un'immagine in base64)
		/// </summary>
		/// <param name="fileName">file name</param>
		/// <returns></returns>
		/// <remarks>
		/// Usare in combinazione con DataBitmap.GetBitmapStream.
		/// </remarks>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static Bitmap BitmapFromFile(string fileName) {
			if (String.IsNullOrEmpty(fileName) || !(File.Exists(fileName))) {
				return null;
				}
			try {
				using (FileStream fileStream = new FileStream(fileName, FileMode.Open, FileAccess.Read)) {
					return new Bitmap(fileStream);
					}
				}
			catch {
				}

			return null;
			}
		#endregion

		#region Registry

		/// <summary>
		/// Registra l'estensione in system e user.
		/// </summary>
		/// <param name="Extension">The extension.</param>
		/// <param name="KeyName">Name of the key.</param>
		/// <param name="OpenWith">The open with.</param>
		/// <param name="FileDescription">The file description.</param>
		/// <param name="ResouceIcon">The resouce icon.</param>
		/// <returns></returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool SetAssociation(string Extension, string KeyName, string OpenWith, string FileDescription, short ResouceIcon) {
			// http://msdn.microsoft.com/en-us/library/cc144152.aspx
			if (String.IsNullOrEmpty(Extension) || Extension.Length < 2 || !(Extension.StartsWith("."))) {
				return false;
				}
			if (String.IsNullOrEmpty(KeyName) || String.IsNullOrEmpty(OpenWith) || String.IsNullOrEmpty(FileDescription)) {
				return false;
				}
			char[] aInvalidName = Path.GetInvalidFileNameChars();
			if (Extension.IndexOf('.', 1) >= 0 || Extension.IndexOfAny(aInvalidName, 1) >= 0) {
				return false;
				}

			short Registered = 0;

			// Inserisco le chiavi in HKEY_CLASSES_ROOT\.EstensioneFile
			try {
				RegistryKey OpenMethod = Registry.ClassesRoot.CreateSubKey(Extension);
				OpenMethod.SetValue("", KeyName, RegistryValueKind.String);
				OpenMethod.CreateSubKey("DefaultIcon").SetValue("", OpenWith + "," + ResouceIcon.ToString(), RegistryValueKind.String);

				// Inserisco le chiavi in HKEY_CLASSES_ROOT\EstensioneFileDescription
				RegistryKey FileType = Registry.ClassesRoot.CreateSubKey(KeyName);
				FileType.SetValue("", FileDescription, RegistryValueKind.String);
				FileType.CreateSubKey("DefaultIcon").SetValue("", OpenWith + "," + ResouceIcon.ToString(), RegistryValueKind.String);
				FileType.CreateSubKey("Shell\\Open\\Command").SetValue("", OpenWith + " \"%1\"", RegistryValueKind.String);
				FileType.CreateSubKey("Shell\\Print\\Command").SetValue("", OpenWith + " \"%1\"", RegistryValueKind.String);

				Registered += 1;
				}
			catch {
				}

			// Inserisco le chiavi in HKEY_CURRENT_USER\Software\Classes\.EstensioneFile - HKEY_CURRENT_USER\Software\Classes\EstensioneFileDescription - HKEY_CURRENT_USER\Software\Classes\Applications\OpenWidth
			try {
				RegistryKey OpenMethodU = Registry.CurrentUser.CreateSubKey(@"Software\Classes\" + Extension);
				RegistryKey FileTypeU = Registry.CurrentUser.CreateSubKey(@"Software\Classes\" + KeyName);
				RegistryKey SubFileTypeU = Registry.CurrentUser.CreateSubKey(@"Software\Classes\Applications\" + Extension);

				OpenMethodU.CreateSubKey("DefaultIcon").SetValue("", OpenWith + "," + ResouceIcon.ToString(), RegistryValueKind.String);
				OpenMethodU.CreateSubKey("Shell\\Open\\Command").SetValue("", OpenWith + " \"%1\"", RegistryValueKind.String);
				OpenMethodU.CreateSubKey("Shell\\Print\\Command").SetValue("", OpenWith + " \"%1\"", RegistryValueKind.String);

				FileTypeU.CreateSubKey("DefaultIcon").SetValue("", OpenWith + "," + ResouceIcon.ToString(), RegistryValueKind.String);
				FileTypeU.CreateSubKey("Shell\\Open\\Command").SetValue("", OpenWith + " \"%1\"", RegistryValueKind.String);
				FileTypeU.CreateSubKey("Shell\\Print\\Command").SetValue("", OpenWith + " \"%1\"", RegistryValueKind.String);

				SubFileTypeU.CreateSubKey("DefaultIcon").SetValue("", OpenWith + "," + ResouceIcon.ToString(), RegistryValueKind.String);
				SubFileTypeU.CreateSubKey("").SetValue("NoOpenWith", @"Software\Classes\" + KeyName, RegistryValueKind.String);

				Registered += 1;
				}
			catch {
				}

			return (Registered > 0);
			}

		#endregion
		}
	}
