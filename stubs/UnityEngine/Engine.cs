// Stand-in for the Unity engine (not rebuilt): the player loop. The host advances game time in
// fixed frames; each frame runs Start, Update, due Invokes and coroutines, then the end of frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		/// <summary>
		/// Game time advances exactly 0.02 seconds each frame here, while Unity's frame length
		/// varies.
		/// </summary>
		public const double frameTime = 0.02;
		internal static readonly List<GameObject> roots = new List<GameObject>();
		internal static readonly List<Object> pendingDestroy = new List<Object>();
		internal static readonly List<Invocation> invokes = new List<Invocation>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static string sceneToLoad;
		internal static bool loading;
		internal static double time;
		static long frame;

		internal class Invocation
		{
			public MonoBehaviour target;
			public string method;
			public double due;
			public float repeat;
		}

		public static void RegisterScene(string sceneName, Action build)
		{
			scenes[sceneName] = build;
		}

		internal static void LoadScene(string sceneName)
		{
			if (!scenes.ContainsKey(sceneName))
				throw new ArgumentException("Scene '" + sceneName + "' is not registered.");
			sceneToLoad = sceneName;
		}

		/// <summary>Runs one frame of game time.</summary>
		public static void Frame()
		{
			frame++;
			time = frame * frameTime;
			foreach (MonoBehaviour behaviour in ActiveBehaviours())
				if (!behaviour.started && IsRunning(behaviour))
				{
					behaviour.started = true;
					Send(behaviour, "Start");
				}
			foreach (MonoBehaviour behaviour in ActiveBehaviours())
				if (behaviour.started && IsRunning(behaviour))
					Send(behaviour, "Update");
			RunInvokes();
			foreach (Coroutine coroutine in coroutines.ToArray())
				if (coroutine.due <= time + 1e-9 && coroutines.Remove(coroutine) && !coroutine.owner.destroyed)
					Resume(coroutine);
			EndOfFrame();
			Input.keysDown.Clear();
		}

		static void RunInvokes()
		{
			while (true)
			{
				Invocation next = null;
				foreach (Invocation invocation in invokes)
					if (invocation.due <= time + 1e-9 && (next == null || invocation.due < next.due))
						next = invocation;
				if (next == null)
					return;
				if (next.target.destroyed || next.repeat < 0)
					invokes.Remove(next);
				else
					next.due += next.repeat;
				if (!next.target.destroyed)
					Send(next.target, next.method);
			}
		}

		internal static void Resume(Coroutine coroutine)
		{
			try
			{
				if (!coroutine.routine.MoveNext())
					return;
			}
			catch (Exception e)
			{
				Debug.LogException(e);
				return;
			}
			object wait = coroutine.routine.Current;
			// Any yielded value other than WaitForSeconds waits one frame, so a yielded nested
			// coroutine is not awaited as in Unity.
			coroutine.due = time + (wait is WaitForSeconds ? ((WaitForSeconds)wait).seconds : frameTime);
			coroutines.Add(coroutine);
		}

		static void EndOfFrame()
		{
			foreach (Object obj in pendingDestroy.ToArray())
			{
				var gameObject = obj as GameObject;
				if (gameObject == null)
					obj.destroyed = true;
				else
					Remove(gameObject);
			}
			pendingDestroy.Clear();
			if (sceneToLoad == null)
				return;
			string sceneName = sceneToLoad;
			sceneToLoad = null;
			foreach (GameObject root in roots.ToArray())
				Remove(root);
			loading = true;
			scenes[sceneName]();
			loading = false;
			foreach (GameObject root in roots.ToArray())
				if (root.activeSelf)
					SetActiveMessages(root, true);
		}

		static void Remove(GameObject gameObject)
		{
			if (gameObject.destroyed)
				return;
			// Only OnDisable is sent; Unity also sends OnDestroy to each script of a destroyed
			// object.
			if (gameObject.activeInHierarchy)
				SetActiveMessages(gameObject, false);
			if (gameObject.transform.parent != null)
				gameObject.transform.SetParent(null);
			roots.Remove(gameObject);
			MarkDestroyed(gameObject);
		}

		static void MarkDestroyed(GameObject gameObject)
		{
			gameObject.destroyed = true;
			foreach (Component component in gameObject.components)
				component.destroyed = true;
			invokes.RemoveAll(i => i.target.gameObject == gameObject);
			foreach (Transform child in gameObject.transform)
				MarkDestroyed(child.gameObject);
		}

		/// <summary>Awake and OnEnable on activation; OnDisable, and coroutines stopped, on deactivation.</summary>
		internal static void SetActiveMessages(GameObject gameObject, bool active)
		{
			if (loading)
				return;
			foreach (Component component in gameObject.components.ToArray())
			{
				var behaviour = component as MonoBehaviour;
				if (behaviour == null)
					continue;
				if (active)
					EnableMessages(behaviour);
				else
				{
					coroutines.RemoveAll(c => c.owner == behaviour);
					Send(behaviour, "OnDisable");
				}
			}
			foreach (Transform child in gameObject.transform)
				if (child.gameObject.activeSelf)
					SetActiveMessages(child.gameObject, active);
		}

		internal static void EnableMessages(Component component)
		{
			var behaviour = component as MonoBehaviour;
			if (behaviour == null)
				return;
			if (!behaviour.awoken)
			{
				behaviour.awoken = true;
				Send(behaviour, "Awake");
			}
			Send(behaviour, "OnEnable");
		}

		static bool IsRunning(MonoBehaviour behaviour)
		{
			return behaviour.enabled && behaviour.gameObject.activeInHierarchy;
		}

		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

		/// <summary>Calls a message method of any access level, as Unity does.</summary>
		static void Send(MonoBehaviour behaviour, string message)
		{
			string key = behaviour.GetType().FullName + "." + message;
			MethodInfo method;
			if (!methods.TryGetValue(key, out method))
				methods[key] = method = behaviour.GetType().GetMethod(message, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, null, Type.EmptyTypes, null);
			if (method == null)
				return;
			try
			{
				object result = method.Invoke(behaviour, null);
				// Any message returning IEnumerator runs as a coroutine; Unity does this for Start
				// but not for Update.
				if (result is IEnumerator)
					behaviour.StartCoroutine((IEnumerator)result);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogException(e.InnerException);
			}
		}

		internal static List<GameObject> ActiveObjects()
		{
			var found = new List<GameObject>();
			foreach (GameObject root in roots.ToArray())
				AddActive(root, found);
			return found;
		}

		static void AddActive(GameObject gameObject, List<GameObject> found)
		{
			if (!gameObject.activeSelf || gameObject.destroyed)
				return;
			found.Add(gameObject);
			foreach (Transform child in gameObject.transform)
				AddActive(child.gameObject, found);
		}

		static List<MonoBehaviour> ActiveBehaviours()
		{
			var found = new List<MonoBehaviour>();
			foreach (GameObject gameObject in ActiveObjects())
				foreach (Component component in gameObject.components)
					if (component is MonoBehaviour)
						found.Add((MonoBehaviour)component);
			return found;
		}
	}
}
