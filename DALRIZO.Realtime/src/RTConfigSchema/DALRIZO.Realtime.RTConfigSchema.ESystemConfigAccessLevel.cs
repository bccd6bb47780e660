/*
 * Access levels 0 to 5, None lowest and IncludeAll highest in numeric order.
 */
using System;

namespace DALRIZO.Realtime.RTConfigSchema
{
  [Serializable]
  public enum ESystemConfigAccessLevel
  {
    None,
    Level1,
    Level2,
    Level3,
    Level4,
    IncludeAll
  }
}
