using System;
using System.Collections.Generic;

// the full-screen movie (the gacha spin). Video is a device the game runs without: a movie ends as soon as it starts.
public static class GH_Global
{
	static Action mOnMovieEnd;

	public static void LoadMovie(string movieName, Action onMovieStart, Action onMovieEnd)
	{
		mOnMovieEnd = onMovieEnd;

		if (onMovieStart != null)
		{
			onMovieStart();
		}

		OnMovieEnd();
	}

	// the end of the spin movie: the drawn rewards go through the gacha production and result scenes.
	// also the exit of the gacha result scene (GachaResultScene.OnNextResult, after the last reward): back to the lobby
	public static void OnMovieEnd()
	{
		SceneControl sceneControl = SingletoneMonobehaviour<SceneControl>.Instance;

		if (sceneControl.sceneState == (int)SceneControl.eSceneType.RESULT_SCENE)
		{
			sceneControl.SceneState((int)SceneControl.eSceneType.LOBBY);
		}
		else
		{
			List<RReward> gacha_info = Singletone<UserDataManager>.Instance.Get_Gacha_Info();

			if (gacha_info != null && gacha_info.Count != 0)
			{
				sceneControl.SceneState((int)SceneControl.eSceneType.PRODUCTION_SCENE);
			}
		}

		Action onMovieEnd = mOnMovieEnd;
		mOnMovieEnd = null;

		if (onMovieEnd != null)
		{
			onMovieEnd();
		}
	}
}
