/*
 * Holds calendar field constants in java.util, all left at their defaults; getInstance returns a
 * new empty instance on each call.
 */
namespace java.util
{
  public class Calendar
  {
    public static object YEAR;

    public static object MONTH;

    public static object DAY_OF_MONTH;

    public static object DAY_OF_WEEK;

    public static int SATURDAY;

    public static int SUNDAY;
    
    public static Calendar getInstance()
    {
      return new Calendar();
    }
  }
}
