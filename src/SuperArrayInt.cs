/// <summary>
/// size ints, each a SuperInt under the key and its index.
/// </summary>
public class SuperArrayInt
{
    SuperInt[] values;

    public SuperArrayInt(int size, int value_default, string key)
    {
        values = new SuperInt[size];
        for (int i = 0; i < size; i++)
        {
            values[i] = new SuperInt(value_default, key + i);
        }
    }

    public int Get(int i)
    {
        return values[i].Get();
    }

    public void SetAndSave(int i, int v)
    {
        values[i].SetAndSave(v);
    }
}
