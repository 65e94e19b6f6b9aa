// Stand-in for Unity's CanvasGroup (UnityEngine.dll): input settings for a UI subtree; blocksRaycasts is honoured by EventSystem.RaycastAll.
namespace UnityEngine
{
	public sealed class CanvasGroup : Behaviour
	{
		public bool interactable { get; set; } = true;
		public bool blocksRaycasts { get; set; } = true;
		public bool ignoreParentGroups { get; set; }
	}
}
