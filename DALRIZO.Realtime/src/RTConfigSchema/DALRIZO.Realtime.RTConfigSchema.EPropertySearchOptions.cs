/*
 * Bit flags that combine, so Modified | Selected is 3, and None (0) sets no bit.
 */
using System;

namespace DALRIZO.Realtime.RTConfigSchema
{
  [Serializable]
  [Flags]
  public enum EPropertySearchOptions
  {
    None = 0,
    Modified = 1,
    Selected = 2,
    /// <summary>
    /// StandAlone takes the next power of two, so each option stays a single bit.
    /// </summary>
    StandAlone = 4
  }
}
