using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Xml.Serialization;

namespace DALRIZO.BinaryXmlFormat
{
	/// <summary>
	/// A property of a node in an XML-serializable object graph, with what its XmlSerializer
	/// attributes say about it.
	/// </summary>
	internal class PropertyData
	{
		public object ParentNode { get; private set; }
		public PropertyInfo Property { get; private set; }
		/// <summary>
		/// The property's type, without Nullable.
		/// </summary>
		public Type ActualType { get; private set; }
		/// <summary>
		/// The type a value is read into: the item type for lists, else ActualType.
		/// </summary>
		public Type SchemaType { get; private set; }
		public bool ImplementsIList { get; private set; }
		public bool IsInternalArray { get; private set; }
		public bool IsValueOrStringType { get; private set; }
		public bool IsMarkedXmlText { get; private set; }
		public bool IsMarkedXmlAttribute { get; private set; }
		public bool IsMarkedArrayItem { get; private set; }
		/// <summary>
		/// The XML name: the attribute or element name given in the attributes, else the property name.
		/// For array item properties it is the item name.
		/// </summary>
		public string Name { get; private set; }
		/// <summary>
		/// The XxxSpecified sibling that tells whether an optional value is present.
		/// </summary>
		public PropertyInfo ValueTypeSpecifiedFlagProperty { get; private set; }

		private static readonly ConcurrentDictionary<PropertyInfo, object[]> s_Attributes = new ConcurrentDictionary<PropertyInfo, object[]>();
		private readonly bool m_IsXmlIgnored;

		public PropertyData(object parentNode, PropertyInfo property, IEnumerable<PropertyInfo> siblings)
		{
			ParentNode = parentNode;
			Property = property;
			ActualType = Nullable.GetUnderlyingType(property.PropertyType) ?? property.PropertyType;
			IsInternalArray = ActualType.IsArray && InternalTools.IsValueOrStringType(ActualType);
			ImplementsIList = !IsInternalArray && typeof(IList).IsAssignableFrom(ActualType);
			SchemaType = ImplementsIList
				? (ActualType.IsArray ? ActualType.GetElementType() : ActualType.GetGenericArguments().FirstOrDefault() ?? typeof(object))
				: ActualType;
			IsValueOrStringType = InternalTools.IsValueOrStringType(ActualType);

			// Attributes are looked up once per property: a record walks every property of the graph.
			object[] attributes = s_Attributes.GetOrAdd(property, p => p.GetCustomAttributes(true));
			var attribute = attributes.OfType<XmlAttributeAttribute>().FirstOrDefault();
			var element = attributes.OfType<XmlElementAttribute>().FirstOrDefault();
			var arrayItem = attributes.OfType<XmlArrayItemAttribute>().FirstOrDefault();
			IsMarkedXmlAttribute = attribute != null;
			IsMarkedXmlText = attributes.OfType<XmlTextAttribute>().Any();
			IsMarkedArrayItem = arrayItem != null;
			m_IsXmlIgnored = attributes.OfType<XmlIgnoreAttribute>().Any();

			Name = property.Name;
			if (attribute != null && !string.IsNullOrEmpty(attribute.AttributeName)) Name = attribute.AttributeName;
			else if (arrayItem != null && !string.IsNullOrEmpty(arrayItem.ElementName)) Name = arrayItem.ElementName;
			else if (element != null && !string.IsNullOrEmpty(element.ElementName)) Name = element.ElementName;

			string flagName = property.Name + "Specified";
			ValueTypeSpecifiedFlagProperty = siblings.FirstOrDefault(p => p.Name == flagName && p.PropertyType == typeof(bool));
		}

		/// <summary>
		/// Follows XmlSerializer: not ignored, an instance property that can be read (and written,
		/// unless it is a list), and its XxxSpecified flag, if any, is set.
		/// </summary>
		public bool ShouldPropertyBeSerialized()
		{
			MethodInfo getter = Property.GetGetMethod();
			if (m_IsXmlIgnored || getter == null || getter.IsStatic || Property.GetIndexParameters().Length > 0)
				return false;
			if (!Property.CanWrite && !ImplementsIList)
				return false;
			return ValueTypeSpecifiedFlagProperty == null || (bool) ValueTypeSpecifiedFlagProperty.GetValue(ParentNode, null);
		}
	}
}
