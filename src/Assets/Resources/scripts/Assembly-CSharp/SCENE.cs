/// <summary>
/// SceneControl.SceneState 값
/// </summary>
public static class SCENE
{
    public const int ingame = (int)SceneControl.eSceneType.IN_GAME;
}
