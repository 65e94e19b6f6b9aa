/// <summary>
/// STフレームワークの初期化 : フレームワークの常駐オブジェクトを作る
/// </summary>
public static class STFramework
{
	public static void Initialize()
	{
		ST_Singleton<ST_Localize>.GetInstance();
	}
}
