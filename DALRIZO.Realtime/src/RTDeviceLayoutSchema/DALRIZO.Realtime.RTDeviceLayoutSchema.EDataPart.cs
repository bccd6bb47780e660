/*
 * Serializable layout part codes in numbered bands: 0 and 1, header constants 10 to 13, Discard
 * 40, delimiters 50 to 60.
 */
using System;

namespace DALRIZO.Realtime.RTDeviceLayoutSchema
{
  [Serializable]
  public enum EDataPart
  {
    None = 0, 
    PointParameter = 1,

    //
    // Message Header predefined constants
    //
    
    DeviceProductNumber = 10,
    DeviceProductName = 11,
    DeviceSerialNumber = 12,
    DeviceDescription=13,

    //
    // Discard, placeholder (non-configurable)
    //
    
    Discard = 40,

    //
    // Delimiters 
    //
    
    DelimiterTab = 50, 
    /// <summary>
    /// Delimiter codes run consecutively from 50, so adding one after DelimiterEOT keeps the
    /// earlier numbers.
    /// </summary>
    DelimiterSemicolon = 51, 
    DelimiterComma = 52, 
    DelimiterSpace = 53, 
    DelimiterColon = 54,             
    DelimiterAsterisk = 55,          
    DelimiterEqual = 56, 
    DelimiterSOH = 57,
    DelimiterSTX = 58,
    DelimiterETX = 59,
    DelimiterEOT = 60
  }
}
