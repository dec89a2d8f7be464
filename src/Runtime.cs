/// <summary>
/// getRuntime creates one shared instance on its first call and returns that instance afterwards;
/// freeMemory returns an empty string.
/// </summary>
public class Runtime
{
    private static Runtime s_instance;
    public static Runtime getRuntime()
    {

        if (s_instance == null)
        {
            s_instance = new Runtime();
        }
        return s_instance;
    }

    public string freeMemory()
    {
        return "";
    }
}
