/*
 * Holds a file header made of a fixed-width identifier and a 16-bit release number, and reads both
 * from a binary stream in that order.
 */
using System; 

using System.Runtime.InteropServices;
using System.IO;
namespace RalneVo.Tecno.v2
{
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class HeaderStruct
    {
        public string _fileID; 
        public short ReleaseID;
        public HeaderStruct()
        {
            _fileID = "TD";
        }
		// Gestisce l'allineamento della stringa statica
        public string FileID
        {
            set
            {
				// The width is the current _fileID length, which is two after the constructor:
				// "ABC" is cut to "AB", and "A" is left-aligned and padded to "A ".
				if (value.Length == _fileID.Length)
					_fileID = value;
				else if(value.Length > _fileID.Length)
					_fileID =value.Substring(0, _fileID.Length);
				else
                _fileID = String.Format("{0, -" + _fileID.Length + "}", value);
            }
            get { return _fileID; }
        }

        internal void Read(BinaryReader br)
        {
            // Reads exactly as many chars as the current identifier width, so the setter stores
            // them unchanged.
            FileID = new string(br.ReadChars(FileID.Length));
            ReleaseID = br.ReadInt16();
        }

    }
}
