/*
 * Holds calendar field constants as static members left at their default values of null or zero;
 * getInstance returns a new empty Calendar on each call.
 */
using System;
public class Calendar
{
  public static Object YEAR;

  public static Object MONTH;

  public static Object DAY_OF_MONTH;

  public static Object DAY_OF_WEEK;

  public static int SATURDAY;

  public static int SUNDAY;

  public static int MINUTE;

  public static int SECOND;

  public static int HOUR_OF_DAY;
  
  public static Calendar getInstance()
  {
    return new Calendar();
  }
}
