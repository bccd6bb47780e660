namespace DALRIZO.Realtime.RTConfigSchema {
    using System;
    using System.Xml.Serialization;
    using System.Xml.Schema;
    using System.Runtime.Serialization;
    using System.ComponentModel;
    using System.Collections.Generic;
    using System.Linq;
    using DALRIZO.Realtime.ClientInterface.Utilities;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.233")]
    [System.SerializableAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="PropertyCategory", Namespace="http://www.dalrizo.no/RTConfigSchema")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.dalrizo.no/RTConfigSchema")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.dalrizo.no/RTConfigSchema", IsNullable=false)]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class PropertyCategory : EntityBase<PropertyCategory> {
        private InstanceCount instanceCountField;
        private System.Collections.Generic.List<Property> propertyField;
        private int idField;
        private string descrField;
        private bool multiInstanceField;
        private bool multiInstanceFieldSpecified;
        private string accessField;
        private bool standAloneField;
        private bool standAloneFieldSpecified;
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        [System.Runtime.Serialization.DataMemberAttribute()]
        public InstanceCount InstanceCount {
            get {
                return this.instanceCountField;
            }
            set {
                this.instanceCountField = value;
            }
        }
        [System.Xml.Serialization.XmlElementAttribute("Property", Order=1)]
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Collections.Generic.List<Property> Property {
            get {
                return this.propertyField;
            }
            set {
                this.propertyField = value;
            }
        }
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int ID {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
            }
        }
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Descr {
            get {
                return this.descrField;
            }
            set {
                this.descrField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool MultiInstance {
            get {
                return this.multiInstanceField;
            }
            set {
                this.multiInstanceField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool MultiInstanceSpecified {
            get {
                return this.multiInstanceFieldSpecified;
            }
            set {
                this.multiInstanceFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Access {
            get {
                return this.accessField;
            }
            set {
                this.accessField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool StandAlone {
            get {
                return this.standAloneField;
            }
            set {
                this.standAloneField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool StandAloneSpecified {
            get {
                return this.standAloneFieldSpecified;
            }
            set {
                this.standAloneFieldSpecified = value;
            }
        }
        
        /// <summary>
        /// Gets or sets the current instance count of the properties in this property category.
        /// </summary>
        /// <exception cref="System.InvalidOperationException">This property category does not have an instance count.</exception>
        [XmlIgnore]
        public int InstanceCountValue {
            get {
                if (this.InstanceCount == null)
                    throw new InvalidOperationException("This property category does not have an instance count.");

                return this.InstanceCount.GetValue();
            }
            set {
                if (this.InstanceCount == null)
                    throw new InvalidOperationException("This property category does not have an instance count.");

                this.InstanceCount.SetValue(value);
            }
        }

        /// <summary>
        /// Determines whether the current property category has properties.
        /// </summary>
        /// <param name="ignoreStandAloneProperties">
        ///     if set to <c>true</c> the specified property's <c>StandAlone</c> attribute
        ///     will not be taken into account.
        /// </param>
        public bool HasProperties(bool ignoreStandAloneProperties)
        {
            return (
                this.Property != null &&
                this.Property.Any(p => 
                    (p.StandAlone && ignoreStandAloneProperties == false) || 
                    (true == p.StandAlone == false)
                )
            );
        }

        /// <summary>
        /// Determines whether this property category matches the given critera.
        /// </summary>
        /// <param name="includeCriteria">
        /// Criteria specified will cause the method to only proceed checking the alst
        /// if this property category matches the given critera.
        /// </param>
        /// <param name="excludeCriteria">
        /// Criteria specified will cause the method to stop checking and return false
        /// if this property category matches the given critera.
        /// </param>
        /// <param name="readAccessLevel">The read access level of the requesting entity.</param>
        /// <param name="writEClientAccessLevel">The write access level of the requesting entity.</param>
        /// <returns>
        /// 	<c>true</c> if this property category matches the given criteria; otherwise, <c>false</c>.
        /// </returns>
        public bool HasProperties(
            EPropertySearchOptions includeCriteria,
            EPropertySearchOptions excludeCriteria,
            ESystemConfigAccessLevel readAccessLevel,
            ESystemConfigAccessLevel writEClientAccessLevel
        )
        {
            bool retVal = false;

            if (this.Property != null && this.Property.Count > 0)
            {
                foreach (var property in this.Property)
                {
                    bool match = true;

                    #region Include criteria
                    if ((includeCriteria & EPropertySearchOptions.Modified) == EPropertySearchOptions.Modified)
                    {
                        match &= property.IsValueModified || property.IsInstanceArrayModified;
                    }
                    if ((includeCriteria & EPropertySearchOptions.Selected) == EPropertySearchOptions.Selected)
                    {
                        match &= property.IsSelected;
                    }
                    if ((includeCriteria & EPropertySearchOptions.StandAlone) == EPropertySearchOptions.StandAlone)
                    {
                        match &= property.StandAloneSpecified && property.StandAlone;
                    }
                    #endregion
                    #region Exclude criteria
                    if ((excludeCriteria & EPropertySearchOptions.Modified) == EPropertySearchOptions.Modified)
                    {
                        match &= !(property.IsValueModified || property.IsInstanceArrayModified);
                    }
                    if ((excludeCriteria & EPropertySearchOptions.Selected) == EPropertySearchOptions.Selected)
                    {
                        match &= !property.IsSelected;
                    }
                    if ((excludeCriteria & EPropertySearchOptions.StandAlone) == EPropertySearchOptions.StandAlone)
                    {
                        match &= !property.StandAlone;
                    }
                    #endregion

                    match &= readAccessLevel >= property.ReadAccessLevel;
                    match &= writEClientAccessLevel >= property.WriteAccessLevel;

                    if (match)
                    {
                        retVal = true;
                        break;
                    }

                }
            }

            return retVal;
        }

        /// <summary>
        /// Determines whether the current property category has an instance count.
        /// </summary>
        /// <returns><c>true</c> if it has an instance count; otherwise, <c>false</c>.</returns>
        public bool HasInstanceCount()
        {
            return this.InstanceCount != null;
        }

        /// <summary>
        /// Determines whether the current property category contains the specified property id.
        /// </summary>
        /// <param name="id">The property id.</param>
        public bool HasPropertyId(int id)
        {
            return (this.GetProperty(id, null) != null);
        }

        /// <summary>
        /// Determines whether the current property category contains the specified property description.
        /// </summary>
        /// <param name="description">Property description.</param>
        public bool HasPropertyDescr(string description)
        {
            return (this.GetProperty(null, description) != null);
        }

        /// <summary>
        /// Gets the specified property by id if it exists in this property category.
        /// </summary>
        /// <param name="id">The property id.</param>
        public Property GetPropertyById(int id)
        {
            return this.GetProperty(id, null);
        }

        /// <summary>
        /// Gets the property with the specified description.
        /// </summary>
        /// <param name="description">Property description.</param>
        public Property GetPropertyByDescr(string description)
        {
            return GetProperty(null, description);
        }

        /// <summary>
        /// Gets the current value of the specified property if it exists in this property category.
        /// </summary>
        /// <param name="propertyDescr">The property description.</param>
        public string GetPropertyValue(string propertyDescr)
        {
            return this.GetPropertyValue(propertyDescr, null);
        }

        /// <summary>
        /// Gets the current value of the specified property if it exists in this property category.
        /// </summary>
        /// <param name="propertyDescr">The property description.</param>
        /// <param name="defaultValue">Value to use if this property category doesn't contain the property in question.</param>
        public string GetPropertyValue(string propertyDescr, string defaultValue)
        {
            Property p = GetPropertyByDescr(propertyDescr);
            if (p != null)
            {
                return p.Value;
            }
            else
            {
                return defaultValue;
            }
        }

        /// <summary>
        /// Gets the specified property instance value.
        /// </summary>
        /// <param name="propertyDescr">The property description.</param>
        /// <param name="instanceIndex">Index of the instance.</param>
        public string GetPropertyInstanceValue(string propertyDescr, int instanceIndex)
        {
            return GetPropertyInstanceValue(propertyDescr, instanceIndex, null);
        }

        /// <summary>
        /// Gets the specified property instance value.
        /// </summary>
        /// <param name="propertyDescr">The property description.</param>
        /// <param name="instanceIndex">Index of the instance.</param>
        /// <param name="defaultValue">Value to return if this property category does not contain the property in question.</param>
        /// <returns>The property value if it exists; otherwise the value of <paramref name="defaultValue"/></returns>
        public string GetPropertyInstanceValue(string propertyDescr, int instanceIndex, string defaultValue)
        {
            Property p = GetPropertyByDescr(propertyDescr);
            if ((p != null) && (p.HasInstance(instanceIndex)))
            {
                return p.GetInstanceValue(instanceIndex);
            }
            else
            {
                return defaultValue;
            }
        }

        /// <summary>
        /// Ensures that all sequences always are properly ordered and have the same number of and sequence
        /// of instance indicies. If the <c>MultipleInstance</c> attribute is set to false or not specified
        /// this method will not perform any tasks.
        /// <para>This method is a bit slow and does in no way perform any performance optimizations.</para>
        /// </summary>
        /// <exception cref="System.InvalidOperationException">
        /// Thrown if one of the following conditions are true:
        /// 1. One or more of the properties contain instances even though the instance count is zero.
        /// 2. One or more of the properties have differing number of instances.
        /// 3. One or more of the properties have instances with differing index sequences.
        /// </exception>
        public void EnsureMultipleInstanceSanity()
        {
            if (this.Property == null || this.Property.Count == 0 || this.MultiInstanceSpecified == false || this.MultiInstance == false)
                return;

            if (this.InstanceCountValue == 0)
            {
                if (!this.Property.All(property => property.Instance == null || property.Instance.Count == 0))
                    throw new InvalidOperationException("One or more properties contain instances even though the instance count is set to zero.");

                return;
            }

            if (!this.Property.All(property => property.Instance != null && property.Instance.Count == this.InstanceCountValue))
                throw new InvalidOperationException("One or more properties has an instance count other than the instance count specified in this property category.");

            foreach (var property in this.Property)
            {
                property.Instance.Sort((a, b) => a.Index.CompareTo(b.Index));
            }

            for (int i = 0; i < this.InstanceCountValue; i++)
            {
                int position = i;
                int referenceIndex = this.Property.First().Instance[i].Index;

                if (!this.Property.All(x => x.Instance[position].Index == referenceIndex))
                    throw new InvalidOperationException("One or more properties have instance arrays with different index sequences.");
            }

            foreach (var property in this.Property)
            {
                for (int i = 0; i < this.InstanceCountValue; i++)
                {
                    property.Instance[i].Index = i;
                }
            }
        }

        /// <summary>
        /// Determines whether the current property category allows addition of new instances
        /// based on the specified access level and property category's instance count constraints.
        /// </summary>
        /// <param name="writeAccessLevel">The write access level of the requesting entity.</param>
        /// <returns>
        /// 	<c>true</c> if the addition of an instance is allowed; otherwise, <c>false</c>.
        /// </returns>
        public bool AddInstanceAllowed(ESystemConfigAccessLevel writeAccessLevel)
        {
            return (
                this.Property != null &&
                this.Property.Count > 0 &&
                this.HasInstanceCount() &&
                (writeAccessLevel >= this.InstanceCount.WriteClientAccessLevel) &&
                (this.InstanceCountValue < this.InstanceCount.Max)
            );
        }

        /// <summary>
        /// Determines whether the current property category allows removal of server instances
        /// based on the specified access level and property category's instance count constraints.
        /// </summary>
        /// <param name="writeAccessLevel">The write access level of the requesting entity.</param>
        /// <returns>
        /// 	<c>true</c> if the removal of a server instance is allowed; otherwise, <c>false</c>.
        /// </returns>
        public bool RemoveInstanceAllowed(ESystemConfigAccessLevel writeAccessLevel)
        {
            return (
                this.Property != null &&
                this.Property.Count > 0 &&
                this.HasInstanceCount() &&
                (writeAccessLevel >= this.InstanceCount.WriteClientAccessLevel) &&
                (this.InstanceCountValue > this.InstanceCount.Min)
            );
        }

        /// <summary>
        /// Adds a new instance of each property in the current property category.
        /// </summary>
        /// <param name="writeAccessLevel">The write access level of the requesting entity.</param>
        /// <exception cref="System.InvalidOperationException">
        /// Thrown if one of the following conditions are true:
        /// 1. The property category does not contain any properties.
        /// 2. The property category does not have an instance count.
        /// 3. The current access level does not allow instance modifications.
        /// 4. The instance count has reached it's max value.
        /// </exception>
        public void AddInstance(ESystemConfigAccessLevel writeAccessLevel)
        {
            if (this.Property == null || this.Property.Count == 0)
                throw new InvalidOperationException("This property category does not contain any properties.");

            if (this.HasInstanceCount() == false)
                throw new InvalidOperationException("This property category is not of type multiple instance.");

            if (writeAccessLevel < this.InstanceCount.WriteClientAccessLevel)
                throw new InvalidOperationException("Adding a new instance requires access level " + this.InstanceCount.WriteClientAccessLevel + ".");

            if (this.InstanceCountValue >= this.InstanceCount.Max)
                throw new InvalidOperationException("The maximum number of instances on this property category has been reached.");

            foreach (var prop in this.Property)
            {
                var existingIndex = prop.GetLargestInstanceIndex();
                var instancesArray = prop.GetInstanceArrayClone();
                var newInstance = new Instance
                    {
                        Index = existingIndex + 1,
                        // Use an empty string as the default value for the new instance
                        Value = string.Empty
                    };
                instancesArray.Add(newInstance);
                prop.SetInstanceArray(instancesArray);
            }
            this.InstanceCountValue += 1;
        }

        /// <summary>
        /// Removes the instances with the specified index from all properties belonging to the current property category.
        /// </summary>
        /// <param name="index">The instance index of the instances to remove.</param>
        /// <param name="writeAccessLevel">The write access level of the requesting entity.</param>
        /// <exception cref="System.InvalidOperationException">
        /// Thrown if one of the following conditions are true:
        /// 1. The property category does not contain any properties.
        /// 2. The property category does not have an instance count.
        /// 3. The current access level does not allow instance modifications.
        /// 4. The instance count has reached the value of it's min constraint.
        /// 5. One or more of the properties in this property category does not have an instance with the specified index.
        /// </exception>
        public void RemoveInstance(int index, ESystemConfigAccessLevel writeAccessLevel)
        {
            if (this.Property == null || this.Property.Count == 0)
                throw new InvalidOperationException("This property category does not contain any properties.");

            if (this.HasInstanceCount() == false)
                throw new InvalidOperationException("This property category is not of type multiple instance.");

            if (writeAccessLevel < this.InstanceCount.WriteClientAccessLevel)
                throw new InvalidOperationException("Adding a new instance requires access level " + this.InstanceCount.WriteClientAccessLevel + ".");

            if (this.InstanceCountValue <= this.InstanceCount.Min)
                throw new InvalidOperationException("The minimum number of instances on this property category has been reached.");

            if (this.InstanceCountValue == 0)
                throw new InvalidOperationException("The properties in this property category have no instances.");

            if (!this.Property.All(property =>
                property.Instance != null &&
                property.Instance.Any(instance => instance.Index == index)
            ))
                throw new InvalidOperationException("One or more properties in this property category does not have any instance with the specified index.");

            foreach (var property in this.Property)
            {
                var instances = property.GetInstanceArrayClone();
                instances = instances.Where(x => x.Index != index).ToList();
                property.SetInstanceArray(instances);
            }
            this.InstanceCountValue -= 1;
            this.EnsureMultipleInstanceSanity();
        }

        /// <summary>
        /// Gets the specified property's attribute value by description.
        /// </summary>
        /// <param name="propertyDescr">The property description.</param>
        /// <param name="attribute">The attribute.</param>
        /// <param name="defaultValue">Value to return if this property category does not contain the property in question.</param>
        /// <returns>The attribute value of <paramref name="defaultValue"/> if no mathcing property is found in this property category.</returns>
        /// <exception cref="System.ArgumentOutOfRangeException">attribute; No such attribute exists.</exception>
        public string GetPropertyAttributeValue(string propertyDescr, EPropertyAttribute attribute, string defaultValue)
        {
            Property property = this.GetPropertyByDescr(propertyDescr);
            if (property != null)
            {
                switch (attribute)
                {
                    case EPropertyAttribute.Id:
                        return property.ID.ToInvString();
                    case EPropertyAttribute.Description:
                        return property.Descr;
                    case EPropertyAttribute.Type:
                        return property.Type;
                    case EPropertyAttribute.Format:
                        return property.Format;
                    case EPropertyAttribute.Unit:
                        return property.Unit;
                    case EPropertyAttribute.Min:
                        return property.Min;
                    case EPropertyAttribute.Max:
                        return property.Max;
                    case EPropertyAttribute.Enum:
                        return property.Enum;
                    case EPropertyAttribute.Defaults:
                        return property.Defaults;
                    case EPropertyAttribute.Access:
                        return property.Access;
                    case EPropertyAttribute.EnableDependencyId:
                        return property.EnableDependencyID;
                    case EPropertyAttribute.StandAlone:
                        return property.StandAlone.ToString();
                    case EPropertyAttribute.EditWhileRecording:
                        return property.EditWhileRecording.ToString();
                    default:
                        throw new ArgumentOutOfRangeException("attribute");
                }
            }
            else
            {
                return defaultValue;
            }
        }


        /// <summary>
        /// Selects all child properties as well as the instance count if present.
        /// </summary>
        public void SelectAll()
        {
            if (this.Property != null)
            {
                foreach (var p in this.Property)
                {
                    p.IsSelected = true;
                }
            }
            if (this.InstanceCount != null)
            {
                this.InstanceCount.IsSelected = true;
            }
        }

        /// <summary>
        /// Creates a deep copy of this object.
        /// Equal to calling <code>DeepClone(EPropertySearchOptions.None, false, ESystemConfigAccessLevel.IncludeAll);</code>
        /// </summary>
        public override PropertyCategory DeepClone()
        {
            return DeepClone(EPropertySearchOptions.None, false, ESystemConfigAccessLevel.IncludeAll);
        }
        /// <summary>
        /// Creates a deep copy of the current property category.
        /// </summary>
        /// <param name="cloneCriteria">Determines which properties to include in the copy.</param>
        /// <param name="discardOptionalAttributes">if set to <c>true</c> all optional attributes will be discarded.</param>
        /// <param name="accessLevel">Access level of the requesting entity</param>
        public PropertyCategory DeepClone(EPropertySearchOptions cloneCriteria, bool discardOptionalAttributes, ESystemConfigAccessLevel accessLevel)
        {
            PropertyCategory retVal = null;
            List<Property> clonedProperties = new List<Property>();
            InstanceCount clonedInstanceCount = null;

            if (this.Property != null)
            {
                clonedProperties.AddRange(
                    this.Property.Select(
                            p => p.DeepClone(cloneCriteria, discardOptionalAttributes, accessLevel)
                        )
                        .Where(child => child != null)
                );
            }

            if (this.InstanceCount != null)
            {
                clonedInstanceCount = this.InstanceCount.DeepClone(
                    cloneCriteria,
                    discardOptionalAttributes,
                    accessLevel
                );
            }

            bool addCategory = true;

            #region Check critera

            if ((cloneCriteria & EPropertySearchOptions.Modified) == EPropertySearchOptions.Modified)
            {
                addCategory = false;
            }
            if ((cloneCriteria & EPropertySearchOptions.Selected) == EPropertySearchOptions.Selected)
            {
                addCategory = false;
            }
            if ((cloneCriteria & EPropertySearchOptions.StandAlone) == EPropertySearchOptions.StandAlone)
            {
                addCategory = false;
            }

            if (clonedProperties.Count > 0 || clonedInstanceCount != null)
            {
                addCategory = true;
            }

            #endregion

            if (addCategory)
            {
                retVal = new PropertyCategory
                {
                    ID = this.ID,
                    InstanceCount = clonedInstanceCount,
                    MultiInstanceSpecified = this.MultiInstanceSpecified,
                    MultiInstance = this.MultiInstance
                };
                if (clonedProperties.Count > 0)
                {
                    retVal.Property = clonedProperties;
                }
                if (discardOptionalAttributes == false)
                {
                    retVal.Descr = this.Descr;
                    retVal.Access = this.Access;
                    retVal.StandAlone = this.StandAlone;
                    retVal.StandAloneSpecified = this.StandAloneSpecified;
                }
            }

            return retVal;
        }

        /// <summary>
        /// Commits the value modifications.
        /// </summary>
        public void CommitValueModifications()
        {
            if (this.Property != null)
            {
                foreach (var property in this.Property)
                {
                    property.CommitValueModifications();
                }
            }
            if (this.InstanceCount != null)
            {
                this.InstanceCount.CommitValueModifications();
            }
        }

        /// <summary>
        /// Undoes the value modifications.
        /// </summary>
        public void UndoValueModifications()
        {
            if (this.Property != null)
            {
                foreach (var property in this.Property)
                {
                    property.UndoValueModifications();
                }
            }
            if (this.InstanceCount != null)
            {
                this.InstanceCount.UndoValueModifications();
            }
        }

        /// <summary>
        /// Returns a <see cref="System.String"/> that represents this instance.
        /// </summary>
        /// <returns>
        /// A <see cref="System.String"/> that represents this instance.
        /// </returns>
        public override string ToString()
        {
            if (string.IsNullOrEmpty(this.Descr))
                return base.ToString();
            else
                return this.Descr;
        }

        /// <summary>
        /// Selects the properties that match the given criteria.
        /// </summary>
        /// <param name="includeCriteria">
        /// Criteria specified will cause the method to only proceed checking the alst
        /// if this property category matches the given critera.
        /// </param>
        /// <param name="excludeCriteria">
        /// Criteria specified will cause the method to stop checking and return false
        /// if this property category matches the given critera.
        /// </param>
        /// <param name="readAccessLevel">The read access level of the requesting entity.</param>
        /// <param name="writEClientAccessLevel">The write access level of the requesting entity.</param>
        internal void SelectAll(
            EPropertySearchOptions includeCriteria,
            EPropertySearchOptions excludeCriteria,
            ESystemConfigAccessLevel readAccessLevel,
            ESystemConfigAccessLevel writEClientAccessLevel
        )
        {
            if (this.Property != null && this.Property.Count > 0)
            {
                foreach (var property in this.Property)
                {
                    bool select = true;

                    #region Include criteria
                    if ((includeCriteria & EPropertySearchOptions.Modified) == EPropertySearchOptions.Modified)
                    {
                        select &= property.IsValueModified || property.IsInstanceArrayModified;
                    }
                    if ((includeCriteria & EPropertySearchOptions.Selected) == EPropertySearchOptions.Selected)
                    {
                        select &= property.IsSelected;
                    }
                    if ((includeCriteria & EPropertySearchOptions.StandAlone) == EPropertySearchOptions.StandAlone)
                    {
                        select &= property.StandAlone;
                    }
                    #endregion
                    #region Exlude critera
                    if ((excludeCriteria & EPropertySearchOptions.Modified) == EPropertySearchOptions.Modified)
                    {
                        select &= !(property.IsValueModified || property.IsInstanceArrayModified);
                    }
                    if ((excludeCriteria & EPropertySearchOptions.Selected) == EPropertySearchOptions.Selected)
                    {
                        select &= !(property.IsSelected);
                    }
                    if ((excludeCriteria & EPropertySearchOptions.StandAlone) == EPropertySearchOptions.StandAlone)
                    {
                        select &= !(property.StandAlone);
                    }
                    #endregion

                    select &= (readAccessLevel >= property.ReadAccessLevel);
                    select &= (writEClientAccessLevel >= property.WriteAccessLevel);

                    property.IsSelected = select;
                }
            }

            if (this.InstanceCount != null)
            {
                bool select = true;

                #region Include criteria
                if ((includeCriteria & EPropertySearchOptions.Modified) == EPropertySearchOptions.Modified)
                {
                    select &= this.InstanceCount.IsValueModified;
                }
                if ((includeCriteria & EPropertySearchOptions.Selected) == EPropertySearchOptions.Selected)
                {
                    select &= this.InstanceCount.IsSelected;
                }
                #endregion
                #region Exlude critera
                if ((excludeCriteria & EPropertySearchOptions.Modified) == EPropertySearchOptions.Modified)
                {
                    select &= !(this.InstanceCount.IsValueModified);
                }
                if ((excludeCriteria & EPropertySearchOptions.Selected) == EPropertySearchOptions.Selected)
                {
                    select &= !(this.InstanceCount.IsSelected);
                }
                #endregion

                select &= (readAccessLevel >= this.InstanceCount.ReadAccessLevel);
                select &= (writEClientAccessLevel >= this.InstanceCount.WriteClientAccessLevel);

                this.InstanceCount.IsSelected = select;
            }
        }

        /// <summary>
        /// Gets the property with the specified ID or description.
        /// </summary>
        /// <param name="id">The ID of the requested property.</param>
        /// <param name="description">The descrition of the requested property.</param>
        /// <returns>The matching property or null if no match was found.</returns>
        private Property GetProperty(int? id, string description)
        {
            Property retVal = null;

            if (this.Property != null)
            {
                retVal = this.Property.FirstOrDefault(
                    p =>
                    (id.HasValue && (p.ID == id) == true) ||
                    (description != null && p.Descr != null && (p.Descr.ToLowerInvariant() == description.ToLowerInvariant()) == true)
                );
            }

            return retVal;
        }
    }
}

namespace DALRIZO.Realtime.RTConfigSchema {
    using System;
    using System.Xml.Serialization;
    using System.Xml.Schema;
    using System.Runtime.Serialization;
    using System.ComponentModel;
    using System.Collections.Generic;
    using System.Linq;
    using DALRIZO.Realtime.ClientInterface.Utilities;
    
    
    /// <summary>
    /// <para>The type of configuration to be performed, reserved value ranges are:</para>
    /// <para>1-9999: Vendor defined configuration. Note that some of these are also mandatory. See EConfigTypeMandatory.</para>
    /// <para>10000+: User System specific configuratuion</para>
    /// <para>50000+: Application Specific configuratuion</para>
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.233")]
    [System.SerializableAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="ConfigCategory", Namespace="http://www.dalrizo.no/RTConfigSchema")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.dalrizo.no/RTConfigSchema")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.dalrizo.no/RTConfigSchema", IsNullable=false)]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class ConfigCategory : EntityBase<ConfigCategory> {
        private System.Collections.Generic.List<PropertyCategory> propertyCategoryField;
        private int idField;
        private string descrField;
        private string accessField;
        private bool standAloneField;
        private bool standAloneFieldSpecified;
        [System.Xml.Serialization.XmlElementAttribute("PropertyCategory", Order=0)]
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Collections.Generic.List<PropertyCategory> PropertyCategory {
            get {
                return this.propertyCategoryField;
            }
            set {
                this.propertyCategoryField = value;
            }
        }
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int ID {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
            }
        }
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Descr {
            get {
                return this.descrField;
            }
            set {
                this.descrField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Access {
            get {
                return this.accessField;
            }
            set {
                this.accessField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool StandAlone {
            get {
                return this.standAloneField;
            }
            set {
                this.standAloneField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool StandAloneSpecified {
            get {
                return this.standAloneFieldSpecified;
            }
            set {
                this.standAloneFieldSpecified = value;
            }
        }
        
        /// <summary>
        /// Gets the configuration type.
        /// </summary>
        [XmlIgnore()]
        public EConfigType ConfigType {
            get {
                return (EConfigType)this.ID;
            }
        }

        #region Convenience methods

        

        /// <summary>
        /// Determines whether the current config category has property categories.
        /// </summary>
        public bool HasPropertyCategory()
        {
            return (this.PropertyCategory != null && this.PropertyCategory.Count > 0);
        }

        /// <summary>
        /// Determines whether the current config category contains the specified property category id.
        /// </summary>
        /// <param name="id">Propert category ID.</param>
        public bool HasPropertyCategoryId(int id)
        {
            return (this.GetPropertyCategory(id, null) != null);
        }

        /// <summary>
        /// Determines whether the current config category contains the specified property category description.
        /// </summary>
        /// <param name="description">Property category description.</param>
        public bool HasPropertyCategoryDescr(string description)
        {
            return (this.GetPropertyCategory(null, description) != null);
        }

        /// <summary>
        /// Determines whether the current config has any properties.
        /// </summary>
        /// <param name="ignoreStandAloneProperties">
        ///     if set to <c>true</c> the specified property's <c>StandAlone</c> attribute
        ///     will not be taken into account.
        /// </param>
        public bool HasProperties(bool ignoreStandAloneProperties)
        {
            return (this.PropertyCategory != null && this.PropertyCategory.Any(pc => pc.HasProperties(ignoreStandAloneProperties)));
        }

        /// <summary>
        /// Determines whether this <see cref="ConfigCategory"/> has properties who matches the given criteria.
        /// </summary>
        /// <param name="includeCriteria">
        /// Criteria specified will cause the method to only proceed checking the alst
        /// if this property category matches the given critera.
        /// </param>
        /// <param name="excludeCriteria">
        /// Criteria specified will cause the method to stop checking and return false
        /// if this property category matches the given critera.
        /// </param>
        /// <param name="readAccessLevel">The read access level of the requesting entity.</param>
        /// <param name="writEClientAccessLevel">The write access level of the requesting entity.</param>
        /// <returns>
        /// 	<c>true</c> if this <see cref="ConfigCategory"/> has properties; otherwise, <c>false</c>.
        /// </returns>
        public bool HasProperties(
            EPropertySearchOptions includeCriteria,
            EPropertySearchOptions excludeCriteria,
            ESystemConfigAccessLevel readAccessLevel,
            ESystemConfigAccessLevel writEClientAccessLevel
        )
        {
            return (this.PropertyCategory != null && this.PropertyCategory.Any(pc => pc.HasProperties(includeCriteria, excludeCriteria, readAccessLevel, writEClientAccessLevel)));
        }

        /// <summary>
        /// Gets the specified property category by id if it exists in this config category.
        /// </summary>
        /// <param name="id">The property category id.</param>
        public PropertyCategory GetPropertyCategoryById(int id)
        {
            return this.GetPropertyCategory(id, null);
        }

        /// <summary>
        /// Gets the unique property category with the specified description.
        /// </summary>
        /// <param name="description">Property category description.</param>
        public PropertyCategory GetPropertyCategoryByDescr(string description)
        {
            return this.GetPropertyCategory(null, description);
        }

        /// <summary>
        /// Gets the current value of the specified property if it exists in this config category.
        /// </summary>
        /// <param name="propertyCategoryDescr">The property category description.</param>
        /// <param name="propertyDescr">The property description.</param>
        public string GetPropertyValue(string propertyCategoryDescr, string propertyDescr)
        {
            return this.GetPropertyValue(propertyCategoryDescr, propertyDescr, null);
        }

        /// <summary>
        /// Gets the current value of the specified property if it exists in this config category.
        /// </summary>
        /// <param name="propertyCategoryDescr">The property category description.</param>
        /// <param name="propertyDescr">The property description.</param>
        /// <param name="defaultValue">Value to return if this config category does not contain the property in question.</param>
        public string GetPropertyValue(string propertyCategoryDescr, string propertyDescr, string defaultValue)
        {
            PropertyCategory pc = this.GetPropertyCategoryByDescr(propertyCategoryDescr);
            if (pc != null)
            {
                return pc.GetPropertyValue(propertyDescr, defaultValue);
            }
            else
            {
                return defaultValue;
            }
        }

        /// <summary>
        /// Gets the specified property instance value if it exists in this config category.
        /// </summary>
        /// <param name="propertyCategoryDescr">The property category description.</param>
        /// <param name="propertyDescr">The property description.</param>
        /// <param name="instanceIndex">Instance index.</param>
        public string GetPropertyInstanceValue(string propertyCategoryDescr, string propertyDescr, int instanceIndex)
        {
            return this.GetPropertyInstanceValue(propertyCategoryDescr, propertyDescr, instanceIndex, null);
        }

        /// <summary>
        /// Gets the specified property instance value if it exists in this config category.
        /// </summary>
        /// <param name="propertyCategoryDescr">The property category description.</param>
        /// <param name="propertyDescr">The property description.</param>
        /// <param name="instanceIndex">Instance index.</param>
        /// <param name="defaultValue">Value to return if this config category does not contain the property in question.</param>
        /// <returns>The specified property instance value or <paramref name="defaultValue"/> if this element does not exist.</returns>
        public string GetPropertyInstanceValue(string propertyCategoryDescr, string propertyDescr, int instanceIndex, string defaultValue)
        {
            PropertyCategory pc = this.GetPropertyCategoryByDescr(propertyCategoryDescr);
            if (pc != null)
            {
                return pc.GetPropertyInstanceValue(propertyDescr, instanceIndex, defaultValue);
            }
            else
            {
                return defaultValue;
            }
        }

        /// <summary>
        /// Gets the specified property's attribute value by description.
        /// </summary>
        /// <param name="propertyCategoryDescr">The property category description.</param>
        /// <param name="propertyDescr">The property description.</param>
        /// <param name="attribute">The attribute.</param>
        /// <param name="defaultValue">Value to return if this config category does not contain the property in question.</param>
        /// <returns>The attribute value of <paramref name="defaultValue"/> if no matching property is found in this config category.</returns>
        public string GetPropertyAttributeValue(string propertyCategoryDescr, string propertyDescr, EPropertyAttribute attribute, string defaultValue)
        {
            PropertyCategory propertyCategory = this.GetPropertyCategoryByDescr(propertyCategoryDescr);
            if (propertyCategory != null)
            {
                return propertyCategory.GetPropertyAttributeValue(propertyDescr, attribute, defaultValue);
            }
            else
            {
                return defaultValue;
            }
        }

        #endregion Convenience methods

        #region Misc methods

        /// <summary>
        /// Selects all child properties.
        /// </summary>
        public void SelectAll()
        {
            if (this.PropertyCategory != null)
            {
                foreach (var propertyCategory in this.PropertyCategory)
                {
                    propertyCategory.SelectAll();
                }
            }
        }

        /// <summary>
        /// Selects all child properties matching the given criteria.
        /// </summary>
        /// <param name="includeCriteria">
        /// Criteria specified will cause the method to only proceed checking the alst
        /// if this property category matches the given critera.
        /// </param>
        /// <param name="excludeCriteria">
        /// Criteria specified will cause the method to stop checking and return false
        /// if this property category matches the given critera.
        /// </param>
        /// <param name="readAccessLevel">The read access level of the requesting entity.</param>
        /// <param name="writEClientAccessLevel">The write access level of the requesting entity.</param>
        public void SelectAll(
            EPropertySearchOptions includeCriteria,
            EPropertySearchOptions excludeCriteria,
            ESystemConfigAccessLevel readAccessLevel,
            ESystemConfigAccessLevel writEClientAccessLevel
        )
        {
            if (this.PropertyCategory != null)
            {
                foreach (var propertyCategory in this.PropertyCategory)
                {
                    propertyCategory.SelectAll(includeCriteria, excludeCriteria, readAccessLevel, writEClientAccessLevel);
                }
            }
        }

        #endregion

        /// <summary>
        /// Creates a deep copy of this object.
        /// Equal to calling <code>DeepClone(EPropertySearchOptions.None, false, ESystemConfigAccessLevel.IncludeAll);</code>
        /// </summary>
        public override ConfigCategory DeepClone()
        {
            return DeepClone(EPropertySearchOptions.None, false, ESystemConfigAccessLevel.IncludeAll);
        }

        /// <summary>
        /// Creates a deep copy of the current config category.
        /// </summary>
        /// <param name="cloneCriteria">Determines which properties to include in the copy.</param>
        /// <param name="discardOptionalAttributes">if set to <c>true</c> all optional attributes will be discarded.</param>
        /// <param name="accessLevel">Access level of the requesting entity</param>
        public ConfigCategory DeepClone(EPropertySearchOptions cloneCriteria, bool discardOptionalAttributes, ESystemConfigAccessLevel accessLevel)
        {
            ConfigCategory retVal = null;
            List<PropertyCategory> clonedChildren = new List<PropertyCategory>();

            if (this.PropertyCategory != null)
            {
                clonedChildren.AddRange(
                    this.PropertyCategory.Select(
                            pc => pc.DeepClone(cloneCriteria, discardOptionalAttributes, accessLevel)
                        )
                        .Where(child => child != null)
                );
            }

            bool addCategory = true;

            #region Check critera

            if ((cloneCriteria & EPropertySearchOptions.Modified) == EPropertySearchOptions.Modified)
            {
                addCategory = false;
            }
            if ((cloneCriteria & EPropertySearchOptions.Selected) == EPropertySearchOptions.Selected)
            {
                addCategory = false;
            }
            if ((cloneCriteria & EPropertySearchOptions.StandAlone) == EPropertySearchOptions.StandAlone)
            {
                addCategory = false;
            }

            if (clonedChildren.Count > 0)
            {
                addCategory = true;
            }

            #endregion

            if (addCategory)
            {
                retVal = new ConfigCategory() { ID = this.ID };
                if (clonedChildren.Count > 0)
                {
                    retVal.PropertyCategory = clonedChildren;
                }
                if (discardOptionalAttributes == false)
                {
                    retVal.Descr = this.Descr;
                    retVal.Access = this.Access;
                    retVal.StandAloneSpecified = this.StandAloneSpecified;
                    retVal.StandAlone = this.StandAlone;
                }
            }

            return retVal;
        }

        /// <summary>
        /// Commits the value modifications.
        /// </summary>
        public void CommitValueModifications()
        {
            if (this.PropertyCategory != null)
            {
                foreach (var propertyCategory in this.PropertyCategory)
                {
                    propertyCategory.CommitValueModifications();
                }
            }
        }

        /// <summary>
        /// Undoes the value modifications.
        /// </summary>
        public void UndoValueModifications()
        {
            if (this.PropertyCategory != null)
            {
                foreach (var propertyCategory in this.PropertyCategory)
                {
                    propertyCategory.UndoValueModifications();
                }
            }
        }

        /// <summary>
        /// Returns a <see cref="System.String"/> that represents this instance.
        /// </summary>
        /// <returns>
        /// A <see cref="System.String"/> that represents this instance.
        /// </returns>
        public override string ToString()
        {
            if (string.IsNullOrEmpty(this.Descr))
                return base.ToString();
            else
                return this.Descr;
        }

        /// <summary>
        /// Gets the property config element with the specified ID or description
        /// </summary>
        /// <param name="id">The ID of the requested property category.</param>
        /// <param name="description">The descrition of the requested property category.</param>
        private PropertyCategory GetPropertyCategory(int? id, string description)
        {
            PropertyCategory retVal = null;
            if (this.PropertyCategory != null)
            {
                foreach (var propertyCategory in this.PropertyCategory)
                {
                    if ((id.HasValue && (propertyCategory.ID == id) == true) ||
                        (description != null && propertyCategory.Descr != null && (propertyCategory.Descr.ToLowerInvariant() == description.ToLowerInvariant()) == true))
                    {
                        retVal = propertyCategory;
                        break;
                    }
                }
            }
            return retVal;
        }
    }
}
