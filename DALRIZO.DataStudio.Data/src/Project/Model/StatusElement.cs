/*
 * A stored status row, plus an extension that turns a status element into a display message.
 */
using DALRIZO.DataStudio.DataAccess;

namespace DALRIZO.DataStudio.Data.Project.Model
{
    public class StatusElement : IStatusElement
    {
        #region IStatusElement

        public long Id { get; set; }

        public long Code { get; set; }

        public long Level { get; set; }

        public string Description { get; set; }

        #endregion
    }

    public static class StatusElementExtentions
    {
        /// <summary>
        /// Gets the status message, which is the status description prefixed with "Status: ".
        /// </summary>
        public static string GetStatusMessage(this IStatusElement statusElement)
        {
            // A null element stands for Ok, matching GetStatusId returning null for Ok, so the
            // message reads "Status: Ok".
            var description = statusElement != null ? statusElement.Description : "Ok";

            return string.Format("Status: {0}", description);
        }
    }
}
