// Stand-in for the game engine (not the engine itself): game objects and their components, with
// the old API's per-object active flag, component look-ups and SendMessage/BroadcastMessage.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		internal bool m_Active = true;
		internal bool kept;
		internal bool asset;
		public string tag = "Untagged";

		public GameObject(string name) : this(name, new Type[0]) { }
		public GameObject(string name, params Type[] types)
		{
			this.name = name;
			AddComponent(typeof(Transform));
			Scene.Join(this);
			foreach (Type t in types) AddComponent(t);
		}
		internal GameObject(bool bare) { }

		public GameObject gameObject { get { return this; } }
		public Transform transform { get { return (Transform)components[0]; } }
		public Renderer renderer { get { return (Renderer)GetComponent(typeof(Renderer)); } }
		public Collider collider { get { return (Collider)GetComponent(typeof(Collider)); } }
		public Camera camera { get { return (Camera)GetComponent(typeof(Camera)); } }

		public bool active
		{
			get { return m_Active; }
			set
			{
				if (m_Active == value) return;
				m_Active = value;
				Scene.ActiveChanged(this);
			}
		}

		public void SetActiveRecursively(bool state)
		{
			active = state;
			foreach (Transform child in transform.children.ToArray())
				child.gameObject.SetActiveRecursively(state);
		}

		public Component AddComponent(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type, true);
			c.Attach(this);
			Scene.Added(c);
			return c;
		}

		public Component GetComponent(Type type)
		{
			foreach (Component c in components)
				if (type.IsInstanceOfType(c)) return c;
			return null;
		}

		public Component GetComponent(string type)
		{
			foreach (Component c in components)
				for (Type t = c.GetType(); t != null; t = t.BaseType)
					if (t.Name == type) return c;
			return null;
		}

		public Component[] GetComponents(Type type)
		{
			return components.FindAll(c => type.IsInstanceOfType(c)).ToArray();
		}

		public Component GetComponentInChildren(Type type)
		{
			Component[] all = GetComponentsInChildren(type);
			return all.Length > 0 ? all[0] : null;
		}

		// Active objects only, self included.
		public Component[] GetComponentsInChildren(Type type)
		{
			List<Component> found = new List<Component>();
			Collect(type, found);
			return found.ToArray();
		}
		public T[] GetComponentsInChildren<T>() where T : Component
		{
			return Array.ConvertAll(GetComponentsInChildren(typeof(T)), c => (T)c);
		}

		void Collect(Type type, List<Component> found)
		{
			if (m_Active)
				foreach (Component c in components)
					if (type.IsInstanceOfType(c)) found.Add(c);
			foreach (Transform child in transform.children)
				child.gameObject.Collect(type, found);
		}

		// Any visibility, on every component; no receiver is not an error.
		public void SendMessage(string methodName, object value)
		{
			// Unity's SendMessage with the default RequireReceiver option logs an error when no
			// component has the method; this stub stays silent, for BroadcastMessage too.
			foreach (Component c in components.ToArray())
				if (c is MonoBehaviour mb) Scene.Call(mb, methodName, value);
		}

		public void BroadcastMessage(string methodName, object value)
		{
			if (!m_Active) return;
			SendMessage(methodName, value);
			foreach (Transform child in transform.children.ToArray())
				child.gameObject.BroadcastMessage(methodName, value);
		}

		public static GameObject Find(string name)
		{
			// Only the name is compared here; Unity reads a name containing '/' as a path through
			// the hierarchy.
			foreach (GameObject go in Scene.objects)
				if (go.m_Active && !go.destroyed && go.name == name) return go;
			return null;
		}
	}

	public class Component : Object
	{
		GameObject m_GameObject;

		internal virtual void Attach(GameObject go)
		{
			m_GameObject = go;
			go.components.Add(this);
		}

		internal virtual void Cloned(Component source) { }

		public GameObject gameObject { get { return m_GameObject; } }
		public Transform transform { get { return m_GameObject.transform; } }
		public override string name { get { return m_GameObject.name; } set { m_GameObject.name = value; } }
		public string tag { get { return m_GameObject.tag; } set { m_GameObject.tag = value; } }
		public Renderer renderer { get { return m_GameObject.renderer; } }
		public Collider collider { get { return m_GameObject.collider; } }
		public Camera camera { get { return m_GameObject.camera; } }

		public Component GetComponent(Type type) { return m_GameObject.GetComponent(type); }
		public Component GetComponent(string type) { return m_GameObject.GetComponent(type); }
		public Component[] GetComponents(Type type) { return m_GameObject.GetComponents(type); }
		public Component GetComponentInChildren(Type type) { return m_GameObject.GetComponentInChildren(type); }
		public Component[] GetComponentsInChildren(Type type) { return m_GameObject.GetComponentsInChildren(type); }
		public T[] GetComponentsInChildren<T>() where T : Component { return m_GameObject.GetComponentsInChildren<T>(); }
		public void SendMessage(string methodName) { m_GameObject.SendMessage(methodName, null); }
		public void BroadcastMessage(string methodName, object value) { m_GameObject.BroadcastMessage(methodName, value); }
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
				Scene.EnabledChanged(this);
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		[NonSerialized]
		internal bool awoken, started, enabledCalled;

		public static void print(object message) { Debug.Log(message); }

		public void Invoke(string methodName, float time) { Scene.AddInvoke(this, methodName, time); }
		public void CancelInvoke() { Scene.CancelInvoke(this); }
		public void CancelInvoke(string methodName) { Scene.CancelInvoke(this, methodName); }
	}
}
