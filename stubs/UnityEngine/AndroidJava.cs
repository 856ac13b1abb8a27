// Stand-in for Unity's Java bridge. No Java is behind it: each call on an object is logged and kept
// in Calls, and a call that returns a string answers with a description of this machine.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        public static List<KeyValuePair<string, object[]>> Calls = new List<KeyValuePair<string, object[]>>();

        public T GetStatic<T>(string fieldName)
        {
            return (T)(object)new AndroidJavaObject();
        }

        public void Call(string methodName, params object[] args)
        {
            Debug.Log("Java call: " + methodName + "(" + string.Join(", ", args) + ")");
            Calls.Add(new KeyValuePair<string, object[]>(methodName, args));
        }

        public T Call<T>(string methodName, params object[] args)
        {
            Call(methodName, args);
            return (T)(object)(Environment.MachineName + " " + Environment.OSVersion);
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className)
        {
        }
    }
}
