/*
 * Holds the camera, rotation root and portrait images that BallPortraitController takes over after
 * creating this object.
 */
using UnityEngine;
using UnityEngine.UI;
public class BallPortraitViewer : MonoBehaviour {
	[SerializeField] private Camera _camera;
	[SerializeField] private Transform _portraitRoot;
	[SerializeField] private Image[] _portraits = new Image[3];
	public Camera GetCamera() { return _camera; }
	public Transform GetPortraitRoot() { return _portraitRoot; }
	public Image[] GetPortraits() { return _portraits; }
}
