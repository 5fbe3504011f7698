/*
 * Holds a list of named colors on a component and writes it to and reads it from Unity's
 * serialized stream by hand. PaletteData serializes one entry as its name, its color and an
 * alignment step. Palette writes a count followed by that many entries, and reading rebuilds a
 * fresh list from the count.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class Palette : MonoBehaviour, UnityEngine.IUnitySerializable {

	[Serializable] public class PaletteData : UnityEngine.IUnitySerializable {
		public string Name = "New color";
		public Color Color;
		
		// Constructors
		public PaletteData() { }
        public virtual void Unity_Serialize() {
            UnityEngine.Serialization.SerializedStateWriter.Instance.WriteString(this.Name);
            // Color serializes itself through the same writer, between the name and the Align that
            // Unity_Deserialize mirrors.
            this.Color.Unity_Serialize();
            UnityEngine.Serialization.SerializedStateWriter.Instance.Align();
        }

        public virtual void Unity_Deserialize() {
            this.Name = UnityEngine.Serialization.SerializedStateReader.Instance.ReadString() as System.String;
            this.Color.Unity_Deserialize();
            UnityEngine.Serialization.SerializedStateReader.Instance.Align();
        }

        public virtual void Unity_RemapPPtrs() {
        }

        protected internal PaletteData(UIntPtr dummy) {
        }
        public static unsafe long DeserializeInterop(long instance, long* args) {
            ((PaletteData)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).Unity_Deserialize();
            return -1;
        }

        public static unsafe long RemapPPtrsInterop(long instance, long* args) {
            ((PaletteData)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).Unity_RemapPPtrs();
            return -1;
        }

        public static unsafe long SerializeInterop(long instance, long* args) {
            ((PaletteData)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).Unity_Serialize();
            return -1;
        }

	}
	
	public List<PaletteData> Colors;

    public Palette() {
    }

    public override void Unity_Serialize() {
        // A null list is written as an empty one, so after a round trip Colors is an empty list
        // rather than null.
        if (this.Colors == null) {
            UnityEngine.Serialization.SerializedStateWriter.Instance.WriteInt32(0);
        }
        else {
            UnityEngine.Serialization.SerializedStateWriter.Instance.WriteInt32(this.Colors.Count);
            for (var i = 0; i < this.Colors.Count; i++) {
                PaletteData temp;
                // Null entries are written as a default entry so the count stays equal to the
                // entries that follow. For example, [A, null] reads back as A plus an entry named
                // "New color" with a default Color.
                if (this.Colors[i] == null) {
                    temp = new PaletteData();
                }
                else {
                    temp = this.Colors[i];
                }
                temp.Unity_Serialize();
            }
        }
    }

    public override void Unity_Deserialize() {
        var value = this;
        var temp = UnityEngine.Serialization.SerializedStateReader.Instance.ReadInt32();
        // Always replaces the list, discarding any entries set before deserialization; the count
        // serves as initial capacity and loop bound.
        value.Colors = new List<PaletteData>(temp);
        for (var i = 0; i < temp; i++) {
            PaletteData tempValue = new PaletteData();
            tempValue.Unity_Deserialize();
            this.Colors.Add(tempValue);
        }
    }

    public override void Unity_RemapPPtrs() {
        // PaletteData holds no object references, so each call reaches an empty method.
        if (this.Colors != null) {
            for (var i = 0; i < this.Colors.Count; i++) {
                if (this.Colors[i] != null) {
                    this.Colors[i].Unity_RemapPPtrs();
                }
            }
        }
    }

    protected internal Palette(UIntPtr dummy) : base(dummy) {
    }
    public static unsafe long DeserializeInterop(long instance, long* args) {
        ((Palette)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).Unity_Deserialize();
        return -1;
    }

    public static unsafe long RemapPPtrsInterop(long instance, long* args) {
        ((Palette)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).Unity_RemapPPtrs();
        return -1;
    }

    public static unsafe long SerializeInterop(long instance, long* args) {
        ((Palette)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).Unity_Serialize();
        return -1;
    }

}
