using System;
using System.IO;
using System.Security.Cryptography;
using UnityEngine;

namespace Lift
{
    /// <summary>
    /// Cryptography management component for save load.
    /// 
    /// A shared key is used to encrypt the data, and no data can be decrypted without the 
    /// key. It is important the key is kept reasonably secret to prevent the users simply 
    /// restoring an old save file to try and restore a process.
    /// 
    /// The key can be altered (and hence the data) using an optional device Id that is 
    /// merged into the key at runtime. This uses an incredibly weak process, so should 
    /// be considered a basic measure to prevent simple restore of save files.
    /// 
    /// The algorithm used is AES-256.
    /// </summary>
    public class SaveLoadCrypto
    {
        /// <summary>
        /// Field initializers still run here, so key_ and vector_ are set up, but no device Id is
        /// mixed into the key.
        /// </summary>
        protected internal SaveLoadCrypto(System.UIntPtr dummy) { }
        private readonly byte[] key_ = {0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 
                                        0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00};
        private readonly byte[] vector_ = {0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 };
        
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="saltKeyWithDeviceId">Optional device Id used for extra encryption.</param>
        public SaveLoadCrypto(bool saltKeyWithDeviceId = false)
        {
            // Salt the key with the devices unique device Id so
            // that its not possible to distribute the save file on different devices. 
            if (saltKeyWithDeviceId)
            {
                // Only the first Math.Min(id length, 32) bytes are mixed in: a longer Id has its
                // tail ignored, and a shorter one leaves the rest of the key as it was. Each
                // instance gets its own key_ array, so salting here never changes another
                // instance's key.
                byte[] deviceId = System.Text.Encoding.UTF8.GetBytes(SystemInfo.deviceUniqueIdentifier);
                // Once salted, data can be decrypted only by an instance on the same device that
                // was also built with saltKeyWithDeviceId set.
                for(int i=0; i<Math.Min(deviceId.Length, key_.Length); i++)
                    key_[i] = (byte)(key_[i] ^ deviceId[i]);
            }
        }
        
        /// <summary>
        /// Encrypt some data into an output stream.
        /// </summary>
        /// <param name="outputStream">The stream the encrypted data will be written.</param>
        /// <param name="unencryptedPayload">Data to be encrypted.</param>
        /// <param name="secret">AES encryption key.</param>
        /// <param name="initVector">Encryption cyclic seed vector.</param>
        public static void Encrypt(Stream outputStream, byte[] unencryptedPayload, byte[] secret, byte[] initVector)
        {
            // Create a new AES Managed instance to enacrypt the data
            using (AesManaged aesManaged = new AesManaged())
            {
                // Key must be 16, 24 or 32 bytes and IV 16 bytes, or the setter throws
                // CryptographicException.
                aesManaged.Key = secret;
                aesManaged.IV = initVector;

                ICryptoTransform encryptor = aesManaged.CreateEncryptor(aesManaged.Key, aesManaged.IV);

                // Write the AES binary data into a temp memory stream
                MemoryStream memoryStream = new MemoryStream();
                // The whole payload is encrypted in memory first, so nothing reaches outputStream
                // if encryption throws.
                using (CryptoStream cryptoStream = new CryptoStream(memoryStream, encryptor, CryptoStreamMode.Write))
                {
                    cryptoStream.Write(unencryptedPayload, 0, unencryptedPayload.Length);
                    // Writes the final padded block; without it, ToArray below would miss the last
                    // block. The padding always adds 1 to 16 bytes, which EncryptedSize accounts
                    // for.
                    cryptoStream.FlushFinalBlock();
                    byte[] encryptedData = memoryStream.ToArray();

                    // And dump the temp memory stream contents to the output
                    outputStream.Write(encryptedData, 0, encryptedData.Length);
                }
            }
        }

        /// <summary>
        /// Decrypt some data from an encrypted source stream into a block of memory.
        /// </summary>
        /// <param name="inputStream">The stream to read the encrypted data from.</param>
        /// <param name="insize">Number of AES encrypted bytes to read from the input stream.</param>
        /// <param name="outsize">Number of decrypted bytes to copy out of the stream.</param>
        /// <param name="secret">AES encryption key.</param>
        /// <param name="initVector">Encryption cyclic seed vector.</param>
        public static byte[] Decrypt(Stream inputStream, int insize, int outsize, byte[] secret, byte[] initVector)
        {
            using (AesManaged aesManaged = new AesManaged())
            {
                aesManaged.Key = secret;
                aesManaged.IV = initVector;

                ICryptoTransform decryptor = aesManaged.CreateDecryptor(aesManaged.Key, aesManaged.IV);

                // Write the encrypted data contents into a temporary buffer
                byte[] encryptedData = new byte[insize];
                // insize must be the exact ciphertext length, as given by EncryptedSize for the
                // original plaintext length.
                inputStream.Read(encryptedData, 0, insize);
                MemoryStream memoryStream = new MemoryStream(encryptedData);

                // Create a fresh block of read memory to decrypt it into
                byte[] unencryptedData = new byte[outsize];

                // Any bytes past those actually decrypted are left as zero in the returned array.
                using (CryptoStream cryptoStream = new CryptoStream(memoryStream, decryptor, CryptoStreamMode.Read))
                {
                    // Read may stop short of outsize on this runtime (it holds back the last block), so it reads on
                    // until outsize bytes or the end.
                    cryptoStream.ReadAtLeast(unencryptedData, outsize, false);
                    return unencryptedData;
                }
            }
        }

        /// <summary>
        /// Encrypt a block of data into a stream.
        /// </summary>
        /// <param name="stream">Output stream for encrypted data.</param>
        /// <param name="data">Data to encrypt.</param>
        public void Encrypt(Stream stream, byte[] data)
        {
            // The instance Encrypt and Decrypt use the same key_ and vector_, so each reads back
            // what the other wrote.
            Encrypt(stream, data, key_, vector_);
        }

        /// <summary>
        /// Decrypt a block of data from a stream.
        /// </summary>
        /// <param name="stream">Input stream of encrypted data.</param>
        /// <param name="size">Expected decrypted data size in bytes.</param>
        public byte[] Decrypt(Stream stream, int size)
        {
            // size must be the original plaintext length, because the ciphertext length is derived
            // from it and not read from the stream.
            return Decrypt(stream, EncryptedSize(size), size, key_, vector_);
        }

        /// <summary>
        /// Returns the encrypted size of data for a given unencrypted size.
        /// </summary>
        /// <param name="size">Size of data to encrypt.</param>
        public static int EncryptedSize(int size)
        {
            // Round up block is multiple of 16
            return (size + 16) & ~0xf;
        }
    }
}
