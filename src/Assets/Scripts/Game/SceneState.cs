/// <summary>
/// SceneControl.sceneState 값
/// </summary>
public static class SceneState
{
    public const int Title = (int)SceneControl.eSceneType.TITLE;
    /// <summary>
    /// InGame and IN_GAME both equal 2, the value SceneState loads InGameScene for.
    /// </summary>
    public const int InGame = (int)SceneControl.eSceneType.IN_GAME;
    public const int IN_GAME = (int)SceneControl.eSceneType.IN_GAME;
}
