// Stand-in for Unity's UnityEngine.SceneManagement: not Unity itself. Where Unity reads a scene
// file, the host registers in scenes an action that builds the scene's objects.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		public static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();

		/// <summary>
		/// At the end of the frame, objects not kept by DontDestroyOnLoad go and the named scene's
		/// objects come.
		/// </summary>
		public static void LoadScene(string sceneName)
		{
			if (!scenes.ContainsKey(sceneName)) throw new ArgumentException("Scene not in the build: " + sceneName);
			Player.sceneToLoad = sceneName;
		}
	}
}
