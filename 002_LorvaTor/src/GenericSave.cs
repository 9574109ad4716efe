/*
 * Saved key/value store that keeps named variables of six types, int, float, string, bool, Vector2
 * and Vector3, each in its own dictionary. The typed getters and setters forward to the generic
 * GetVariable and SetVariable. Those pick a dictionary by comparing typeof(T) exactly and pass the
 * value through Convert.ChangeType. Because each type has its own dictionary, one name can hold
 * independent values per type. SetInt("Score", 5) followed by GetFloat("Score") looks in the float
 * dictionary and returns 0.
 */
using LorvaTor.SaveModule;
using System;
using System.Collections.Generic;
using UnityEngine;

public class GenericSave : BaseSave
{
    [SerializeField]
    public Dictionary<string, int> IntDictionary = new Dictionary<string, int>();

    [SerializeField]
    public Dictionary<string, float> FloatDictionary = new Dictionary<string, float>();

    [SerializeField]
    public Dictionary<string, string> StringDictionary = new Dictionary<string, string>();

    [SerializeField]
    public Dictionary<string, bool> BoolDictionary = new Dictionary<string, bool>();

    [SerializeField]
    public Dictionary<string, Vector2> Vector2Dictionary = new Dictionary<string, Vector2>();

    [SerializeField]
    public Dictionary<string, Vector3> Vector3Dictionary = new Dictionary<string, Vector3>();

    /// <summary>
    /// A missing key returns default(T): 0, false, null or a zero vector. No exception is raised
    /// for unknown names.
    /// </summary>
    private T GetValueInDictionary<T>(Dictionary<string, T> aDict, string aVariableName)
    {
        if (aDict.ContainsKey(aVariableName))
        {
            return aDict[aVariableName];
        }
        return default(T);
    }

    /// <summary>
    /// Only these six exact types are recognised. Any other T, including a subclass or a nullable
    /// form, skips every branch and returns default(T) without touching the dictionaries.
    /// </summary>
    public T GetVariable<T>(string aVariableName)
    {
        Type type = typeof(T);
        if (type == typeof(int))
        {
            return (T)Convert.ChangeType(this.GetValueInDictionary<int>(this.IntDictionary, aVariableName), typeof(T));
        }
        if (type == typeof(float))
        {
            return (T)Convert.ChangeType(this.GetValueInDictionary<float>(this.FloatDictionary, aVariableName), typeof(T));
        }
        if (type == typeof(string))
        {
            return (T)Convert.ChangeType(this.GetValueInDictionary<string>(this.StringDictionary, aVariableName), typeof(T));
        }
        if (type == typeof(bool))
        {
            return (T)Convert.ChangeType(this.GetValueInDictionary<bool>(this.BoolDictionary, aVariableName), typeof(T));
        }
        if (type == typeof(Vector2))
        {
            return (T)Convert.ChangeType(this.GetValueInDictionary<Vector2>(this.Vector2Dictionary, aVariableName), typeof(T));
        }
        if (type == typeof(Vector3))
        {
            return (T)Convert.ChangeType(this.GetValueInDictionary<Vector3>(this.Vector3Dictionary, aVariableName), typeof(T));
        }
        return default(T);
    }

    /// <summary>
    /// Indexer assignment adds a new key or overwrites an existing one, so setting a name twice
    /// keeps only the latest value. An unrecognised T falls through every branch and stores
    /// nothing.
    /// </summary>
    public void SetVariable<T>(string aVariableName, T aVarValue)
    {
        Type type = typeof(T);
        if (type == typeof(int))
        {
            this.IntDictionary[aVariableName] = (int)Convert.ChangeType(aVarValue, typeof(int));
            return;
        }
        if (type == typeof(float))
        {
            this.FloatDictionary[aVariableName] = (float)Convert.ChangeType(aVarValue, typeof(float));
            return;
        }
        if (type == typeof(string))
        {
            this.StringDictionary[aVariableName] = (string)Convert.ChangeType(aVarValue, typeof(string));
            return;
        }
        if (type == typeof(bool))
        {
            this.BoolDictionary[aVariableName] = (bool)Convert.ChangeType(aVarValue, typeof(bool));
            return;
        }
        if (type == typeof(Vector2))
        {
            this.Vector2Dictionary[aVariableName] = (Vector2)Convert.ChangeType(aVarValue, typeof(Vector2));
            return;
        }
        if (type == typeof(Vector3))
        {
            this.Vector3Dictionary[aVariableName] = (Vector3)Convert.ChangeType(aVarValue, typeof(Vector3));
        }
    }

    /// <summary>
    /// Typed accessors that fix T so callers cannot pick an unsupported type.
    /// </summary>
    public int GetInt(string aVariableName)
    {
        return this.GetVariable<int>(aVariableName);
    }

    public bool GetBool(string aVariableName)
    {
        return this.GetVariable<bool>(aVariableName);
    }

    public float GetFloat(string aVariableName)
    {
        return this.GetVariable<float>(aVariableName);
    }

    public string GetString(string aVariableName)
    {
        return this.GetVariable<string>(aVariableName);
    }

    public Vector2 GetVector2(string aVariableName)
    {
        return this.GetVariable<Vector2>(aVariableName);
    }

    public Vector3 GetVector3(string aVariableName)
    {
        return this.GetVariable<Vector3>(aVariableName);
    }

    public void SetInt(string aVariableName, int aIntValue)
    {
        this.SetVariable(aVariableName, aIntValue);
    }

    public void SetBool(string aVariableName, bool aBoolValue)
    {
        this.SetVariable(aVariableName, aBoolValue);
    }

    public void SetFloat(string aVariableName, float aFloatValue)
    {
        this.SetVariable(aVariableName, aFloatValue);
    }

    public void SetString(string aVariableName, string aStringValue)
    {
        this.SetVariable(aVariableName, aStringValue);
    }

    public void SetVector2(string aVariableName, Vector2 aVector2Value)
    {
        this.SetVariable(aVariableName, aVector2Value);
    }

    public void SetVector3(string aVariableName, Vector3 aVector3Value)
    {
        this.SetVariable(aVariableName, aVector3Value);
    }
}
