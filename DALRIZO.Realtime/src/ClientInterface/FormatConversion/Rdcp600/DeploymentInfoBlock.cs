/*
 * Parses a deployment record from a binary stream: block id, deployment and recovery times, a UTC
 * flag, then position strings, magnetic correction, station and contact. Read must consume fields
 * strictly in stream order, and ToString joins deployment time and station for display.
 */
using System;
using System.IO;

namespace DALRIZO.Realtime.ClientInterface.FormatConversion.Rdcp600
{
    [CLSCompliant(false)]
    public class DeploymentInfoBlock
    {
        public uint BlockId { get; private set; }
        public DateTime? DeploymentTime { get; private set; }
        public DateTime? RecoveryTime { get; private set; }
        public DateTimeKind TimeFormat { get; private set; }
        public string Longitude { get; private set; }
        public string Latitude { get; private set; }
        public string Altitude { get; private set; }
        public double MagneticCorretion { get; private set; }
        public string StationLocation { get; private set; }
        public string ContactPerson { get; private set; }

        public override string ToString()
        {
            // A null DeploymentTime concatenates as empty text, so the result starts with ", "
            // followed by the station.
            return string.Concat(this.DeploymentTime, ", ", this.StationLocation);
        }

        internal void Read(BinaryReader reader)
        {
            this.BlockId = reader.Read_DWORD();
            // Both times are read as raw 8-byte file times before the UTC flag, because the flag
            // follows them in the stream. BitConverter uses the machine's byte order.
            long deployTimeBin = BitConverter.ToInt64(reader.ReadBytes(8), 0);
            long recoveryTimeBin = BitConverter.ToInt64(reader.ReadBytes(8), 0);

            bool isUtc = reader.Read_BOOL();
            this.TimeFormat = isUtc ? DateTimeKind.Utc : DateTimeKind.Local;

            // A zero or negative value leaves the time null instead of turning into the file-time
            // epoch of 1601.
            if (deployTimeBin > 0)
            {
                // FromFileTime converts to local time and FromFileTimeUtc keeps UTC, which matches
                // TimeFormat.
                this.DeploymentTime = isUtc ? DateTime.FromFileTimeUtc(deployTimeBin) : DateTime.FromFileTime(deployTimeBin);
            }

            if (recoveryTimeBin > 0)
            {
                this.RecoveryTime = isUtc ? DateTime.FromFileTimeUtc(recoveryTimeBin) : DateTime.FromFileTime(recoveryTimeBin);
            }

            this.Longitude = reader.Read_NULL_TERMINATED_UNICODE();
            this.Latitude = reader.Read_NULL_TERMINATED_UNICODE();
            this.Altitude = reader.Read_NULL_TERMINATED_UNICODE();
            this.MagneticCorretion = reader.Read_DOUBLE();
            this.StationLocation = reader.Read_NULL_TERMINATED_UNICODE();
            this.ContactPerson = reader.Read_NULL_TERMINATED_UNICODE();
        }
    }
}
