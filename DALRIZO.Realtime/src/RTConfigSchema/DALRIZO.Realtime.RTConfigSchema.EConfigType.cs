/*
 * Four configuration kinds numbered 0 to 3, [Serializable] but not a data contract.
 */
using System;

namespace DALRIZO.Realtime.RTConfigSchema
{
  [Serializable]
  public enum EConfigType
  {
    FactoryMaintenance,
    UserMaintenance,
    SystemConfiguration,
    DeploymentSettings
  }
}
