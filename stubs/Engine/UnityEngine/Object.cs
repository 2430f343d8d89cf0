// Stands in for UnityEngine's Object, Component, Behaviour, MonoBehaviour, GameObject and Transform; written from the game's callers.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		internal bool m_Destroyed;
		string m_Name = "";
		public virtual string name { get { return m_Name; } set { m_Name = value; } }

		static bool Dead(Object o) { return (object)o == null || o.m_Destroyed; }
		public static implicit operator bool(Object o) { return !Dead(o); }
		public static bool operator ==(Object a, Object b) { return Dead(a) || Dead(b) ? Dead(a) && Dead(b) : ReferenceEquals(a, b); }
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object o) { return o is Object ob ? this == ob : o == null && m_Destroyed; }
		public override int GetHashCode() { return base.GetHashCode(); }
		public override string ToString() { return name; }

		public static void Destroy(Object obj) { Scene.Destroy(obj); }
		/// <summary>
		/// Does nothing in this stub; Unity keeps the object alive through scene loads.
		/// </summary>
		public static void DontDestroyOnLoad(Object obj) { }
		public static Object Instantiate(Object original) { return Scene.Clone(original); }
		public static Object FindObjectOfType(Type type) { Object[] a = FindObjectsOfType(type); return a.Length > 0 ? a[0] : null; }
		public static Object[] FindObjectsOfType(Type type)
		{
			List<Object> found = new List<Object>();
			foreach (GameObject go in Scene.s_Objects)
				if (go.activeInHierarchy)
					foreach (Component c in go.m_Components)
						if (type.IsInstanceOfType(c)) found.Add(c);
			Array a = Array.CreateInstance(type, found.Count);
			for (int i = 0; i < found.Count; i++) a.SetValue(found[i], i);
			return (Object[])a;
		}
	}

	public class Component : Object
	{
		internal GameObject m_GO;
		internal bool m_Awoken, m_Started, m_EnableSent;
		public GameObject gameObject { get { return m_GO; } }
		public Transform transform { get { return m_GO == null ? null : m_GO.transform; } }
		public override string name { get { return m_GO == null ? base.name : m_GO.name; } set { if (m_GO == null) base.name = value; else m_GO.name = value; } }
		internal bool Live { get { return m_GO != null && m_GO.activeInHierarchy && (!(this is Behaviour b) || b.enabled); } }
		public T GetComponent<T>() { return m_GO.GetComponent<T>(); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) { return m_GO.GetComponentsInChildren<T>(includeInactive); }
		internal virtual void Cloned() { }
	}

	public class Behaviour : Component
	{
		bool m_Enabled = true;
		public bool enabled
		{
			get { return m_Enabled; }
			set
			{
				if (m_Enabled == value) return;
				m_Enabled = value;
				if (m_GO != null && m_GO.activeInHierarchy) { if (value) Scene.Enable(this); else Scene.Disable(this); }
			}
		}
		public bool isActiveAndEnabled { get { return Live; } }
	}

	public class MonoBehaviour : Behaviour
	{
		public Coroutine StartCoroutine(IEnumerator routine) { return Scene.StartRoutine(this, routine); }
		public void StopAllCoroutines() { Scene.s_Routines.RemoveAll(r => r.m_Owner == this); }
	}

	public sealed class GameObject : Object
	{
		internal List<Component> m_Components = new List<Component>();
		internal bool m_ActiveSelf = true, m_Asset;
		public int layer;
		public Transform transform { get; private set; }
		public GameObject gameObject { get { return this; } }
		public GameObject() : this("New Game Object") { }
		public GameObject(string name) : this(name, false) { }
		internal GameObject(string name, bool asset)
		{
			this.name = name;
			m_Asset = asset;
			transform = new Transform();
			transform.m_GO = this;
			m_Components.Add(transform);
			if (!asset) Scene.s_Objects.Add(this);
		}

		public bool activeSelf { get { return m_ActiveSelf; } }
		public bool activeInHierarchy
		{
			get
			{
				if (!m_ActiveSelf || m_Destroyed) return false;
				Transform p = transform.m_Parent;
				return p == null ? !m_Asset : p.m_GO.activeInHierarchy;
			}
		}
		public void SetActive(bool value)
		{
			if (m_ActiveSelf == value) return;
			Scene.ChangeActivity(this, () => m_ActiveSelf = value);
		}
		public Animation animation { get { return GetComponent<Animation>(); } }

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type type)
		{
			foreach (RequireComponent rc in type.GetCustomAttributes(typeof(RequireComponent), true))
				if (GetComponent(rc.m_Type) == null) AddComponent(rc.m_Type);
			Component c = (Component)Activator.CreateInstance(type, true);
			c.m_GO = this;
			m_Components.Add(c);
			if (activeInHierarchy) Scene.Activate(c);
			return c;
		}
		public T GetComponent<T>() { foreach (Component c in m_Components) if (c is T t) return t; return default(T); }
		public Component GetComponent(Type type) { foreach (Component c in m_Components) if (type.IsInstanceOfType(c)) return c; return null; }
		public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			List<T> found = new List<T>();
			foreach (GameObject go in Scene.Tree(this))
				if (includeInactive || go.activeInHierarchy)
					foreach (Component c in go.m_Components) if (c is T t) found.Add(t);
			return found.ToArray();
		}
	}

	public class Transform : Component, IEnumerable
	{
		internal Transform m_Parent;
		internal List<Transform> m_Children = new List<Transform>();
		Vector3 m_Euler, m_LocalEuler;
		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;
		public Vector3 position
		{
			// World position is the parent's position plus the local offset, ignoring the parent's
			// rotation and scale, which Unity applies.
			get { return m_Parent == null ? localPosition : m_Parent.position + localPosition; }
			set { localPosition = m_Parent == null ? value : value - m_Parent.position; }
		}
		/// <summary>
		/// rotation and localRotation are separate fields here, and setting one leaves the other
		/// unchanged; in Unity they follow each other through the parent.
		/// </summary>
		public Quaternion rotation { get { return Quaternion.Euler(m_Euler); } set { m_Euler = value.m_Euler; } }
		public Quaternion localRotation { get { return Quaternion.Euler(m_LocalEuler); } set { m_LocalEuler = value.m_Euler; } }
		/// <summary>
		/// Adds the angles to both stored rotations, unlike Unity, which composes rotations.
		/// </summary>
		public void Rotate(Vector3 eulers) { m_Euler = m_Euler + eulers; m_LocalEuler = m_LocalEuler + eulers; }
		public Transform parent
		{
			get { return m_Parent; }
			set
			{
				Vector3 world = position;
				Scene.ChangeActivity(m_GO, () =>
				{
					if (m_Parent != null) m_Parent.m_Children.Remove(this);
					m_Parent = value;
					if (value != null) value.m_Children.Add(this);
				});
				position = world;
			}
		}
		public int childCount { get { return m_Children.Count; } }
		public IEnumerator GetEnumerator() { return new List<Transform>(m_Children).GetEnumerator(); }
	}
}
