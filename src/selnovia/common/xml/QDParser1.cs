/*
 * Provides a static Parse entry point whose body does nothing with its arguments.
 */
using System;
using java.io;

namespace selnovia.common.xml
{
    public class QDParser1
    {
        public static void Parse(Object listener, DataInputStream xmlDis)
        {
        }
    }
}
