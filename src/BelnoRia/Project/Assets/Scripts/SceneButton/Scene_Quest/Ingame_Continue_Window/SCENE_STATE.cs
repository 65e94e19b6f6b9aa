/// <summary>
/// SceneControl.SceneState 로 가는 씬 (소문자 lobby 와 결과 화면의 이동) 과 SetHomeSceneState 의 LOBBY (도우미 선택)
/// </summary>
public static class SCENE_STATE
{
    public const int lobby = (int)SceneControl.eSceneType.LOBBY;
    public const int FIRST_LOBBY = (int)SceneControl.eSceneType.LOBBY;
    // 로비로 가서 방금 한 스테이지 / 다음 스테이지의 도우미 선택을 연다
    public const int STAGE_RETRY = 5;
    public const int STAGE_NEXT = 6;

    public const int LOBBY = 16;
}
