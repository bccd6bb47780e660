/*
 * Declares an empty internal class with no members or behavior.
 */
namespace DALRIZO.Realtime.RTOutSchema {
	internal class NamespaceDoc {
	}
}
