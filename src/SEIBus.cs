namespace SyreLix
{
  ///<summary>
  /// An SEI bus on one com port, at the baud rate it was made with.
  /// SEIBusManagerSingleton.GetBus makes one per port string and hands it out.
  ///</summary>
  public class SEIBus
  {
    public SEIBus(string comPort, int baudRate)
    {
      ComPort = comPort;
      BaudRate = baudRate;
    }

    public string ComPort { get; }

    public int BaudRate { get; }
  }
}
