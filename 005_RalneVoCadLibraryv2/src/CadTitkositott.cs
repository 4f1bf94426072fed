/*
 * Checks short codes against fixed table entries and against values derived from the current local
 * date, and issues and checks time-stamped codes. Each IsX wrapper passes a fixed selector to
 * MatchesCodeType, which compares the input with the table string for that selector.
 * GetDailyTimeCode and IsTimeCodeValid share the same date-derived prefix formula, so a change to
 * one must be copied to the other. ResolveFeatureValue turns a product string, a feature string
 * and an optional number into an index or a 0/1 flag, and uses MapCodeToIndex for raw code
 * numbers. The Titko methods wrap Triple DES text encryption keyed by a passphrase, and a partial
 * GUID comparison.
 */
using System;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;
using System.Text;

namespace RalneVo.CadLibrary.v2
{
	public static class CadTitkositott
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool IsStandardCode(string sNum)
		{
			// Selector 1 is also the gate GetDailyTimeCode uses before it issues a code; selectors
			// 144 and 233 are handled by MatchesCodeType but have no public wrapper.
			return CadTitkositott.MatchesCodeType(sNum, 1);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool IsCode2(string sNum)
		{
			return CadTitkositott.MatchesCodeType(sNum, 2);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool IsCode3(string sNum)
		{
			return CadTitkositott.MatchesCodeType(sNum, 3);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool IsCode5(string sNum)
		{
			return CadTitkositott.MatchesCodeType(sNum, 5);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool IsCode8(string sNum)
		{
			return CadTitkositott.MatchesCodeType(sNum, 8);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool IsCode13(string sNum)
		{
			return CadTitkositott.MatchesCodeType(sNum, 13);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool IsCode21(string sNum)
		{
			return CadTitkositott.MatchesCodeType(sNum, 21);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool IsCode34(string sNum)
		{
			return CadTitkositott.MatchesCodeType(sNum, 34);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool IsCode55(string sNum)
		{
			return CadTitkositott.MatchesCodeType(sNum, 55);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool IsDailyCode(string sNum)
		{
			if (string.IsNullOrEmpty(sNum))
			{
				return false;
			}
			int num;
			// Only input that parses as an int can match; the two accepted values are recomputed
			// from the clock on every call.
			if (!int.TryParse(sNum, out num))
			{
				return false;
			}
			int year = DateTime.Now.Year;
			int day = DateTime.Now.Day;
			int month = DateTime.Now.Month;
			// DayOfWeek runs from Sunday = 0 to Saturday = 6, so this factor is always 1 to 7.
			int num2 = 1 + (int)DateTime.Now.DayOfWeek;
			// The first candidate can go far below the year, for example day 31 with factor 7
			// subtracts (69 + 31) * 7 = 700.
			int num3 = year - (69 + day) * num2 - month;
			if (num == num3)
			{
				return true;
			}
			// The second candidate is tried only when the first one does not match; either one is
			// accepted.
			num3 = 4 * year - 23 + 3 * num2 - 4 * day + month;
			return num == num3;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static long GetDailyTimeCode(string sNum)
		{
			// Codes are issued only for input matching selector 1; any other input yields 0.
			if (!CadTitkositott.IsStandardCode(sNum))
			{
				return 0L;
			}
			int year = DateTime.Now.Year;
			int day = DateTime.Now.Day;
			int month = DateTime.Now.Month;
			int num = 1 + (int)DateTime.Now.DayOfWeek;
			// The same prefix formula is repeated in IsTimeCodeValid, which depends on it to
			// recognise codes from today.
			int num2 = 6 * year - 12 + 6 * num - 3 * day + month * 2;
			// The year variable is reused here to hold seconds since local midnight, 0 to 86399.
			year = DateTime.Now.Hour * 60 * 60 + DateTime.Now.Minute * 60 + DateTime.Now.Second;
			// The digits are joined without padding, so prefix 12000 with 45 seconds gives
			// 1200045. IsTimeCodeValid recovers the seconds by removing the prefix.
			string text = num2.ToString() + year.ToString();
			long result;
			if (long.TryParse(text, out result))
			{
				return result;
			}
			return 0L;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static bool IsTimeCodeValid(long nk, int tt)
		{
			// A code issued on another day has a different prefix and fails the StartsWith test
			// below.
			string text = nk.ToString();
			int year = DateTime.Now.Year;
			int day = DateTime.Now.Day;
			int month = DateTime.Now.Month;
			int num = 1 + (int)DateTime.Now.DayOfWeek;
			int num2 = 6 * year - 12 + 6 * num - 3 * day + month * 2;
			string text2 = num2.ToString();
			year = text2.Length;
			// The value must be strictly longer than the prefix so that at least one seconds digit
			// remains.
			if (text.Length <= text2.Length || !text.StartsWith(text2))
			{
				return false;
			}
			// If the remainder does not parse, TryParse sets year to 0, so only the grace period
			// can still pass the comparison.
			int.TryParse(text.Substring(text2.Length), out year);
			// tt is a grace period in seconds, capped at 30. For example, a code issued at second
			// 3600 with tt 10 passes until second 3610.
			year += ((tt > 30) ? 30 : tt);
			num2 = DateTime.Now.Hour * 60 * 60 + DateTime.Now.Minute * 60 + DateTime.Now.Second;
			// Any issue time at or after the current second passes, so only codes older than the
			// grace period fail.
			return year >= num2;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static int MapCodeToIndex(string sNum, ref int nAmb)
		{
			// nAmb is reset first, so it is 0 on every path that returns -1.
			nAmb = 0;
			if (string.IsNullOrEmpty(sNum))
			{
				return -1;
			}
			int num;
			if (!int.TryParse(sNum, out num))
			{
				return -1;
			}
			int num2 = -1;
			// Codes fall into three groups, each reported through nAmb. 241, 246 and 247 give
			// indexes 0 to 2 with group 0. 242, 244, 245 and 253 give indexes 0 to 3 with group 1.
			// 251, 250 and 249 give indexes 0 to 2 with group 2.
			if (num == 253)
			{
				num2 = 3;
				nAmb = 1;
			}
			else if (num == 245)
			{
				num2 = 2;
				nAmb = 1;
			}
			else if (num == 244)
			{
				num2 = 1;
				nAmb = 1;
			}
			else if (num == 242)
			{
				num2 = 0;
				nAmb = 1;
			}
			else if (num == 247)
			{
				num2 = 2;
			}
			else if (num == 246)
			{
				num2 = 1;
			}
			else if (num == 241)
			{
				num2 = 0;
			}
			else if (num == 249)
			{
				num2 = 2;
				nAmb = 2;
			}
			else if (num == 250)
			{
				num2 = 1;
				nAmb = 2;
			}
			else if (num == 251)
			{
				num2 = 0;
				nAmb = 2;
			}
			// Any other number stays at -1.
			return num2;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static int GetVersionNumber()
		{
			return 16034;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static int ResolveFeatureValue(string sNumP, string sNumF = "", int nv = -1)
		{
			if (string.IsNullOrEmpty(sNumP))
			{
				return -1;
			}
			int num = -1;
			// A negative nv selects name lookup. Here the product string must equal table entry
			// 782, and an empty feature returns 21.
			if (nv < 0)
			{
				if (string.Compare(sNumP, StringTable.Strings.x18ZyIKtY(782)) == 0)
				{
					num = 21;
				}
				if (num < 0)
				{
					return -1;
				}
				if (string.IsNullOrEmpty(sNumF))
				{
					return num;
				}
				// Each known feature name maps to a value from 21 to 25, and an unknown name
				// returns -1.
				num = -1;
				if (string.Compare(sNumF, StringTable.Strings.x18ZyIKtY(1002)) == 0)
				{
					num = 21;
				}
				else if (string.Compare(sNumF, StringTable.Strings.x18ZyIKtY(1016)) == 0)
				{
					num = 21;
				}
				else if (string.Compare(sNumF, StringTable.Strings.x18ZyIKtY(5240)) == 0)
				{
					num = 22;
				}
				else if (string.Compare(sNumF, StringTable.Strings.x18ZyIKtY(5254)) == 0)
				{
					num = 23;
				}
				else if (string.Compare(sNumF, StringTable.Strings.x18ZyIKtY(5272)) == 0)
				{
					num = 24;
				}
				else if (string.Compare(sNumF, StringTable.Strings.x18ZyIKtY(5294)) == 0)
				{
					num = 24;
				}
				else if (string.Compare(sNumF, StringTable.Strings.x18ZyIKtY(5314)) == 0)
				{
					num = 24;
				}
				else if (string.Compare(sNumF, StringTable.Strings.x18ZyIKtY(5332)) == 0)
				{
					num = 24;
				}
				else if (string.Compare(sNumF, StringTable.Strings.x18ZyIKtY(5350)) == 0)
				{
					num = 24;
				}
				else if (string.Compare(sNumF, StringTable.Strings.x18ZyIKtY(5368)) == 0)
				{
					num = 24;
				}
				else if (string.Compare(sNumF, StringTable.Strings.x18ZyIKtY(5386)) == 0)
				{
					num = 25;
				}
				else if (string.Compare(sNumF, StringTable.Strings.x18ZyIKtY(5404)) == 0)
				{
					num = 25;
				}
				else if (string.Compare(sNumF, StringTable.Strings.x18ZyIKtY(5422)) == 0)
				{
					num = 25;
				}
				else if (string.Compare(sNumF, StringTable.Strings.x18ZyIKtY(5440)) == 0)
				{
					num = 25;
				}
				else if (string.Compare(sNumF, StringTable.Strings.x18ZyIKtY(5460)) == 0)
				{
					num = 25;
				}
				else if (string.Compare(sNumF, StringTable.Strings.x18ZyIKtY(5478)) == 0)
				{
					num = 25;
				}
				else if (sNumF.Length > 5 && sNumF.StartsWith(StringTable.Strings.x18ZyIKtY(5496)))
				{
					int.TryParse(sNumF.Substring(5), out num);
				}
				return num;
			}
			// With nv supplied, the same product entry is required, and nv is read either as a raw
			// code or as a bit mask.
			if (string.Compare(sNumP, StringTable.Strings.x18ZyIKtY(782)) == 0)
			{
				int num2 = 0;
				// An empty feature and entries 1002 and 1016 all route nv through MapCodeToIndex.
				// The first two return the index and 1016 returns the nAmb group. For example, nv
				// 245 gives 2 for entry 1002 and 1 for entry 1016.
				if (string.IsNullOrEmpty(sNumF) || string.Compare(sNumF, StringTable.Strings.x18ZyIKtY(1002)) == 0 || string.Compare(sNumF, StringTable.Strings.x18ZyIKtY(1016)) == 0)
				{
					num = CadTitkositott.MapCodeToIndex(nv.ToString(), ref num2);
					if (num >= 0)
					{
						if (string.IsNullOrEmpty(sNumF) || string.Compare(sNumF, StringTable.Strings.x18ZyIKtY(1002)) == 0)
						{
							return num;
						}
						return num2;
					}
					return -1;
				}
				else
				{
					// Each remaining name tests bits of nv and yields 1 or 0. Several names share
					// a bit, for example both 5254 and 5386 test bit 1.
					if (string.Compare(sNumF, StringTable.Strings.x18ZyIKtY(5254)) == 0)
					{
						num = (((nv & 1) == 1) ? 1 : 0);
					}
					else if (string.Compare(sNumF, StringTable.Strings.x18ZyIKtY(5272)) == 0)
					{
						num = (((nv & 2) == 2) ? 1 : 0);
					}
					else if (string.Compare(sNumF, StringTable.Strings.x18ZyIKtY(5294)) == 0)
					{
						num = (((nv & 4) == 4) ? 1 : 0);
					}
					else if (string.Compare(sNumF, StringTable.Strings.x18ZyIKtY(5314)) == 0)
					{
						num = (((nv & 8) == 8) ? 1 : 0);
					}
					else if (string.Compare(sNumF, StringTable.Strings.x18ZyIKtY(5332)) == 0)
					{
						num = (((nv & 16) == 16) ? 1 : 0);
					}
					else if (string.Compare(sNumF, StringTable.Strings.x18ZyIKtY(5350)) == 0)
					{
						num = (((nv & 32) == 32) ? 1 : 0);
					}
					else if (string.Compare(sNumF, StringTable.Strings.x18ZyIKtY(5368)) == 0)
					{
						num = (((nv & 64) == 64) ? 1 : 0);
					}
					else if (string.Compare(sNumF, StringTable.Strings.x18ZyIKtY(5386)) == 0)
					{
						num = (((nv & 1) == 1) ? 1 : 0);
					}
					else if (string.Compare(sNumF, StringTable.Strings.x18ZyIKtY(5404)) == 0)
					{
						num = (((nv & 2) == 2) ? 1 : 0);
					}
					else if (string.Compare(sNumF, StringTable.Strings.x18ZyIKtY(5422)) == 0)
					{
						// Here either bit 4 or bit 8 is enough, so nv 4, 8 and 12 all give 1.
						num = (((nv & 12) != 0) ? 1 : 0);
					}
					else if (string.Compare(sNumF, StringTable.Strings.x18ZyIKtY(5440)) == 0)
					{
						num = (((nv & 8) == 8) ? 1 : 0);
					}
					else if (string.Compare(sNumF, StringTable.Strings.x18ZyIKtY(5460)) == 0)
					{
						num = (((nv & 16) == 16) ? 1 : 0);
					}
					else if (string.Compare(sNumF, StringTable.Strings.x18ZyIKtY(5478)) == 0)
					{
						num = (((nv & 32) == 32) ? 1 : 0);
					}
					else if (string.Compare(sNumF, StringTable.Strings.x18ZyIKtY(5240)) == 0)
					{
						// Here both bit 4 and bit 64 must be set: 68 gives 1, while 64 alone gives
						// 0.
						num = (((nv & 68) == 68) ? 1 : 0);
					}
					else if (sNumF.Length > 5 && sNumF.StartsWith(StringTable.Strings.x18ZyIKtY(5496)))
					{
						// The prefixed form returns nv unchanged, and an unknown name keeps the -1
						// set at the start.
						num = nv;
					}
					return num;
				}
			}
			return -1;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static string TitkoW(string strTitko, string strKey, int ni)
		{
			return CadTitkositott.Titkositott(strTitko, strKey, ni, false);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static string TitkoR(string strTitko, string strKey, int ni)
		{
			return CadTitkositott.Titkositott(strTitko, strKey, ni, true);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool TitkoTwo(string strTitko, string strTitkoBis)
		{
			return CadTitkositott.TitkositottTwo(strTitko, strTitkoBis);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static bool MatchesCodeType(string sNum, int nv)
		{
			if (string.IsNullOrEmpty(sNum))
			{
				return false;
			}
			if (nv == 1)
			{
				return string.Compare(sNum, StringTable.Strings.x18ZyIKtY(5510)) == 0;
			}
			if (nv == 2)
			{
				return string.Compare(sNum, StringTable.Strings.x18ZyIKtY(5586)) == 0;
			}
			if (nv == 3)
			{
				return string.Compare(sNum, StringTable.Strings.x18ZyIKtY(5662)) == 0;
			}
			if (nv == 5)
			{
				return string.Compare(sNum, StringTable.Strings.x18ZyIKtY(5738)) == 0;
			}
			if (nv == 8)
			{
				return string.Compare(sNum, StringTable.Strings.x18ZyIKtY(5814)) == 0;
			}
			if (nv == 13)
			{
				return string.Compare(sNum, StringTable.Strings.x18ZyIKtY(5890)) == 0;
			}
			if (nv == 21)
			{
				return string.Compare(sNum, StringTable.Strings.x18ZyIKtY(5966)) == 0;
			}
			if (nv == 34)
			{
				return string.Compare(sNum, StringTable.Strings.x18ZyIKtY(5990)) == 0;
			}
			if (nv == 55)
			{
				return string.Compare(sNum, StringTable.Strings.x18ZyIKtY(6010)) == 0;
			}
			if (nv == 144)
			{
				return string.Compare(sNum, StringTable.Strings.x18ZyIKtY(6032)) == 0;
			}
			return nv == 233 && string.Compare(sNum, StringTable.Strings.x18ZyIKtY(6792)) == 0;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private static string Titkositott(string strTitko, string strKey, int ni, bool bModo)
		{
			TripleDESCryptoServiceProvider tripleDESCryptoServiceProvider = new TripleDESCryptoServiceProvider();
			MD5CryptoServiceProvider md5CryptoServiceProvider = new MD5CryptoServiceProvider();
			string key = strKey;
			// The 16-byte MD5 digest of the ASCII passphrase becomes the Triple DES key, so the
			// same passphrase must be given to encrypt and to decrypt.
			byte[] key2 = md5CryptoServiceProvider.ComputeHash(Encoding.ASCII.GetBytes(key));
			md5CryptoServiceProvider.Clear();
			tripleDESCryptoServiceProvider.Key = key2;
			// Values 1 to 5 are cast straight to CipherMode (CBC, ECB, OFB, CFB and CTS in that
			// order), and anything else falls back to CBC.
			tripleDESCryptoServiceProvider.Mode = ((ni < 1 || ni > 5) ? CipherMode.CBC : (CipherMode)ni);
			tripleDESCryptoServiceProvider.Padding = PaddingMode.PKCS7;
			if (!bModo)
			{
				byte[] bytes;
				try
				{
					// ASCII encoding turns non-ASCII characters into '?', so such text cannot come
					// back unchanged.
					bytes = Encoding.ASCII.GetBytes(strTitko);
					ICryptoTransform cryptoTransform = tripleDESCryptoServiceProvider.CreateEncryptor();
					tripleDESCryptoServiceProvider.Clear();
					tripleDESCryptoServiceProvider = null;
					// The encrypted bytes are returned as Base64, which the decrypt branch expects
					// as input.
					return Convert.ToBase64String(cryptoTransform.TransformFinalBlock(bytes, 0, bytes.Length));
				}
				catch
				{
					tripleDESCryptoServiceProvider.Clear();
					tripleDESCryptoServiceProvider = null;
					// Any failure returns an empty string, which callers cannot tell apart from an
					// empty plaintext.
					return string.Empty;
				}
			}
			try
			{
				// Input that is not valid Base64, or that fails to decrypt or unpad, ends in the
				// catch and returns an empty string.
				byte[] array = Convert.FromBase64String(strTitko);
				ICryptoTransform cryptoTransform = tripleDESCryptoServiceProvider.CreateDecryptor();
				string @string = Encoding.ASCII.GetString(cryptoTransform.TransformFinalBlock(array, 0, array.Length));
				tripleDESCryptoServiceProvider.Clear();
				tripleDESCryptoServiceProvider = null;
				return @string;
			}
			catch
			{
				tripleDESCryptoServiceProvider.Clear();
				tripleDESCryptoServiceProvider = null;
				return string.Empty;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private static bool TitkositottTwo(string strTitko, string strTitkoBis)
		{
			if (string.IsNullOrEmpty(strTitko) || string.IsNullOrEmpty(strTitkoBis))
			{
				return false;
			}
			// Identical strings match without parsing. Otherwise both must parse as GUIDs, so the
			// same GUID written with different case or braces still matches.
			if (string.Compare(strTitko, strTitkoBis, StringComparison.InvariantCulture) == 0)
			{
				return true;
			}
			Guid g;
			try
			{
				g = new Guid(strTitko);
			}
			catch
			{
				return false;
			}
			Guid g2;
			try
			{
				g2 = new Guid(strTitkoBis);
			}
			catch
			{
				return false;
			}
			byte[] array = g.ToByteArray();
			byte[] array2 = g2.ToByteArray();
			// Only bytes 0 to 3 and 8 to 15 are compared. Bytes 4 to 7 hold the second and third
			// hyphen groups, so GUIDs that differ only there are treated as equal.
			for (int i = 0; i < 4; i++)
			{
				if (array[i] != array2[i])
				{
					return false;
				}
			}
			for (int i = 8; i < 16; i++)
			{
				if (array[i] != array2[i])
				{
					return false;
				}
			}
			return true;
		}
	}
}
