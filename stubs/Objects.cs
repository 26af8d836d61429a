// Stand-in for the Unity engine's object model: Object, GameObject, Component, Behaviour,
// MonoBehaviour, Transform and RectTransform, with Unity's lifecycle (Awake, OnEnable, Start,
// OnDisable), activation, deferred Destroy, destroyed-equals-null and Instantiate.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute
	{
	}

	public class Object
	{
		[NonSerialized] internal bool m_Destroyed;
		[NonSerialized] internal string m_Name = string.Empty;

		public virtual string name
		{
			get { return m_Name; }
			set { m_Name = value; }
		}

		static bool IsNull(Object o)
		{
			return ReferenceEquals(o, null) || o.m_Destroyed;
		}

		public static bool operator ==(Object x, Object y)
		{
			bool xNull = IsNull(x);
			bool yNull = IsNull(y);
			if (xNull || yNull)
				return xNull && yNull;
			return ReferenceEquals(x, y);
		}

		public static bool operator !=(Object x, Object y)
		{
			return !(x == y);
		}

		public static implicit operator bool(Object o)
		{
			return !IsNull(o);
		}

		public override bool Equals(object other)
		{
			return other is Object && this == (Object)other;
		}

		public override int GetHashCode()
		{
			return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);
		}

		public override string ToString()
		{
			// The type is written by its short name here, as in "Player (GameObject)", whereas
			// Unity writes the full name, "Player (UnityEngine.GameObject)".
			return name + " (" + GetType().Name + ")";
		}

		public static Object Instantiate(Object original)
		{
			return Engine.Clone(original);
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			Object copy = Engine.Clone(original);
			Transform t = copy is GameObject ? ((GameObject)copy).transform : ((Component)copy).transform;
			t.position = position;
			t.rotation = rotation;
			return copy;
		}

		/// <summary>
		/// The object goes at the end of the frame, as in Unity.
		/// </summary>
		public static void Destroy(Object obj)
		{
			if (!IsNull(obj))
				Engine.s_DestroyQueue.Add(obj);
		}

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target is Component ? ((Component)target).gameObject : target as GameObject;
			// Unity keeps only root objects and warns when given a child. Here a child marks its
			// root instead, so the whole hierarchy above and around it is kept.
			if (go != null)
				go.transform.root.gameObject.m_Keep = true;
		}

		public static Object FindObjectOfType(Type type)
		{
			Object[] found = FindObjectsOfType(type);
			return found.Length > 0 ? found[0] : null;
		}

		public static T FindObjectOfType<T>() where T : Object
		{
			return (T)FindObjectOfType(typeof(T));
		}

		/// <summary>
		/// Returns an array of the asked type, holding the components of active objects.
		/// </summary>
		public static Object[] FindObjectsOfType(Type type)
		{
			List<Object> found = new List<Object>();
			foreach (GameObject go in Engine.s_Objects.ToArray())
			{
				if (!go.activeInHierarchy)
					continue;
				// Only components are gathered, so asking for typeof(GameObject) gives an empty
				// array here, while Unity returns the active GameObjects.
				foreach (Component c in go.m_Components)
				{
					if (type.IsInstanceOfType(c) && !c.m_Destroyed)
						found.Add(c);
				}
			}
			Object[] result = (Object[])Array.CreateInstance(type, found.Count);
			for (int i = 0; i < found.Count; i++)
				result.SetValue(found[i], i);
			return result;
		}
	}

	public sealed class GameObject : Object
	{
		internal List<Component> m_Components = new List<Component>();
		internal Transform m_Transform;
		internal bool m_ActiveSelf = true;
		// A prefab template, or a copy still being built: never live, never active.
		internal bool m_Template;
		// Kept across scene loads (DontDestroyOnLoad).
		internal bool m_Keep;
		string m_Tag = "Untagged";

		public int layer;

		public GameObject() : this("New Game Object")
		{
		}

		public GameObject(string name)
		{
			m_Name = name;
			Attach(new Transform());
			Engine.s_Objects.Add(this);
		}

		public string tag
		{
			get { return m_Tag; }
			// Any string is accepted here, whereas Unity throws when the tag is not defined in the
			// project's tag list.
			set { m_Tag = value; }
		}

		public Transform transform { get { return m_Transform; } }

		public GameObject gameObject { get { return this; } }

		public bool activeSelf { get { return m_ActiveSelf; } }

		public bool activeInHierarchy
		{
			get
			{
				GameObject go = this;
				while (true)
				{
					if (!go.m_ActiveSelf || go.m_Template || go.m_Destroyed)
						return false;
					Transform parent = go.m_Transform.m_Parent;
					if (parent == null)
						return true;
					go = parent.m_GameObject;
				}
			}
		}

		public bool CompareTag(string tag)
		{
			return m_Tag == tag;
		}

		/// <summary>
		/// Finds an active object by name.
		/// </summary>
		public static GameObject Find(string name)
		{
			foreach (GameObject go in Engine.s_Objects)
			{
				// The name is matched whole here, so "Canvas/Panel" finds nothing, whereas Unity
				// treats a name containing '/' as a path down the hierarchy.
				if (go.m_Name == name && go.activeInHierarchy)
					return go;
			}
			return null;
		}

		public void SetActive(bool value)
		{
			if (m_ActiveSelf == value || m_Destroyed)
				return;
			List<GameObject> tree = Tree();
			bool[] before = new bool[tree.Count];
			for (int i = 0; i < tree.Count; i++)
				before[i] = tree[i].activeInHierarchy;
			m_ActiveSelf = value;
			ActiveChanged(tree, before);
		}

		internal static void ActiveChanged(List<GameObject> tree, bool[] before)
		{
			for (int i = 0; i < tree.Count; i++)
			{
				bool now = tree[i].activeInHierarchy;
				if (now && !before[i])
					tree[i].Activated();
				else if (!now && before[i])
					tree[i].Deactivated();
			}
		}

		/// <summary>
		/// This object and all below it, parents first.
		/// </summary>
		internal List<GameObject> Tree()
		{
			List<GameObject> list = new List<GameObject>();
			list.Add(this);
			for (int i = 0; i < list.Count; i++)
			{
				foreach (Transform child in list[i].m_Transform.m_Children)
					list.Add(child.m_GameObject);
			}
			return list;
		}

		void Activated()
		{
			foreach (Component c in m_Components.ToArray())
			{
				if (c.m_Destroyed || !activeInHierarchy)
					continue;
				c.Activated();
			}
		}

		internal void Deactivated()
		{
			foreach (Component c in m_Components.ToArray())
			{
				Behaviour b = c as Behaviour;
				if (!c.m_Destroyed && (b == null || b.m_Enabled))
					c.Disabled();
			}
			Engine.StopCoroutines(this);
		}

		internal void Attach(Component c)
		{
			c.m_GameObject = this;
			if (c is Transform)
				m_Transform = (Transform)c;
			m_Components.Add(c);
			c.Attached();
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		public Component AddComponent(Type type)
		{
			// A UI component turns the object's Transform into a RectTransform.
			if (typeof(UnityEngine.UI.Graphic).IsAssignableFrom(type) || typeof(UnityEngine.UI.Selectable).IsAssignableFrom(type))
				m_Transform.MakeRect();
			Component c = (Component)Activator.CreateInstance(type, true);
			Attach(c);
			if (activeInHierarchy)
				c.Activated();
			return c;
		}

		public T GetComponent<T>()
		{
			foreach (Component c in m_Components)
			{
				if (c is T && !c.m_Destroyed)
					return (T)(object)c;
			}
			return default(T);
		}

		public Component GetComponent(Type type)
		{
			foreach (Component c in m_Components)
			{
				if (type.IsInstanceOfType(c) && !c.m_Destroyed)
					return c;
			}
			return null;
		}

		public T[] GetComponents<T>()
		{
			List<T> list = new List<T>();
			foreach (Component c in m_Components)
			{
				if (c is T && !c.m_Destroyed)
					list.Add((T)(object)c);
			}
			return list.ToArray();
		}

		/// <summary>
		/// This object first, then its active children, depth first.
		/// </summary>
		public T GetComponentInChildren<T>()
		{
			// Tree lists every child before any grandchild. With children A and B and a grandchild
			// A1 under A, the order is self, A, B, A1, so a match on B wins over one on A1. Unity
			// searches depth first and would reach A1 first.
			foreach (GameObject go in Tree())
			{
				if (go != this && !go.activeInHierarchy)
					continue;
				T found = go.GetComponent<T>();
				if (found != null)
					return found;
			}
			return default(T);
		}
	}

	public class Component : Object
	{
		[NonSerialized] internal GameObject m_GameObject;

		public GameObject gameObject { get { return m_GameObject; } }

		public Transform transform { get { return m_GameObject.m_Transform; } }

		public override string name
		{
			get { return m_GameObject.name; }
			set { m_GameObject.name = value; }
		}

		public bool CompareTag(string tag) { return m_GameObject.CompareTag(tag); }
		public T GetComponent<T>() { return m_GameObject.GetComponent<T>(); }
		public Component GetComponent(Type type) { return m_GameObject.GetComponent(type); }
		public T[] GetComponents<T>() { return m_GameObject.GetComponents<T>(); }
		public T GetComponentInChildren<T>() { return m_GameObject.GetComponentInChildren<T>(); }

		// Engine hooks: added to an object, became active and enabled, stopped being so, destroyed.
		internal virtual void Attached() { }
		internal virtual void Activated() { Enabled(); }
		internal virtual void Enabled() { }
		internal virtual void Disabled() { }
		internal virtual void Detached() { }
	}

	public class Behaviour : Component
	{
		internal bool m_Enabled = true;

		public bool enabled
		{
			get { return m_Enabled; }
			set
			{
				if (m_Enabled == value)
					return;
				m_Enabled = value;
				if (m_GameObject != null && m_GameObject.activeInHierarchy)
				{
					if (value)
						Enabled();
					else
						Disabled();
				}
			}
		}

		public bool isActiveAndEnabled { get { return m_Enabled && m_GameObject.activeInHierarchy; } }

		internal override void Activated()
		{
			if (m_Enabled)
				Enabled();
		}
	}

	public class MonoBehaviour : Behaviour
	{
		[NonSerialized] internal bool m_Awoken;
		[NonSerialized] internal bool m_Started;
		[NonSerialized] internal Messages m_Messages;

		internal override void Attached()
		{
			m_Messages = Messages.Of(GetType());
			Engine.s_Behaviours.Add(this);
		}

		internal override void Activated()
		{
			if (!m_Awoken)
			{
				m_Awoken = true;
				Engine.Call(this, m_Messages.Awake);
			}
			if (m_Enabled && !m_Destroyed && m_GameObject.activeInHierarchy)
				Enabled();
		}

		internal override void Enabled()
		{
			Engine.Call(this, m_Messages.OnEnable);
		}

		internal override void Disabled()
		{
			Engine.Call(this, m_Messages.OnDisable);
		}

		/// <summary>
		/// Runs the routine to its first yield at once; an inactive object starts nothing.
		/// </summary>
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			if (!m_GameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
				return null;
			}
			return Engine.StartCoroutine(this, routine);
		}

		public void StopAllCoroutines()
		{
			foreach (Coroutine c in Engine.s_Coroutines)
			{
				if (c.m_Owner == this)
					c.m_Done = true;
			}
		}
	}

	public class YieldInstruction
	{
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float m_Seconds;

		public WaitForSeconds(float seconds)
		{
			m_Seconds = seconds;
		}
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour m_Owner;
		internal IEnumerator m_Routine;
		internal double m_WaitUntil;
		internal int m_LastFrame;
		internal bool m_Done;
	}

	/// <summary>
	/// Position, z rotation and scale, kept local to the parent. Rotation about x and y is not
	/// modelled: this is a 2D game.
	/// </summary>
	public class Transform : Component, IEnumerable
	{
		internal Vector3 m_LocalPosition;
		internal float m_LocalAngle;
		internal Vector3 m_LocalScale = Vector3.one;
		[NonSerialized] internal Transform m_Parent;
		[NonSerialized] internal List<Transform> m_Children = new List<Transform>();

		public Vector3 localPosition
		{
			get { return m_LocalPosition; }
			set { m_LocalPosition = value; }
		}

		public Vector3 localScale
		{
			get { return m_LocalScale; }
			set { m_LocalScale = value; }
		}

		public Vector3 lossyScale
		{
			get { return m_Parent == null ? m_LocalScale : Vector3.Scale(m_Parent.lossyScale, m_LocalScale); }
		}

		float WorldAngle
		{
			get { return m_Parent == null ? m_LocalAngle : m_Parent.WorldAngle + m_LocalAngle; }
		}

		public Vector3 position
		{
			get { return m_Parent == null ? m_LocalPosition : m_Parent.TransformPoint(m_LocalPosition); }
			set { m_LocalPosition = m_Parent == null ? value : m_Parent.InverseTransformPoint(value); }
		}

		public Vector3 eulerAngles
		{
			get { return new Vector3(0f, 0f, WorldAngle); }
			set { m_LocalAngle = value.z - (m_Parent == null ? 0f : m_Parent.WorldAngle); }
		}

		public Quaternion rotation
		{
			get { return Quaternion.Euler(0f, 0f, WorldAngle); }
			set { eulerAngles = value.eulerAngles; }
		}

		public Vector3 up { get { return Rotate(new Vector3(0f, 1f, 0f), WorldAngle); } }

		public Vector3 right { get { return Rotate(new Vector3(1f, 0f, 0f), WorldAngle); } }

		public Transform parent
		{
			get { return m_Parent; }
			set { SetParent(value, true); }
		}

		public Transform root { get { return m_Parent == null ? this : m_Parent.root; } }

		public IEnumerator GetEnumerator() { return m_Children.ToArray().GetEnumerator(); }

		static Vector3 Rotate(Vector3 v, float degrees)
		{
			float r = degrees * Mathf.Deg2Rad;
			float c = Mathf.Cos(r);
			float s = Mathf.Sin(r);
			return new Vector3(v.x * c - v.y * s, v.x * s + v.y * c, v.z);
		}

		static float SafeDivide(float a, float b)
		{
			return b == 0f ? 0f : a / b;
		}

		Vector3 TransformPoint(Vector3 point)
		{
			return position + Rotate(Vector3.Scale(lossyScale, point), WorldAngle);
		}

		Vector3 InverseTransformPoint(Vector3 point)
		{
			Vector3 v = Rotate(point - position, -WorldAngle);
			Vector3 s = lossyScale;
			return new Vector3(SafeDivide(v.x, s.x), SafeDivide(v.y, s.y), SafeDivide(v.z, s.z));
		}

		public void SetParent(Transform parent, bool worldPositionStays)
		{
			if (parent == m_Parent)
				return;
			Vector3 world = position;
			float angle = WorldAngle;
			Vector3 scale = lossyScale;
			List<GameObject> tree = m_GameObject.Tree();
			bool[] before = new bool[tree.Count];
			for (int i = 0; i < tree.Count; i++)
				before[i] = tree[i].activeInHierarchy;
			if (m_Parent != null)
				m_Parent.m_Children.Remove(this);
			m_Parent = parent;
			if (parent != null)
				parent.m_Children.Add(this);
			if (worldPositionStays)
			{
				position = world;
				eulerAngles = new Vector3(0f, 0f, angle);
				Vector3 parentScale = parent == null ? Vector3.one : parent.lossyScale;
				m_LocalScale = new Vector3(SafeDivide(scale.x, parentScale.x), SafeDivide(scale.y, parentScale.y), SafeDivide(scale.z, parentScale.z));
			}
			GameObject.ActiveChanged(tree, before);
		}

		public void Translate(Vector3 translation)
		{
			position = position + Rotate(translation, WorldAngle);
		}

		public void Translate(float x, float y, float z)
		{
			Translate(new Vector3(x, y, z));
		}

		public void Rotate(Vector3 eulers)
		{
			// The x and y of eulers are ignored here, whereas Unity would rotate about those axes
			// too.
			m_LocalAngle += eulers.z;
		}

		/// <summary>
		/// Swaps this Transform for a RectTransform holding the same place in the hierarchy.
		/// </summary>
		internal void MakeRect()
		{
			if (this is RectTransform)
				return;
			RectTransform rect = new RectTransform();
			rect.m_LocalPosition = m_LocalPosition;
			rect.m_LocalAngle = m_LocalAngle;
			rect.m_LocalScale = m_LocalScale;
			rect.m_Parent = m_Parent;
			rect.m_Children = m_Children;
			foreach (Transform child in m_Children)
				child.m_Parent = rect;
			if (m_Parent != null)
				m_Parent.m_Children[m_Parent.m_Children.IndexOf(this)] = rect;
			GameObject go = m_GameObject;
			rect.m_GameObject = go;
			go.m_Components[go.m_Components.IndexOf(this)] = rect;
			go.m_Transform = rect;
			m_Destroyed = true;
		}
	}

	/// <summary>
	/// UI transform: anchoredPosition is the local x and y.
	/// </summary>
	public sealed class RectTransform : Transform
	{
		public Vector2 sizeDelta;

		public Vector2 anchoredPosition
		{
			get { return new Vector2(m_LocalPosition.x, m_LocalPosition.y); }
			set { m_LocalPosition = new Vector3(value.x, value.y, m_LocalPosition.z); }
		}
	}
}
