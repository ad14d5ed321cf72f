namespace SyreLix
{
  ///<summary>
  /// The base com interface of every device; ISEIDevice adds the SEI bus members
  ///</summary>
  [System.Runtime.InteropServices.InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIDispatch)]
  public interface IDevice
  {
  }
}
