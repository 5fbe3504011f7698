/*
 * Stores encrypted save containers as files under Unity's persistent data path, implementing
 * ISaveLoad on top of SaveLoadEncryptedArchive. Each operation maps a container name to a file
 * path salted with a hash of the current service base URL and checks whether that file exists. It
 * then opens a FileStream and lets the archive write or parse the header and encrypted payload.
 * Create must run before Write, because Write only opens an existing file. Exceptions from file
 * access become SaveLoadResult error codes.
 */
using System;
using System.IO;
using UnityEngine;
using WinRTBridge;
using Lift.Infrastructure;

namespace Lift
{
    public class SaveLoadEncrypted : ISaveLoad
    {
        protected internal SaveLoadEncrypted(System.UIntPtr dummy) { }
        /// <summary>
        /// The first public constructor fills this from Application.persistentDataPath, and every
        /// instance shares it.
        /// </summary>
        private static string PersistentDataPath = null;

        /// <summary>
        /// The saltKeyWithDeviceId flag is handed to the archive, which passes it on to its
        /// SaveLoadCrypto.
        /// </summary>
        public SaveLoadEncrypted( bool saltKeyWithDeviceId = false )
        {
			if( string.IsNullOrEmpty(PersistentDataPath) )
			{
				PersistentDataPath = Application.persistentDataPath;
			}
			this.Archive = new SaveLoadEncryptedArchive( saltKeyWithDeviceId );
        }

        private SaveLoadEncryptedArchive Archive = new SaveLoadEncryptedArchive( false );

        /// <summary>
        /// Builds persistentDataPath + '/' + hash + fileName, with no separator between hash and
        /// name. The hash is the archive's djb2 of the UTF-8 base URL cast to int, so it can print
        /// negative: a hash printing as -1234 and the name save end in "/-1234save". A container
        /// written under one base URL is therefore not found under another.
        /// </summary>
        private string ResolvePath(string fileName)
        {
            string path = PersistentDataPath;
            if (!path.EndsWith("/"))
            {
                path += '/';
            }

            // string.GetHashCode differs from run to run on this runtime; the archive's djb2 hash is stable.
            int saltWithEnvHashCode = (int)SaveLoadEncryptedArchive.Hash(System.Text.Encoding.UTF8.GetBytes(InfrastructureManager.Instance.VersionData.BaseUrl));
            path += saltWithEnvHashCode.ToString();

            path += fileName;
            return path;
        }

        public SaveLoadResult Create(string containerFilename, int reservedSize)
        {
            string path = ResolvePath(containerFilename);

            // An existing file is never reused, so a second Create returns
            // ErrorContainerAlreadyExists and leaves the first file untouched.
            if (System.IO.File.Exists(path))
            {
                return SaveLoadResult.ErrorContainerAlreadyExists;
            }

            try
            {
                using (FileStream fs = new FileStream(ResolvePath(containerFilename), System.IO.FileMode.CreateNew))
                {
                    // Pre-sizes the file to the 16-byte header plus the encrypted size of
                    // reservedSize bytes. It then writes a zero header, which Read accepts as an
                    // empty but valid container.
                    int totalSize = this.Archive.GetOutputSize(reservedSize);
                    fs.SetLength(totalSize);

                    BinaryWriter bw = new BinaryWriter(fs);
                    bw.Seek(0, SeekOrigin.Begin);

                    SaveLoadResult result = this.Archive.Write(fs, 0, null);
                    if (result != SaveLoadResult.Ok) return result;
                }
            }
            catch (Exception)
            {
                // Removes a partial file after an exception. Delete's own result is ignored, and
                // the caller always gets ErrorContainerCouldNotCreate.
                Delete(containerFilename);
                return SaveLoadResult.ErrorContainerCouldNotCreate;
            }

            return SaveLoadResult.Ok;
        }

        public SaveLoadResult Delete(string containerFilename)
        {
            string path = ResolvePath(containerFilename);

            if (!System.IO.File.Exists(path))
            {
                return SaveLoadResult.ErrorContainerDoesNotExist;
            }

            try
            {
                File.Delete(path);
            }
            catch (Exception)
            {
                return SaveLoadResult.ErrorContainerCouldNotDelete;
            }

            return SaveLoadResult.Ok;
        }

        /// <summary>
        /// This is not part of ISaveLoad, so callers need the concrete type to use it.
        /// </summary>
        public bool Exists(string containerFilename)
        {
            string path = ResolvePath(containerFilename);
            return System.IO.File.Exists(path);
        }

        /// <summary>
        /// When the file is missing, data is null and version is 0. Otherwise both values come from
        /// the archive's Read.
        /// </summary>
        public SaveLoadResult Read(string containerFilename, out byte[] data, out uint version)
        {
            data = null;
            version = 0;

            string path = ResolvePath(containerFilename);

            if (!System.IO.File.Exists(path))
            {
                return SaveLoadResult.ErrorContainerDoesNotExist;
            }

            SaveLoadResult lret = SaveLoadResult.Ok;
            try
            {
                // Failures to open the file become ErrorReading. Problems inside the content are
                // reported by the archive's own result codes.
                using (FileStream fs = new FileStream(path, System.IO.FileMode.Open))
                {
                    lret = this.Archive.Read(fs, out data, out version);
                }
            }
            catch (Exception)
            {
                lret = SaveLoadResult.ErrorReading;
            }

            return lret;
        }

        public SaveLoadResult Write(string containerFilename, uint version, byte[] data)
        {
            string path = ResolvePath(containerFilename);

            if (!System.IO.File.Exists(path))
            {
                return SaveLoadResult.ErrorContainerDoesNotExist;
            }

            SaveLoadResult lret = SaveLoadResult.Ok;
            try
            {
                // FileMode.Open writes from offset 0 without truncating, so bytes past the new
                // payload keep their old values. Read passes the header's length, not the file
                // length, to Decrypt.
                using (FileStream fs = new FileStream(path, System.IO.FileMode.Open))
                {
                    lret = this.Archive.Write(fs, version, data);
                }
            }
            catch (Exception)
            {
                lret = SaveLoadResult.ErrorWriting;
            }

            return lret;
        }
    }
}
