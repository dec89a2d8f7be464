/*
 * Checks that ArrayList, Stack and TMHashtable answer Java-style vector and hashtable calls with
 * Java results.
 */
using System.Collections;
using Xunit;

public class CollectionTests
{
    [Fact]
    public void ArrayListVectorCalls()
    {
        ArrayList list = new ArrayList();
        list.Add("a");
        list.Add("b");
        list.Add("c");
        list.removeElementAt(1);
        Assert.Equal(2, list.size());
        Assert.Equal("c", list.elementAt(1));
        IEnumerator e = list.elements();
        Assert.True(e.MoveNext());
        Assert.Equal("a", e.Current);

        // Growing pads the new slots with null; shrinking to 1 keeps only the first element.
        list.setSizeJava(4);
        Assert.Equal(4, list.size());
        Assert.Null(list.elementAt(3));
        list.setSizeJava(1);
        Assert.Equal(1, list.size());
        Assert.Equal("a", list.elementAt(0));
    }

    [Fact]
    public void StackTopIsLastPushed()
    {
        Stack stack = new Stack();
        // An empty stack gives null from Peek rather than throwing.
        Assert.Null(stack.Peek());
        stack.Push("a");
        stack.Push("b");
        stack.Push("a");
        Assert.Equal("a", stack.Peek());
        Assert.Equal("b", stack.elementAt(1));
        // Only one "a" goes: the following Pops yield "a" then "b", so the lower "a" was removed.
        Assert.True(stack.removeElement("a"));
        Assert.False(stack.removeElement("x"));
        Assert.Equal("a", stack.Pop());
        Assert.Equal("b", stack.Pop());
        Assert.Empty(stack);
    }

    [Fact]
    public void TMHashtableHashtableCalls()
    {
        TMHashtable table = new TMHashtable();
        // put returns the value it replaced, or null for a new key.
        Assert.Null(table.put("k", 1));
        Assert.Equal(1, table.put("k", 2));
        table.put("j", 3);
        Assert.Equal(2, table.get("k"));
        Assert.Null(table.get("x"));
        Assert.Null(table["x"]);
        Assert.True(table.containsKey("j"));
        // Contains matches values here, not keys, so 3 is found and "j" is not.
        Assert.True(table.Contains(3));
        Assert.False(table.Contains("j"));
        Assert.Equal(2, table.size());
        table.remove("j");
        Assert.Equal(1, table.size());
        table.clear();
        Assert.Equal(0, table.size());
    }
}
