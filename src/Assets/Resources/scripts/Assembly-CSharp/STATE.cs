/// <summary>
/// SceneControl.SetHomeSceneState 값 : 가챠
/// </summary>
public static class STATE
{
    public const int GACHA = 10;
}
