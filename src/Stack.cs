/// <summary>
/// A Java-style stack over List&lt;object&gt;; the top is the last element.
/// </summary>
public class Stack : System.Collections.Generic.List<object>
{

    public Stack()
    {
    }

    /// <summary> Add a new element to the stack.  </summary>
    public void Push(object o)
    {
        base.Add(o);
    }

    /// <summary> Remove the top element from the stack and return it.  </summary>
    public object Pop()
    {
        // Throws on an empty stack, unlike Peek, which returns null.
        object obj = this[base.Count - 1];
        base.RemoveAt(base.Count - 1);
        return obj;
    }
    public object Peek()
    {
        object result = null;
        int localStackSize = base.Count;
        if (localStackSize > 0)
        {
            result = this[localStackSize - 1];
        }
        return result;
    }
    public object elementAt(int index)
    {
        return this[index];
    }
    public bool removeElement(object obj)
    {
        // Removes only the first match.
        int id = base.IndexOf(obj);

        if (id != -1)
        {
            base.RemoveAt(id);
            return true;
           
        }
        return false;
        
    }
}
