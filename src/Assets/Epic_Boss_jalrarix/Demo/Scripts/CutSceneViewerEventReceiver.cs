/*
 * Passes an OnFinish call on this object to the CutSceneViewer found on it or its parents at
 * Awake, or does nothing if there is none.
 */
using UnityEngine;

public class CutSceneViewerEventReceiver : MonoBehaviour
{
    private CutSceneViewer _cutSceneViewer;

    public void OnFinish()
    {
        if(_cutSceneViewer != null)
        {
            _cutSceneViewer.OnFinish();
        }
    }

    private void Awake()
    {
        _cutSceneViewer = transform.GetComponentInParent<CutSceneViewer>();
    }
}
