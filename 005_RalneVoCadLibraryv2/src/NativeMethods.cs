/*
 * Declares P/Invoke signatures for Win32 INI-file profile functions, in paired ANSI and Unicode
 * (W) forms, along with temp-file naming and registry open, query and close. Callers pick the ANSI
 * or W variant explicitly and must decode the returned buffers with the matching encoding.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;

namespace RalneVo.CadLibrary.v2 {
    internal static class NativeMethods {

        /// <summary>
        /// Without ExactSpelling the marshaller resolves the ANSI entry point and converts strings
        /// to the system code page.
        /// </summary>
        [DllImport("kernel32", CharSet = CharSet.Ansi)]
            internal static extern int WritePrivateProfileString(string section, string key, string val, string filePath);

        [DllImport("kernel32", CharSet = CharSet.Unicode)]
            internal static extern int WritePrivateProfileStringW(string section, string key, string val, string filePath);

        /// <summary>
        /// The capacity of retVal must be at least size. The return value is the number of
        /// characters copied, without the terminating null.
        /// </summary>
        [DllImport("kernel32", CharSet = CharSet.Ansi)]
            internal static extern int GetPrivateProfileString(string section, string key, string def, StringBuilder retVal, int size, string filePath);

        [DllImport("kernel32", CharSet = CharSet.Unicode)]
            internal static extern int GetPrivateProfileStringW(string section, string key, string def, StringBuilder retVal, int size, string filePath);

        /// <summary>
        /// The buffer receives null-terminated key=value entries, and the list ends with an extra
        /// null.
        /// </summary>
        [DllImport("kernel32", CharSet = CharSet.Ansi)]
            internal static extern int GetPrivateProfileSection(string section, byte[] lpszReturnBuffer, int size, string filePath);

        /// <summary>
        /// size counts characters, so the byte array must hold twice size bytes.
        /// </summary>
        [DllImport("kernel32", CharSet = CharSet.Unicode)]
            internal static extern int GetPrivateProfileSectionW(string section, byte[] lpszReturnBuffer, int size, string filePath);

        [DllImport("kernel32", CharSet = CharSet.Ansi)]
            internal static extern int GetPrivateProfileSectionNames(byte[] lpszReturnBuffer, int size, string filePath);

        [DllImport("kernel32", CharSet = CharSet.Unicode)]
            internal static extern int GetPrivateProfileSectionNamesW(byte[] lpszReturnBuffer, int size, string filePath);

        /// <summary>
        /// A wUnique of 0 makes the function create the file. lpTempFileName needs room for a full
        /// path.
        /// </summary>
        [DllImport("kernel32", CharSet = CharSet.Unicode)]
            internal static extern int GetTempFileName(String lpszPath, String lpPrefixString, int wUnique, StringBuilder lpTempFileName);

        /// <summary>
        /// hKey is a UIntPtr so the predefined root key values can be passed directly. The return
        /// value is a Win32 error code, 0 on success.
        /// </summary>
        [DllImport("advapi32", EntryPoint = "RegOpenKeyExW", CharSet = CharSet.Unicode)]
            internal static extern int RegOpenKeyEx(UIntPtr hKey, string lpSubKey, uint ulOptions, uint samDesired, out UIntPtr hkResult);

        /// <summary>
        /// lpcbData is in bytes: on input it gives the buffer size, on output the bytes written.
        /// For a UTF-16 StringBuilder that is twice its capacity.
        /// </summary>
        [DllImport("advapi32", EntryPoint = "RegQueryValueExW", CharSet = CharSet.Unicode)]
            internal static extern int RegQueryValueEx(UIntPtr hKey, string lpValueName, int lpReserved, ref uint lpType, StringBuilder lpData, ref uint lpcbData);

        /// <summary>
        /// Closes a handle opened by RegOpenKeyEx.
        /// </summary>
        [DllImport("advapi32", CharSet = CharSet.Unicode)]
            internal static extern int RegCloseKey(UIntPtr hKey);

    }
}
