/// <summary>
/// Both print and println accept a string and discard it.
/// </summary>
public class PrintStream
{
    public void println(string line)
    {
    }

    public void print(string line)
    {
    }
}
