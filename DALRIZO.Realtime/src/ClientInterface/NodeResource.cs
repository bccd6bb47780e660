/*
 * Describes a kind of node, with its type id, match patterns and icon images, and keeps a static
 * list of every known kind deserialized from an embedded resource. A lookup tries an exact type id
 * first, then product number patterns, then product name patterns. If nothing matches, it falls
 * back to the generic water entry for sensors or the generic device entry otherwise. Setting
 * NodeTypeId also sets NodeType, and setting IconFilenameBase loads the icons, so deserialization
 * fills both derived values.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Xml.Serialization;
using System.Text.RegularExpressions;
using DALRIZO.Realtime.ClientInterface.DataContracts;
using DALRIZO.Realtime.ClientInterface.Utilities;

#pragma warning disable 1591
#pragma warning disable 1591
namespace DALRIZO.Realtime.ClientInterface
{
    [Serializable]
    public class NodeResource
    {
        /// <summary>
        /// The setter keeps NodeType in step by casting the raw id to the enum; an id that has no
        /// named enum member is still stored as that number.
        /// </summary>
        public int NodeTypeId      { get { return m_NodeTypeId; }      set { m_NodeTypeId = value; NodeType = (ENodeType)value; } }
        private int m_NodeTypeId;
        public string Description  { get; set; }
        public bool  IsSensor      { get; set; }
        public string ProductNumberRegex   { get; set; }
        public string ProductNameRegex     { get; set; }
        public string IconFilenameBase { get { return m_IconFilenameBase; } set { m_IconFilenameBase = value; LoadImages(); } }

        [XmlIgnore]
        public ENodeType NodeType { get; private set; }
        private string m_IconFilenameBase;

        [XmlIgnore]
        public Image Image32x32 { get; private set; }

        [XmlIgnore]
        public Image Image48x48 { get; private set; }

        /// <summary>
        /// Built once during static initialization and shared by every lookup.
        /// </summary>
        public static readonly IList<NodeResource> AvailableNodeResources = InitNodeResourceList(); 


        public static NodeResource FindResource(int id, string productNumber, string productName, bool isSensor)
        {
            // Find by typeid first
            var node = AvailableNodeResources.FirstOrDefault(resource => resource.NodeTypeId == id);
            if (node != null) return node;

            // Find by regex
            return FindResource(productNumber, productName, isSensor);
        }

        /// <summary>
        /// Only entries whose IsSensor equals isSensor and that have a pattern are tried, in list
        /// order, and the first match wins. For example, a product number that matches no pattern
        /// falls through to name matching.
        /// </summary>
        public static NodeResource FindResource(string productNumber, string productName, bool isSensor)
        {
            if (!string.IsNullOrEmpty(productNumber))
            {
                foreach (var nodeResource in AvailableNodeResources)
                {
                    if (isSensor != nodeResource.IsSensor ||
                        String.IsNullOrEmpty(nodeResource.ProductNumberRegex))
                        continue;
                    if (Regex.Match(productNumber, nodeResource.ProductNumberRegex, RegexOptions.IgnoreCase).Success)
                        return nodeResource;
                }
            }

            if (!string.IsNullOrEmpty(productName))
            {
                foreach (var nodeResource in AvailableNodeResources)
                {
                    if (isSensor != nodeResource.IsSensor ||
                        String.IsNullOrEmpty(nodeResource.ProductNameRegex))
                        continue;
                    if (Regex.Match(productName, nodeResource.ProductNameRegex, RegexOptions.IgnoreCase).Success)
                        return nodeResource;
                }
            }

            // First throws if the list has no fallback entry of the needed type.
            if(isSensor)
                return AvailableNodeResources.First(resource => resource.NodeType == ENodeType.WaterGeneric);
            
            return AvailableNodeResources.First(resource => resource.NodeType == ENodeType.GenericDeviceNode);
        }


        private static List<NodeResource> InitNodeResourceList()
        {
            return Serializer.Deserialize<List<NodeResource>>(ClientInterface.Properties.Resources.NodeResources);
        }

        /// <summary>
        /// Resource keys are the base name plus a size suffix, so base "X" loads "X32x32" and
        /// "X48x48"; a null or empty base leaves both images unset.
        /// </summary>
        private void LoadImages()
        {
            if (string.IsNullOrEmpty(m_IconFilenameBase))
                return;

            Image32x32 = (Bitmap)Properties.Resources.ResourceManager.GetObject(m_IconFilenameBase + "32x32");
            Image48x48 = (Bitmap)Properties.Resources.ResourceManager.GetObject(m_IconFilenameBase + "48x48");
        }
    }
}
