namespace DALRIZO.Realtime.RTHardwareTestSchema
{
    using System.Xml.Schema;
    using System.Xml.Serialization;
    using System.CodeDom.Compiler;

    /// <summary>
    /// This class is only used for the summary doc
    /// </summary>
    internal class NamespaceDoc
    {
    }
}
