/// <summary>
/// GameSceneController.CurrentLayer 값
/// </summary>
public static class SceneLayerType
{
    public const UI_LAYER LOBBY = UI_LAYER.LOBBY;
}
