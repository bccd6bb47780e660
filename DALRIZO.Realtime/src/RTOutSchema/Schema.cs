namespace DALRIZO.Realtime.RTOutSchema
{
    /// <summary>
    /// Namespaces of the RTOut schema.
    /// </summary>
    public static class Schema
    {
        /// <summary>
        /// Namespace URI of the RTOut schema.
        /// </summary>
        public const string NamespaceRTOutSchema = "http://www.dalrizo.no/RTOutSchema";
    }
}
