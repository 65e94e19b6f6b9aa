using UnityEngine;

/// <summary>
/// 任意オブジェクトのイベント発行・購読用クラス
/// </summary>
public class SendEvent
{
	// 汎用メッセージ送信
	public delegate void SendMassage(int aType);
	// 汎用オブジェクト送信
	public delegate void SendObject(GameObject aGameObject);
	// 汎用オブジェクトx2送信
	public delegate void SendObjects(GameObject aFGameObject, GameObject aNGameObject);
	// 汎用オブジェクト送信
	public delegate void SendData(int aType, GameObject aGameObject);
}
