/// <summary>
/// SceneControl.SetHomeSceneState 값 : V 부스터
/// </summary>
public static class HOME_SCENE_STATE
{
    public const int TUT_BOOSTER = 15;
}
