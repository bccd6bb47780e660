/*
 * Declares how tag definitions are listed, how a tag is set or cleared on parameter values, and
 * how tag presence is checked.
 */
using System.Collections.Generic;
using DALRIZO.DataStudio.Data.Project.Model;

namespace DALRIZO.DataStudio.Model {
    public interface IParameterValueTagController{
        IEnumerable<TagDefinition> AllTags { get; }
        void UpdateParameterValuesTag(IEnumerable<ParameterValueModel> parameterValues, TagDefinition tag, bool shouldHaveTag);

        bool IsAnyParameterValuesTagedWithTag(TagDefinition tag, IList<ParameterValueModel> parameterValueModels);
    }
}
