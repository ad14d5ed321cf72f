using System;
using SyreLix;

namespace SyreLix.Example
{
  ///<summary>
  /// Gets the bus for each port named on the command line from two managers, as two callers would
  ///</summary>
  public static class Program
  {
    public static void Main(string[] args)
    {
      foreach (string comPort in args)
      {
        SEIBus first = new SEIBusManager().GetBus(comPort);
        SEIBus second = new SEIBusManager().GetBus(comPort);
        Console.WriteLine("{0}: {1} baud, same bus for both managers: {2}", first.ComPort, first.BaudRate, ReferenceEquals(first, second));
      }
    }
  }
}
