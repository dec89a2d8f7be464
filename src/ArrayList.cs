using System.Collections;
using System.Collections.Generic;

public class ArrayList : List<object>
{
    public ArrayList()
    {
    }

    public ArrayList(int size)
        : base(size)
    {
    }
    public IEnumerator elements()
    {
        return base.GetEnumerator();
    }
    public int size()
    {
        return base.Count;
    }
    public void removeElementAt(int index)
    {
        base.RemoveAt(index);
    }
    public object elementAt(int index)
    {
        return base[index];
    }
    /// <summary>
    /// Only grows the list, padding with nulls; a smaller size leaves the list unchanged.
    /// </summary>
    public void setSizeJava(int size)
    {
        int diff = size - base.Count;
        if (diff > 0)
        {
            if (base.Capacity < size)
            {
                base.Capacity = size;
            }
            for (int i = 0; i < diff; i++)
            {
                base.Add(null);
            }

        }
    }
}
