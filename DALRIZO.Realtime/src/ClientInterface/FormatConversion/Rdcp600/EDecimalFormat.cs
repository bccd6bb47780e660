/*
 * Plain enum without contract attributes; Float is 0, Double 1, IEEE 2.
 */
using System;

namespace DALRIZO.Realtime.ClientInterface.FormatConversion.Rdcp600
{
  public enum EDecimalFormat
  {
    Float, 
    Double,
    IEEE
  }
}
