using System;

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

	// also the exit of the gacha result scene (GachaResultScene.OnNextResult, after the last reward): back to the lobby
	public static void OnMovieEnd()
	{
		if (SingletoneMonobehaviour<SceneControl>.Instance.sceneState == (int)SceneControl.eSceneType.RESULT_SCENE)
		{
			SingletoneMonobehaviour<SceneControl>.Instance.SceneState((int)SceneControl.eSceneType.LOBBY);
		}

		Action onMovieEnd = mOnMovieEnd;
		mOnMovieEnd = null;

		if (onMovieEnd != null)
		{
			onMovieEnd();
		}
	}
}
