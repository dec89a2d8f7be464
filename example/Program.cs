using System;
using System.IO;

// Decompresses the gzip file named on the command line to standard output.
public class Program
{
    public static void Main(string[] args)
    {
        GZIPInputStream gzip = new GZIPInputStream(new java.io.InputStream(File.OpenRead(args[0])));
        Stream stdout = Console.OpenStandardOutput();
        byte[] buf = new byte[8192];
        int n;
        while ((n = gzip.read(buf, 0, buf.Length)) > 0)
            stdout.Write(buf, 0, n);
        stdout.Flush();
        gzip.close();
    }
}
