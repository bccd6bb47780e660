/*
 * Fourteen property attribute names numbered 0 to 13 in declaration order; reordering them changes
 * the binary-serialized values.
 */
using System;

namespace DALRIZO.Realtime.RTConfigSchema
{
  [Serializable]
  public enum EPropertyAttribute
  {
    Id,
    Description,
    Type,
    Format,
    Unit,
    Min,
    Max,
    Enum,
    Defaults,
    Access,
    EnableDependencyId,
    StandAlone,
    EditWhileRecording,
    ResetRequired
  }
}
