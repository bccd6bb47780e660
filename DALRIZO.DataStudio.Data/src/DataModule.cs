/*
 * Declares the empty DataModule class, which has no members or behavior.
 */
namespace DALRIZO.DataStudio.Data
{
    public class DataModule
    {
    }
}
