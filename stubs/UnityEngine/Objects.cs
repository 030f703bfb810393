// Stand-in for UnityEngine's object model: Object (with Unity's "destroyed equals null"), GameObject,
// Component, Transform, Behaviour, MonoBehaviour and coroutines. Plain and real: the scene is the list of
// live GameObjects that the host (Host) runs frame by frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		string objectName;
		internal bool destroyed;

		public virtual string name { get => objectName; set => objectName = value; }

		static bool IsNull(Object o) => (object)o == null || o.destroyed;
		public static implicit operator bool(Object o) => !IsNull(o);
		public static bool operator ==(Object a, Object b) => IsNull(a) || IsNull(b) ? IsNull(a) && IsNull(b) : ReferenceEquals(a, b);
		public static bool operator !=(Object a, Object b) => !(a == b);
		public override bool Equals(object o) => o is Object u ? this == u : o == null && IsNull(this);
		public override int GetHashCode() => base.GetHashCode();

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			// Anything that is neither a GameObject nor a Component fails this cast here, whereas
			// Unity can instantiate any Object.
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			var map = new Dictionary<object, object>();
			GameObject copy = source.CloneTree(null, map);
			copy.name += "(Clone)";
			foreach (var pair in map)
				if (pair.Value is Component c) c.CopyFieldsFrom((Component)pair.Key, map);
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			Host.Wake(copy);
			return (Object)map[original];
		}

		public static void Destroy(Object obj) => Destroy(obj, 0);
		public static void Destroy(Object obj, float t)
		{
			if (IsNull(obj)) return;
			Host.destroyQueue.Add((obj, Time.time + t));
		}

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? ((Component)target).gameObject;
			// Here any object marks its root as kept. Unity honours the call only for root objects
			// and components on them, and only warns for the others.
			go.transform.root.gameObject.keptOnLoad = true;
		}
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool activeSelfFlag = true, keptOnLoad, isAsset;
		public int layer;
		/// <summary>
		/// Any string can be set as a tag here, whereas Unity throws for a tag that is not defined.
		/// </summary>
		public string tag = "Untagged";

		public GameObject(string name)
		{
			this.name = name;
			components.Add(new Transform { gameObjectRef = this });
			if (Host.assetMode) isAsset = true; else Host.objects.Add(this);
		}

		public Transform transform => (Transform)components[0];
		public bool activeSelf => activeSelfFlag;
		public bool activeInHierarchy => activeSelfFlag && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
		internal bool InScene => !isAsset && !destroyed;

		public void SetActive(bool value)
		{
			if (value == activeSelfFlag) return;
			bool was = activeInHierarchy;
			var affected = new List<MonoBehaviour>();
			if (was) CollectBehaviours(affected);
			activeSelfFlag = value;
			if (!InScene) return;
			if (value && activeInHierarchy) Host.Wake(this, true);
			else if (!value)
				foreach (var b in affected)
				{
					Host.StopCoroutines(b);
					if (b.enabled && b.awoken) Host.Call(b, "OnDisable");
				}
		}

		internal void CollectBehaviours(List<MonoBehaviour> list)
		{
			foreach (var c in components) if (c is MonoBehaviour b) list.Add(b);
			foreach (var child in transform.children) child.gameObject.CollectBehaviours(list);
		}

		public T AddComponent<T>() where T : Component, new() => (T)AddComponent(typeof(T));
		public Component AddComponent(Type type)
		{
			var c = (Component)Activator.CreateInstance(type, true);
			c.gameObjectRef = this;
			components.Add(c);
			if (InScene && activeInHierarchy && !Host.loading) Host.Wake(this);
			return c;
		}

		public Component GetComponent(Type type) => components.Find(c => type.IsInstanceOfType(c) && !c.destroyed);
		public T GetComponent<T>() where T : Component => (T)GetComponent(typeof(T));
		public Component GetComponentInChildren(Type type)
		{
			if (!activeInHierarchy) return null;
			Component c = GetComponent(type);
			if (c != null) return c;
			foreach (var child in transform.children)
				if ((c = child.gameObject.GetComponentInChildren(type)) != null) return c;
			return null;
		}
		public Component[] GetComponentsInChildren(Type type) => GetComponentsInChildren(type, false);
		public Component[] GetComponentsInChildren(Type type, bool includeInactive)
		{
			var list = new List<Component>();
			Collect(type, includeInactive, list);
			var result = (Component[])Array.CreateInstance(type, list.Count);
			list.CopyTo(result);
			return result;
		}
		void Collect(Type type, bool includeInactive, List<Component> list)
		{
			if (!includeInactive && !activeInHierarchy) return;
			foreach (var c in components) if (type.IsInstanceOfType(c) && !c.destroyed) list.Add(c);
			foreach (var child in transform.children) child.gameObject.Collect(type, includeInactive, list);
		}

		public Renderer renderer => GetComponent<Renderer>();
		public Collider collider => GetComponent<Collider>();
		public Animation animation => GetComponent<Animation>();

		/// <summary>
		/// Only an exact name match is found here. Unity also reads a name containing '/' as a path
		/// through the hierarchy.
		/// </summary>
		public static GameObject Find(string name) => Host.objects.Find(g => g.InScene && g.activeInHierarchy && g.name == name);
		public static GameObject FindWithTag(string tag) => Host.objects.Find(g => g.InScene && g.activeInHierarchy && g.tag == tag);

		// Delivers a message by method name to every script on this object (plugins call back this way)
		public void SendMessage(string methodName, object value)
		{
			// Here messages reach scripts even on inactive objects, and a missing receiver is
			// ignored without notice. Unity skips inactive objects and by default logs an error
			// when no script has the method.
			foreach (var c in components.ToArray())
				if (c is MonoBehaviour b)
				{
					MethodInfo m = Host.FindMethod(b.GetType(), methodName);
					if (m != null) m.Invoke(b, m.GetParameters().Length == 0 ? null : new[] { value });
				}
		}

		internal GameObject CloneTree(Transform parent, Dictionary<object, object> map)
		{
			var copy = new GameObject(name) { layer = layer, tag = tag, activeSelfFlag = activeSelfFlag };
			map[this] = copy;
			foreach (var c in components)
			{
				Component n = c is Transform ? copy.transform : (Component)Activator.CreateInstance(c.GetType(), true);
				n.gameObjectRef = copy;
				if (!(c is Transform)) copy.components.Add(n);
				map[c] = n;
			}
			copy.transform.SetParentRaw(parent);
			foreach (var child in transform.children) child.gameObject.CloneTree(copy.transform, map);
			return copy;
		}
	}

	public class Component : Object
	{
		internal GameObject gameObjectRef;
		public GameObject gameObject => gameObjectRef;
		public Transform transform => gameObjectRef.transform;
		public override string name { get => gameObjectRef.name; set => gameObjectRef.name = value; }
		public string tag { get => gameObjectRef.tag; set => gameObjectRef.tag = value; }
		public bool CompareTag(string t) => gameObjectRef.tag == t;
		public Component GetComponent(Type type) => gameObjectRef.GetComponent(type);
		public T GetComponent<T>() where T : Component => gameObjectRef.GetComponent<T>();
		public Component GetComponentInChildren(Type type) => gameObjectRef.GetComponentInChildren(type);
		public Component[] GetComponentsInChildren(Type type) => gameObjectRef.GetComponentsInChildren(type);
		public Component[] GetComponentsInChildren(Type type, bool includeInactive) => gameObjectRef.GetComponentsInChildren(type, includeInactive);
		public Renderer renderer => GetComponent<Renderer>();
		public Collider collider => GetComponent<Collider>();
		public Rigidbody rigidbody => GetComponent<Rigidbody>();
		public AudioSource audio => GetComponent<AudioSource>();
		public Animation animation => GetComponent<Animation>();

		// Instantiate: game scripts copy what Unity serializes (public fields); built-in components copy their state.
		// Object references inside the copied tree point into the copy.
		internal virtual void CopyFieldsFrom(Component source, Dictionary<object, object> map)
		{
			// Unlike Unity, private fields marked SerializeField are not copied. Values other than
			// arrays, such as lists or serializable class instances, are shared by reference with
			// the source instead of being duplicated.
			bool script = this is MonoBehaviour;
			for (Type t = GetType(); t != typeof(Component) && t != null; t = t.BaseType)
				foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (!f.IsInitOnly && !(script && (t.Assembly == typeof(Component).Assembly || !f.IsPublic || f.IsDefined(typeof(NonSerializedAttribute)))))
						f.SetValue(this, CopyValue(f.GetValue(source), map));
		}

		internal static object CopyValue(object value, Dictionary<object, object> map)
		{
			if (value == null) return null;
			if (map.TryGetValue(value, out object mapped)) return mapped;
			if (value is Array array && !(value is string))
			{
				var copy = (Array)array.Clone();
				for (int i = 0; i < copy.Length; i++) copy.SetValue(CopyValue(array.GetValue(i), map), i);
				return copy;
			}
			return value;
		}
	}

	public class Transform : Component
	{
		internal readonly List<Transform> children = new List<Transform>();
		Transform parentRef;
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		public Transform parent
		{
			get => parentRef;
			set { Vector3 p = position; Quaternion r = rotation; SetParentRaw(value); position = p; rotation = r; }
		}
		internal void SetParentRaw(Transform value)
		{
			parentRef?.children.Remove(this);
			parentRef = value;
			value?.children.Add(this);
		}
		public Transform root => parentRef == null ? this : parentRef.root;

		public Vector3 position
		{
			get => parentRef == null ? localPosition : parentRef.TransformPoint(localPosition);
			set => localPosition = parentRef == null ? value : parentRef.InverseTransformPoint(value);
		}
		public Quaternion rotation
		{
			get => parentRef == null ? localRotation : parentRef.rotation * localRotation;
			set => localRotation = parentRef == null ? value : Quaternion.Inverse(parentRef.rotation) * value;
		}
		public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
		public Vector3 localEulerAngles { get => localRotation.eulerAngles; set => localRotation = Quaternion.Euler(value); }
		public Vector3 lossyScale => parentRef == null ? localScale : Vector3.Scale(parentRef.lossyScale, localScale);
		public Vector3 forward => rotation * Vector3.forward;
		public Vector3 right => rotation * Vector3.right;
		public Vector3 up => rotation * Vector3.up;

		public Vector3 TransformPoint(Vector3 p)
		{
			Vector3 local = localPosition + localRotation * Vector3.Scale(localScale, p);
			return parentRef == null ? local : parentRef.TransformPoint(local);
		}
		public Vector3 InverseTransformPoint(Vector3 p)
		{
			if (parentRef != null) p = parentRef.InverseTransformPoint(p);
			Vector3 v = Quaternion.Inverse(localRotation) * (p - localPosition);
			return new Vector3(Div(v.x, localScale.x), Div(v.y, localScale.y), Div(v.z, localScale.z));
		}
		static float Div(float a, float b) => b == 0 ? 0 : a / b;

		public void Rotate(float x, float y, float z) => localRotation = localRotation * Quaternion.Euler(x, y, z);

		internal override void CopyFieldsFrom(Component source, Dictionary<object, object> map)
		{
			var s = (Transform)source;
			localPosition = s.localPosition; localRotation = s.localRotation; localScale = s.localScale;
		}
	}

	public class Behaviour : Component
	{
		bool enabledFlag = true;
		public bool enabled
		{
			get => enabledFlag;
			set
			{
				if (value == enabledFlag) return;
				enabledFlag = value;
				if (this is MonoBehaviour b && b.awoken && gameObject.activeInHierarchy && gameObject.InScene)
					Host.Call(b, value ? "OnEnable" : "OnDisable");
			}
		}
		internal override void CopyFieldsFrom(Component source, Dictionary<object, object> map)
		{
			enabledFlag = ((Behaviour)source).enabledFlag;
			base.CopyFieldsFrom(source, map);
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;

		public Coroutine StartCoroutine(IEnumerator routine) => Host.StartCoroutine(this, routine);
		public Coroutine StartCoroutine(string methodName)
		{
			MethodInfo m = Host.FindMethod(GetType(), methodName);
			// An unknown method name gives a null MethodInfo here, so this call throws a
			// NullReferenceException. Unity logs an error that the coroutine could not be started.
			object result = m.Invoke(this, null);
			return result is IEnumerator e ? Host.StartCoroutine(this, e) : new Coroutine { done = true };
		}
	}

	public class YieldInstruction { }
	public class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal object waitingFor;
		internal bool done;
	}
	public class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	// Web requests never leave this machine: the answer is empty at once
	public class WWW
	{
		public WWW(string url) { }
		public string text => "";
	}
}
