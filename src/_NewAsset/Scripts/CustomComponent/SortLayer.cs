/*
 * Moves an object under one of the Layers by index, and ignores indices outside the array.
 */
using UnityEngine;

public class SortLayer : MonoBehaviour
{
	public RectTransform[] Layers;

	public void SetObject(int iLayerNumber, GameObject iObject)
	{
		if (iLayerNumber >= Layers.Length || iLayerNumber < 0)
			return;
		
		iObject.transform.parent = Layers[iLayerNumber];
	}
}
