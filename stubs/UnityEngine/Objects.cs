// Stand-in for the game engine (UnityEngine): objects, components and the scene tree, in the plane.
// No engine runs here; Engine.cs runs the frames.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		private string objectName;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		public static implicit operator bool(Object obj) { return obj != null && !obj.destroyed; }

		/// <summary>
		/// The cast means passing a component throws here, while Unity's Instantiate also clones a
		/// component with its object.
		/// </summary>
		public static Object Instantiate(Object original) { return Engine.Clone((GameObject)original); }

		public static void Destroy(Object obj) { Engine.doomed.Add(obj); }

		public static void DontDestroyOnLoad(Object obj)
		{
			GameObject go = obj as GameObject ?? ((Component)obj).gameObject;
			// This keeps the root of whatever tree the object is in, while Unity keeps only root
			// objects.
			go.transform.root.gameObject.kept = true;
		}
	}

	public class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		internal bool live = !Engine.building, kept;
		private bool active = true;
		public Transform transform { get; private set; }

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform { gameObject = this };
			components.Add(transform);
			Engine.roots.Add(this);
		}

		public bool activeSelf { get { return active; } }

		public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		public void SetActive(bool value)
		{
			bool was = activeInHierarchy;
			active = value;
			// Deactivating sends no OnDisable here, unlike Unity.
			if(!was && activeInHierarchy) Engine.Wake(this);
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T { gameObject = this };
			components.Add(component);
			if(live && activeInHierarchy) Engine.WakeOne(component as Behaviour);
			return component;
		}

		public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }

		public Component GetComponent(Type type) { return components.Find(c => type.IsInstanceOfType(c)); }

		public T[] GetComponents<T>() where T : Component { return components.FindAll(c => c is T).ConvertAll(c => (T)c).ToArray(); }

		/// <summary>"/A/B" walks from the roots, a plain name looks anywhere; active objects only.</summary>
		public static GameObject Find(string name)
		{
			foreach(GameObject go in Engine.All())
			{
				if(go.activeInHierarchy && (name.StartsWith("/") ? Engine.PathOf(go) == name : go.name == name)) return go;
			}
			return null;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public Collider collider { get { return GetComponent<Collider>(); } }

		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }

		public Component GetComponent(Type type) { return gameObject.GetComponent(type); }

		internal Component Copy() { return (Component)MemberwiseClone(); }
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
		internal bool awoken, started;

		internal bool isLive { get { return this && enabled && gameObject.live && gameObject.activeInHierarchy; } }
	}

	public class MonoBehaviour : Behaviour
	{
		public static void print(object message) { Debug.Log(message); }

		public void Invoke(string methodName, float time) { Engine.timers.Add(new Engine.Timer { owner = this, method = methodName, at = Time.time + time }); }

		public void CancelInvoke(string methodName) { Engine.timers.RemoveAll(t => t.owner == this && t.method == methodName); }

		public void StartCoroutine(IEnumerator routine) { Engine.Step(new Engine.Timer { owner = this, routine = routine }); }

		public void StartCoroutine_Auto(IEnumerator routine) { StartCoroutine(routine); }
	}

	public class Camera : Behaviour
	{
		public float depth;

		/// <summary>The newest enabled camera, so a loaded scene's camera wins over a kept one.</summary>
		public static Camera main
		{
			get
			{
				// Unlike Unity, there is no check for the MainCamera tag.
				Camera found = null;
				foreach(GameObject go in Engine.All())
				{
					Camera camera = go.GetComponent<Camera>();
					if(camera && camera.isLive) found = camera;
				}
				return found;
			}
		}
	}

	public class Collider : Component
	{
	}

	public class SphereCollider : Collider
	{
		public float radius = 0.5f;
	}

	public enum Space { World }

	public class Transform : Component, IEnumerable
	{
		internal List<Transform> children = new List<Transform>();
		private Transform parentTransform;
		private float angle;
		public Vector3 localPosition;

		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				if(parentTransform != null) parentTransform.children.Remove(this); else Engine.roots.Remove(gameObject);
				parentTransform = value;
				if(value != null) value.children.Add(this); else Engine.roots.Add(gameObject);
			}
		}

		public Transform root { get { return parent == null ? this : parent.root; } }

		private float worldAngle { get { return parent == null ? angle : parent.worldAngle + angle; } }

		public Vector3 position
		{
			get { return parent == null ? localPosition : parent.position + Turn(localPosition, parent.worldAngle); }
			set { localPosition = parent == null ? value : Turn(value - parent.position, -parent.worldAngle); }
		}

		public Vector3 localEulerAngles
		{
			get { return new Vector3(0, 0, (angle % 360 + 360) % 360); }
			set { angle = value.z; }
		}

		public Quaternion localRotation
		{
			get { double half = angle * Math.PI / 360; return new Quaternion(0, 0, (float)Math.Sin(half), (float)Math.Cos(half)); }
			set { angle = (float)(Math.Atan2(value.z, value.w) * 360 / Math.PI); }
		}

		public void Translate(Vector3 translation, Space relativeTo) { position = position + translation; }

		/// <summary>
		/// Only the z angle is used; the x and y arguments are ignored.
		/// </summary>
		public void Rotate(float xAngle, float yAngle, float zAngle) { angle += zAngle; }

		/// <summary>
		/// Only direct children are searched by exact name; Unity also accepts a path such as
		/// "a/b".
		/// </summary>
		public Transform Find(string childName) { return children.Find(c => c.gameObject.name == childName); }

		public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }

		private static Vector3 Turn(Vector3 v, float degrees)
		{
			double r = degrees * Math.PI / 180;
			float c = (float)Math.Cos(r), s = (float)Math.Sin(r);
			return new Vector3(v.x * c - v.y * s, v.x * s + v.y * c, v.z);
		}
	}
}
