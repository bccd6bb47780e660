/*
 * Pairs a stored value with the text shown for it; ToString returns Description, so anything that
 * displays items through ToString shows the description.
 */
namespace DALRIZO.Realtime.ClientInterface.DataContracts
{
    public class ComboListItem
    {
        public string Value { get; set; }

        public string Description { get; set; }

        public ComboListItem(string value, string description)
        {
            Value = value;
            Description = description;
        }

        public override string ToString()
        {
            return Description;
        }

        /// <summary>
        /// Compares only Value, so items with the same Value but different Description are equal;
        /// this is an overload and does not replace object.Equals or GetHashCode.
        /// </summary>
        public bool Equals(ComboListItem other)
        {
            if (other == null)
            {
                return false;
            }
            else
            {
                return this.Value == other.Value;
            }
        }
    }
}
