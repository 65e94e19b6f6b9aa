using UnityEngine;
using System.Collections.Generic;

// a line of world points a ball runs along: a stage's drift lane (its children, in order) or the flipper's edge (BallController.BallPath)
public class DriftPath : MonoBehaviour
{
	[SerializeField]
	private bool _isLeftSide;
	private List<Vector3> _path = new List<Vector3>();

	public bool IsLeftSide
	{
		get { return _isLeftSide; }
	}

	public List<Vector3> Path
	{
		get
		{
			if (_path.Count == 0)
			{
				for (int i = 0; i < transform.childCount; i++)
				{
					_path.Add(transform.GetChild(i).position);
				}
			}
			return _path;
		}
	}

	public void SetPath(EdgeCollider2D edgeCollider)
	{
		_path.Clear();
		foreach (Vector2 point in edgeCollider.points)
		{
			_path.Add(edgeCollider.transform.TransformPoint(point + edgeCollider.offset));
		}
	}
}
