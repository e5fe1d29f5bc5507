/*
 * Collects fixed limits and clock values for the CAN API as integer constants; Functions uses the
 * string-length limits as buffer sizes and MaxNumReceiveMsg as a default cap.
 */
namespace torneTec.BusAccess.Can
{
   public class Constants
   {
      public const int MaxErrorStringLength = 1024;
      public const int MaxCanTypeName = 256;
      public const int MaxNumReceiveMsg = 32768;
      public const int MaxMsgLength = 8;
      public const int MaxUserStringLength = 124;
      public const int TimerResolution = 1000000;
      public const int Sja1000CrystalFrequency = 16000000;
      public const int Sja1000ClockFrequency = 8000000;
   }
}
