// Stand-in for Unity's post-processing stack package: only its namespace is named (ContinueUi.cs)
namespace UnityEngine.PostProcessing
{
	internal static class PostProcessingNamespace { }
}
