namespace DALRIZO.Realtime.ClientInterface.FormatConversion
{
    using System.CodeDom.Compiler;

    /// <summary>
    /// This class is only used for the summary doc
    /// </summary>
    internal class NamespaceDoc
    {
    }
}
