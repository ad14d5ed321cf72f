namespace SyreLix
{
  ///<summary>
  /// The A2 encoder on an SEI bus
  ///</summary>
  public class A2
  {
    ///<summary>
    /// Counter mode bits of an A2; they may be combined
    ///</summary>
    [System.Flags]
    public enum A2CounterMode
    {
      Strobe = 0x01,
      Reverse = 0x02
    }
  }
}
