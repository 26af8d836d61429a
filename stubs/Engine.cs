// Stand-in for the Unity engine's player loop, with the host's own API (class Engine): frames of
// 1/60 s, Start, FixedUpdate with the physics step, Update, coroutines, tweens, animator events,
// LateUpdate, deferred Destroy and scene loads. Also Time, Application, Debug, Screen,
// QualitySettings and the enums that go with them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// The host's side of the engine: it registers scenes and prefabs, loads scenes and runs frames.
	/// </summary>
	public static class Engine
	{
		public const float FrameTime = 1f / 60f;
		public const float FixedStep = 0.02f;

		internal static List<GameObject> s_Objects = new List<GameObject>();
		internal static List<MonoBehaviour> s_Behaviours = new List<MonoBehaviour>();
		internal static List<Coroutine> s_Coroutines = new List<Coroutine>();
		internal static List<Object> s_DestroyQueue = new List<Object>();
		internal static string s_PendingScene;
		static Dictionary<string, Action> s_Scenes = new Dictionary<string, Action>();
		static int s_Frame;
		static double s_FixedTime;

		/// <summary>
		/// Where the stand-in writes what a player would see: the game's log, scene loads, the
		/// leaderboard.
		/// </summary>
		public static void Print(string line)
		{
			System.Console.WriteLine(line);
		}

		/// <summary>
		/// Drops every object, registration and setting, as a fresh start of the program would.
		/// </summary>
		public static void Reset()
		{
			foreach (GameObject go in s_Objects)
			{
				go.m_Destroyed = true;
				foreach (Component c in go.m_Components)
					c.m_Destroyed = true;
			}
			s_Objects.Clear();
			s_Behaviours.Clear();
			s_Coroutines.Clear();
			s_DestroyQueue.Clear();
			s_Scenes.Clear();
			s_PendingScene = null;
			s_Frame = 0;
			s_FixedTime = 0;
			Time.Reset();
			Input.Reset();
			Physics2D.Reset();
			Animator.s_Animators.Clear();
			Camera.s_Cameras.Clear();
			Resources.Reset();
			PlayerPrefs.Reset();
			Application.Reset();
			Social.Reset();
			global::LeanTween.Reset();
			global::Localization.Reset();
		}

		public static void RegisterScene(string name, Action build)
		{
			s_Scenes[name] = build;
		}

		/// <summary>
		/// A template that Resources.Load returns under the path: it is outside every scene and
		/// never active itself, while its copies are.
		/// </summary>
		public static GameObject Prefab(string path)
		{
			GameObject go = new GameObject(path.Substring(path.LastIndexOf('/') + 1));
			go.m_Template = true;
			Resources.s_Prefabs[path.ToLowerInvariant()] = go;
			return go;
		}

		/// <summary>
		/// Loads a scene at once, as the start of the program does.
		/// </summary>
		public static void LoadScene(string name)
		{
			foreach (GameObject go in s_Objects.ToArray())
			{
				if (go.m_Transform.m_Parent == null && !go.m_Keep && !go.m_Template && !go.m_Destroyed)
					DestroyNow(go);
			}
			Cleanup();
			Print("scene: " + name);
			Action build;
			if (s_Scenes.TryGetValue(name, out build))
				build();
		}

		/// <summary>
		/// Live objects (in a scene or kept across loads), active or not.
		/// </summary>
		public static List<GameObject> Objects()
		{
			List<GameObject> list = new List<GameObject>();
			foreach (GameObject go in s_Objects)
			{
				if (!go.m_Destroyed && !go.transform.root.gameObject.m_Template)
					list.Add(go);
			}
			return list;
		}

		public static GameObject FindAny(string name)
		{
			foreach (GameObject go in Objects())
			{
				if (go.name == name)
					return go;
			}
			return null;
		}

		/// <summary>
		/// Sends a message with one argument to every script of every active object.
		/// </summary>
		public static void SendToAll(string message, object arg)
		{
			foreach (MonoBehaviour b in s_Behaviours.ToArray())
			{
				if (!b.m_Destroyed && b.m_GameObject.activeInHierarchy)
					Call(b, Messages.Find(b.GetType(), message, 1), arg);
			}
		}

		public static void Run(float seconds)
		{
			int frames = (int)Math.Round(seconds / FrameTime);
			for (int i = 0; i < frames; i++)
				Step();
		}

		public static void Step()
		{
			s_Frame++;
			Time.Advance(FrameTime);
			RunStarts();
			while (s_FixedTime + FixedStep <= Time.s_Time + 1E-07)
			{
				s_FixedTime += FixedStep;
				Time.s_InFixedStep = true;
				foreach (MonoBehaviour b in Running())
					Call(b, b.m_Messages.FixedUpdate);
				Physics2D.Simulate(FixedStep);
				Time.s_InFixedStep = false;
			}
			foreach (MonoBehaviour b in Running())
				Call(b, b.m_Messages.Update);
			RunCoroutines();
			global::LeanTween.Tick(Time.deltaTime);
			Animator.Tick(Time.deltaTime);
			foreach (MonoBehaviour b in Running())
				Call(b, b.m_Messages.LateUpdate);
			Input.EndFrame();
			FlushDestroy();
			if (s_PendingScene != null)
			{
				string name = s_PendingScene;
				s_PendingScene = null;
				LoadScene(name);
			}
		}

		static List<MonoBehaviour> Running()
		{
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			foreach (MonoBehaviour b in s_Behaviours)
			{
				if (b.m_Started && b.m_Enabled && !b.m_Destroyed && b.m_GameObject.activeInHierarchy)
					list.Add(b);
			}
			return list;
		}

		static void RunStarts()
		{
			bool ran = true;
			while (ran)
			{
				ran = false;
				foreach (MonoBehaviour b in s_Behaviours.ToArray())
				{
					if (b.m_Started || !b.m_Awoken || !b.m_Enabled || b.m_Destroyed || !b.m_GameObject.activeInHierarchy)
						continue;
					b.m_Started = true;
					ran = true;
					// A Start that returns IEnumerator is only invoked here, which creates the
					// iterator without running its body, unlike Unity, which runs such a Start as
					// a coroutine.
					Call(b, b.m_Messages.Start);
				}
			}
		}

		/// <summary>
		/// Calls a script's method; an exception is logged and play goes on, as in Unity.
		/// </summary>
		internal static void Call(object target, MethodInfo method, params object[] args)
		{
			if (method == null)
				return;
			try
			{
				method.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null);
			}
			catch (Exception e)
			{
				Debug.LogException(e);
			}
		}

		/// <summary>
		/// Calls the named method on every script of the object, whatever its access level.
		/// </summary>
		internal static void SendMessage(GameObject go, string name, params object[] args)
		{
			foreach (Component c in go.m_Components.ToArray())
			{
				MonoBehaviour b = c as MonoBehaviour;
				if (b != null && !b.m_Destroyed)
					Call(b, Messages.Find(b.GetType(), name, args.Length), args);
			}
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			Coroutine c = new Coroutine();
			c.m_Owner = owner;
			c.m_Routine = routine;
			s_Coroutines.Add(c);
			Advance(c);
			return c;
		}

		static void Advance(Coroutine c)
		{
			c.m_LastFrame = s_Frame;
			try
			{
				if (!c.m_Routine.MoveNext())
				{
					c.m_Done = true;
					return;
				}
				WaitForSeconds wait = c.m_Routine.Current as WaitForSeconds;
				// Only WaitForSeconds delays a coroutine here. A yielded nested coroutine,
				// IEnumerator or any other value resumes it on the next frame, unlike Unity, which
				// waits for a yielded coroutine to finish first.
				c.m_WaitUntil = wait != null ? Time.s_Time + wait.m_Seconds : 0;
			}
			catch (Exception e)
			{
				c.m_Done = true;
				Debug.LogException(e);
			}
		}

		static void RunCoroutines()
		{
			foreach (Coroutine c in s_Coroutines.ToArray())
			{
				if (c.m_Done || c.m_LastFrame == s_Frame || Time.s_Time + 1E-07 < c.m_WaitUntil)
					continue;
				if (c.m_Owner.m_Destroyed || !c.m_Owner.m_GameObject.activeInHierarchy)
				{
					c.m_Done = true;
					continue;
				}
				Advance(c);
			}
			s_Coroutines.RemoveAll(c => c.m_Done);
		}

		internal static void StopCoroutines(GameObject go)
		{
			foreach (Coroutine c in s_Coroutines)
			{
				if (c.m_Owner.m_GameObject == go)
					c.m_Done = true;
			}
		}

		static void FlushDestroy()
		{
			while (s_DestroyQueue.Count > 0)
			{
				Object[] queue = s_DestroyQueue.ToArray();
				s_DestroyQueue.Clear();
				foreach (Object o in queue)
				{
					if (o is GameObject)
						DestroyNow((GameObject)o);
					else if (!o.m_Destroyed && !(o is Transform))
						DestroyComponent((Component)o);
				}
			}
			Cleanup();
		}

		static void DestroyComponent(Component c)
		{
			Behaviour b = c as Behaviour;
			if (c.m_GameObject.activeInHierarchy && (b == null || b.m_Enabled))
				c.Disabled();
			c.m_Destroyed = true;
			c.m_GameObject.m_Components.Remove(c);
			c.Detached();
		}

		internal static void DestroyNow(GameObject go)
		{
			if (go.m_Destroyed)
				return;
			List<GameObject> tree = go.Tree();
			foreach (GameObject g in tree)
			{
				if (g.activeInHierarchy)
					g.Deactivated();
			}
			foreach (GameObject g in tree)
			{
				g.m_Destroyed = true;
				foreach (Component c in g.m_Components)
				{
					c.m_Destroyed = true;
					c.Detached();
				}
			}
			if (go.m_Transform.m_Parent != null)
				go.m_Transform.m_Parent.m_Children.Remove(go.m_Transform);
		}

		static void Cleanup()
		{
			s_Objects.RemoveAll(o => o.m_Destroyed);
			s_Behaviours.RemoveAll(b => b.m_Destroyed);
			s_Coroutines.RemoveAll(c => c.m_Done || c.m_Owner.m_Destroyed);
			Animator.s_Animators.RemoveAll(a => a.m_Destroyed);
			Camera.s_Cameras.RemoveAll(c => c.m_Destroyed);
			Physics2D.Cleanup();
		}

		/// <summary>
		/// Instantiate: copies the hierarchy and each component's serialized fields. References
		/// into the copied hierarchy point at the copies; the copy wakes up once it is whole.
		/// </summary>
		internal static Object Clone(Object original)
		{
			GameObject source = original is GameObject ? (GameObject)original : ((Component)original).gameObject;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			List<Component> sources = new List<Component>();
			GameObject copy = CloneTree(source, map, sources);
			copy.m_Name = source.m_Name + "(Clone)";
			foreach (Component c in sources)
				CopyFields(c, (Component)map[c], map);
			List<GameObject> tree = copy.Tree();
			GameObject.ActiveChanged(tree, new bool[tree.Count]);
			return original is GameObject ? copy : map[original];
		}

		static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map, List<Component> sources)
		{
			GameObject go = new GameObject(source.m_Name);
			go.m_ActiveSelf = source.m_ActiveSelf;
			go.tag = source.tag;
			go.layer = source.layer;
			if (source.m_Transform is RectTransform)
				go.m_Transform.MakeRect();
			map[source] = go;
			map[source.m_Transform] = go.m_Transform;
			sources.Add(source.m_Transform);
			foreach (Component c in source.m_Components)
			{
				if (c is Transform || c.m_Destroyed)
					continue;
				Component copy = (Component)Activator.CreateInstance(c.GetType(), true);
				go.Attach(copy);
				map[c] = copy;
				sources.Add(c);
			}
			foreach (Transform child in source.m_Transform.m_Children)
			{
				GameObject childCopy = CloneTree(child.m_GameObject, map, sources);
				childCopy.m_Transform.m_Parent = go.m_Transform;
				go.m_Transform.m_Children.Add(childCopy.m_Transform);
			}
			return go;
		}

		/// <summary>
		/// Engine components copy all their state; scripts copy what Unity serializes: public or
		/// [SerializeField] fields of plain values, objects, arrays and lists.
		/// </summary>
		static void CopyFields(Component source, Component target, Dictionary<Object, Object> map)
		{
			for (Type t = source.GetType(); t != typeof(Component); t = t.BaseType)
			{
				bool engine = t.Assembly == typeof(Object).Assembly;
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsDefined(typeof(NonSerializedAttribute), false) || f.IsInitOnly)
						continue;
					if (!engine && (!(f.IsPublic || f.IsDefined(typeof(SerializeField), false)) || !Serialized(f.FieldType)))
						continue;
					f.SetValue(target, CopyValue(f.GetValue(source), map));
				}
			}
		}

		static bool Serialized(Type type)
		{
			// A field whose type is a non-engine class, such as a [Serializable] class, fails this
			// test, so the copy keeps that field at its default, unlike Unity, which copies such
			// fields.
			if (type.IsValueType || type == typeof(string) || typeof(Object).IsAssignableFrom(type))
				return true;
			if (type.IsArray)
				return Serialized(type.GetElementType());
			return type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>) && Serialized(type.GetGenericArguments()[0]);
		}

		static object CopyValue(object value, Dictionary<Object, Object> map)
		{
			Object o = value as Object;
			if (!ReferenceEquals(o, null))
			{
				Object mapped;
				return map.TryGetValue(o, out mapped) ? mapped : o;
			}
			Array array = value as Array;
			if (array != null)
			{
				Array copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
				for (int i = 0; i < array.Length; i++)
					copy.SetValue(CopyValue(array.GetValue(i), map), i);
				return copy;
			}
			IList list = value as IList;
			if (list != null)
			{
				IList copy = (IList)Activator.CreateInstance(value.GetType());
				foreach (object item in list)
					copy.Add(CopyValue(item, map));
				return copy;
			}
			return value;
		}
	}

	/// <summary>
	/// The engine messages a script type answers, found by name at any access level.
	/// </summary>
	internal sealed class Messages
	{
		public MethodInfo Awake, OnEnable, Start, Update, FixedUpdate, LateUpdate, OnDisable;

		static Dictionary<Type, Messages> s_Types = new Dictionary<Type, Messages>();
		static Dictionary<string, MethodInfo> s_Methods = new Dictionary<string, MethodInfo>();

		public static Messages Of(Type type)
		{
			Messages m;
			if (!s_Types.TryGetValue(type, out m))
			{
				m = new Messages();
				m.Awake = Find(type, "Awake", 0);
				m.OnEnable = Find(type, "OnEnable", 0);
				m.Start = Find(type, "Start", 0);
				m.Update = Find(type, "Update", 0);
				m.FixedUpdate = Find(type, "FixedUpdate", 0);
				m.LateUpdate = Find(type, "LateUpdate", 0);
				m.OnDisable = Find(type, "OnDisable", 0);
				s_Types[type] = m;
			}
			return m;
		}

		public static MethodInfo Find(Type type, string name, int argc)
		{
			string key = type.FullName + ":" + name + ":" + argc;
			MethodInfo found;
			if (s_Methods.TryGetValue(key, out found))
				return found;
			for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (m.Name == name && m.GetParameters().Length == argc && !m.IsAbstract)
					{
						found = m;
						break;
					}
				}
				if (found != null)
					break;
			}
			s_Methods[key] = found;
			return found;
		}
	}

	public static class Time
	{
		internal static double s_Time;
		internal static double s_Realtime;
		internal static float s_DeltaTime;
		internal static bool s_InFixedStep;

		public static float timeScale = 1f;

		internal static void Reset()
		{
			s_Time = 0;
			s_Realtime = 0;
			s_DeltaTime = 0f;
			s_InFixedStep = false;
			timeScale = 1f;
		}

		internal static void Advance(float frame)
		{
			// realtimeSinceStartup grows by exactly one 1/60 s frame per Step, unlike Unity, which
			// follows the wall clock. After Run(1f) it reads 1 however long the run took.
			s_Realtime += frame;
			s_DeltaTime = frame * timeScale;
			s_Time += s_DeltaTime;
		}

		/// <summary>
		/// Inside FixedUpdate and the physics messages this is the fixed step.
		/// </summary>
		public static float deltaTime { get { return s_InFixedStep ? Engine.FixedStep : s_DeltaTime; } }
		public static float time { get { return (float)s_Time; } }
		public static float realtimeSinceStartup { get { return (float)s_Realtime; } }
	}

	public enum LogType
	{
		Error,
		Log,
		Exception
	}

	public enum SystemLanguage
	{
		Chinese,
		English,
		Indonesian,
		Japanese,
		Korean
	}

	public static class Application
	{
		public delegate void LogCallback(string condition, string stackTrace, LogType type);

		public static event LogCallback logMessageReceived;

		/// <summary>
		/// Nothing here reads this value, so frames stay 1/60 s whatever is set, unlike Unity,
		/// where it sets the frame rate the player aims for.
		/// </summary>
		public static int targetFrameRate;

		internal static void Reset()
		{
			logMessageReceived = null;
			targetFrameRate = 0;
		}

		internal static void Log(string condition, string stackTrace, LogType type)
		{
			LogCallback handler = logMessageReceived;
			if (handler != null)
				handler(condition, stackTrace, type);
		}

		/// <summary>
		/// Taken from the machine's culture.
		/// </summary>
		public static SystemLanguage systemLanguage
		{
			get
			{
				switch (CultureInfo.CurrentCulture.TwoLetterISOLanguageName)
				{
					case "ko": return SystemLanguage.Korean;
					case "ja": return SystemLanguage.Japanese;
					case "zh": return SystemLanguage.Chinese;
					case "id": return SystemLanguage.Indonesian;
					// Any culture other than these four gives English, unlike Unity, which reports
					// the device's language from a much longer list.
					default: return SystemLanguage.English;
				}
			}
		}

		/// <summary>
		/// The scene is loaded at the end of the frame.
		/// </summary>
		public static void LoadLevel(string name)
		{
			Engine.s_PendingScene = name;
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Write(message == null ? "Null" : message.ToString(), string.Empty, LogType.Log);
		}

		public static void LogError(object message)
		{
			// The condition passed to logMessageReceived includes this "Error: " prefix, unlike
			// Unity, which passes the message text alone.
			Write("Error: " + message, string.Empty, LogType.Error);
		}

		public static void LogException(Exception exception)
		{
			// The condition passed to logMessageReceived is this whole line, with its prefix and
			// the throwing method, unlike Unity, whose condition is just the exception type and
			// message.
			Write("Exception: " + exception.GetType().Name + ": " + exception.Message + " (at " + Where(exception) + ")", exception.StackTrace, LogType.Exception);
		}

		static void Write(string line, string stackTrace, LogType type)
		{
			Engine.Print(line);
			Application.Log(line, stackTrace, type);
		}

		/// <summary>
		/// The method that threw, named as its source does (a coroutine by its own name).
		/// </summary>
		static string Where(Exception exception)
		{
			StackFrame[] frames = new StackTrace(exception).GetFrames();
			if (frames.Length == 0 || frames[0].GetMethod() == null)
				return "?";
			MethodBase method = frames[0].GetMethod();
			Type type = method.DeclaringType;
			if (type == null)
				return method.Name;
			if (type.Name.StartsWith("<") && type.DeclaringType != null)
				return type.DeclaringType.Name + "." + type.Name.Substring(1, type.Name.IndexOf('>') - 1);
			return type.Name + "." + method.Name;
		}
	}

	public static class Screen
	{
		/// <summary>
		/// The size is fixed at 1280×720, unlike Unity, which reports the real window or display.
		/// The Camera's aspect and its screen conversions use these values.
		/// </summary>
		public static int width { get { return 1280; } }
		public static int height { get { return 720; } }
		public static int sleepTimeout;
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
	}

	public static class QualitySettings
	{
		public static int vSyncCount;
	}
}
