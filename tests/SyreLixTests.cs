/*
 * Tests three behaviours: per-port bus sharing across manager instances (including two threads
 * racing on new ports), any-bit flag matching for A2 counter modes, and the trace text written by
 * the com registration hooks.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using SyreLix;
using Xunit;

namespace SyreLix.Tests
{
  public class SyreLixTests
  {
    [Fact]
    public void GetBusSharesOneBusPerPortString()
    {
      SEIBus bus = new SEIBusManager().GetBus("COM7");

      Assert.Same(bus, new SEIBusManager().GetBus("COM7"));
      Assert.Equal("COM7", bus.ComPort);
      Assert.Equal(9600, bus.BaudRate);
      // Port strings are expected to match case-sensitively, so "com7" must get a different bus.
      Assert.NotSame(bus, new SEIBusManager().GetBus("com7"));
      Assert.Throws<ArgumentNullException>(() => new SEIBusManager().GetBus(null));

      // Two callers asking for the same new ports at once still share one bus per port.
      Barrier start = new Barrier(2);
      Func<SEIBus[]> getAll = () =>
      {
        // Both threads wait here so they request the same new "RACE" ports at the same moment.
        start.SignalAndWait();
        SEIBus[] buses = new SEIBus[2000];
        for (int i = 0; i < buses.Length; i++)
        {
          buses[i] = new SEIBusManager().GetBus("RACE" + i);
        }
        return buses;
      };
      Task<SEIBus[]> other = Task.Run(getAll);
      // SEIBus does not override Equals, so this element-wise comparison checks that both threads
      // got the very same bus objects.
      Assert.Equal(getAll(), other.Result);
    }

    [Fact]
    public void HasFlagIsTrueWhenAnyBitOfFlagIsSet()
    {
      A2.A2CounterMode both = A2.A2CounterMode.Strobe | A2.A2CounterMode.Reverse;

      // Strobe shares a bit with both, so this is true, unlike Enum.HasFlag, which needs every
      // bit.
      Assert.True(A2CounterModeExtensions.HasFlag(A2.A2CounterMode.Strobe, both));
      Assert.False(A2CounterModeExtensions.HasFlag(A2.A2CounterMode.Strobe, A2.A2CounterMode.Reverse));
      // A zero flag has no bits to match, so the result is false.
      Assert.False(A2CounterModeExtensions.HasFlag(both, 0));
    }

    [Fact]
    public void ComHooksWriteToTheDebugOutput()
    {
      StringWriter output = new StringWriter();
      TextWriterTraceListener listener = new TextWriterTraceListener(output);
      Trace.Listeners.Add(listener);
      try
      {
        SEIBusManager.AddExtraRegistrationLogic("key");
        SEIBusManager.removeExtraRegistrationLogic("key");
        // Flushing pushes buffered trace text into output before it is read.
        listener.Flush();
      }
      finally
      {
        // Removing the listener in finally keeps it from catching trace output in other tests.
        Trace.Listeners.Remove(listener);
      }

      Assert.Contains("Registration is occurring", output.ToString());
      Assert.Contains("unregistration is occurring", output.ToString());
    }
  }
}
