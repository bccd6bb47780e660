/*
 * Treats two tag definitions as equal when their Id values match, ignoring every other member.
 */
using DALRIZO.DataStudio.Data.Project.Model;
using DALRIZO.DataStudio.Utilities.Classes;

namespace DALRIZO.DataStudio.Data
{
    public class TagDefinitionEqualityComparer : DelegateEqualityComparer<TagDefinition>
    {
        public TagDefinitionEqualityComparer() 
            : base((t1, t2) => t1.Id == t2.Id)
        {
        }
    }
}
