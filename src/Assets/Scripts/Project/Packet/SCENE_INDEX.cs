/// <summary>
/// SceneControl.SceneState 값
/// </summary>
public static class SCENE_INDEX
{
    public const int HOME = (int)SceneControl.eSceneType.LOBBY;
}
