// Stand-in for the Unity engine's camera, renderers, audio and animation system. Nothing is drawn
// or heard: each keeps the state the scripts set and read. The Animator plays states that the
// host defines, each with a length and events (time → method).
using System;
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine
{
	/// <summary>
	/// Orthographic camera over a 1280×720 screen.
	/// </summary>
	public sealed class Camera : Behaviour
	{
		internal static List<Camera> s_Cameras = new List<Camera>();

		public float orthographicSize = 5f;

		internal override void Attached()
		{
			s_Cameras.Add(this);
		}

		public static Camera main
		{
			get
			{
				foreach (Camera c in s_Cameras)
				{
					if (c.isActiveAndEnabled && !c.m_Destroyed && c.CompareTag("MainCamera"))
						return c;
				}
				return null;
			}
		}

		float aspect { get { return (float)Screen.width / Screen.height; } }

		public Vector3 WorldToViewportPoint(Vector3 position)
		{
			Vector3 eye = transform.position;
			return new Vector3((position.x - eye.x) / (2f * orthographicSize * aspect) + 0.5f, (position.y - eye.y) / (2f * orthographicSize) + 0.5f, position.z - eye.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 v = WorldToViewportPoint(position);
			return new Vector3(v.x * Screen.width, v.y * Screen.height, v.z);
		}

		public Ray ScreenPointToRay(Vector3 position)
		{
			Vector3 eye = transform.position;
			float x = eye.x + (position.x / Screen.width - 0.5f) * 2f * orthographicSize * aspect;
			float y = eye.y + (position.y / Screen.height - 0.5f) * 2f * orthographicSize;
			return new Ray(new Vector3(x, y, eye.z), new Vector3(0f, 0f, 1f));
		}
	}

	public class Renderer : Behaviour
	{
	}

	public sealed class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = Color.white;
		public int sortingOrder;
	}

	public sealed class TrailRenderer : Renderer
	{
	}

	public sealed class AudioListener : Behaviour
	{
	}

	/// <summary>
	/// Keeps its clip and settings; PlayOneShot records the clip in oneShots.
	/// </summary>
	public sealed class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		public float volume = 1f;
		public float pitch = 1f;
		public int priority = 128;
		bool m_Playing;
		[NonSerialized] public List<AudioClip> oneShots = new List<AudioClip>();

		public bool isPlaying { get { return m_Playing; } }

		public void Play()
		{
			m_Playing = clip != null;
		}

		public void Stop()
		{
			m_Playing = false;
		}

		public void PlayOneShot(AudioClip clip)
		{
			if (clip != null)
				oneShots.Add(clip);
		}
	}

	/// <summary>
	/// Plays the states the host defines with Define("name:length [loop] [method@time]...; ..."),
	/// the first being the default state. Entering the default state happens on enable; a playing
	/// state calls each event's method on every script of its object as it passes the event's time.
	/// </summary>
	public sealed class Animator : Behaviour
	{
		internal static List<Animator> s_Animators = new List<Animator>();

		sealed class State
		{
			public float length;
			public bool loop;
			public List<KeyValuePair<float, string>> events = new List<KeyValuePair<float, string>>();
		}

		Dictionary<string, State> m_States = new Dictionary<string, State>();
		string m_Default = string.Empty;
		string m_State = string.Empty;
		float m_Time;
		bool m_Playing;
		[NonSerialized] int m_Plays;

		internal override void Attached()
		{
			s_Animators.Add(this);
		}

		public void Define(string spec)
		{
			foreach (string part in spec.Split(';'))
			{
				string[] words = part.Trim().Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
				if (words.Length == 0)
					continue;
				string[] head = words[0].Split(':');
				State state = new State();
				state.length = float.Parse(head[1], CultureInfo.InvariantCulture);
				for (int i = 1; i < words.Length; i++)
				{
					if (words[i] == "loop")
						state.loop = true;
					else
						state.events.Add(new KeyValuePair<float, string>(float.Parse(words[i].Substring(words[i].IndexOf('@') + 1), CultureInfo.InvariantCulture), words[i].Substring(0, words[i].IndexOf('@'))));
				}
				state.events.Sort((x, y) => x.Key.CompareTo(y.Key));
				if (m_States.Count == 0)
					m_Default = head[0];
				m_States[head[0]] = state;
			}
		}

		public string currentState { get { return m_State; } }

		/// <summary>
		/// Seconds into the current state; a replay starts it at 0 again.
		/// </summary>
		public float currentTime { get { return m_Time; } }

		internal override void Enabled()
		{
			Play(m_Default);
		}

		public void Play(string stateName)
		{
			m_State = stateName;
			m_Time = 0f;
			m_Playing = true;
			m_Plays++;
		}

		public void Rebind()
		{
			Play(m_Default);
		}

		public void Stop()
		{
			m_Playing = false;
		}

		internal static void Tick(float deltaTime)
		{
			foreach (Animator a in s_Animators.ToArray())
			{
				if (a.m_Playing && a.m_Enabled && !a.m_Destroyed && a.m_GameObject.activeInHierarchy)
					a.Advance(deltaTime);
			}
		}

		void Advance(float deltaTime)
		{
			State state;
			if (!m_States.TryGetValue(m_State, out state))
				return;
			int plays = m_Plays;
			float from = m_Time;
			m_Time += deltaTime;
			while (true)
			{
				foreach (KeyValuePair<float, string> e in state.events)
				{
					if (e.Key <= from || e.Key > m_Time)
						continue;
					Engine.SendMessage(m_GameObject, e.Value);
					// An event that plays, stops or disables the animator ends this pass.
					if (plays != m_Plays || !m_Playing || m_Destroyed || !isActiveAndEnabled)
						return;
				}
				if (m_Time < state.length)
					return;
				if (!state.loop || state.length <= 0f)
				{
					m_Time = state.length;
					return;
				}
				m_Time -= state.length;
				from = 0f;
			}
		}
	}
}
