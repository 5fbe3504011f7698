using System.Collections.Generic;
using UnityEngine;

// Permanent storage of a single dictionay of data which should only be used to pass transient data between
// levels. For instance: levels which want to communicate chosen data like player's selected karting robotuniform
public class TemporaryDataStore : Lift.ManualSingleton<TemporaryDataStore>, IUnitySerializable {
    
    [System.NonSerialized]
    public Dictionary<string, object> Data = new Dictionary<string, object> ();

	void Start () {
		// Data is not serialized; it is created with the store, and Start recreates it if it was cleared.
		if (Data == null) {
			Data = new Dictionary<string, object> ();
		}
	}

    public T GetValue<T>(string name, T defaultValue) {
        object value;
        // Reads through the singleton instance instead of this one, and the cast throws if the
        // stored value is not a T.
        if (TemporaryDataStore.Instance.Data.TryGetValue(name, out value)) {
            return (T)value;
        }
        return defaultValue;
    }

	public override void Unity_Serialize () {
		// Serialize the Singleton's properties
		UnityEngine.Serialization.SerializedStateWriter.Instance.WriteBoolean (DestroyOnSceneChange);
		UnityEngine.Serialization.SerializedStateWriter.Instance.Align ();
	}

	public override void Unity_Deserialize () {
		// Deserialize the Singleton's properties
		DestroyOnSceneChange = UnityEngine.Serialization.SerializedStateReader.Instance.ReadBoolean ();
		UnityEngine.Serialization.SerializedStateReader.Instance.Align ();
	}

	public override void Unity_RemapPPtrs () {
	}
}
