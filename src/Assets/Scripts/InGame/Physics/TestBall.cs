using UnityEngine;

/// <summary>
/// 물리 재질 시험용 공 : Force 방향으로 움직인다 (WallPhysicsMeterial 이 접점을 구할 때 쓴다)
/// </summary>
public class TestBall : MonoBehaviour
{
	public Vector3 Force;

	void FixedUpdate()
	{
		transform.position += Force * Time.deltaTime;
	}
}
