/*
 * Device identity row taken from a parsed device. PopulateAndPersist copies the ID, serial,
 * product number and product name, then inserts the row.
 */
using System;
using DALRIZO.DataStudio.DataAccess.PetaPoco;
using DALRIZO.Realtime.RTOutSchema;

namespace DALRIZO.DataStudio.Data.Project.Model
{
    [ExplicitColumns]
    public class DeviceDefinition
    {
        [Column]
        public Int64 Id { get; set; }

        [Column]
        public String DeviceId { get; set; }

        [Column]
        public String SerialNumber { get; set; }

        [Column]
        public String ProductNumber { get; set; }

        [Column]
        public String ProductName { get; set; }

        public void PopulateAndPersist(IImporterTarget repos, Device device)
        {
            // The id comes from the import target before the insert.
            Id = repos.GetNextId<DeviceDefinition>();
            DeviceId = device.ID;
            SerialNumber = device.SerialNo;
            ProductNumber = device.ProdNo;
            ProductName = device.ProdName;

            repos.Insert(this);
        }
    }
}
