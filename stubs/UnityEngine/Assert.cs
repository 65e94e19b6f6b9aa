// Stand-in for Unity's UnityEngine.Assertions: only its namespace is named (using lines in src)
namespace UnityEngine.Assertions
{
	internal static class AssertionsNamespace { }
}
