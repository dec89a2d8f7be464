/*
 * Collects static helpers for UTF-8 bytes, angles, hex text, packaged resources and colours, plus
 * a Runnable interface with one run method. Resource loading reads a whole Silverlight application
 * resource into memory and wraps it in a ByteArrayInputStream.
 */
using System;
using System.Text;
using System.IO;
using java.io;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Resources;
using System.Windows.Media;
using System.Windows.Controls.Primitives;

public class CSharpUtils
{
  
  public static byte[] string_toByteArray(String s)
  {
    return new UTF8Encoding().GetBytes(s);
  }

  public static double DegreeToRadian(double angle)
  {
    return Math.PI * angle / 180.0;
  }

  public static String IntToHex(int hexint)
  {
    int digit = 1;
    int temp;
    String s = "";
    // Digits are built from the lowest up: 255 yields F and then F, giving "FF", while 0 still
    // passes once and gives "0".
    while (hexint + 15 > Math.Pow(16, digit - 1))
    {
      temp = (int)(hexint % Math.Pow(16, digit));
      temp = (int)(temp / Math.Pow(16, digit - 1));
      if (temp <= 9)
      {
        s = (char)(temp + 48) + s;
      }
      else
      {
        s = (char)(temp + 55) + s;
      }
      hexint -= temp;
      digit += 1;
    }
    return s;
  }

  private static String IntToHex(int hexint, int length)
  {
    String s = IntToHex(hexint);
    String temp = "";
    if (s.Length < length)
    {
      // Pads on the left with zeros, so 10 with length 4 gives "000A"; a result already long
      // enough is returned unchanged.
      for (int i = 0; i < length - s.Length; i++)
      {
        temp += "0";
      }
    }
    return temp + s;
  }
  
  public static InputStream getResourceAsStream(String resourceName)
  {
    // The name is appended directly, so "/a.png" looks up "res/a.png"; null is returned when no
    // such resource exists.
    StreamResourceInfo resource = System.Windows.Application.GetResourceStream(new Uri("res" + resourceName, UriKind.Relative));
    if (resource == null)
    {
      return null;
    }

    byte[] buff = new byte[resource.Stream.Length];
    // Read may deliver fewer bytes than asked, so it is called until the buffer is full.
    int done = 0, count;
    while (done < buff.Length && (count = resource.Stream.Read(buff, done, buff.Length - done)) > 0)
      done += count;
    resource.Stream.Close();

    return new ByteArrayInputStream(buff);
  }
  
  public static System.Windows.Media.Color colorFromArgb(int color)
  {
    // Only the low 24 bits are used and alpha is forced to 255, so 0x80FF0000 gives opaque red.
    byte r = (byte)((color >> 16) & 0xFF);
    byte g = (byte)((color >> 8) & 0xFF);
    byte b = (byte)(color & 0xFF);
    return Color.FromArgb(255, r, g, b);
  }
}

public interface Runnable
{
  void run();
}
