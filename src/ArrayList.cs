/*
 * Extends List<object> with Java-style names that forward to the list. elements enumerates it,
 * size gives Count, and elementAt and removeElementAt index it directly, throwing on an
 * out-of-range index. setSizeJava grows the list by appending nulls or truncates it.
 */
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
    /// Grows the list, padding with nulls, or drops the elements from index size on.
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
        else if (diff < 0)
        {
            // Removes Count - size items starting at index size; for example, Count 5 and size 2
            // drop 3 items.
            base.RemoveRange(size, -diff);
        }
    }
}
