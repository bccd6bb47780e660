/*
 * Wraps a tag definition; setting Name writes straight through to the definition's TagName.
 */
using DALRIZO.DataStudio.Data.Project.Model;

namespace DALRIZO.DataStudio.Model {
    public class Tag {
        public Tag(TagDefinition tagDefinition) {
            Model = tagDefinition;
        }

        internal TagDefinition Model { get; private set; }

        public string Name {
            get { return Model.TagName; }
            set { Model.TagName = value; }
        }
    }
}
