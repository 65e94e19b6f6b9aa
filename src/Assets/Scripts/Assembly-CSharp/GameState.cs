/// <summary>
/// SceneControl.SceneState 값
/// </summary>
public static class GameState
{
    public const int STATE_BATTLE = (int)SceneControl.eSceneType.IN_GAME;
}
