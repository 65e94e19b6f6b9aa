/// <summary>
/// SceneControl.SetHomeSceneState 값 : 첫 스테이지 결과 화면
/// </summary>
public static class SceneStateType
{
    public const int FIRST_LOBBY_SCENE = 17;
}
