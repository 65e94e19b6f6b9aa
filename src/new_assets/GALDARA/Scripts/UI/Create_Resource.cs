/*
 * Asks ResourceManager to create each listed resource when the component starts, then removes this
 * component from its object.
 */
using System.Collections.Generic;
using UnityEngine;

public class Create_Resource : MonoBehaviour
{
	[SerializeField] public List<string> CreateFileNameList;
	
	private void Start()
	{
		foreach(string FileName in CreateFileNameList)
		{
			GameObject go = ResourceManager.Instance.Create(FileName, false) as GameObject;
		}
		Destroy(this);
	}
}
