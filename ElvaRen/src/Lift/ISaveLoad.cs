/*
 * Defines the contract for named save containers: a container is created first with a reserved
 * size, then written and read as a versioned byte array, each call reporting a SaveLoadResult.
 */
using WinRTBridge;

namespace Lift
{
	public enum SaveLoadResult
	{
		Ok,
		ErrorContainerDoesNotExist,
		ErrorContainerCouldNotCreate,
		ErrorContainerCouldNotDelete,
		ErrorContainerAlreadyExists,
		ErrorReading,
		ErrorReadingFoundCorruption,
		ErrorWriting
	}

	internal interface ISaveLoad
	{
		SaveLoadResult Create(string containerFilename, int reservedSize);
		SaveLoadResult Delete(string containerFilename);
		SaveLoadResult Read(string containerFilename, out byte[] data, out uint version);
		SaveLoadResult Write(string containerFilename, uint version, byte[] data);
	}

}
