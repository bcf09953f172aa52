// Stand-in for the Unity engine (UnityEngine): Object, GameObject, Component, Behaviour, MonoBehaviour
// and the engine's script attributes. It keeps the objects' state and runs the Unity messages
// (Awake, OnEnable, Start, Update, LateUpdate, OnDisable, OnDestroy) through Player; nothing is drawn.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		string objectName = "";

		public virtual string name { get { return objectName; } set { objectName = value; } }

		public static bool operator ==(Object a, Object b)
		{
			bool aNull = ReferenceEquals(a, null) || a.destroyed;
			bool bNull = ReferenceEquals(b, null) || b.destroyed;
			if (aNull || bNull) return aNull && bNull;
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }

		public static implicit operator bool(Object o) { return o != null; }

		public override bool Equals(object other) { return other is Object o ? this == o : other == null && destroyed; }

		public override int GetHashCode() { return base.GetHashCode(); }

		/// <summary>
		/// Gives only the name; Unity's ToString adds the type in parentheses after the name.
		/// </summary>
		public override string ToString() { return name; }

		// A deep copy of the object's hierarchy: components get the public and [SerializeField]
		// fields of the original, with references inside the copy pointing at the copy.
		public static Object Instantiate(Object original)
		{
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			var map = new Dictionary<Object, Object>();
			GameObject copy = CopyTree(source, map);
			copy.transform.position = source.transform.position;
			copy.transform.localScale = source.transform.localScale;
			copy.transform.localEulerAngles = source.transform.localEulerAngles;
			foreach (var pair in map)
			{
				if (pair.Key is Component && !(pair.Key is Transform)) CopyFields(pair.Key, pair.Value, map);
			}
			copy.name = source.name + "(Clone)";
			copy.Awaken();
			return original is GameObject ? copy : map[original];
		}

		static GameObject CopyTree(GameObject source, Dictionary<Object, Object> map)
		{
			var copy = new GameObject(source.name);
			copy.tag = source.tag;
			copy.layer = source.layer;
			copy.activeSelf = source.activeSelf;
			map[source] = copy;
			map[source.transform] = copy.transform;
			copy.transform.localPosition = source.transform.localPosition;
			copy.transform.localScale = source.transform.localScale;
			copy.transform.localEulerAngles = source.transform.localEulerAngles;
			foreach (Component component in source.components)
			{
				if (component is Transform) continue;
				var made = (Component)Activator.CreateInstance(component.GetType(), true);
				made.gameObject = copy;
				if (component is Behaviour b) ((Behaviour)made).enabledSelf = b.enabledSelf;
				copy.components.Add(made);
				map[component] = made;
			}
			foreach (Transform child in source.transform.children.ToList())
			{
				GameObject childCopy = CopyTree(child.gameObject, map);
				childCopy.transform.SetParentLocal(copy.transform, false);
			}
			return copy;
		}

		static void CopyFields(Object from, Object to, Dictionary<Object, Object> map)
		{
			for (Type type = from.GetType(); type != typeof(Component) && type != null; type = type.BaseType)
			{
				foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (!field.IsPublic && field.GetCustomAttribute<SerializeField>() == null) continue;
					if (field.Attributes.HasFlag(FieldAttributes.NotSerialized) || field.IsInitOnly) continue;
					field.SetValue(to, CopyValue(field.GetValue(from), map));
				}
			}
		}

		static object CopyValue(object value, Dictionary<Object, Object> map)
		{
			if (value is Object o) return o != null && map.TryGetValue(o, out Object mapped) ? mapped : value;
			if (value is Delegate d && d.Target is Object target && map.TryGetValue(target, out Object copyTarget)) return Delegate.CreateDelegate(d.GetType(), copyTarget, d.Method);	// a wired call (NGUI's EventDelegate), to the copy
			if (value is Array array)
			{
				var copy = (Array)array.Clone();
				for (int i = 0; i < copy.Length; i++) copy.SetValue(CopyValue(array.GetValue(i), map), i);
				return copy;
			}
			if (value is IList list && value.GetType().IsGenericType)
			{
				var copy = (IList)Activator.CreateInstance(value.GetType());
				foreach (object item in list) copy.Add(CopyValue(item, map));
				return copy;
			}
			// Other values, including instances of plain serializable classes, are shared by the
			// original and the copy. Unity's Instantiate gives the copy its own instances of such
			// classes.
			return value;
		}

		public static void Destroy(Object obj) { Destroy(obj, 0f); }

		public static void Destroy(Object obj, float t)
		{
			if (obj != null) Player.ScheduleDestroy(obj, t);
		}

		public static void DestroyImmediate(Object obj)
		{
			if (obj != null) obj.DestroyNow();
		}

		internal virtual void DestroyNow() { destroyed = true; }

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? (target as Component)?.gameObject;
			if (go != null) go.transform.root.gameObject.keepOnLoad = true;
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool keepOnLoad;
		internal bool isAsset;
		bool active = true;

		/// <summary>
		/// Any string is accepted as a tag here, unlike Unity, which throws when a tag that is not
		/// defined in the project is set.
		/// </summary>
		public string tag = "Untagged";
		public int layer;
		public Transform transform { get; private set; }
		public GameObject gameObject { get { return this; } }

		public GameObject(string name)
		{
			this.name = name;
			isAsset = Player.BuildingAssets;
			transform = new Transform { gameObject = this };
			components.Add(transform);
			Player.objects.Add(this);
		}

		public bool activeSelf { get { return active; } internal set { active = value; } }

		internal bool activeInHierarchy
		{
			get
			{
				if (destroyed || isAsset || !active) return false;
				return transform.parent == null || transform.parent.gameObject.activeInHierarchy;
			}
		}

		public void SetActive(bool value)
		{
			if (active == value) return;
			var before = transform.SelfAndDescendants().Where(t => t.gameObject.activeInHierarchy).ToList();
			active = value;
			if (value)
			{
				Awaken();
			}
			else
			{
				foreach (Transform t in before) t.gameObject.Disable();
			}
		}

		// Runs Awake and OnEnable on the components of the tree that are now active and have not had them.
		internal void Awaken()
		{
			foreach (Transform t in transform.SelfAndDescendants().ToList())
			{
				if (!t.gameObject.activeInHierarchy) continue;
				foreach (Component c in t.gameObject.components.ToList())
				{
					if (c is Behaviour b) b.Wake();
				}
			}
		}

		void Disable()
		{
			foreach (Component c in components.ToList())
			{
				if (c is Behaviour b) b.Sleep();
				if (c is MonoBehaviour m) m.StopAllCoroutines();
			}
		}

		public T AddComponent<T>() where T : Component
		{
			T component = (T)Activator.CreateInstance(typeof(T), true);
			component.gameObject = this;
			components.Add(component);
			if (component is Behaviour b && activeInHierarchy) b.Wake();
			return component;
		}

		public T GetComponent<T>() { return transform.GetComponent<T>(); }

		public T[] GetComponents<T>() { return components.Where(c => !c.destroyed).OfType<T>().ToArray(); }

		public T GetComponentInChildren<T>() { return transform.GetComponentInChildren<T>(); }

		public T[] GetComponentsInChildren<T>() { return transform.GetComponentsInChildren<T>(); }

		public T GetComponentInParent<T>() { return transform.GetComponentInParent<T>(); }

		/// <summary>
		/// A message that no component receives is dropped silently here. Unity's SendMessage logs
		/// an error for it, as SendMessageUpwards below does.
		/// </summary>
		public void SendMessage(string methodName) { Send(methodName, null, false); }

		public void SendMessage(string methodName, object value) { Send(methodName, value, true); }

		internal bool Send(string methodName, object value, bool withValue)
		{
			bool received = false;
			foreach (MonoBehaviour m in components.OfType<MonoBehaviour>().ToList())
			{
				received |= m.Receive(methodName, value, withValue);
			}
			return received;
		}

		public static GameObject Find(string name)
		{
			string[] parts = name.Split('/');
			bool fromRoot = name.StartsWith("/");
			if (fromRoot) parts = parts.Skip(1).ToArray();
			foreach (GameObject go in Player.SceneObjects())
			{
				if (!go.activeInHierarchy) continue;
				Transform t = go.transform;
				int i = parts.Length - 1;
				while (i >= 0 && t != null && t.name == parts[i])
				{
					t = t.parent;
					i--;
				}
				if (i < 0 && (!fromRoot || t == null)) return go;
			}
			return null;
		}

		public static GameObject FindGameObjectWithTag(string tag)
		{
			return Player.SceneObjects().FirstOrDefault(go => go.activeInHierarchy && go.tag == tag);
		}

		internal override void DestroyNow()
		{
			if (destroyed) return;
						foreach (Transform child in transform.children.ToList()) child.gameObject.DestroyNow();
			foreach (Component c in components.ToList())
			{
				if (c is Behaviour b && b.awake)
				{
					b.Sleep();
					b.Send("OnDestroy");
				}
				if (c is MonoBehaviour m) m.StopAllCoroutines();
				c.destroyed = true;
			}
			transform.SetParentLocal(null, false);
			destroyed = true;
			Player.objects.Remove(this);
		}
	}

	public class Component : Object
	{
		internal GameObject owner;

		public GameObject gameObject { get { return owner; } internal set { owner = value; } }
		public virtual Transform transform { get { return owner.transform; } }
		public override string name { get { return owner.name; } set { owner.name = value; } }

		public Camera camera { get { return GetComponent<Camera>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }

		public T GetComponent<T>() { return owner.GetComponents<T>().FirstOrDefault(); }

		public Component GetComponentInChildren(Type t)
		{
			return transform.SelfAndDescendants().Where(x => x.gameObject.activeInHierarchy)
				.SelectMany(x => x.gameObject.components).FirstOrDefault(c => !c.destroyed && t.IsInstanceOfType(c));
		}

		public T GetComponentInChildren<T>()
		{
			return transform.SelfAndDescendants().Where(x => x.gameObject.activeInHierarchy)
				.SelectMany(x => x.gameObject.GetComponents<T>()).FirstOrDefault();
		}

		public T[] GetComponentsInChildren<T>()
		{
			return transform.SelfAndDescendants().Where(x => x.gameObject.activeInHierarchy)
				.SelectMany(x => x.gameObject.GetComponents<T>()).ToArray();
		}

		public T GetComponentInParent<T>()
		{
			for (Transform t = transform; t != null; t = t.parent)
			{
				T found = t.gameObject.GetComponent<T>();
				if (found != null) return found;
			}
			return default(T);
		}

		public void SendMessageUpwards(string methodName) { SendUpwards(methodName, null, false); }

		public void SendMessageUpwards(string methodName, object value) { SendUpwards(methodName, value, true); }

		void SendUpwards(string methodName, object value, bool withValue)
		{
			bool received = false;
			for (Transform t = transform; t != null; t = t.parent) received |= t.gameObject.Send(methodName, value, withValue);
			if (!received) Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		internal override void DestroyNow()
		{
			if (destroyed) return;
			if (this is Behaviour b && b.awake)
			{
				b.Sleep();
				b.Send("OnDestroy");
			}
			if (this is MonoBehaviour m) m.StopAllCoroutines();
			destroyed = true;
			owner.components.Remove(this);
		}
	}

	public class Behaviour : Component
	{
		internal bool enabledSelf = true;
		internal bool awake;
		internal bool started;
		internal bool live;

		public bool enabled
		{
			get { return enabledSelf; }
			set
			{
				enabledSelf = value;
				if (!value) Sleep();
				else if (awake && owner.activeInHierarchy) Wake();
			}
		}

		internal void Wake()
		{
			if (destroyed) return;
			if (!awake)
			{
				awake = true;
				Send("Awake");
			}
			if (enabledSelf && !live && !destroyed)
			{
				live = true;
				Send("OnEnable");
			}
		}

		internal void Sleep()
		{
			if (!live) return;
			live = false;
			Send("OnDisable");
		}

		internal void Send(string message)
		{
			MethodInfo method = Player.FindMethod(GetType(), message, 0);
			if (method == null) return;
			object result = Player.Invoke(method, this, null);
			if (result is IEnumerator routine && this is MonoBehaviour m) m.StartCoroutine(routine);
		}
	}

	public class MonoBehaviour : Behaviour
	{
		public Coroutine StartCoroutine(IEnumerator routine) { return Player.Start(this, routine, null); }

		public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }

		public Coroutine StartCoroutine(string methodName, object value)
		{
			MethodInfo method = Player.FindMethod(GetType(), methodName, value == null ? 0 : 1)
				?? Player.FindMethod(GetType(), methodName, 1);
			object[] args = method.GetParameters().Length == 0 ? null : new[] { value };
			return Player.Start(this, (IEnumerator)method.Invoke(this, args), methodName);
		}

		public void StopCoroutine(string methodName)
		{
			foreach (Coroutine c in Player.coroutines.Where(c => c.owner == this && c.methodName == methodName)) c.done = true;
		}

		/// <summary>
		/// This is internal here, so scripts cannot call it; in Unity, StopAllCoroutines is public.
		/// </summary>
		internal void StopAllCoroutines()
		{
			foreach (Coroutine c in Player.coroutines.Where(c => c.owner == this)) c.done = true;
		}

		public static void print(object message) { Debug.Log(message); }

		internal bool Receive(string methodName, object value, bool withValue)
		{
			MethodInfo method = (withValue ? Player.FindMethod(GetType(), methodName, 1) : null) ?? Player.FindMethod(GetType(), methodName, 0);
			if (method == null) return false;
			object result = Player.Invoke(method, this, method.GetParameters().Length == 0 ? null : new[] { value });
			if (result is IEnumerator routine) StartCoroutine(routine);
			return true;
		}
	}

	public class YieldInstruction { }

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal string methodName;
		internal bool done;
		internal object waitFor;
		internal int resumeFrame;
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float seconds;

		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class SerializeField : Attribute { }

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class HideInInspector : Attribute { }

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class ExecuteInEditMode : Attribute { }

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class AddComponentMenu : Attribute
	{
		public AddComponentMenu(string s) { }
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		/// <summary>
		/// The type is ignored, so AddComponent adds no required component, unlike Unity, which
		/// adds it.
		/// </summary>
		public RequireComponent(Type t) { }
	}
}
