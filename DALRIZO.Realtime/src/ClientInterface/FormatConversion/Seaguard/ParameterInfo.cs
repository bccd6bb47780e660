namespace DALRIZO.Realtime.ClientInterface.FormatConversion.Seaguard
{
  using DALRIZO.Realtime.RTOutSchema;

  /// <summary>
  /// Index and variant type of a single SeaGuard parameter.
  /// </summary>
  public class ParameterInfo
  {
    internal ParameterInfo(RTOutSchema.Parameter parameter)
    {
      // Index keeps the parameter ID as a string; no numeric conversion is made.
      Index = parameter.ID;
      VariantType = VariantConverter.GetVariantType(parameter.Type);
      // Type must not be null here, or Contains throws.
      IsArray = parameter.Type.Contains("VT_ARRAY");
    }

    /// <summary>
    /// ParameterInfo index/ID.
    /// </summary>
    public string Index { get; private set; }

    /// <summary>
    /// Indicated whether this ParameterInfo is of type Array.
    /// </summary>
    public bool IsArray { get; private set; }

    /// <summary>
    /// Variant type.
    /// </summary>
    public EVariantType VariantType { get; private set; }
  }
}
