// Stand-in for Unity's UI and scene manager (not rebuilt): what the game's scripts read and set.
using System;
using System.Collections.Generic;

namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text = "";
	}

	public class Image : Behaviour
	{
		public Sprite sprite;
	}

	public class Button : Behaviour
	{
		public ButtonClickedEvent onClick = new ButtonClickedEvent();

		public class ButtonClickedEvent
		{
			readonly List<Action> listeners = new List<Action>();

			public void AddListener(Action call)
			{
				listeners.Add(call);
			}

			public void Invoke()
			{
				foreach (Action call in listeners)
					call();
			}
		}
	}
}

namespace UnityEngine.SceneManagement
{
	/// <summary>The scene loads at the end of the frame: the current scene's objects go, then the host's builder runs.</summary>
	public static class SceneManager
	{
		public static void LoadScene(string sceneName)
		{
			Engine.LoadScene(sceneName);
		}

		public static void LoadSceneAsync(string sceneName)
		{
			Engine.LoadScene(sceneName);
		}
	}
}
