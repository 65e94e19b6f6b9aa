/*
 * Loads Unity scenes from an integer scene state and keeps two values for the lobby to read later.
 * SceneState records the state in sceneState and picks the scene to load. The stage-return codes
 * STAGE_RETRY and STAGE_NEXT are parked in _stageReturn and replaced by the lobby state, and
 * TakeStageReturn hands that code out once. The home-scene state is a plain value that callers set
 * and read.
 */
using UnityEngine.SceneManagement;

/// <summary>
/// 씬 전환
/// sceneState : 0 타이틀, 1 로비 (GameScene), 2 인게임 (InGameScene), 3 가챠 결과 (GachaResultScene), 4 가챠 연출 (GachaProductionScene)
/// 홈 상태 : 튜토리얼이 보는 로비의 세부 상태 (9 ~ 18)
/// </summary>
public class SceneControl : SingletoneMonobehaviour<SceneControl>
{
    public enum eSceneType
    {
        TITLE = 0,
        LOBBY = 1,
        IN_GAME = 2,
        RESULT_SCENE = 3,
        PRODUCTION_SCENE = 4,
    }

    public static class SCENE_STATE
    {
        public const int LOGIN = (int)eSceneType.TITLE;
    }

    public static class HomeSceneState
    {
        public const int MISSION = 9;
    }

    public static class Home_State
    {
        public const int EQUIP = 13;
    }

    public int sceneState = (int)eSceneType.TITLE;
    private int _homeSceneState = 0;

    // STAGE_RETRY / STAGE_NEXT : 로비가 꺼내 갈 때까지
    private int _stageReturn = 0;

    public void SceneState(int state)
    {
        // Example: STAGE_NEXT (6) is saved, state becomes 1, so sceneState is 1 and GameScene
        // loads.
        if (state == global::SCENE_STATE.STAGE_RETRY || state == global::SCENE_STATE.STAGE_NEXT)
        {
            _stageReturn = state;
            state = (int)eSceneType.LOBBY;
        }
        sceneState = state;

        switch ((eSceneType)state)
        {
            case eSceneType.IN_GAME:
                SceneManager.LoadScene("InGameScene");
                break;
            case eSceneType.RESULT_SCENE:
                SceneManager.LoadScene("GachaResultScene");
                break;
            case eSceneType.PRODUCTION_SCENE:
                SceneManager.LoadScene("GachaProductionScene");
                break;
            // Title, lobby and any value not listed above all load GameScene.
            default:
                SceneManager.LoadScene("GameScene");
                break;
        }
    }

    public int TakeStageReturn()
    {
        int state = _stageReturn;
        // Cleared after reading, so a second call returns 0.
        _stageReturn = 0;
        return state;
    }

    public void SetHomeSceneState(int state)
    {
        _homeSceneState = state;
    }

    public int GetHomeSceneState()
    {
        return _homeSceneState;
    }
}
