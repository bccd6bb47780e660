namespace DALRIZO.Utilities
{
    /// <summary>
    /// GUI callback that displays a validation message built by DataValidatorResult.CreateErrorMessage.
    /// </summary>
    public delegate void ValidationMessageCallback(string message);

    /// <summary>
    /// A validator that tests a field value and reports the result.
    /// </summary>
    public interface IDataValidator
    {
        DataValidatorResult Test(object value, string fieldName);
    }
}
