/*
 * Computes the standard reflected CRC-32 of a whole seekable stream. The constructor builds a
 * 256-entry lookup table from polynomial 0xEDB88320, and GetCrc32 rewinds the stream and folds it
 * through that table 1024 bytes at a time.
 */
using System;
using System.IO;

namespace RalneVo.Elaborator.v2
{
	/// <summary>
	/// Summary description for Crc32.
	/// </summary>
	internal class Crc32
	{
		private const int BUFFER_SIZE = 1024;
		private UInt32[] crc32Table;

		// crea il checksum dello stream 
		public UInt32 GetCrc32(System.IO.Stream stream)
		{
			UInt32 crc32Result;
			crc32Result = 0xFFFFFFFF;
			byte[] buffer;
			buffer = new byte[BUFFER_SIZE];
			int readSize;
			readSize = BUFFER_SIZE;
			// Rewinding first makes the result cover the whole stream whatever its current
			// position, so a stream that cannot seek cannot be used.
			stream.Seek(0, SeekOrigin.Begin);
			int count; 
			count = stream.Read(buffer, 0, readSize);
			while(count > 0)
			{
				for(int i = 0; i < count; i++)
				{
					crc32Result = ((crc32Result) >> 8) ^ crc32Table[(buffer[i]) ^ ((crc32Result) & 0x000000FF)];
				}

				count = stream.Read(buffer, 0, readSize);
			}
			// Starting from 0xFFFFFFFF and inverting at the end gives the standard CRC-32; an
			// empty stream returns 0.
			return ~crc32Result;
		}
		
		public Crc32()
		{
			UInt32 dwPolynomial = 0xEDB88320;
			// calcola la crc-32 table
			crc32Table = new uint[256];
			UInt32 i, j;
			for(i = 0; i < 256; i++)
			{
				UInt32 dwCrc = i;
				for(j = 8; j > 0; j--)
				{
					if((dwCrc & 1) == 1)
					{
						dwCrc = (dwCrc >> 1) ^ dwPolynomial;
					}
					else
					{
						dwCrc >>= 1;
					}
				}
				crc32Table[i] = dwCrc;
			}
		}
	}
}
