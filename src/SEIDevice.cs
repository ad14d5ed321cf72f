using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace SyreLix
{
  /// <summary>
  /// AutoDual exposes this class's methods to COM clients for both early and late binding. COM
  /// needs a public parameterless constructor, so this wrapper passes calls on to the singleton.
  /// </summary>
  [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.AutoDual)]
  public sealed class SEIBusManager
  {
    public SEIBus GetBus(string comPort)
    {
      return SEIBusManagerSingleton.Instance.GetBus(comPort);
    }

    ///<summary>
    /// This static/global/module function is invoked whenever a library is installed
    /// on the system (i.e. dll is registered) and is triggered by using the
    /// attribute: [ComRegisterFunction].  Once triggered, we can take advantage
    /// of the attribute [ComVisible].  There can only be one of these functions per
    /// library or else a fatal error will be thrown.
    /// This function simply demonstrates that this function is actually being invoked
    /// upon registration.  At the end of this 'regasm.exe' will create the corresponding
    /// '.reg' file that will be the collection of all actions performed upon registration.
    ///</summary>
    [System.Runtime.InteropServices.ComRegisterFunction()]
    public static void AddExtraRegistrationLogic(string registrationLogic)
    {
      System.Diagnostics.Debug.WriteLine("Invoked by the system since Registration is occurring ...");
    }

    ///<summary>
    /// This static/global/module function is invoked whenever a library is uninstalled
    /// on the system (i.e. dll is un-registered) and is triggered by using the
    /// attribute: [ComUnRegisterFunction].  Once triggered, we can take advantage
    /// of the attribute [ComVisible].  There can only be one of these functions per
    /// library or else a fatal error will be thrown.
    /// This function simply demonstrates that this function is actually being invoked
    /// upon registration.  At the end of this 'regasm.exe' will create the corresponding
    /// '.reg' file that will be the collection of all actions performed upon registration.
    ///</summary>
    [System.Runtime.InteropServices.ComUnregisterFunction()]
    public static void removeExtraRegistrationLogic(string registrationLogic)
    {
      System.Diagnostics.Debug.WriteLine("Invoked by the system since unregistration is occurring ...");
    }
  }

  ///<summary>
  /// Singleton in case of multiple references from the same host app.
  /// Caches any number of SEIBus instances by com port and returns
  /// references.
  /// Useful in situations where two separate parties, each interested
  /// in using a bus attached to the same host... each, could use
  /// independantly of the other or attempt to open a second bus
  /// with another instance... This frees them from needing to know
  /// about or work with one another. GetBus() will create one if it 
  /// doesn't exist and will return it whether or not it was created.
  ///</summary>
  [System.Runtime.InteropServices.ComVisible(false)]
  public class SEIBusManagerSingleton
  {
    /// <summary>
    /// The instance is created when the type is first initialized, so there is no lazy-creation
    /// race.
    /// </summary>
    public static readonly SEIBusManagerSingleton Instance = new SEIBusManagerSingleton();

    /// <summary>
    /// Static and shared by every SEIBusManager instance, so all callers in the process get the
    /// same SEIBus for a given port string. Keys are compared case-sensitively, so "COM1" and
    /// "com1" make two separate buses.
    /// </summary>
    private static readonly Dictionary<string, SEIBus> mItems = new Dictionary<string, SEIBus>();


    private SEIBusManagerSingleton()
    {
    }

    public SEIBus GetBus(string comPort)
    {
      // The check and the add are locked, so two threads asking for a new port at once get the
      // same bus. A null comPort throws ArgumentNullException here.
      lock (mItems)
      {
        if (!mItems.ContainsKey(comPort))
        {
          // Every bus is created at 9600 baud. A port opened first here keeps that rate for all
          // later callers.
          mItems.Add(comPort, new SEIBus(comPort, 9600));
        }

        SEIBus result;
        mItems.TryGetValue(comPort, out result);

        return result;
      }
    }
  }

  ///<summary>
  /// A com interface for SEI devices
  ///</summary>
  [System.Runtime.InteropServices.InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIDispatch)]
  public interface ISEIDevice : IDevice
  {
    void SetBus(SEIBus bus);
    bool SetAddress(byte newAddress);

    bool IsStrobeModeActive { get; }

    /// <summary>
    /// The interface declares no unit or range for this value.
    /// </summary>
    int PollInterval { get; set; }
  }

  ///<summary>
  /// System wide flags control the initialization of a device
  ///</summary>
  [FlagsAttribute]
  public enum InitializationFlags
  {
    AUTOASSIGN = 0x01,  // Defragment the bus and reassign addresses,
    SKIPDEBICESEARCH = 0x02,  // Ignore prior device cache
    SKIPDEVICEINFO = 0x04,  // Ignore the bus's collected device information and use cached or hard-coded addr.
    NORESET = 0x08,  // Skip resetting of io for troubleshooting purposes
    NOCHECKSUM = 0x10,  // Skip the checksum test
    REINITIALIZE = 0x20,// Reset device/bits for troubleshooting purposes
    NOA2ERRORCLEAR = 0x40   // Prevent Error 2 from being cleared
  }
}
