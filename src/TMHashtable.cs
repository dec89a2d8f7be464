/// <summary>
/// Wraps a Dictionary&lt;object, object&gt; under Java Hashtable-style names. Lookups return null
/// for a missing key, and put replaces an existing entry and returns the value it displaced.
/// Several members come in pairs that behave the same, such as Clear and clear, or size and Count.
/// </summary>
public class TMHashtable
{
    protected System.Collections.Generic.Dictionary<object, object> m_dic;

    public TMHashtable() : this(10)
    {
    }


    public TMHashtable(int size)
    {
        m_dic = new System.Collections.Generic.Dictionary<object, object>();
    }

    /// <summary>
    /// Returns null both for a missing key and for a key stored with a null value.
    /// </summary>
    public object get(object key)
    {
        if (!m_dic.ContainsKey(key))
            return null;
        return m_dic[key];
    }

    public object put(object key, object val)
    {

        return Add(key, val);

    }
    /// <summary>
    /// Removes any existing entry before adding, so a duplicate key replaces the value instead of
    /// making Dictionary.Add throw. Returns the old value, or null if there was none.
    /// </summary>
    public object Add(object key, object val)
    {
        object oldval = null;
        if (m_dic.ContainsKey(key))
        {
            oldval = m_dic[key];
            m_dic.Remove(key);
        }

        m_dic.Add(key, val);
        return oldval;
    }
    public System.Collections.Generic.IEnumerator<object> keys()
    {
        return m_dic.Keys.GetEnumerator();
    }

    public System.Collections.Generic.IEnumerator<object> values()
    {
        return m_dic.Values.GetEnumerator();
    }

    public object this[object key]
    {
        get
        {
            object val = null;
            
            m_dic.TryGetValue(key, out val);

            return val;
        }

    }
    public void Clear()
    {
        m_dic.Clear();
    }
    public void Remove(object key)
    {
        m_dic.Remove(key);
    }

    public System.Collections.Generic.Dictionary<object, object>.KeyCollection Keys
    {
        get { return m_dic.Keys; }
    }

    public System.Collections.Generic.Dictionary<object, object>.ValueCollection Values
    {
        get { return m_dic.Values; }
    }
    public System.Collections.Generic.IEnumerator<object> elements()
    {
        return values();
    }
    public int Count
    {
        get { return m_dic.Count; }

    }
    /// <summary>
    /// Searches the values, not the keys, by a linear scan.
    /// </summary>
    public bool Contains(object val)
    {
        return m_dic.ContainsValue(val);
    }
    public bool ContainsKey(object key)
    {
        return m_dic.ContainsKey(key);
    }
    public bool containsKey(object key)
    {
        return m_dic.ContainsKey(key);
    }
    public int size()
    {
        return m_dic.Count;
    }
    public void remove(object o)
    {
        m_dic.Remove(o);
    }
    public void clear()
    {
        m_dic.Clear();
    }
}
