/*
 * Computes the standard reflected CRC-32 of a byte array through a 256-entry lookup table that the
 * constructor builds once and each checksum call only reads.
 */
using System;

namespace NullFX.Security {
	public class Crc32 {
		uint[] table;

		public Crc32(){
			// Bit-reversed form of the CRC-32 polynomial, which is why the table shifts right and
			// tests the low bit.
			uint poly = 0xedb88320;
			this.table = new uint[256];
			uint temp = 0;
			for (uint i = 0; i < table.Length; ++i) {
				temp = i;
				for (int j = 8; j > 0; --j) {
					if ((temp & 1) == 1) {
						temp = (uint)((temp >> 1) ^ poly);
					}
					else {
						temp >>= 1;
					}
				}
				table[i] = temp;
			}
		}

		public uint ComputeChecksum(byte[] bytes){
			uint crc = 0xffffffff;
			for (int i = 0; i < bytes.Length; ++i) {
				byte index = (byte)(((crc) & 0xff) ^ bytes[i]);
				crc = (uint)((crc >> 8) ^ table[index]);
			}
		
			return ~crc;
		}
		
		public byte[] ComputeChecksumBytes(byte[] bytes){
			// BitConverter uses the machine's byte order, so the four bytes are little-endian on
			// most hardware.
			return BitConverter.GetBytes( ComputeChecksum(bytes) );
		}
	}
}
