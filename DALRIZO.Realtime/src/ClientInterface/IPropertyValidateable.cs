namespace DALRIZO.Realtime.ClientInterface
{
    using DALRIZO.Realtime.ClientInterface.Utilities;

    /// <summary>
    /// Defines a service to validate properties.
    /// </summary>
    public interface IPropertyValidateable
    {
        /// <summary>
        /// Validates the property using the given name and value and return the resulting <see cref="ValidationResult"/>.
        /// </summary>
        /// <param name="propertyName">The name of the property.</param>
        /// <param name="value">The value.</param>
        /// <returns>The validation result.</returns>
        ValidationResult Validate(string propertyName, object value);
    }
}
