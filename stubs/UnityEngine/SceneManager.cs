// Stand-in for Unity's SceneManager (UnityEngine.dll): loading a scene (at the end of the frame) destroys the roots not kept by DontDestroyOnLoad and runs the builder the host registered for it; the objects it makes wake (Awake, OnEnable) once it returns.
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.StandIn;

namespace UnityEngine.SceneManagement
{
	public class SceneManager
	{
		/// <summary>
		/// Until the first load, the active scene has a null name and build index -1, unlike Unity,
		/// where a loaded scene is always active.
		/// </summary>
		static Scene s_Active = new Scene(null, -1);
		static int s_Pending = -1;
		static AsyncOperation s_PendingOp;

		public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;

		public static Scene GetActiveScene() { return s_Active; }

		public static void LoadScene(string sceneName) { LoadSceneAsync(sceneName); }

		public static AsyncOperation LoadSceneAsync(string sceneName) { return LoadSceneAsync(Host.s_SceneNames.IndexOf(sceneName), sceneName); }

		static AsyncOperation LoadSceneAsync(int index, string label)
		{
			if (index < 0 || index >= Host.s_SceneNames.Count)
			{
				Debug.LogError("Scene '" + label + "' couldn't be loaded because it has not been added to the build settings");
				return null;
			}
			s_Pending = index;
			s_PendingOp = new AsyncOperation();
			return s_PendingOp;
		}

		// End of frame: the load itself.
		internal static void RunPendingLoad()
		{
			if (s_Pending < 0) return;
			int index = s_Pending;
			AsyncOperation op = s_PendingOp;
			s_Pending = -1;
			s_PendingOp = null;
			World.DestroyRoots(false);
			s_Active = new Scene(Host.s_SceneNames[index], index);
			World.BeginSceneBuild();
			try
			{
				Host.s_SceneBuilders[index]();
			}
			catch (System.Exception ex)
			{
				Debug.LogException(ex);
			}
			World.EndSceneBuild();
			sceneLoaded?.Invoke(s_Active, LoadSceneMode.Single);
			op.Complete();
		}

		internal static void Reset()
		{
			s_Active = new Scene(null, -1);
			s_Pending = -1;
			s_PendingOp = null;
		}
	}

	public struct Scene
	{
		readonly string m_Name;
		readonly int m_BuildIndex;

		internal Scene(string name, int buildIndex) { m_Name = name; m_BuildIndex = buildIndex; }

		public string name { get { return m_Name; } }
		public int buildIndex { get { return m_BuildIndex; } }

		public static bool operator ==(Scene lhs, Scene rhs) { return lhs.m_BuildIndex == rhs.m_BuildIndex && lhs.m_Name == rhs.m_Name; }
		public static bool operator !=(Scene lhs, Scene rhs) { return !(lhs == rhs); }
		public override bool Equals(object other) { return other is Scene s && s == this; }
		public override int GetHashCode() { return m_BuildIndex; }
	}

	public enum LoadSceneMode
	{
		Single = 0
	}
}
