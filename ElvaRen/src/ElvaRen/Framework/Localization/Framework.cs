/*
 * Holds the game's localized strings, textures and fonts and hands them out by ID. GameLocalizor
 * keeps serialized entry lists, which OnEnable turns into dictionaries before any lookup, while
 * LocalizedString, LocalizedTexture and LocalizedFont store only an ID and resolve it through
 * Localizor.Instance on each read. LanguageID wraps an integer language number with 0 as the main
 * language, and LanguageUpdate and LocalizationUpdates carry per-language replacement string
 * entries. Each serializable type writes its fields in a fixed order through SerializedStateWriter
 * and reads them back in the same order, writing lists as a count followed by their elements. The
 * static Invoke methods let native callers reach members by turning a GC handle back into the
 * object, reading arguments from raw slots and returning results as GC handles, or -1 for calls
 * with no result.
 */
namespace ElvaRen.Framework.Localization
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.InteropServices;
    using UnityEngine;
    using UnityEngine.Serialization;
    using WinRTBridge;

    [Hidden]
    public partial class GameLocalizor : ScriptableObject, ILocalizor, IUnitySerializable
    {
        /// <summary>
        /// Written first by Unity_Serialize and read back first by Unity_Deserialize, ahead of the
        /// three entry lists.
        /// </summary>
        public string Language;

        /// <summary>
        /// Serialized source for entryMap; each ElementID must be unique and no item may be null,
        /// because OnEnable reads every item's fields and adds them with Dictionary.Add, which
        /// throws on a duplicate key.
        /// </summary>
        public List<StringEntry> Entries = new List<StringEntry>();

        /// <summary>
        /// Source for _textureEntryMap; ElementID values must be unique and non-null, since
        /// Dictionary.Add throws on a duplicate or null string key.
        /// </summary>
        public List<TextureEntry> TextureEntries = new List<TextureEntry>();

        /// <summary>
        /// Source for _fontEntryMap, keyed by FontID, with the same uniqueness and non-null rules
        /// as the other lists.
        /// </summary>
        public List<FontEntry> FontEntries = new List<FontEntry>();

        /// <summary>
        /// Built by OnEnable from Entries and keyed by ElementID; it is null until OnEnable runs,
        /// so GetText and UpdateText throw NullReferenceException if called before that.
        /// </summary>
        private Dictionary<int, string> entryMap;

        /// <summary>
        /// Built by OnEnable from TextureEntries; ReleaseTextureReference removes keys from it and
        /// nothing in this class adds them back.
        /// </summary>
        private Dictionary<string, Texture> _textureEntryMap;

        /// <summary>
        /// Built by OnEnable from FontEntries and keyed by FontID; GetFont reads it and nothing in
        /// this class changes it afterwards.
        /// </summary>
        private Dictionary<string, Font> _fontEntryMap;

        public GameLocalizor()
        {
        }

        /// <summary>
        /// Copies the three serialized lists into dictionaries and then empties the lists, so
        /// afterwards the maps hold the only copy of the data. A second call rebuilds the maps from
        /// the now-empty lists and so leaves them empty, and a Unity_Serialize after this point
        /// writes a zero count for each list.
        /// </summary>
        private void OnEnable()
        {
            // Capacity is set to the list count so the map does not grow while filling; a repeated
            // ElementID stops the fill with an exception at the first duplicate.
            this.entryMap = new Dictionary<int, string>(this.Entries.Count);
            foreach (StringEntry item in this.Entries)
            {
                this.entryMap.Add(item.ElementID, item.Text);
            }

            this._textureEntryMap = new Dictionary<string, Texture>(this.TextureEntries.Count);
            foreach (TextureEntry item in this.TextureEntries)
            {
                this._textureEntryMap.Add(item.ElementID, item.Texture);
            }

            this._fontEntryMap = new Dictionary<string, Font>(this.FontEntries.Count);
            foreach (FontEntry item in FontEntries)
            {
                this._fontEntryMap.Add(item.FontID, item.Font);
            }

            // Clearing happens only after all three maps are built, so if any Add above throws,
            // the lists are left intact.
            this.Entries.Clear();
            this.TextureEntries.Clear();
            this.FontEntries.Clear();
        }

        /// <summary>
        /// Does nothing; setup happens in OnEnable, so calling Init alone does not make the lookups
        /// usable.
        /// </summary>
        public void Init()
        {
        }

        /// <summary>
        /// Looks the ID up in entryMap and returns the stored text, which may itself be null if the
        /// entry had none. A miss logs an error and returns a visible placeholder instead of null:
        /// for ID 42 the caller gets "!!!Key Not Found (42!!!".
        /// </summary>
        public string GetText(int elementID)
        {
            string text;
            if (!this.entryMap.TryGetValue(elementID, out text))
            {
                Debug.LogError("Localization ID Not Found: " + elementID);
                return "!!!Key Not Found (" + elementID + "!!!";
            }

            return text;
        }

        /// <summary>
        /// The indexer adds the ID if absent or overwrites its text if present, never throwing on a
        /// new key; the change lives only in entryMap, so Entries and anything Unity_Serialize
        /// writes stay unaffected.
        /// </summary>
        public void UpdateText(int elementID, string text)
        {
            this.entryMap[elementID] = text;
        }

        /// <summary>
        /// Returns the texture for the ID, or logs an error and returns null when the ID is absent,
        /// including after ReleaseTextureReference removed it. A null elementID makes TryGetValue
        /// throw ArgumentNullException.
        /// </summary>
        public Texture GetTexture(string elementID)
        {
            Texture texture;
            if (!this._textureEntryMap.TryGetValue(elementID, out texture))
            {
                Debug.LogError("Texture localization ID Not Found: " + elementID);
                return null;
            }

            return texture;
        }

        /// <summary>
        /// Drops the map's entry so this object no longer holds that texture; removing an absent ID
        /// does nothing, and later GetTexture calls for the same ID log an error and return null.
        /// </summary>
        public void ReleaseTextureReference(string elementID)
        {
            this._textureEntryMap.Remove(elementID);
        }

        /// <summary>
        /// Same pattern as GetTexture: the font for a known ID, otherwise an error log and null; a
        /// null fontID makes TryGetValue throw ArgumentNullException.
        /// </summary>
        public Font GetFont(string fontID)
        {
            Font font;
            if (!this._fontEntryMap.TryGetValue(fontID, out font))
            {
                Debug.LogError("Font localization ID Not Found: " + fontID);
                return null;
            }

            return font;
        }

        /// <summary>
        /// Writes Language, then for Entries, TextureEntries and FontEntries in that order an Int32
        /// count followed by each element's own fields. A null list is written as count 0 and a
        /// null element as a freshly made default entry, so the count written always matches the
        /// number of records that follow, which Unity_Deserialize depends on.
        /// </summary>
        public override void Unity_Serialize()
        {
            SerializedStateWriter.Instance.WriteString(this.Language);
            if (this.Entries == null)
            {
                SerializedStateWriter.Instance.WriteInt32(0);
            }
            else
            {
                SerializedStateWriter.Instance.WriteInt32(this.Entries.Count);
                for (int i = 0; i < this.Entries.Count; i++)
                {
                    StringEntry _ref;
                    // The substitute entry keeps the stream aligned with the count; the list
                    // itself is not changed.
                    if (this.Entries[i] == null)
                    {
                        _ref = new StringEntry();
                    }
                    else
                    {
                        _ref = this.Entries[i];
                    }

                    _ref.Unity_Serialize();
                }
            }

            if (this.TextureEntries == null)
            {
                SerializedStateWriter.Instance.WriteInt32(0);
            }
            else
            {
                SerializedStateWriter.Instance.WriteInt32(this.TextureEntries.Count);
                for (int i = 0; i < this.TextureEntries.Count; i++)
                {
                    TextureEntry _ref;
                    if (this.TextureEntries[i] == null)
                    {
                        _ref = new TextureEntry();
                    }
                    else
                    {
                        _ref = this.TextureEntries[i];
                    }

                    _ref.Unity_Serialize();
                }
            }

            if (this.FontEntries == null)
            {
                SerializedStateWriter.Instance.WriteInt32(0);
            }
            else
            {
                SerializedStateWriter.Instance.WriteInt32(this.FontEntries.Count);
                for (int i = 0; i < this.FontEntries.Count; i++)
                {
                    FontEntry _ref;
                    if (this.FontEntries[i] == null)
                    {
                        _ref = new FontEntry();
                    }
                    else
                    {
                        _ref = this.FontEntries[i];
                    }

                    _ref.Unity_Serialize();
                }
            }
        }

        /// <summary>
        /// Reads the stream in the exact order Unity_Serialize wrote it and replaces all three
        /// lists with new ones holding no null elements. The maps are left as they were, so
        /// OnEnable has to run again for lookups to see the new data. A negative count makes the
        /// List constructor throw ArgumentOutOfRangeException.
        /// </summary>
        public override void Unity_Deserialize()
        {
            this.Language = SerializedStateReader.Instance.ReadString() as string;

            int count = SerializedStateReader.Instance.ReadInt32();
            this.Entries = new List<StringEntry>(count);
            for (int i = 0; i < count; i++)
            {
                StringEntry entry = new StringEntry();
                entry.Unity_Deserialize();
                this.Entries.Add(entry);
            }

            count = SerializedStateReader.Instance.ReadInt32();
            this.TextureEntries = new List<TextureEntry>(count);
            for (int i = 0; i < count; i++)
            {
                TextureEntry entry = new TextureEntry();
                entry.Unity_Deserialize();
                this.TextureEntries.Add(entry);
            }

            count = SerializedStateReader.Instance.ReadInt32();
            this.FontEntries = new List<FontEntry>(count);
            for (int i = 0; i < count; i++)
            {
                FontEntry entry = new FontEntry();
                entry.Unity_Deserialize();
                this.FontEntries.Add(entry);
            }
        }

        /// <summary>
        /// Lets each entry swap its Unity object reference for the replacement instance the
        /// remapper supplies; string entries hold no references. Null lists and null elements are
        /// skipped, and the maps built by OnEnable are not updated here.
        /// </summary>
        public override void Unity_RemapPPtrs()
        {
            if (this.Entries != null)
            {
                for (int i = 0; i < this.Entries.Count; i++)
                {
                    if (this.Entries[i] != null)
                    {
                        this.Entries[i].Unity_RemapPPtrs();
                    }
                }
            }

            if (this.TextureEntries != null)
            {
                for (int i = 0; i < this.TextureEntries.Count; i++)
                {
                    if (this.TextureEntries[i] != null)
                    {
                        this.TextureEntries[i].Unity_RemapPPtrs();
                    }
                }
            }

            if (this.FontEntries != null)
            {
                for (int i = 0; i < this.FontEntries.Count; i++)
                {
                    if (this.FontEntries[i] != null)
                    {
                        this.FontEntries[i].Unity_RemapPPtrs();
                    }
                }
            }
        }

        protected internal GameLocalizor(UIntPtr dummy) : base(dummy)
        {
        }

        /// <summary>
        /// Native bridge: the instance argument is a GC handle resolved back to this object, args
        /// points to 8-byte argument slots, and the managed result goes back as a new GC handle.
        /// Here the first slot holds a pointer to a UTF-16 string, which Marshal.PtrToStringUni
        /// copies into a managed string before the font lookup.
        /// </summary>
        public static unsafe long InvokeGetFont2(long instance, long* args)
        {
            GameLocalizor localizor = (GameLocalizor)GCHandledObjects.GCHandleToObject(instance);
            return GCHandledObjects.ObjectToGCHandle(localizor.GetFont(Marshal.PtrToStringUni(*(IntPtr*)args)));
        }

        /// <summary>
        /// Decodes the string argument the same way and returns the LanguageID from GetID boxed
        /// behind a GC handle.
        /// </summary>
        public static unsafe long InvokeGetID2(long instance, long* args)
        {
            GameLocalizor localizor = (GameLocalizor)GCHandledObjects.GCHandleToObject(instance);
            return GCHandledObjects.ObjectToGCHandle(localizor.GetID(Marshal.PtrToStringUni(*(IntPtr*)args)));
        }

        /// <summary>
        /// The single argument slot is itself a GC handle to a boxed LanguageID, which is unboxed
        /// before GetLang is called.
        /// </summary>
        public static unsafe long InvokeGetLang2(long instance, long* args)
        {
            GameLocalizor localizor = (GameLocalizor)GCHandledObjects.GCHandleToObject(instance);
            LanguageID id = (LanguageID)GCHandledObjects.GCHandleToObject(*args);
            return GCHandledObjects.ObjectToGCHandle(localizor.GetLang(id));
        }

        /// <summary>
        /// Reads the element ID from the first 4 bytes of the first slot; the string result,
        /// including the placeholder for a missing ID, is returned as a GC handle.
        /// </summary>
        public static unsafe long InvokeGetText2(long instance, long* args)
        {
            GameLocalizor localizor = (GameLocalizor)GCHandledObjects.GCHandleToObject(instance);
            return GCHandledObjects.ObjectToGCHandle(localizor.GetText(*(int*)args));
        }

        /// <summary>
        /// Decodes the UTF-16 ID as above and returns the texture lookup result as a GC handle.
        /// </summary>
        public static unsafe long InvokeGetTexture2(long instance, long* args)
        {
            GameLocalizor localizor = (GameLocalizor)GCHandledObjects.GCHandleToObject(instance);
            return GCHandledObjects.ObjectToGCHandle(localizor.GetTexture(Marshal.PtrToStringUni(*(IntPtr*)args)));
        }

        /// <summary>
        /// Hands the decoded string to IDToLanguage and returns its result as a GC handle.
        /// </summary>
        public static unsafe long InvokeIDToLanguage(long instance, long* args)
        {
            GameLocalizor localizor = (GameLocalizor)GCHandledObjects.GCHandleToObject(instance);
            return GCHandledObjects.ObjectToGCHandle(localizor.IDToLanguage(Marshal.PtrToStringUni(*(IntPtr*)args)));
        }

        /// <summary>
        /// Calls with no result return -1 in place of a handle.
        /// </summary>
        public static unsafe long InvokeInit2(long instance, long* args)
        {
            ((GameLocalizor)GCHandledObjects.GCHandleToObject(instance)).Init();
            return -1L;
        }

        /// <summary>
        /// Lets native code run the map building that GetText, GetTexture and GetFont need
        /// beforehand.
        /// </summary>
        public static unsafe long InvokeOnEnable(long instance, long* args)
        {
            ((GameLocalizor)GCHandledObjects.GCHandleToObject(instance)).OnEnable();
            return -1L;
        }

        /// <summary>
        /// Decodes the UTF-16 ID and removes that texture from the map; returns -1 as there is no
        /// result.
        /// </summary>
        public static unsafe long InvokeReleaseTextureReference2(long instance, long* args)
        {
            GameLocalizor localizor = (GameLocalizor)GCHandledObjects.GCHandleToObject(instance);
            localizor.ReleaseTextureReference(Marshal.PtrToStringUni(*(IntPtr*)args));
            return -1L;
        }

        public static unsafe long InvokeUnityDeserialize(long instance, long* args)
        {
            ((GameLocalizor)GCHandledObjects.GCHandleToObject(instance)).Unity_Deserialize();
            return -1L;
        }

        public static unsafe long InvokeUnityRemapPPtrs(long instance, long* args)
        {
            ((GameLocalizor)GCHandledObjects.GCHandleToObject(instance)).Unity_RemapPPtrs();
            return -1L;
        }

        public static unsafe long InvokeUnitySerialize(long instance, long* args)
        {
            ((GameLocalizor)GCHandledObjects.GCHandleToObject(instance)).Unity_Serialize();
            return -1L;
        }

        /// <summary>
        /// Two arguments: the element ID from the first 4 bytes of slot 0 and a UTF-16 string
        /// pointer in slot 1, eight bytes further on because args is a long pointer. With 7 in slot
        /// 0 and a pointer to "Play" in slot 1, entry 7 becomes "Play".
        /// </summary>
        public static unsafe long InvokeUpdateText2(long instance, long* args)
        {
            GameLocalizor localizor = (GameLocalizor)GCHandledObjects.GCHandleToObject(instance);
            localizor.UpdateText(*(int*)args, Marshal.PtrToStringUni(*(IntPtr*)(args + 1)));
            return -1L;
        }

        /// <summary>
        /// One localized string keyed by an integer ID; its stream form is the ID as Int32 followed
        /// by the text.
        /// </summary>
        [System.Serializable]
        public class StringEntry : IUnitySerializable
        {
            public int ElementID;

            public string Text;

            public StringEntry()
            {
            }

            /// <summary>
            /// Field order must match Unity_Deserialize, since GameLocalizor and LanguageUpdate
            /// read entries back to back with nothing between them.
            /// </summary>
            public virtual void Unity_Serialize()
            {
                SerializedStateWriter.Instance.WriteInt32(this.ElementID);
                SerializedStateWriter.Instance.WriteString(this.Text);
            }

            public virtual void Unity_Deserialize()
            {
                this.ElementID = SerializedStateReader.Instance.ReadInt32();
                this.Text = SerializedStateReader.Instance.ReadString() as string;
            }

            /// <summary>
            /// Holds no Unity object references, so there is nothing to remap.
            /// </summary>
            public virtual void Unity_RemapPPtrs()
            {
            }

            protected internal StringEntry(UIntPtr dummy)
            {
            }

            public static unsafe long InvokeUnityDeserialize(long instance, long* args)
            {
                ((StringEntry)GCHandledObjects.GCHandleToObject(instance)).Unity_Deserialize();
                return -1L;
            }

            public static unsafe long InvokeUnityRemapPPtrs(long instance, long* args)
            {
                ((StringEntry)GCHandledObjects.GCHandleToObject(instance)).Unity_RemapPPtrs();
                return -1L;
            }

            public static unsafe long InvokeUnitySerialize(long instance, long* args)
            {
                ((StringEntry)GCHandledObjects.GCHandleToObject(instance)).Unity_Serialize();
                return -1L;
            }
        }

        /// <summary>
        /// Pairs a string ID with a texture; the texture is written as a Unity object reference, so
        /// it also goes through PPtrRemapper when references are remapped.
        /// </summary>
        [System.Serializable]
        public class TextureEntry : IUnitySerializable
        {
            public string ElementID;

            public Texture Texture;

            public TextureEntry()
            {
            }

            public virtual void Unity_Serialize()
            {
                SerializedStateWriter.Instance.WriteString(this.ElementID);
                SerializedStateWriter.Instance.WriteUnityEngineObject(this.Texture);
            }

            public virtual void Unity_Deserialize()
            {
                this.ElementID = SerializedStateReader.Instance.ReadString() as string;
                // The as cast yields null rather than throwing when the stored object is not a
                // Texture.
                this.Texture = SerializedStateReader.Instance.ReadUnityEngineObject() as Texture;
            }

            /// <summary>
            /// Replaces the texture with the instance the remapper returns for it; a null texture
            /// is left as is.
            /// </summary>
            public virtual void Unity_RemapPPtrs()
            {
                if (this.Texture != null)
                {
                    this.Texture = PPtrRemapper.Instance.GetNewInstanceToReplaceOldInstance(this.Texture) as Texture;
                }
            }

            protected internal TextureEntry(UIntPtr dummy)
            {
            }

            public static unsafe long InvokeUnityDeserialize(long instance, long* args)
            {
                ((TextureEntry)GCHandledObjects.GCHandleToObject(instance)).Unity_Deserialize();
                return -1L;
            }

            public static unsafe long InvokeUnityRemapPPtrs(long instance, long* args)
            {
                ((TextureEntry)GCHandledObjects.GCHandleToObject(instance)).Unity_RemapPPtrs();
                return -1L;
            }

            public static unsafe long InvokeUnitySerialize(long instance, long* args)
            {
                ((TextureEntry)GCHandledObjects.GCHandleToObject(instance)).Unity_Serialize();
                return -1L;
            }
        }

        /// <summary>
        /// Pairs a string FontID with a font, written and remapped the same way as TextureEntry.
        /// </summary>
        [System.Serializable]
        public class FontEntry : IUnitySerializable
        {
            public string FontID;

            public Font Font;

            public FontEntry()
            {
            }

            public virtual void Unity_Serialize()
            {
                SerializedStateWriter.Instance.WriteString(this.FontID);
                SerializedStateWriter.Instance.WriteUnityEngineObject(this.Font);
            }

            public virtual void Unity_Deserialize()
            {
                this.FontID = SerializedStateReader.Instance.ReadString() as string;
                // The as cast yields null rather than throwing when the stored object is not a
                // Font.
                this.Font = SerializedStateReader.Instance.ReadUnityEngineObject() as Font;
            }

            public virtual void Unity_RemapPPtrs()
            {
                if (this.Font != null)
                {
                    this.Font = PPtrRemapper.Instance.GetNewInstanceToReplaceOldInstance(this.Font) as Font;
                }
            }

            protected internal FontEntry(UIntPtr dummy)
            {
            }

            public static unsafe long InvokeUnityDeserialize(long instance, long* args)
            {
                ((FontEntry)GCHandledObjects.GCHandleToObject(instance)).Unity_Deserialize();
                return -1L;
            }

            public static unsafe long InvokeUnityRemapPPtrs(long instance, long* args)
            {
                ((FontEntry)GCHandledObjects.GCHandleToObject(instance)).Unity_RemapPPtrs();
                return -1L;
            }

            public static unsafe long InvokeUnitySerialize(long instance, long* args)
            {
                ((FontEntry)GCHandledObjects.GCHandleToObject(instance)).Unity_Serialize();
                return -1L;
            }
        }
    }
}

namespace ElvaRen.Framework.Localization
{
    using System;
    using System.Runtime.InteropServices;
    using WinRTBridge;

    /// <summary>
    /// Contract for a localizer: text, texture and font lookups by ID, runtime text replacement,
    /// texture release, and conversion between language names and LanguageID values.
    /// </summary>
    public interface ILocalizor
    {
        string GetText(int elementID);

        void UpdateText(int elementID, string text);

        UnityEngine.Texture GetTexture(string elementID);

        void ReleaseTextureReference(string elementID);

        void Init();

        UnityEngine.Font GetFont(string fontID);

        string GetLang(LanguageID id);
        LanguageID GetID(string lang);

        /// <summary>
        /// Static bridge helpers like GameLocalizor's, but dispatching through the interface, so
        /// they work for any implementer behind the GC handle; string arguments arrive as UTF-16
        /// pointers in the first slot.
        /// </summary>
        public static unsafe long InvokeGetFont(long instance, long* args)
        {
            ILocalizor localizor = (ILocalizor)GCHandledObjects.GCHandleToObject(instance);
            return GCHandledObjects.ObjectToGCHandle(localizor.GetFont(Marshal.PtrToStringUni(*(IntPtr*)args)));
        }

        public static unsafe long InvokeGetID(long instance, long* args)
        {
            ILocalizor localizor = (ILocalizor)GCHandledObjects.GCHandleToObject(instance);
            return GCHandledObjects.ObjectToGCHandle(localizor.GetID(Marshal.PtrToStringUni(*(IntPtr*)args)));
        }

        public static unsafe long InvokeGetLang(long instance, long* args)
        {
            ILocalizor localizor = (ILocalizor)GCHandledObjects.GCHandleToObject(instance);
            // The argument slot holds a GC handle to a boxed LanguageID, not the number itself.
            LanguageID id = (LanguageID)GCHandledObjects.GCHandleToObject(*args);
            return GCHandledObjects.ObjectToGCHandle(localizor.GetLang(id));
        }

        public static unsafe long InvokeGetText(long instance, long* args)
        {
            ILocalizor localizor = (ILocalizor)GCHandledObjects.GCHandleToObject(instance);
            // The element ID is taken from the first 4 bytes of the first argument slot.
            return GCHandledObjects.ObjectToGCHandle(localizor.GetText(*(int*)args));
        }

        public static unsafe long InvokeGetTexture(long instance, long* args)
        {
            ILocalizor localizor = (ILocalizor)GCHandledObjects.GCHandleToObject(instance);
            return GCHandledObjects.ObjectToGCHandle(localizor.GetTexture(Marshal.PtrToStringUni(*(IntPtr*)args)));
        }

        public static unsafe long InvokeInit(long instance, long* args)
        {
            ((ILocalizor)GCHandledObjects.GCHandleToObject(instance)).Init();
            return -1L;
        }

        public static unsafe long InvokeReleaseTextureReference(long instance, long* args)
        {
            ILocalizor localizor = (ILocalizor)GCHandledObjects.GCHandleToObject(instance);
            localizor.ReleaseTextureReference(Marshal.PtrToStringUni(*(IntPtr*)args));
            return -1L;
        }

        public static unsafe long InvokeUpdateText(long instance, long* args)
        {
            ILocalizor localizor = (ILocalizor)GCHandledObjects.GCHandleToObject(instance);
            // ID from the first 4 bytes of slot 0 and the UTF-16 string pointer from slot 1, eight
            // bytes on.
            localizor.UpdateText(*(int*)args, Marshal.PtrToStringUni(*(IntPtr*)(args + 1)));
            return -1L;
        }
    }
}

namespace ElvaRen.Framework.Localization
{
    using System;

    /// <summary>
    /// Wraps an integer language number where 0 means the main language; since default(LanguageID)
    /// also has ID 0, an uninitialised value counts as the main language.
    /// </summary>
    public struct LanguageID
    {
        public readonly int ID;

        public LanguageID(int id)
        {
            this.ID = id;
        }

        /// Only use this constructor as a convenience when you're in doubt about 
        /// whether the supplied Language(s) are of type string or LanguageID.
        /// Otherwise use the other CTORs.
        public LanguageID(string lang)
        {
            // Resolves the name through the static Localizor.GetID and stores the result cast to
            // int; the mapping from names to numbers is decided there.
            this.ID = (int) Localizor.GetID(lang);
        }

        /// <summary>
        /// Holds the same value as default(LanguageID).
        /// </summary>
        public static readonly LanguageID MainLanguage = new LanguageID(0);

        public bool IsMain
        {
            get { return this.ID == 0; }
        }

        /// <summary>
        /// Computed on every read by passing this value to Localizor.GetLang; nothing is cached, so
        /// each ToString call repeats the lookup.
        /// </summary>
        public string Lang
        {
            get { return Localizor.GetLang(this); }
        }

        public override string ToString()
        {
            return this.Lang;
        }

        /// <summary>
        /// Implicit, so a LanguageID goes wherever an int is expected, e.g. new LanguageID(3)
        /// becomes 3; there is no conversion back, so an int needs the constructor.
        /// </summary>
        public static implicit operator int(LanguageID languageID)
        {
            return languageID.ID;
        }
    }
}

namespace ElvaRen.Framework.Localization
{
    using System;
    using WinRTBridge;

    /// <summary>
    /// Marks a field with an integer character limit; this class only stores the number and checks
    /// nothing itself.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class MaxCharactersAttribute : Attribute
    {
        public MaxCharactersAttribute(int maxCharacters)
        {
            this.MaxCharacters = maxCharacters;
        }

        public int MaxCharacters { get; private set; }

        public static unsafe long InvokeGetMaxCharacters(long instance, long* args)
        {
            MaxCharactersAttribute attribute = (MaxCharactersAttribute)GCHandledObjects.GCHandleToObject(instance);
            // The int result is boxed behind a GC handle for the native caller.
            return GCHandledObjects.ObjectToGCHandle(attribute.MaxCharacters);
        }

        public static unsafe long InvokeSetMaxCharacters(long instance, long* args)
        {
            MaxCharactersAttribute attribute = (MaxCharactersAttribute)GCHandledObjects.GCHandleToObject(instance);
            // Writes through the private setter from the first 4 bytes of the first slot, changing
            // the attribute instance in place.
            attribute.MaxCharacters = *(int*)args;
            return -1L;
        }
    }
}

namespace ElvaRen.Framework.Localization
{
    using System;
    using System.Collections.Generic;
    using UnityEngine;
    using UnityEngine.Serialization;
    using WinRTBridge;

    /// <summary>
    /// Replacement string entries for one language named by Language, serialized as the language
    /// string, then an Int32 count and that many StringEntry records.
    /// </summary>
    [System.Serializable]
    public class LanguageUpdate : IUnitySerializable
    {
        public string Language;

        public GameLocalizor.StringEntry[] Updates;

        public LanguageUpdate()
        {
        }

        public virtual void Unity_Serialize()
        {
            SerializedStateWriter.Instance.WriteString(this.Language);
            // Same convention as GameLocalizor: a null array writes count 0, and null elements are
            // written as default entries so the count stays accurate.
            if (this.Updates == null)
            {
                SerializedStateWriter.Instance.WriteInt32(0);
            }
            else
            {
                SerializedStateWriter.Instance.WriteInt32(this.Updates.Length);
                for (int i = 0; i < this.Updates.Length; i++)
                {
                    GameLocalizor.StringEntry _ref;
                    if (this.Updates[i] == null)
                    {
                        _ref = new GameLocalizor.StringEntry();
                    }
                    else
                    {
                        _ref = this.Updates[i];
                    }

                    _ref.Unity_Serialize();
                }
            }
        }

        public virtual void Unity_Deserialize()
        {
            this.Language = SerializedStateReader.Instance.ReadString() as string;
            // The array size comes straight from the stream; a negative count makes array creation
            // throw OverflowException.
            this.Updates = new GameLocalizor.StringEntry[SerializedStateReader.Instance.ReadInt32()];
            for (int i = 0; i < this.Updates.Length; i++)
            {
                // Each slot gets a fresh entry before reading, so the array holds no nulls
                // afterwards.
                this.Updates[i] = new GameLocalizor.StringEntry();
                this.Updates[i].Unity_Deserialize();
            }
        }

        public virtual void Unity_RemapPPtrs()
        {
            if (this.Updates != null)
            {
                for (int i = 0; i < this.Updates.Length; i++)
                {
                    if (this.Updates[i] != null)
                    {
                        this.Updates[i].Unity_RemapPPtrs();
                    }
                }
            }
        }

        protected internal LanguageUpdate(UIntPtr dummy)
        {
        }

        public static unsafe long InvokeUnityDeserialize(long instance, long* args)
        {
            ((LanguageUpdate)GCHandledObjects.GCHandleToObject(instance)).Unity_Deserialize();
            return -1L;
        }

        public static unsafe long InvokeUnityRemapPPtrs(long instance, long* args)
        {
            ((LanguageUpdate)GCHandledObjects.GCHandleToObject(instance)).Unity_RemapPPtrs();
            return -1L;
        }

        public static unsafe long InvokeUnitySerialize(long instance, long* args)
        {
            ((LanguageUpdate)GCHandledObjects.GCHandleToObject(instance)).Unity_Serialize();
            return -1L;
        }
    }
}

namespace ElvaRen.Framework.Localization
{
    using System;
    using System.Collections.Generic;
    using UnityEngine;
    using UnityEngine.Serialization;
    using WinRTBridge;

    /// <summary>
    /// Asset holding a list of LanguageUpdate values; it only stores, serializes and remaps them,
    /// and nothing here applies them to a GameLocalizor.
    /// </summary>
    public class LocalizationUpdates : ScriptableObject, IUnitySerializable
    {
        [OverwriteObjectOnSync] public LanguageUpdate[] Updates;

        public LocalizationUpdates()
        {
        }

        /// <summary>
        /// Writes an Int32 count, then each LanguageUpdate's language and entries in turn; a null
        /// array writes 0 and null elements are written as empty default updates.
        /// </summary>
        public override void Unity_Serialize()
        {
            if (this.Updates == null)
            {
                SerializedStateWriter.Instance.WriteInt32(0);
            }
            else
            {
                SerializedStateWriter.Instance.WriteInt32(this.Updates.Length);
                for (int i = 0; i < this.Updates.Length; i++)
                {
                    LanguageUpdate _ref;
                    if (this.Updates[i] == null)
                    {
                        _ref = new LanguageUpdate();
                    }
                    else
                    {
                        _ref = this.Updates[i];
                    }

                    _ref.Unity_Serialize();
                }
            }
        }

        public override void Unity_Deserialize()
        {
            // A negative count from the stream makes array creation throw OverflowException;
            // otherwise every slot gets a new LanguageUpdate read in order.
            this.Updates = new LanguageUpdate[SerializedStateReader.Instance.ReadInt32()];
            for (int i = 0; i < this.Updates.Length; i++)
            {
                this.Updates[i] = new LanguageUpdate();
                this.Updates[i].Unity_Deserialize();
            }
        }

        /// <summary>
        /// Passes the remap down to each non-null update, which in turn reaches its string entries.
        /// </summary>
        public override void Unity_RemapPPtrs()
        {
            if (this.Updates != null)
            {
                for (int i = 0; i < this.Updates.Length; i++)
                {
                    if (this.Updates[i] != null)
                    {
                        this.Updates[i].Unity_RemapPPtrs();
                    }
                }
            }
        }

        protected internal LocalizationUpdates(UIntPtr dummy) : base(dummy)
        {
        }

        public static unsafe long InvokeUnityDeserialize(long instance, long* args)
        {
            ((LocalizationUpdates)GCHandledObjects.GCHandleToObject(instance)).Unity_Deserialize();
            return -1L;
        }

        public static unsafe long InvokeUnityRemapPPtrs(long instance, long* args)
        {
            ((LocalizationUpdates)GCHandledObjects.GCHandleToObject(instance)).Unity_RemapPPtrs();
            return -1L;
        }

        public static unsafe long InvokeUnitySerialize(long instance, long* args)
        {
            ((LocalizationUpdates)GCHandledObjects.GCHandleToObject(instance)).Unity_Serialize();
            return -1L;
        }
    }
}

namespace ElvaRen.Framework.Localization
{
    using System;
    using System.Collections.Generic;
    using UnityEngine;
	using UnityEngine.Serialization;
    using WinRTBridge;
    using Object = UnityEngine.Object;

	/// <summary>
	/// Stores only a font ID and resolves it on every read of Font, so the result follows whichever
	/// font the current localizer holds for that ID.
	/// </summary>
	[System.Serializable]
	public class LocalizedFont : IUnitySerializable
	{
		/// <summary>
		/// Default ID for new instances; Unity_Deserialize replaces it with the stored value, which
		/// may be null.
		/// </summary>
		public string FontID = "MainMenu";

		public LocalizedFont()
		{
		}

		public Font Font
		{
			get
			{
				// A null or empty ID returns null without touching Localizor.Instance.
				if (string.IsNullOrEmpty(this.FontID))
				{
					return null;
				}
				
				// Any null the localizer gives for an unknown ID is passed straight through to the
				// caller.
				var result = Localizor.Instance.GetFont(this.FontID);
				
				return result;
			}
		}

        /// <summary>
        /// Only the ID is written; the font itself never enters the stream and always comes from
        /// the localizer at read time.
        /// </summary>
        public virtual void Unity_Serialize()
        {
            SerializedStateWriter.Instance.WriteString(this.FontID);
        }
 
        public virtual void Unity_Deserialize()
        {
            this.FontID = SerializedStateReader.Instance.ReadString() as string;
        }
 
        public virtual void Unity_RemapPPtrs()
        {
        }
 
        protected internal LocalizedFont(UIntPtr dummy)
        {
        }

        /// <summary>
        /// Reads the Font property, so the empty-ID rule and the lookup apply; the font goes back
        /// as a GC handle.
        /// </summary>
        public static unsafe long InvokeGetFont(long instance, long* args)
        {
            LocalizedFont localizedFont = (LocalizedFont)GCHandledObjects.GCHandleToObject(instance);
            return GCHandledObjects.ObjectToGCHandle(localizedFont.Font);
        }

        public static unsafe long InvokeUnityDeserialize(long instance, long* args)
        {
            ((LocalizedFont)GCHandledObjects.GCHandleToObject(instance)).Unity_Deserialize();
            return -1L;
        }

        public static unsafe long InvokeUnityRemapPPtrs(long instance, long* args)
        {
            ((LocalizedFont)GCHandledObjects.GCHandleToObject(instance)).Unity_RemapPPtrs();
            return -1L;
        }

        public static unsafe long InvokeUnitySerialize(long instance, long* args)
        {
            ((LocalizedFont)GCHandledObjects.GCHandleToObject(instance)).Unity_Serialize();
            return -1L;
        }
	}
}

namespace ElvaRen.Framework.Localization
{
    using System;
    using System.Collections.Generic;
    using UnityEngine;
    using UnityEngine.Serialization;
    using WinRTBridge;
	using Object = UnityEngine.Object;

	/// <summary>
	/// Stores only an integer text ID and turns it into text through Localizor.Instance when Text
	/// is read, with two reserved IDs for unset and empty.
	/// </summary>
	[System.Serializable]
	public class LocalizedString : IUnitySerializable
	{

		/// <summary>
		/// Shared instance whose ID -2 makes Text return an empty string; its ElementID field is
		/// public, so assigning it changes this value for every user of Empty.
		/// </summary>
		public static readonly LocalizedString Empty = new LocalizedString { ElementID = -2 };
        /// <summary>
        /// -1 means no key was set; Text then returns "!!!No Key!!!" without calling the localizer.
        /// </summary>
        public int ElementID = -1;

        public LocalizedString()
        {
        }

        /// <summary>
        /// Chooses by ID: -1 gives the no-key placeholder, -2 an empty string, and any other value,
        /// negative or not, goes to Localizor.Instance.GetText. For ID 12 the result is what
        /// GetText(12) returns, or "!!!Missing Key!!!" when that is null.
        /// </summary>
        public string Text
        {
            get
            {
                if (this.ElementID == -1)
                {
                    return "!!!No Key!!!";
                }

                if (this.ElementID == -2)
                {
                    return string.Empty;
                }

                var str = Localizor.Instance.GetText(this.ElementID);

                return str ?? "!!!Missing Key!!!";
            }
        }

        /// <summary>
        /// Only the integer ID is written, so the reserved values -1 and -2 round-trip like any
        /// other ID.
        /// </summary>
        public virtual void Unity_Serialize()
        {
            SerializedStateWriter.Instance.WriteInt32(this.ElementID);
        }

        public virtual void Unity_Deserialize()
        {
            this.ElementID = SerializedStateReader.Instance.ReadInt32();
        }

        public virtual void Unity_RemapPPtrs()
        {
        }

        protected internal LocalizedString(UIntPtr dummy)
        {
        }

        /// <summary>
        /// Reads the Text property and returns the resulting string, placeholders included, as a GC
        /// handle.
        /// </summary>
        public static unsafe long InvokeGetText(long instance, long* args)
        {
            LocalizedString localizedString = (LocalizedString)GCHandledObjects.GCHandleToObject(instance);
            return GCHandledObjects.ObjectToGCHandle(localizedString.Text);
        }

        public static unsafe long InvokeUnityDeserialize(long instance, long* args)
        {
            ((LocalizedString)GCHandledObjects.GCHandleToObject(instance)).Unity_Deserialize();
            return -1L;
        }

        public static unsafe long InvokeUnityRemapPPtrs(long instance, long* args)
        {
            ((LocalizedString)GCHandledObjects.GCHandleToObject(instance)).Unity_RemapPPtrs();
            return -1L;
        }

        public static unsafe long InvokeUnitySerialize(long instance, long* args)
        {
            ((LocalizedString)GCHandledObjects.GCHandleToObject(instance)).Unity_Serialize();
            return -1L;
        }
	}
}

namespace ElvaRen.Framework.Localization
{
    using System;
    using System.Collections.Generic;
    using UnityEngine;
	using UnityEngine.Serialization;
    using WinRTBridge;
    using Object = UnityEngine.Object;

	/// <summary>
	/// Like LocalizedFont but for textures, with no default ID, so a new instance returns null
	/// until ElementID is set.
	/// </summary>
	[System.Serializable]
	public class LocalizedTexture : IUnitySerializable
	{
		public string ElementID;

		public LocalizedTexture()
		{
		}

		public Texture Texture
		{
			get
			{
				if (string.IsNullOrEmpty(this.ElementID))
				{
					return null;
				}
				// The localizer decides what an unknown ID yields; its result is passed through
				// and not cached, so each read repeats the lookup.
				var result = Localizor.Instance.GetTexture(this.ElementID);

				return result;
			}
		}
        /// <summary>
        /// Only the ID is written; the texture is always fetched from the localizer at read time.
        /// </summary>
        public virtual void Unity_Serialize()
        {
            SerializedStateWriter.Instance.WriteString(this.ElementID);
        }
 
        public virtual void Unity_Deserialize()
        {
            this.ElementID = SerializedStateReader.Instance.ReadString() as string;
        }
 
        public virtual void Unity_RemapPPtrs()
        {
        }
 
        protected internal LocalizedTexture(UIntPtr dummy)
        {
        }

        /// <summary>
        /// Reads the Texture property, so an empty ID gives null without a lookup; the result goes
        /// back as a GC handle.
        /// </summary>
        public static unsafe long InvokeGetTexture(long instance, long* args)
        {
            LocalizedTexture localizedTexture = (LocalizedTexture)GCHandledObjects.GCHandleToObject(instance);
            return GCHandledObjects.ObjectToGCHandle(localizedTexture.Texture);
        }

        public static unsafe long InvokeUnityDeserialize(long instance, long* args)
        {
            ((LocalizedTexture)GCHandledObjects.GCHandleToObject(instance)).Unity_Deserialize();
            return -1L;
        }

        public static unsafe long InvokeUnityRemapPPtrs(long instance, long* args)
        {
            ((LocalizedTexture)GCHandledObjects.GCHandleToObject(instance)).Unity_RemapPPtrs();
            return -1L;
        }

        public static unsafe long InvokeUnitySerialize(long instance, long* args)
        {
            ((LocalizedTexture)GCHandledObjects.GCHandleToObject(instance)).Unity_Serialize();
            return -1L;
        }
   }
}
