using System;
using UnityEngine;

/// <summary>
/// A SuperInt kept encoded: xored with MASK and written as base 64, so the saved file doesn't show
/// the plain number.
/// </summary>
public class SuperIntEncryption : SuperInt
{
    const int MASK = 0x5A3C96E1;

    public SuperIntEncryption(int value_default, string key) : base(value_default, key)
    {
    }

    protected override int Read(int value_default)
    {
        string s = PlayerPrefs.GetString(key, "");
        return s == "" ? value_default : BitConverter.ToInt32(Convert.FromBase64String(s), 0) ^ MASK;
    }

    protected override void Write(int v)
    {
        PlayerPrefs.SetString(key, Convert.ToBase64String(BitConverter.GetBytes(v ^ MASK)));
    }
}
