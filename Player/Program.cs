// The program's start: the host's part of the Unity player. Registers the scene builders and runs the frame loop on commands read from standard input.
using System;
using UnityEngine.SceneManagement;
using UnityEngine.StandIn;

public static class Program
{
	public static int Main(string[] args)
	{
		Scenes.Register();
		SceneManager.LoadScene(Scenes.AWAKE_SCENE);
		return Host.Run(Console.In);
	}
}
