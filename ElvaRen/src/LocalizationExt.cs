using UnityEngine;
using Lift;
using System.Collections.Generic;

/// <summary>
/// An extension to the Fabric localization object which implements the IUnitySerializable
/// interface for a workaround for the Fabric localization singleton not instantiating
/// using Instance property in the base class.  These bugs were filed.
/// </summary>
public class LocalizationExt : Singleton<LocalizationExt>, IUnitySerializable
{
	public LocalizationExt()
	{
	}

	protected internal LocalizationExt(System.UIntPtr dummy) : base(dummy)
	{
	}

	string language = null;
	Dictionary<string, int> variantCounters;
	
	/// <summary>
	/// Returns a random localization, based on the key.
	/// </summary>
	/// <param name="key">Key.</param>
	public static string LocalizeRandom(string key)
	{
		return Singleton<LocalizationExt>.Instance.DoLocalizeRandom(key);
	}

	string DoLocalizeRandom(string key)
	{		
		var loc = Localization.instance;
		// Only keys wrapped in braces, such as "{greet}", have random variants. Other keys are
		// passed through to a plain lookup.
		if (key.Length <= 1 || key[0] != '{' || key[key.Length - 1] != '}')
		{
			return loc.Get(key);
		}
		
		ConfirmLanguage(loc);
		int variations = GetVariationCount(loc, key);
		
		// With no "#1" entry, the braced key itself is returned.
		if (variations <= 0)
		{
			return key;
		}

		// The max is exclusive, so this picks 1..variations. For example, 3 variants pick "#1",
		// "#2" or "#3".
		string variant = UnityEngine.Random.Range(1, variations + 1).ToString();
		return loc.Get(key + '#' + variant);
	}
	
	void ConfirmLanguage(Localization loc)
	{
		// Counts depend on the language, so the cache is dropped when the language changes.
		if (language == null || loc.currentLanguage != language)
		{
			variantCounters = new Dictionary<string, int>();
			language = loc.currentLanguage;
		}
	}
	
	int GetVariationCount(Localization loc, string key)
	{
		int result;
		if (variantCounters.TryGetValue(key, out result))
		{
			return result;
		}
		
		result = 0;
		int variant = 1;
		
		// Variants must be numbered from 1 with no gaps. Counting stops at the first key whose
		// lookup returns the key itself, which is treated as missing.
		while (true)
		{
			var variantKey = key + "#" + variant;
			var value = loc.Get(variantKey);

			if (value != variantKey)
			{
				result = variant;
			}
			else
			{
				break;
			}
			variant++;
		}
		
		variantCounters[key] = result;
		return result;
	}

	/// <summary>
	/// Required by the interface, but noop for unity serialization.
	/// </summary>
	public override void Unity_Serialize()
	{
	}

	/// <summary>
	/// Required by the interface, but noop for unity serialization.
	/// </summary>
	public override void Unity_Deserialize()
	{
	}

	/// <summary>
	/// Required by the interface, but noop for unity serialization.
	/// </summary>
	public override void Unity_RemapPPtrs()
	{
	}
}

/// <summary>
/// Extensions to the localization class.  Since we cannot add any state to the localization
/// class (readonly) we need to add any state to the extension file.
/// </summary>
public static class LocalizationExtensions
{
	public static string GetRandom(this Localization loc, string key)
	{
		return LocalizationExt.LocalizeRandom(key);
	}
}
