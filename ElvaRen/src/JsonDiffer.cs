using System;
using System.Collections.Generic;

/// <summary>
/// Computes the entries of one JSON tree that differ from another.
/// </summary>
public class JsonDiffer
{
    public JsonDiffer()
    {
    }

    protected internal JsonDiffer(System.UIntPtr dummy)
    {
    }


    /// <summary>
    /// Takes to 2 dictionary objects and finds the changed fields. 
    /// </summary>
    /// <param name="baseData">The base data to diff against. Normaly this is default data.</param>
    /// <param name="currentData">The newest data to diff against the base data.</param>
    /// <returns>Returns the elements that are changed, as well as changed elements within inner dictionaries</returns>
    public static Dictionary<String, Object> Diff(Dictionary<string, object> baseData, Dictionary<string, object> currentData)
    {
        Dictionary<String, Object> result = new Dictionary<string, object>();

        // Null values in currentData are skipped, so a removal cannot appear in the result. Keys
        // only in baseData are ignored, and keys new in currentData are always included.
        foreach (var item in currentData)
        {
            if (item.Value == null)
            {
                continue;
            }
            if (baseData.ContainsKey(item.Key))
            {
                // Nested objects are diffed recursively and added only if something inside
                // changed. If the base value is not an object, it falls through to the equality
                // check below.
                if (item.Value is Dictionary<string, object>)
                {
                    Dictionary<String, Object> baseDict = baseData[item.Key] as Dictionary<String, Object>;
                    if (baseDict != null)
                    {
                        Dictionary<String, Object> resultDict = Diff(baseDict, item.Value as Dictionary<String, Object>);
                        if (resultDict.Count > 0)
                        {
                            result.Add(item.Key, resultDict);
                        }
                        continue;
                    }
                }
                else if (item.Value is Array)
                {
                    // Arrays require special treatment
                    Array currentArray = item.Value as Array;
                    // Any length or element difference adds the whole current array, e.g. base
                    // [1,2,3] and current [1,2,4] yields [1,2,4].
                    Array baseArray = (baseData[item.Key]) as Array;
                    bool changed = false;
                    
                    // Check if the element counts are the same
                    if (baseArray == null || currentArray.Length != baseArray.Length)
                    {
                        changed = true;
                    }
                    else
                    {
                        // Iterate over all elements and check if they have changed.
                        for (int i = 0; i < currentArray.Length; i++)
                        {
                            Object currentValue = currentArray.GetValue(i);
                            Object baseValue = baseArray.GetValue(i);
                            if ((currentValue is Dictionary<string, object>) && (baseValue is Dictionary<string, object>))
                            {
                                Dictionary<String, Object> resultDict = Diff(baseValue as Dictionary<String, Object>, (currentValue as Dictionary<String, Object>));
                                if (resultDict.Count > 0)
                                {
                                    changed = true;
                                    break;
                                }
                            }
                            else if (!Object.Equals(currentValue, baseValue))
                            {
                                changed = true;
                                break;
                            }
                        }
                    }
                    // If one or more elements have changed, add the entire array to the result.
                    if (changed == true)
                    {
                        result.Add(item.Key, item.Value);
                    }
                    continue;
                }
                // Equals on boxed values also compares type, so an int 1 counts as changed from a
                // double 1.0.
                if (baseData[item.Key] == null || !(baseData[item.Key].Equals(item.Value)))
                {
                    result.Add(item.Key, item.Value);
                }
            }
            else
            {
                result.Add(item.Key, item.Value);
            }
        }

        return result;
    }
}
