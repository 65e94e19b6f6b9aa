/*
 * Sets up and tears down the in-game scene and sends the stage result. Awake publishes the static
 * instance and opens the in-game UI. Start initializes input and effects, builds the stage from
 * InGameDataManager with OnClearStage as the end callback, and starts play. OnClearStage opens the
 * continue UI on failure. On a clear it builds a gameEndPage POST from InGameManager's totals, or
 * uses the tutorial result with no server call while the tutorial is unfinished, and
 * GameEnd_CallBack then opens the result UI. QuitInGame shows loading and then returns to the
 * lobby.
 */
using UnityEngine;

/// <summary>
/// 인게임 씬 : InGameDataManager 의 정보로 스테이지를 만들고, 클리어하면 gameEndPage 를 보내 결과창을 연다
/// </summary>
public class InGameScene : MonoBehaviour
{
	private const string PREFAB_UI_INGAME = "prefab_ui_ingame";
	private const string PREFAB_UI_CONTINUE = "prefab_ui_ingame_continue";
	private const string PREFAB_UI_RESULT = "prefab_ui_quest_result";

	private static InGameScene _instance = null;
	public static InGameScene Instance
	{
		get { return _instance; }
	}

	private InGameUi _inGameUi = null;
	public InGameUi InGameUi
	{
		get { return _inGameUi; }
	}

	private void Awake()
	{
		// Set in Awake so other objects' Start methods can already reach the scene through
		// Instance.
		_instance = this;
		SingletoneMonobehaviour<UIManager>.Instance.refresh();
		_inGameUi = SingletoneMonobehaviour<UIManager>.Instance.OpenUi(PREFAB_UI_INGAME) as InGameUi;
	}

	private void Start()
	{
		SingletoneMonobehaviour<InputManager>.Instance.Init();
		SingletoneMonobehaviour<EffectManager>.Instance.refreshLayer();

		InGameDataManager inGameData = SingletoneMonobehaviour<InGameDataManager>.Instance;
		InGameManager.Instance.InitGameStage(inGameData.QuestType, inGameData.StageId, inGameData.HelperBallInfo, inGameData.DropRewardIds, OnClearStage);
		InGameManager.Instance.StartGame(InGameManager.Instance.SpawnBall);

		IndicatorManager.Instance.CloseLoadingPopUp();
	}

	private void OnDestroy()
	{
		// Clears the static slot only if it still points here, so a newer scene's instance isn't
		// wiped.
		if (_instance == this)
		{
			_instance = null;
		}
		// 씬의 UIManager 는 먼저 사라질 수 있다 : UI 레이어에 연 화면 (인게임, 컨티뉴, 결과) 을 직접 지운다
		if (UiLayersController.Instance != null && UiLayersController.Instance.UiLayer != null)
		{
			// Passing true also collects inactive frames, so hidden screens are destroyed too.
			foreach (BaseUIFrame frame in UiLayersController.Instance.UiLayer.GetComponentsInChildren<BaseUIFrame>(true))
			{
				Destroy(frame.gameObject);
			}
		}
	}

	public void QuitInGame()
	{
		IndicatorManager.Instance.OpenLoadingPopUp(() =>
		{
			// SCENE_STATE.lobby is 1, which SceneState turns into a GameScene load.
			SingletoneMonobehaviour<SceneControl>.Instance.SceneState(SCENE_STATE.lobby);
		});
	}

	private void OnClearStage(bool isClear, object param)
	{
		if (!isClear)
		{
			SingletoneMonobehaviour<UIManager>.Instance.OpenUi(PREFAB_UI_CONTINUE);
			return;
		}

		InGameManager inGameManager = InGameManager.Instance;
		if (!Singletone<UserDataManager>.Instance.IsTutorialDone())
		{
			// 가상계정 : 서버 없이 튜토리얼 결과
			GameEnd_CallBack(new object[] { SingletoneMonobehaviour<TutorialManager>.Instance.GetResultInfo(inGameManager.CurrentStageId) });
			return;
		}

		QPacket packet = new QPacket("gameEndPage", PACKET_TYPE.POST);
		packet.Headers.Add("gamekey", UserDataManager.GameKey.Value);
		packet.Params.Add("stage_id", inGameManager.CurrentStageId.ToString());
		packet.Params.Add("score", inGameManager.GetScore().ToString());
		packet.Params.Add("coin", inGameManager.GetCoin().ToString());
		packet.Params.Add("play_time", inGameManager.GetPlayTime().ToString());
		packet.Params.Add("monster_score", inGameManager.GetMonsterScoreData());
		packet.Params.Add("gimmick_score", inGameManager.GetGimmickScoreData());
		packet.Params.Add("break_gimmick_score", inGameManager.GetBreakGimmickScoreData());
		packet.Params.Add("slot_score", inGameManager.GetSlotScoreData());
		packet.Params.Add("mission_id_list", inGameManager.GetStageMissionids());
		packet.Params.Add("mission_count_list", inGameManager.GetStageMissionValues());
		SingletoneMonobehaviour<TestServer>.Instance.Send(packet, GameEnd_CallBack, true);
	}

	private void GameEnd_CallBack(object[] obj)
	{
		// The 'as' cast gives null instead of throwing when element 0 isn't a gameEndPage.
		gameEndPage endPage = obj[0] as gameEndPage;
		_inGameUi.Close();
		SingletoneMonobehaviour<UIManager>.Instance.OpenUi(PREFAB_UI_RESULT, endPage);
	}
}
