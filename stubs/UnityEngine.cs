// Stand-in for the Unity engine: only what the project's scripts call, plus Player, the host's part, which
// runs simulated seconds frame by frame with no real waiting. AndroidJavaClass and AndroidJavaObject reach the
// stand-in Java classes of stubs/ by name, as Unity's Android player reaches the real ones.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public enum RuntimePlatform
	{
		LinuxPlayer,
		Android,
		IPhonePlayer
	}

	public static class Application
	{
		/// <summary>Set by the start and by tests, as the player reports it.</summary>
		public static RuntimePlatform platform { get; set; }
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine("[{0,7:0.00}s] {1}", Player.time, message);
		}
	}

	public class Object
	{
		internal bool destroyed;
		internal bool dontDestroyOnLoad;

		public static implicit operator bool(Object target)
		{
			return target != null && !target.destroyed;
		}

		public static void DontDestroyOnLoad(Object target)
		{
			target.dontDestroyOnLoad = true;
		}

		public static void Destroy(Object target)
		{
			if (target is GameObject gameObject)
			{
				gameObject.SetActive(false);
				foreach (Transform child in gameObject.transform.children.ToArray())
				{
					Destroy(child.gameObject);
				}
				gameObject.transform.SetParent(null);
				Player.objects.Remove(gameObject);
				Player.starting.RemoveAll(b => b.gameObject == gameObject);
				foreach (Component component in gameObject.components)
				{
					component.destroyed = true;
				}
			}
			target.destroyed = true;
		}
	}

	public class GameObject : Object
	{
		public string name;
		public bool activeSelf = true;
		public readonly Transform transform;
		internal readonly List<Component> components = new List<Component>();

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform { gameObject = this };
			Player.objects.Add(this);
		}

		/// <summary>Finds an active root object by name; a path with '/' walks on through its children.</summary>
		public static GameObject Find(string name)
		{
			string[] path = name.Split('/', 2);
			GameObject root = Player.objects.FirstOrDefault(o => o.transform.parent == null && o.activeSelf && o.name == path[0]);
			return path.Length == 1 || root == null ? root : root.transform.Find(path[1])?.gameObject;
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T { gameObject = this };
			components.Add(component);
			if (component is MonoBehaviour behaviour)
			{
				Player.starting.Add(behaviour);
			}
			return component;
		}

		public T GetComponent<T>() where T : Component
		{
			return components.OfType<T>().FirstOrDefault();
		}

		/// <summary>Deactivating sends OnDisable to the object's behaviours and stops their coroutines.</summary>
		public void SetActive(bool value)
		{
			if (activeSelf && !value)
			{
				activeSelf = false;
				Player.routines.RemoveAll(r => r.owner.gameObject == this);
				SendMessage("OnDisable");
			}
			activeSelf = value;
		}

		/// <summary>Calls the method of that name on every component that has one.</summary>
		public void SendMessage(string methodName, object value = null)
		{
			foreach (Component component in components.ToArray())
			{
				Player.Send(component, methodName, value);
			}
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }

		public Transform transform
		{
			get { return gameObject.transform; }
		}

		public string name
		{
			get { return gameObject.name; }
		}
	}

	public class Transform : Component
	{
		public Transform parent { get; private set; }
		internal readonly List<Transform> children = new List<Transform>();

		public void SetParent(Transform newParent)
		{
			parent?.children.Remove(this);
			parent = newParent;
			newParent?.children.Add(this);
		}

		/// <summary>Walks the children by names, inactive ones too; null when a name is missing.</summary>
		public Transform Find(string path)
		{
			Transform found = this;
			foreach (string part in path.Split('/'))
			{
				found = found?.children.FirstOrDefault(c => c.name == part);
			}
			return found;
		}
	}

	public class MonoBehaviour : Component
	{
		/// <summary>Runs the routine at once up to its first yield.</summary>
		public void StartCoroutine(IEnumerator routine)
		{
			Player.Routine started = new Player.Routine { owner = this, body = routine };
			Player.routines.Add(started);
			Player.Step(started);
		}

		/// <summary>Called from inside a coroutine, that pass runs on to its yield; then the routine is gone.</summary>
		public void StopAllCoroutines()
		{
			Player.routines.RemoveAll(r => r.owner == this);
		}
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	/// <summary>A Java object: a stand-in class of stubs/ or an instance of one. Calls act by member name.</summary>
	public class AndroidJavaObject : IDisposable
	{
		internal readonly object target;

		internal AndroidJavaObject(object target)
		{
			this.target = target;
		}

		public void Call(string methodName, params object[] args)
		{
			Invoke(target.GetType(), target, methodName, args);
		}

		public void Dispose()
		{
		}

		/// <summary>Hands on an AndroidJavaObject argument as the object it wraps.</summary>
		internal static object Invoke(Type type, object instance, string methodName, object[] args)
		{
			object[] unwrapped = args.Select(a => a is AndroidJavaObject javaObject ? javaObject.target : a).ToArray();
			return type.GetMethod(methodName).Invoke(instance, unwrapped);
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		/// <summary>The Java class name finds the stand-in class of that full name.</summary>
		public AndroidJavaClass(string className)
			: base(Type.GetType(className, true))
		{
		}

		public T CallStatic<T>(string methodName, params object[] args) where T : AndroidJavaObject
		{
			return (T)new AndroidJavaObject(Invoke((Type)target, null, methodName, args));
		}

		public T GetStatic<T>(string fieldName) where T : AndroidJavaObject
		{
			return (T)new AndroidJavaObject(((Type)target).GetField(fieldName).GetValue(null));
		}
	}

	/// <summary>The host's part: the player loop, scene loads and the application's pause messages.</summary>
	public static class Player
	{
		private const int FrameMilliseconds = 20;

		internal class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator body;
			public int resumeAt;
		}

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<MonoBehaviour> starting = new List<MonoBehaviour>();
		internal static readonly List<Routine> routines = new List<Routine>();
		private static readonly List<Action> nextFrame = new List<Action>();
		private static int now;

		public static float time
		{
			get { return now / 1000f; }
		}

		/// <summary>Runs the action on the next frame.</summary>
		public static void Later(Action action)
		{
			nextFrame.Add(action);
		}

		public static void Run(float seconds)
		{
			int end = now + (int)Math.Round(seconds * 1000);
			while (now < end)
			{
				foreach (MonoBehaviour behaviour in starting.Where(b => b.gameObject.activeSelf).ToArray())
				{
					starting.Remove(behaviour);
					Send(behaviour, "Start", null);
				}
				Action[] due = nextFrame.ToArray();
				nextFrame.Clear();
				foreach (Action action in due)
				{
					action();
				}
				foreach (Routine routine in routines.ToArray())
				{
					if (routines.Contains(routine) && routine.resumeAt <= now)
					{
						Step(routine);
					}
				}
				now += FrameMilliseconds;
			}
		}

		internal static void Step(Routine routine)
		{
			if (!routine.body.MoveNext())
			{
				routines.Remove(routine);
				return;
			}
			WaitForSeconds wait = routine.body.Current as WaitForSeconds;
			routine.resumeAt = now + (wait == null ? 1 : (int)Math.Round(wait.seconds * 1000));
		}

		internal static void Send(Component target, string methodName, object value)
		{
			MethodInfo method = target.GetType().GetMethod(methodName, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
			method?.Invoke(target, method.GetParameters().Length == 0 ? null : new[] { value });
		}

		/// <summary>Sends OnApplicationPause to every active object's behaviours, as when the app leaves or regains the screen.</summary>
		public static void Pause(bool paused)
		{
			foreach (GameObject gameObject in objects.Where(o => o.activeSelf).ToArray())
			{
				gameObject.SendMessage("OnApplicationPause", paused);
			}
		}

		/// <summary>Loads an empty scene: every root object goes but those kept by DontDestroyOnLoad.</summary>
		public static void LoadScene()
		{
			foreach (GameObject gameObject in objects.Where(o => o.transform.parent == null && !o.dontDestroyOnLoad).ToArray())
			{
				Object.Destroy(gameObject);
			}
		}

		/// <summary>Starts over as a new launch: no objects, nothing pending, time zero.</summary>
		public static void Reset()
		{
			foreach (GameObject gameObject in objects.ToArray())
			{
				Object.Destroy(gameObject);
			}
			nextFrame.Clear();
			now = 0;
		}
	}
}

namespace UnityEngine.Events
{
	public delegate void UnityAction();

	public class UnityEvent
	{
		private UnityAction calls;

		public void AddListener(UnityAction call)
		{
			calls += call;
		}

		public void Invoke()
		{
			calls?.Invoke();
		}
	}
}
