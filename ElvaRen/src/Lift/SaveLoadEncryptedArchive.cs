/*
 * Frames a byte payload as a 16-byte header followed by SaveLoadCrypto output. Write emits the
 * magic, the version, a djb2 checksum of the plain data and its length, then the encrypted data.
 * Read checks the magic, accepts zero version, checksum and length as an empty container, and
 * bounds the length by the stream size. It then decrypts and verifies the checksum. Both methods
 * work from the stream's current position.
 */
using System;
using System.IO;
using WinRTBridge;

namespace Lift
{
	public class SaveLoadEncryptedArchive
	{
		protected internal SaveLoadEncryptedArchive(System.UIntPtr dummy) { }
		private readonly SaveLoadCrypto Crypto;

		// header layout
		// 'tfil' - magic header ( uint32_t )
		// version# ( uint32_t )
		// checksum ( uint32_t )
		// data length ( uint32_t )
		// encrypted data
		private readonly UInt32 HeaderMagic = (UInt32)'t' << 24 | (UInt32)'f' << 16 | (UInt32)'i' << 8 | (UInt32)'l';
		/// <summary>
		/// Four uint32 fields; GetOutputSize adds these 16 bytes to the encrypted size.
		/// </summary>
		private readonly UInt32 HeaderSize = 4 * 4;

		public SaveLoadEncryptedArchive( bool saltKeyWithDeviceId = false)
		{
			Crypto = new SaveLoadCrypto( saltKeyWithDeviceId );
		}

		public int GetOutputSize(int len)
		{
			return (int)( SaveLoadCrypto.EncryptedSize(len) + this.HeaderSize);
		}

		/// <summary>
		/// djb2 computes hash = hash * 33 + byte, wrapping at 32 bits. An empty array gives 5381;
		/// the single byte 1 gives 5381 * 33 + 1 = 177574.
		/// </summary>
		internal static UInt32 Hash(byte[] data)
		{
			// Simple hash based on djb2
			UInt32 hash = 5381;

			foreach (byte b in data)
			{
				hash = (hash << 5) + hash + b;
			}

			return hash;
		}

		public SaveLoadResult Write(Stream stream, uint version, byte[] data)
		{
			BinaryWriter writer = new BinaryWriter(stream);

			try
			{
				// A null payload writes the magic plus three zeros, the marker Read treats as a
				// freshly created container. Empty non-null data hashes to 5381 instead, so it
				// cannot be mistaken for that marker.
				if (data == null)
				{
					writer.Write(HeaderMagic);
					writer.Write(0u);
					writer.Write(0u);
					writer.Write(0u);
				}
				else
				{
					// MAGIC
					writer.Write(HeaderMagic);

					// VERSION
					writer.Write(version);

					// CHECKSUM
					writer.Write(Hash(data));

					// DATA LEN
					writer.Write((UInt32)data.Length);

					// DATA
					Crypto.Encrypt(stream, data);
				}

			}
			catch (Exception)
			{
				return SaveLoadResult.ErrorWriting;
			}

			return SaveLoadResult.Ok;
		}

		public SaveLoadResult Read(Stream strm, out byte[] data, out uint version)
		{
			data = null;
			version = 0;

			try
			{
				BinaryReader reader = new BinaryReader(strm);

				// Magic
				uint magic = reader.ReadUInt32();

				if (magic != HeaderMagic)
				{
					return SaveLoadResult.ErrorReadingFoundCorruption;
				}

				// Version
				version = reader.ReadUInt32();

				// Checksum
				uint expectedChecksum = reader.ReadUInt32();

				// Data length
				uint dataLen = reader.ReadUInt32();

				// This matches the header from Write(null). data stays null while the result is
				// Ok, so callers must handle a null array on success.
				if (expectedChecksum == 0 && dataLen == 0 && version == 0)
				{
					// File just created, write zero header, early out
					return SaveLoadResult.Ok;
				}

				// Rejects lengths larger than the whole stream before they are cast to int and
				// passed to Decrypt.
				if( dataLen > strm.Length ){
					// Garbage header info
					version = 0;
					return SaveLoadResult.ErrorReadingFoundCorruption;
				}

				data = Crypto.Decrypt(strm, (int)dataLen);

				// The checksum covers the decrypted plain data. Damaged ciphertext that decrypts
				// without throwing shows up here as corruption, and both outputs are reset.
				if (Hash(data) != expectedChecksum)
				{
					data = null;
					version = 0;
					return SaveLoadResult.ErrorReadingFoundCorruption;
				}

			}
			catch (Exception)
			{
				// Any exception, including a stream that ends mid-header, becomes ErrorReading.
				// version may already hold the value read before the failure.
				return SaveLoadResult.ErrorReading;
			}

			return SaveLoadResult.Ok;
		}
	}
}
