using System;
using System.IO;
using System.Runtime.InteropServices;
using JsonFx.Json;

namespace Lift
{
    /// <summary>
    /// Save load component for serialised objects.
    /// </summary>
    public class SaveLoadObject : SaveLoadEncrypted
    {
        protected internal SaveLoadObject(System.UIntPtr dummy) : base(dummy) { }
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="saltKeyWithDeviceId">Optional device Id used for extra encryption.</param>
        public SaveLoadObject(bool saltKeyWithDeviceId = false) : base(saltKeyWithDeviceId)
        {
        }

        /// <summary>
        /// Read and decode a JSON encode object from the container.
        /// </summary>
        /// <typeparam name="T">Type of object to read.</typeparam>
        /// <param name="containerFilename">Container to read from.</param>
        /// <param name="readObject">Object read.</param>
        /// <param name="version">Version of object read.</param>
        /// <returns>File could be read or an error code.</returns>
		public SaveLoadResult ReadJsonObject<T>(string containerFilename, out T readObject, out uint version)
		{
			// The out parameter must be set before any return, so callers get default(T) on every
			// failure.
			readObject = default(T);
			byte[] bytes = null;
			SaveLoadResult saveLoadResult = this.Read(containerFilename, out bytes, out version);
			if (saveLoadResult != SaveLoadResult.Ok)
			{
				// A failure from Read is passed back unchanged, and decoding is skipped.
				return saveLoadResult;
			}
			saveLoadResult = this.ReadJsonObject<T>(bytes, out readObject);
			return saveLoadResult;
		}
        
        /// <summary>
        /// Read and decode a JSON encode object from the container.
        /// </summary>
        /// <typeparam name="T">Type of object to read.</typeparam>
        /// <param name="data">Data to read the data from.</param>
        /// <param name="readObject">Object read.</param>
        /// <returns>File could be read or an error code.</returns>
		public SaveLoadResult ReadJsonObject<T>(byte[] data, out T readObject)
		{
            readObject = default(T);

            // Decode the UTF8 string data
            string text = null;
			try
			{
				// A null array throws ArgumentNullException, a SystemException, and so ends up as
				// ErrorReading. Invalid UTF-8 bytes are replaced rather than thrown.
				text = System.Text.Encoding.UTF8.GetString(data, 0, data.Length);
			}
			catch (SystemException)
			{
				return SaveLoadResult.ErrorReading;
			}

            // Decode the JSON string contents into the object
			try
			{
				JsonReader jsonReader = new JsonReader(text, new JsonFx.Json.JsonReaderSettings());
                readObject = jsonReader.Deserialize<T>();
			}
            catch (SystemException)
			{
				return SaveLoadResult.ErrorReading;
			}
			return SaveLoadResult.Ok;
		}
        
        /// <summary>
        /// Encode an object into JSON and write it to container with a version number.
        /// </summary>
        /// <typeparam name="T">Type of object to write.</typeparam>
        /// <param name="containerFilename">Container file to write into.</param>
        /// <param name="version">Version number associated with object.</param>
        /// <param name="writeObject">Object to write.</param>
        /// <returns>File could be written or an error code.</returns>
		public SaveLoadResult WriteJsonObject<T>(string containerFilename, uint version, T writeObject)
		{
            // Serialising happens before Write, so a serialisation failure returns ErrorWriting
            // without touching the container.
            byte[] bytes = null;
			try
			{
                StringWriter stringWriter = new StringWriter();
                JsonWriter jsonWriter = new JsonWriter(stringWriter);
				jsonWriter.Write(writeObject);
                bytes = System.Text.Encoding.UTF8.GetBytes(stringWriter.ToString());
            }
			catch (SystemException)
			{
				return SaveLoadResult.ErrorWriting;
			}
			return this.Write(containerFilename, version, bytes);
		}

        /// <summary>
        /// Encode an object into JSON and write it to container with a version number.
        /// </summary>
        /// <typeparam name="T">Type of object to write.</typeparam>
        /// <param name="containerFilename">Container file to write into.</param>
        /// <param name="version">Version number associated with object.</param>
        /// <param name="writeObject">Object to write.</param>
        /// <param name="jsonBytes">JSON data as a UTF8 bytes, but without the encryption headers.</param>
        /// <returns>File could be written or an error code.</returns>
		public SaveLoadResult WriteJsonObject<T>(string containerFilename, uint version, T writeObject, out byte[] jsonBytes)
		{
			// On a serialisation failure this stays null and the container is not written.
			jsonBytes = null;
			try
			{
                StringWriter stringWriter = new StringWriter();
                JsonWriter jsonWriter = new JsonWriter(stringWriter);
                jsonWriter.Write(writeObject);
                jsonBytes = System.Text.Encoding.UTF8.GetBytes(stringWriter.ToString());
            }
			catch (SystemException)
			{
				return SaveLoadResult.ErrorWriting;
			}
			// jsonBytes is already set at this point, so the caller gets the plaintext bytes even
			// if Write reports an error.
			return this.Write(containerFilename, version, jsonBytes);
		}
    }
}
