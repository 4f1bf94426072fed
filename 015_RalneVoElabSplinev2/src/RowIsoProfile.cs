using System;
using System.Globalization;
using RalneVo.PrinefenMath;

namespace RalneVo.ElabSpline.v2
{
	/// <summary>
	/// RowIsoProfile:
	///  Elemento di profilo o movimento di testa o tavola ISO
	/// </summary>
	public struct RowIsoProfile
	{
		private const short AsciiCodePlus = 43;
		private const short AsciiCodeMinus = 45;
		private const short AsciiCodePoint = 46;
		private const short AsciiCode0 = 48;
		private const short AsciiCode9 = 57;
		public EnumOperativeCode Cod;
		public Point3D PointXYZ;
		public double A;
		public double B;
		public float F;
		public Vector3D VectIJK;
		public Vector3D VectPQR;
		public int PosOrig;
		public	EnumTipoPoint TipoPoint;
		public	EnumTipoCorrection TipoCorr;
		public bool RaccordoForzato;
		public bool ArrestoForzato;
		public bool FoundTool;
		public int ToolId;


		public RowIsoProfile(RowIsoProfile copyFrom)
		{
			// Copiatura nuovi valori...
			Cod = copyFrom.Cod;
			PointXYZ = new Point3D(copyFrom.PointXYZ);
			A = copyFrom.A;
			B = copyFrom.B;
			F = copyFrom.F;
			VectIJK = new Vector3D(copyFrom.VectIJK);
			VectPQR = new Vector3D(copyFrom.VectPQR);
			PosOrig = copyFrom.PosOrig;
			TipoPoint = copyFrom.TipoPoint;
			TipoCorr = copyFrom.TipoCorr;
			RaccordoForzato = false;
			ArrestoForzato = false;
			ToolId = 0;
			FoundTool = false;
		}

		public bool CompileRowIso(string isoString, ref RowIsoProfile lastValues, int numRigaOrig, string idStringFirstRotante, string idStringSecondRotante, float defVelRapid, float defVelInterp, out bool notInsert, ref bool correzioneAbilitata)
		{
			// Dalla IsoString copia i dati correnti anche sui lastValues... 
			int codeInt;
			bool found = false;

			FoundTool = false;
			notInsert = true;

			// Elimina tutti i commenti e le parentesi ...
			string isoStr = RemoveCommentsFromString(isoString);
			if (isoStr.Length == 0)
				return true;
			
			// Controlla se è M02 (fine del programma)...
			if (GetValueFromIsoString(isoStr, "M", 0, out codeInt, out isoStr))
				if (codeInt == 2)
				{
					// Fine programma ...
					Cod = EnumOperativeCode.FineIso;
					PosOrig = numRigaOrig;
					notInsert = false;
					return true;
				}

			// Per il raccordo forzato...
			RaccordoForzato = GetValueFromIsoString(isoStr, "G" + (int)EnumOperativeCode.ForzaRaccordo, out isoStr);
			ArrestoForzato = GetValueFromIsoString(isoStr, "G" + (int)EnumOperativeCode.ForzaArresto, out isoStr);
			
			// Controlla se trova un codice G...
			GetValueFromIsoString(isoStr, "G", (int)lastValues.Cod, out codeInt, out isoStr);
			switch (codeInt)
			{
				// Ipotizza il grafo di traslazione...
				case (int)EnumOperativeCode.Rapido:
					Cod = EnumOperativeCode.Rapido;
					PosOrig = numRigaOrig;

					// Controlla se trova un ToolNumber (T#######)...
					FoundTool = GetValueFromIsoString(isoStr, "T", 0, out ToolId, out isoStr);

					found = GetValueFromIsoString(isoStr, "X", lastValues.PointXYZ.X, out PointXYZ.X, out isoStr);
					if (!found && (lastValues.Cod == EnumOperativeCode.FineIso))
						return false;
					found = GetValueFromIsoString(isoStr, "Y", lastValues.PointXYZ.Y, out PointXYZ.Y, out isoStr);
					if (!found && (lastValues.Cod == EnumOperativeCode.FineIso))
						return false;
					found = GetValueFromIsoString(isoStr, "Z", lastValues.PointXYZ.Z, out PointXYZ.Z, out isoStr);
					if (!found && (lastValues.Cod == EnumOperativeCode.FineIso))
						return false;
					found = GetValueFromIsoString(isoStr, idStringFirstRotante, lastValues.A, out A, out isoStr);
					if (!found && (lastValues.Cod == EnumOperativeCode.FineIso))
						return false;
					found = GetValueFromIsoString(isoStr, idStringSecondRotante, lastValues.B, out B, out isoStr);
					if (!found && (lastValues.Cod == EnumOperativeCode.FineIso))
						return false;

					// Cerca la Feed(velocità di interpolazione), se non trova assegna quella di default
					found = GetValueFromIsoString(isoStr, "F", lastValues.F, out F, out isoStr);
					if (!found)
					{
						if (F < 0.0001)
							F = defVelRapid;
						else
						{
							lastValues.F = F;
							F /= 1000;
						}
					}
					else
					{
						if (F < 0.0001)
							return false;
						else
						{
							lastValues.F = F;
							F /= 1000;
						}
					}
					
					// Copia i dati su ultimi valori letti...
					notInsert = false;
					lastValues.Cod = Cod;
					lastValues.PointXYZ = PointXYZ;
					lastValues.A = A;
					lastValues.B = B;
					break;

				// ...o il grafo di interpolazione...
				case (int)EnumOperativeCode.Linea:
					Cod = EnumOperativeCode.Linea;
					PosOrig = numRigaOrig;

					found = GetValueFromIsoString(isoStr, "X", lastValues.PointXYZ.X, out PointXYZ.X, out isoStr);
					if (!found && (lastValues.Cod == EnumOperativeCode.FineIso))
						return false;
					found = GetValueFromIsoString(isoStr, "Y", lastValues.PointXYZ.Y, out PointXYZ.Y, out isoStr);
					if (!found && (lastValues.Cod == EnumOperativeCode.FineIso))
						return false;
					found = GetValueFromIsoString(isoStr, "Z", lastValues.PointXYZ.Z, out PointXYZ.Z, out isoStr);
					if (!found && (lastValues.Cod == EnumOperativeCode.FineIso))
						return false;
					found = GetValueFromIsoString(isoStr, idStringFirstRotante, lastValues.A, out A, out isoStr);
					if (!found && (lastValues.Cod == EnumOperativeCode.FineIso))
						return false;
					found = GetValueFromIsoString(isoStr, idStringSecondRotante, lastValues.B, out B, out isoStr);
					if (!found && (lastValues.Cod == EnumOperativeCode.FineIso))
						return false;

					// Cerca i vettori di correzione roto-traslazionale utensile se richiesti
					if (correzioneAbilitata)
                    {
						found = GetValueFromIsoString(isoStr, "P", lastValues.VectPQR.X, out VectPQR.X, out isoStr);
						found = GetValueFromIsoString(isoStr, "Q", lastValues.VectPQR.Y, out VectPQR.Y, out isoStr);
						found = GetValueFromIsoString(isoStr, "R", lastValues.VectPQR.Z, out VectPQR.Z, out isoStr);
					}

					// Cerca la Feed(velocità di interpolazione), se non trova assegna quella di default
					found = GetValueFromIsoString(isoStr, "F", lastValues.F, out F, out isoStr);
					if (!found)
					{
						if (F < 0.0001)
							F = defVelInterp;
						else
						{
							lastValues.F = F;
							F /= 1000;
						}
					}
					else
					{
						if (F < 0.0001)
							return false;
						else
						{
							lastValues.F = F;
							F /= 1000;
						}
					}
					
					// Copia i dati su ultimi valori letti...
					lastValues.Cod = Cod;
					lastValues.PointXYZ = new Point3D(PointXYZ);
					lastValues.VectPQR = new Vector3D(VectPQR);
					lastValues.A = A;
					lastValues.B = B;
					notInsert = false;
					break;

				// ...o il grafo di interpolazione circolare...
				case (int)EnumOperativeCode.ArcoCW:
				case (int)EnumOperativeCode.ArcoCCW:
					Cod = (codeInt == (int)EnumOperativeCode.ArcoCW) ? EnumOperativeCode.ArcoCW : EnumOperativeCode.ArcoCCW;
					PosOrig = numRigaOrig;

					found = GetValueFromIsoString(isoStr, "X", lastValues.PointXYZ.X, out PointXYZ.X, out isoStr);
					if (!found && (lastValues.Cod == EnumOperativeCode.FineIso))
						return false;
					found = GetValueFromIsoString(isoStr, "Y", lastValues.PointXYZ.Y, out PointXYZ.Y, out isoStr);
					if (!found && (lastValues.Cod == EnumOperativeCode.FineIso))
						return false;
					found = GetValueFromIsoString(isoStr, "Z", lastValues.PointXYZ.Z, out PointXYZ.Z, out isoStr);
					if (!found && (lastValues.Cod == EnumOperativeCode.FineIso))
						return false;
					found = GetValueFromIsoString(isoStr, idStringFirstRotante, lastValues.A, out A, out isoStr);
					if (!found && (lastValues.Cod == EnumOperativeCode.FineIso))
						return false;
					found = GetValueFromIsoString(isoStr, idStringSecondRotante, lastValues.B, out B, out isoStr);
					if (!found && (lastValues.Cod == EnumOperativeCode.FineIso))
						return false;

					// Per gli archi serve il centro: se i due parametri non sono contenuti nella stringa significa che non sono specificati...
					found = GetValueFromIsoString(isoStr, "I", lastValues.VectIJK.X, out VectIJK.X, out isoStr);
					if (!found)
						return false;
					found = GetValueFromIsoString(isoStr, "J", lastValues.VectIJK.Y, out VectIJK.Y, out isoStr);
					if (!found)
						return false;

					// Cerca i vettori di correzione roto-traslazionale
					if (correzioneAbilitata)
					{
						found = GetValueFromIsoString(isoStr, "P", lastValues.VectPQR.X, out VectPQR.X, out isoStr);
						found = GetValueFromIsoString(isoStr, "Q", lastValues.VectPQR.Y, out VectPQR.Y, out isoStr);
						found = GetValueFromIsoString(isoStr, "R", lastValues.VectPQR.Z, out VectPQR.Z, out isoStr);
					}

					// Cerca la Feed(velocità di interpolazione), se non trova assegna quella di default
					found = GetValueFromIsoString(isoStr, "F", lastValues.F, out F, out isoStr);
					if (!found)
					{
						if (F < 0.0001)
							F = defVelInterp;
						else
						{
							lastValues.F = F;
							F /= 1000;
						}
					}
					else
					{
						if (F < 0.0001)
							return false;
						else
						{
							lastValues.F = F;
							F /= 1000;
						}
					}

					// Copia i dati su ultimi valori letti...
					lastValues.Cod = Cod;
					lastValues.PointXYZ = new Point3D(PointXYZ);
					lastValues.VectPQR = new Vector3D(VectPQR);
					lastValues.VectIJK = new Vector3D(VectIJK);
					lastValues.A = A;
					lastValues.B = B;
					notInsert = false;
					break;

				// Attiva le correzioni...
				case (int)EnumOperativeCode.IniziaCorrezione:
					correzioneAbilitata = true;
					Cod = EnumOperativeCode.IniziaCorrezione;
					PosOrig = numRigaOrig;
					notInsert = false;
					break;

				// Disattiva le correzioni...
				case (int)EnumOperativeCode.FinisciCorrezione:
					correzioneAbilitata = false;
					Cod = EnumOperativeCode.FinisciCorrezione;
					PosOrig = numRigaOrig;
					notInsert = false;
					break;

				// Default...
				default:
					notInsert = true;
					break;
			} //switch
			return true;
		} //CompileRowIso

		private bool GetValueFromIsoString(string isoStr, string searchString, double defValue, out double risValue, out string withoutSearch)
		{
			string workString;
			int numDigit;

			// Cerca la stringa data e ritorna la stringa di testo precedente..
			int pos = isoStr.IndexOf(searchString);
			if (pos >= 0)
			{
				// Trovato, prende tutto quello prima...
				withoutSearch = isoStr.Substring(0, pos);
				workString = isoStr.Substring(pos + searchString.Length);
				workString = workString.Trim();
				
				// Converte il carattere trovato in un valore numerico...
				numDigit = CountDigit(workString, true);
				risValue = double.Parse(workString.Substring(0, numDigit), CultureInfo.InvariantCulture);
				withoutSearch += workString.Substring(numDigit);
			}
			else
			{
				risValue = defValue;
				withoutSearch = isoStr;
			}
			return (pos >= 0);
		} //GetValueFromIsoString
		private bool GetValueFromIsoString(string isoStr, string searchString, float defValue, out float risValue, out string withoutSearch)
		{
			string workString;
			int numDigit;

			// Cerca la stringa data e ritorna la stringa di testo precedente..
			int pos = isoStr.IndexOf(searchString);
			if (pos >= 0)
			{
				// Trovato, prende tutto quello prima...
				withoutSearch = isoStr.Substring(0, pos);
				workString = isoStr.Substring(pos + searchString.Length);
				workString = workString.Trim();

				// Converte il carattere trovato in un valore numerico...
				numDigit = CountDigit(workString, true);
				risValue = float.Parse(workString.Substring(0, numDigit), CultureInfo.InvariantCulture);
				withoutSearch += workString.Substring(numDigit);
			}
			else
			{
				risValue = defValue;
				withoutSearch = isoStr;
			}
			return (pos >= 0);
		} //GetValueFromIsoString

		private bool GetValueFromIsoString(string isoStr, string searchString, int defValue, out int risValue, out string withoutSearch)
        {
			string workString;
			int numDigit;

			// Cerca la stringa data e ritorna la stringa di testo precedente..
			int pos = isoStr.IndexOf(searchString);
			if (pos >= 0)
			{
				// Trovato, prende tutto quello prima...
				withoutSearch = isoStr.Substring(0, pos);
				workString = isoStr.Substring(pos + searchString.Length);
				workString = workString.Trim();

				// Converte il carattere trovato in un valore numerico...
				numDigit = CountDigit(workString, false);
				risValue = int.Parse(workString.Substring(0, numDigit));
				withoutSearch += workString.Substring(numDigit);
			}
			else
			{
				risValue = defValue;
				withoutSearch = isoStr;
			}
			return (pos >= 0);
		} //GetValueFromIsoString

		private bool GetValueFromIsoString(string isoStr, string searchString, out string withoutSearch)
		{
			// Cerca la stringa data e ritorna la stringa di testo precedente..
			int pos = isoStr.IndexOf(searchString);
			if (pos >= 0)
			{
				// Trovato, prende tutto quello prima...
				withoutSearch = isoStr.Substring(0, pos) + isoStr.Substring(pos + searchString.Length);
			}
			else
				withoutSearch = isoStr;
			return (pos >= 0);
		} //GetValueFromIsoString

		private int CountDigit(string s, bool decimalNumber)
		{
			int pos = 0;
			char c;

			foreach(char c2 in s)
			{
				c=c2;
				if (((c < '0') || (c > '9')) && (c != '-') && (c != '+') && ((c != '.') || (!decimalNumber)))
					// Fine conteggio...
					break;
				pos++;
			}
			return pos;
		} //CountDigit

		private	string RemoveCommentsFromString(string strIso)
		{
			int commentPos, parPos;
			string strWork=strIso;

			// Eventuale commento da ';' ...
			commentPos = strWork.IndexOf(";");
			if (commentPos >= 0)
			{
				strWork = strWork.Substring(0, commentPos);
				strWork = strWork.Trim();
			}
			// Eventuale commento da '[...]'...
			parPos = strWork.IndexOf("[");
			if (parPos >= 0)
			{
				string strParentesi = strWork.Substring(parPos);
				commentPos = strWork.IndexOf("]", parPos);
				if (commentPos >= 0)
				{
					strParentesi = strWork.Substring(parPos, commentPos - parPos + 1);
				}
				strWork = strWork.Remove(parPos, strParentesi.Length);
				strWork = strWork.Trim();
			}
			// Eventuale commento da '(...)'...
			parPos = strWork.IndexOf("(");
			while (parPos >= 0)
			{
				string strParentesi = strWork.Substring(parPos);
				commentPos = strWork.IndexOf(")", parPos);
				if (commentPos >= 0)
				{
					strParentesi = strWork.Substring(parPos, commentPos - parPos + 1);
				}
				strWork = strWork.Remove(parPos, strParentesi.Length);
				strWork = strWork.Trim();
				parPos = strWork.IndexOf("(");
			}
			return strWork;
		} //RemoveCommentsFromString

	}
}
