using UnityEngine;

/// <summary>
/// A string kept in PlayerPrefs under its key; its default until saved.
/// </summary>
public class SuperString
{
    string value;

    public SuperString(string value_default, string key)
    {
        value = PlayerPrefs.GetString(key, value_default);
    }
}
