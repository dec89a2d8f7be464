/// <summary>
/// reset does nothing, Length reads 0 and ignores writes, and getData returns null.
/// </summary>
class Datagram
{
    public void reset()
    {

    }
    public int Length
    {
        get { return 0; }
        set { }
    }
    public sbyte[] getData()
    {
        return null;
    }
}
