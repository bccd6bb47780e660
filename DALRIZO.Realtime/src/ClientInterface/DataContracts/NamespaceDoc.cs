// ReSharper disable once CheckNamespace
namespace DALRIZO.Realtime.ClientInterface.DataContracts
{
	/// <summary>
	/// This class exists only for documentation purposes.
	/// </summary>
	internal class NamespaceDoc
	{
	}
}
