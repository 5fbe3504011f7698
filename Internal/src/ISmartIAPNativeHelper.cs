/*
 * Declares by-name calls into a native object created from a class name and method, returning
 * nothing or a typed result.
 */
using UnityEngine;

public interface ISmartIAPNativeHelper
{
    void CreateInstance(string className, string instanceMethod);

    void Call(string methodName, params object[] args);
    void Call(string methodName, string signature, object arg);
    ReturnType Call<ReturnType>(string methodName, params object[] args);
}
