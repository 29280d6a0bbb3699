using UnityEngine;

/// <summary>
/// An int kept in PlayerPrefs under its key; its default until saved.
/// </summary>
public class SuperInt
{
    protected string key;
    int value;

    public SuperInt(int value_default, string key)
    {
        this.key = key;
        value = Read(value_default);
    }

    public int Get()
    {
        return value;
    }

    public void SetAndSave(int v)
    {
        value = v;
        Write(v);
        PlayerPrefs.Save();
    }

    public void PlusAndSave(int v)
    {
        SetAndSave(value + v);
    }

    protected virtual int Read(int value_default)
    {
        return PlayerPrefs.GetInt(key, value_default);
    }

    protected virtual void Write(int v)
    {
        PlayerPrefs.SetInt(key, v);
    }
}
