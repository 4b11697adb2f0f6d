// Part of a stand-in of the Unity 3.5 engine: Object, GameObject, Component, Behaviour, MonoBehaviour, coroutines and invokes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public sealed class HideInInspector : Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		internal readonly Type[] types;
		public RequireComponent(Type requiredComponent) { types = new[] { requiredComponent }; }
		public RequireComponent(Type requiredComponent, Type requiredComponent2) { types = new[] { requiredComponent, requiredComponent2 }; }
		public RequireComponent(Type requiredComponent, Type requiredComponent2, Type requiredComponent3) { types = new[] { requiredComponent, requiredComponent2, requiredComponent3 }; }
	}

	public class Object
	{
		static int lastId;
		[NonSerialized] internal int id = ++lastId;
		[NonSerialized] internal bool destroyed;
		internal string objName = "";

		/// <summary>A component's name is its game object's.</summary>
		public string name
		{
			get { var c = this as Component; return c != null && c.go != null ? c.go.objName : objName; }
			// (as the engine does, a name set to null reads back empty)
			set { value = value ?? ""; var c = this as Component; if (c != null && c.go != null) c.go.objName = value; else objName = value; }
		}
		public int GetInstanceID() => id;
		public override string ToString() => name + " (" + GetType().FullName + ")";
		public override bool Equals(object o) => o is Object ob ? this == ob : o == null && destroyed;
		public override int GetHashCode() => id;

		internal static bool Dead(Object o) => ReferenceEquals(o, null) || o.destroyed;
		public static bool operator ==(Object a, Object b) { bool da = Dead(a), db = Dead(b); return da || db ? da && db : ReferenceEquals(a, b); }
		public static bool operator !=(Object a, Object b) => !(a == b);
		public static implicit operator bool(Object o) => !Dead(o);

		/// <summary>Destroyed at the end of the frame (or t seconds later), as Unity does.</summary>
		public static void Destroy(Object obj, float t) { if (!Dead(obj)) Engine.destroyQueue.Add(new KeyValuePair<Object, float>(obj, Time.time + t)); }
		public static void Destroy(Object obj) => Destroy(obj, 0f);
		/// <summary>
		/// Assets are destroyed here too, unlike Unity, which refuses unless allowDestroyingAssets
		/// is true.
		/// </summary>
		public static void DestroyImmediate(Object obj) => Engine.DestroyNow(obj);
		/// <summary>
		/// allowDestroyingAssets is ignored in this stub.
		/// </summary>
		public static void DestroyImmediate(Object obj, bool allowDestroyingAssets) => Engine.DestroyNow(obj);
		public static void DontDestroyOnLoad(Object target)
		{
			var g = target as GameObject ?? (target as Component)?.go;
			if (g != null) g.transform.root.gameObject.keep = true;
		}

		public static Object Instantiate(Object original) => Clone(original, false, Vector3.zero, Quaternion.identity);
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) => Clone(original, true, position, rotation);

		public static Object[] FindObjectsOfType(Type type)
		{
			var found = new List<Object>();
			foreach (var g in Engine.objects.ToArray())
			{
				if (!g.activeInHierarchy) continue;
				if (type.IsInstanceOfType(g)) found.Add(g);
				foreach (var c in g.comps) if (type.IsInstanceOfType(c)) found.Add(c);
			}
			var arr = (Object[])Array.CreateInstance(typeof(Object).IsAssignableFrom(type) ? type : typeof(Object), found.Count);
			found.CopyTo(arr);
			return arr;
		}
		public static Object FindObjectOfType(Type type) { var a = FindObjectsOfType(type); return a.Length > 0 ? a[0] : null; }

		/// <summary>Called on a copy made by Instantiate of an asset, to unshare its mutable state.</summary>
		internal virtual void OnCopied() { }

		/// <summary>Copies an object: a game object's whole tree with its components' serialized fields, references inside the tree pointing to the copies.</summary>
		static Object Clone(Object o, bool place, Vector3 pos, Quaternion rot)
		{
			if (Dead(o)) throw new ArgumentException("The thing you want to instantiate is null.");
			GameObject src = o as GameObject ?? (o as Component)?.go;
			if (src == null)
			{
				var a = (Object)o.MemberwiseClone();
				a.id = ++lastId; a.objName = o.objName + "(Clone)";
				a.OnCopied();
				return a;
			}
			var map = new Dictionary<Object, Object>();
			GameObject root = Engine.CloneTree(src, null, map);
			foreach (var kv in map)
				if (kv.Key is Component) Engine.CopyFields(kv.Key, kv.Value, map, 0);
			root.objName = src.objName + "(Clone)";
			if (place) { root.transform.lp = pos; root.transform.lr = rot; }
			Engine.Refresh(root);
			return map[o];
		}
		static readonly MethodInfo memberwiseClone = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);
		internal static object ShallowCopy(object o) => memberwiseClone.Invoke(o, null);
	}

	public class Component : Object
	{
		[NonSerialized] internal GameObject go;
		public GameObject gameObject => go;
		public Transform transform => go?.transform;
		public string tag { get => go.tag; set => go.tag = value; }
		public bool CompareTag(string tag) => go.CompareTag(tag);
		public Renderer renderer => go.renderer;
		public Animation animation => go.animation;
		public Collider collider => go.collider;
		public Rigidbody rigidbody => go.rigidbody;
		public Camera camera => go.camera;
		public AudioSource audio => go.audio;
		public GUITexture guiTexture => go.guiTexture;
		public GUIText guiText => go.guiText;
		public ParticleEmitter particleEmitter => go.particleEmitter;
		public T GetComponent<T>() where T : Component => go.GetComponent<T>();
		public Component GetComponent(Type type) => go.GetComponent(type);
		public Component GetComponent(string type) => go.GetComponent(type);
		public T[] GetComponents<T>() where T : Component => go.GetComponents<T>();
		public Component[] GetComponents(Type type) => go.GetComponents(type);
		public T GetComponentInChildren<T>() where T : Component => go.GetComponentInChildren<T>();
		public Component GetComponentInChildren(Type type) => go.GetComponentInChildren(type);
		public T[] GetComponentsInChildren<T>() where T : Component => go.GetComponentsInChildren<T>(false);
		public T[] GetComponentsInChildren<T>(bool includeInactive) where T : Component => go.GetComponentsInChildren<T>(includeInactive);
		public Component[] GetComponentsInChildren(Type type) => go.GetComponentsInChildren(type, false);
		public Component[] GetComponentsInChildren(Type type, bool includeInactive) => go.GetComponentsInChildren(type, includeInactive);
		public void SendMessage(string methodName) => go.SendMessage(methodName);
		public void SendMessage(string methodName, object value) => go.SendMessage(methodName, value);
		public void SendMessage(string methodName, SendMessageOptions options) => go.SendMessage(methodName, options);
		public void SendMessage(string methodName, object value, SendMessageOptions options) => go.SendMessage(methodName, value, options);
		public void BroadcastMessage(string methodName) => go.BroadcastMessage(methodName);
		public void BroadcastMessage(string methodName, object parameter) => go.BroadcastMessage(methodName, parameter);
		public void BroadcastMessage(string methodName, SendMessageOptions options) => go.BroadcastMessage(methodName, options);
		public void BroadcastMessage(string methodName, object parameter, SendMessageOptions options) => go.BroadcastMessage(methodName, parameter, options);
		public void SendMessageUpwards(string methodName) => go.SendMessageUpwards(methodName);
		public void SendMessageUpwards(string methodName, object value) => go.SendMessageUpwards(methodName, value);
		public void SendMessageUpwards(string methodName, SendMessageOptions options) => go.SendMessageUpwards(methodName, options);
		public void SendMessageUpwards(string methodName, object value, SendMessageOptions options) => go.SendMessageUpwards(methodName, value, options);
	}

	public class Behaviour : Component
	{
		internal bool on = true;
		public bool enabled { get => on; set { if (on == value) return; on = value; (this as MonoBehaviour)?.Refresh(); } }
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> comps = new List<Component>();
		/// <summary>keep: survives LoadLevel; asset: a prefab, outside the scene; placeholder: made by the stand-in for what art and scenes would hold.</summary>
		internal bool selfActive = true, keep, asset, placeholder;
		internal int layerVal;
		internal string tagVal = "Untagged";
		readonly Transform tr;

		public GameObject() : this("New Game Object") { }
		public GameObject(string name) : this(name, false) { }
		public GameObject(string name, params Type[] components) : this(name, false) { foreach (var t in components) AddComponent(t); }
		internal GameObject(string name, bool asset)
		{
			objName = name; this.asset = asset;
			tr = new Transform { go = this };
			comps.Add(tr);
			if (!asset) Engine.objects.Add(this);
		}
		internal static GameObject Placeholder(string name, GameObject parent)
		{
			var g = new GameObject(name, parent == null || parent.asset) { placeholder = true };
			if (parent != null) { g.layerVal = parent.layerVal; g.tr.SetParent(parent.tr, false); }
			return g;
		}

		public Transform transform => tr;
		public GameObject gameObject => this;
		/// <summary>
		/// Any integer is accepted here, unlike Unity, which only allows layers 0 to 31.
		/// </summary>
		public int layer { get => layerVal; set => layerVal = value; }
		/// <summary>
		/// Any string is accepted as a tag here, unlike Unity, which throws for a tag not defined
		/// in the tag manager.
		/// </summary>
		public string tag { get => tagVal; set => tagVal = value; }
		public bool CompareTag(string tag) => tagVal == tag;
		public bool activeSelf => selfActive;
		public bool activeInHierarchy => selfActive && (tr.par == null || tr.par.go.activeInHierarchy);
		public bool active { get => activeInHierarchy; set => SetActive(value); }
		public void SetActive(bool value) { if (selfActive == value) return; selfActive = value; Engine.Refresh(this); }
		public void SetActiveRecursively(bool state) { SetFlags(this, state); Engine.Refresh(this); }
		static void SetFlags(GameObject g, bool state) { g.selfActive = state; foreach (var k in g.tr.kids) SetFlags(k.go, state); }

		public Renderer renderer => GetComponent<Renderer>();
		public Animation animation => GetComponent<Animation>();
		public Collider collider => GetComponent<Collider>();
		public Rigidbody rigidbody => GetComponent<Rigidbody>();
		public Camera camera => GetComponent<Camera>();
		public AudioSource audio => GetComponent<AudioSource>();
		public GUITexture guiTexture => GetComponent<GUITexture>();
		public GUIText guiText => GetComponent<GUIText>();
		public ParticleEmitter particleEmitter => GetComponent<ParticleEmitter>();

		/// <summary>On a placeholder a missing engine or NGUI component is added, as the art would have held it.</summary>
		public Component GetComponent(Type type)
		{
			foreach (var c in comps) if (type.IsInstanceOfType(c)) return c;
			return Art(type);
		}
		/// <summary>The engine or NGUI component art would have held on a placeholder (a renderer with a blank material), or null.
		/// A model's Animation is on its root: a part under an object that holds one has none of its own.</summary>
		Component Art(Type type)
		{
			Type t = placeholder ? Engine.Concrete(type) : null;
			for (var p = tr.par; t == typeof(Animation) && p != null; p = p.par) if (p.go.comps.Exists(c => c is Animation)) t = null;
			var c = t != null ? AddComponent(t) : null;
			if (c is Renderer r && r.sharedMaterials.Length == 0) r.sharedMaterial = new Material(Shader.Find("Diffuse"));
			return c;
		}
		public T GetComponent<T>() where T : Component => (T)GetComponent(typeof(T));
		public Component GetComponent(string type) { foreach (var c in comps) if (c.GetType().Name == type) return c; return null; }
		public Component[] GetComponents(Type type) => Engine.Collect(this, type, false, false);
		public T[] GetComponents<T>() where T : Component => (T[])Engine.Collect(this, typeof(T), false, false);
		public Component GetComponentInChildren(Type type)
		{
			var all = Engine.Collect(this, type, true, false);
			return all.Length > 0 ? all[0] : Art(type);
		}
		public T GetComponentInChildren<T>() where T : Component => (T)GetComponentInChildren(typeof(T));
		public Component[] GetComponentsInChildren(Type type) => Engine.Collect(this, type, true, false);
		public Component[] GetComponentsInChildren(Type type, bool includeInactive) => Engine.Collect(this, type, true, includeInactive);
		public T[] GetComponentsInChildren<T>() where T : Component => (T[])Engine.Collect(this, typeof(T), true, false);
		public T[] GetComponentsInChildren<T>(bool includeInactive) where T : Component => (T[])Engine.Collect(this, typeof(T), true, includeInactive);

		/// <summary>Adds a component (and those it requires); a MonoBehaviour gets Awake and OnEnable at once if the object is active.</summary>
		public Component AddComponent(Type componentType)
		{
			foreach (RequireComponent rc in componentType.GetCustomAttributes(typeof(RequireComponent), true))
				foreach (var req in rc.types)
					if (req != null && !req.IsAbstract && GetComponent(req) == null) AddComponent(req);
			var c = (Component)Activator.CreateInstance(componentType, true);
			c.go = this;
			comps.Add(c);
			if (c is MonoBehaviour mb)
			{
				Engine.behaviours.Add(mb);
				if (Host.PlaceholderFields(componentType)) Engine.FillPlaceholders(mb);
				mb.Refresh();
			}
			return c;
		}
		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
		public Component AddComponent(string className)
		{
			Type t = Engine.TypeByName(className);
			if (t == null) { Debug.LogError("AddComponent: script '" + className + "' not found"); return null; }
			return AddComponent(t);
		}

		public void SendMessage(string methodName) => SendMessage(methodName, null, SendMessageOptions.RequireReceiver);
		public void SendMessage(string methodName, object value) => SendMessage(methodName, value, SendMessageOptions.RequireReceiver);
		public void SendMessage(string methodName, SendMessageOptions options) => SendMessage(methodName, null, options);
		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			if (!Engine.Deliver(this, methodName, value) && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}
		public void BroadcastMessage(string methodName) => BroadcastMessage(methodName, null, SendMessageOptions.RequireReceiver);
		public void BroadcastMessage(string methodName, object parameter) => BroadcastMessage(methodName, parameter, SendMessageOptions.RequireReceiver);
		public void BroadcastMessage(string methodName, SendMessageOptions options) => BroadcastMessage(methodName, null, options);
		public void BroadcastMessage(string methodName, object parameter, SendMessageOptions options)
		{
			if (!Broadcast(this, methodName, parameter) && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("BroadcastMessage " + methodName + " has no receiver!");
		}
		static bool Broadcast(GameObject g, string m, object v)
		{
			bool got = Engine.Deliver(g, m, v);
			foreach (var k in g.tr.kids.ToArray()) got |= Broadcast(k.go, m, v);
			return got;
		}
		public void SendMessageUpwards(string methodName) => SendMessageUpwards(methodName, null, SendMessageOptions.RequireReceiver);
		public void SendMessageUpwards(string methodName, object value) => SendMessageUpwards(methodName, value, SendMessageOptions.RequireReceiver);
		public void SendMessageUpwards(string methodName, SendMessageOptions options) => SendMessageUpwards(methodName, null, options);
		public void SendMessageUpwards(string methodName, object value, SendMessageOptions options)
		{
			bool got = false;
			for (Transform t = tr; t != null; t = t.par) got |= Engine.Deliver(t.go, methodName, value);
			if (!got && options == SendMessageOptions.RequireReceiver) Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		/// <summary>An active object by name, or by path "a/b/c" ("/a/b" from a root).</summary>
		public static GameObject Find(string name)
		{
			string[] path = name.TrimStart('/').Split('/');
			foreach (var g in Engine.objects)
			{
				if (!g.activeInHierarchy || g.objName != path[path.Length - 1]) continue;
				Transform t = g.tr;
				int i = path.Length - 2;
				for (; i >= 0 && t.par != null && t.par.go.objName == path[i]; i--) t = t.par;
				if (i < 0 && (!name.StartsWith("/") || t.par == null)) return g;
			}
			return null;
		}
		public static GameObject FindWithTag(string tag) => FindGameObjectWithTag(tag);
		public static GameObject FindGameObjectWithTag(string tag) { var a = FindGameObjectsWithTag(tag); return a.Length > 0 ? a[0] : null; }
		/// <summary>
		/// A tag that is not defined gives an empty array in this stub, unlike Unity, which throws.
		/// </summary>
		public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.objects.FindAll(g => g.tagVal == tag && g.activeInHierarchy).ToArray();
	}

	public class MonoBehaviour : Behaviour
	{
		[NonSerialized] internal bool awoken, started, live;

		/// <summary>Brings Awake, OnEnable and OnDisable up to date with the object's activity and the behaviour's enabled flag.</summary>
		internal void Refresh()
		{
			if (destroyed || go == null) return;
			bool act = !go.asset && go.activeInHierarchy;
			if (!act) Engine.coroutines.ForEach(c => { if (ReferenceEquals(c.owner, this)) c.done = true; });
			if (act && !awoken)
			{
				awoken = true;
				Engine.Call(this, "Awake");
				if (destroyed) return;
				act = !go.asset && go.activeInHierarchy;
			}
			bool l = act && on && awoken;
			if (l != live) { live = l; Engine.Call(this, l ? "OnEnable" : "OnDisable"); }
		}

		public bool useGUILayout { get; set; } = true;
		public static void print(object message) => Debug.Log(message);

		public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine, null);
		public Coroutine StartCoroutine_Auto(IEnumerator routine) => Engine.StartCoroutine(this, routine, null);
		public Coroutine StartCoroutine(string methodName) => StartCoroutine(methodName, null);
		public Coroutine StartCoroutine(string methodName, object value)
		{
			MethodInfo m = Engine.FindMessage(GetType(), methodName, value);
			if (m == null) { Debug.LogError("Coroutine '" + methodName + "' couldn't be started!"); return null; }
			var routine = m.Invoke(this, m.GetParameters().Length == 1 ? new[] { value } : null) as IEnumerator;
			return routine == null ? null : Engine.StartCoroutine(this, routine, methodName);
		}
		public void StopCoroutine(string methodName) => Engine.coroutines.ForEach(c => { if (ReferenceEquals(c.owner, this) && c.method == methodName) c.done = true; });
		public void StopAllCoroutines() => Engine.coroutines.ForEach(c => { if (ReferenceEquals(c.owner, this)) c.done = true; });

		public void Invoke(string methodName, float time) => Engine.invokes.Add(new Engine.Invocation { owner = this, method = methodName, due = Time.time + time, rate = -1 });
		public void InvokeRepeating(string methodName, float time, float repeatRate) => Engine.invokes.Add(new Engine.Invocation { owner = this, method = methodName, due = Time.time + time, rate = repeatRate });
		public void CancelInvoke() => Engine.invokes.ForEach(i => { if (ReferenceEquals(i.owner, this)) i.cancelled = true; });
		public void CancelInvoke(string methodName) => Engine.invokes.ForEach(i => { if (ReferenceEquals(i.owner, this) && i.method == methodName) i.cancelled = true; });
		public bool IsInvoking() => Engine.invokes.Exists(i => ReferenceEquals(i.owner, this) && !i.cancelled);
		public bool IsInvoking(string methodName) => Engine.invokes.Exists(i => ReferenceEquals(i.owner, this) && !i.cancelled && i.method == methodName);
	}

	public class ScriptableObject : Object
	{
		/// <summary>
		/// Only the constructor runs in this stub, unlike Unity, which also calls Awake and
		/// OnEnable on the new instance.
		/// </summary>
		public static ScriptableObject CreateInstance(Type type) => (ScriptableObject)Activator.CreateInstance(type, true);
		public static T CreateInstance<T>() where T : ScriptableObject => (T)CreateInstance(typeof(T));
	}

	public class YieldInstruction { }
	public sealed class WaitForSeconds : YieldInstruction { internal readonly float seconds; public WaitForSeconds(float seconds) { this.seconds = seconds; } }
	public sealed class WaitForEndOfFrame : YieldInstruction { }
	public sealed class WaitForFixedUpdate : YieldInstruction { }
	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal string method;
		internal bool done;
		internal object wait;
		internal int frame;
		internal float until;
	}

	/// <summary>The player's bookkeeping: live objects and behaviours, messages, coroutines, invokes, copies and the frame loop.</summary>
	internal static class Engine
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static readonly List<KeyValuePair<Object, float>> destroyQueue = new List<KeyValuePair<Object, float>>();
		internal sealed class Invocation { internal MonoBehaviour owner; internal string method; internal float due, rate; internal bool cancelled; }
		internal static readonly List<Invocation> invokes = new List<Invocation>();
		const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

		internal static void Refresh(GameObject g)
		{
			foreach (var c in g.comps.ToArray()) (c as MonoBehaviour)?.Refresh();
			foreach (var k in g.transform.kids.ToArray()) Refresh(k.go);
		}

		internal static Component[] Collect(GameObject g, Type type, bool children, bool includeInactive)
		{
			var found = new List<Component>();
			void Walk(GameObject o)
			{
				if (children && !includeInactive && !o.activeInHierarchy) return;
				foreach (var c in o.comps) if (type.IsInstanceOfType(c)) found.Add(c);
				if (children) foreach (var k in o.transform.kids) Walk(k.go);
			}
			Walk(g);
			var arr = (Component[])Array.CreateInstance(typeof(Component).IsAssignableFrom(type) ? type : typeof(Component), found.Count);
			found.CopyTo(arr);
			return arr;
		}

		static readonly Dictionary<string, Type> typesByName = new Dictionary<string, Type>();
		internal static Type TypeByName(string name)
		{
			if (typesByName.TryGetValue(name, out var t)) return t;
			foreach (var a in AppDomain.CurrentDomain.GetAssemblies())
			{
				try { foreach (var x in a.GetTypes()) if (x.Name == name && typeof(Component).IsAssignableFrom(x)) t = x; }
				catch (ReflectionTypeLoadException) { }
				if (t != null) break;
			}
			return typesByName[name] = t;
		}

		// ---- messages ----
		static readonly Dictionary<(Type, string), MethodInfo[]> methodCache = new Dictionary<(Type, string), MethodInfo[]>();
		static MethodInfo[] Methods(Type type, string name)
		{
			if (methodCache.TryGetValue((type, name), out var ms)) return ms;
			var list = new List<MethodInfo>();
			for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (var m in t.GetMethods(Members))
					if (m.Name == name && m.GetParameters().Length <= 1 && !m.IsGenericMethodDefinition && !list.Exists(x => x.GetBaseDefinition() == m.GetBaseDefinition())) list.Add(m);
			return methodCache[(type, name)] = list.ToArray();
		}
		/// <summary>A method of any visibility taking the value, or no parameter.</summary>
		internal static MethodInfo FindMessage(Type type, string name, object value)
		{
			MethodInfo none = null;
			foreach (var m in Methods(type, name))
			{
				var ps = m.GetParameters();
				if (ps.Length == 0) { none = none ?? m; continue; }
				Type pt = ps[0].ParameterType;
				if (value == null ? !pt.IsValueType : pt.IsInstanceOfType(value)) return m;
			}
			return none;
		}
		static MethodInfo Find0(Type type, string name) { foreach (var m in Methods(type, name)) if (m.GetParameters().Length == 0) return m; return null; }

		internal static void Call(MonoBehaviour b, string name) { var m = Find0(b.GetType(), name); if (m != null) Call(b, m, null); }
		/// <summary>Invokes a message; exceptions are logged as Unity does, a returned IEnumerator runs as a coroutine.</summary>
		internal static void Call(MonoBehaviour b, MethodInfo m, object value)
		{
			try
			{
				object r = m.Invoke(b, m.GetParameters().Length == 1 ? new[] { value } : null);
				if (r is IEnumerator e) StartCoroutine(b, e, m.Name);
			}
			catch (TargetInvocationException ex) { Report(ex.InnerException); }
		}
		internal static void Report(Exception e)
		{
			if (Host.Exceptions.Count < 1000) Host.Exceptions.Add(e);
			Debug.LogException(e);
		}
		internal static bool Deliver(GameObject g, string name, object value)
		{
			if (g.asset || !g.activeInHierarchy) return false;
			bool got = false;
			foreach (var c in g.comps.ToArray())
			{
				if (!(c is MonoBehaviour b) || b.destroyed) continue;
				var m = FindMessage(b.GetType(), name, value);
				if (m != null) { got = true; Call(b, m, value); }
			}
			return got;
		}

		// ---- coroutines ----
		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string method)
		{
			if (owner.go != null && !owner.go.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
				return null;
			}
			var c = new Coroutine { owner = owner, routine = routine, method = method };
			coroutines.Add(c);
			Step(c);
			return c;
		}
		static void Step(Coroutine c)
		{
			if (c.done) return;
			if (c.owner.destroyed) { c.done = true; return; }
			bool more;
			try { more = c.routine.MoveNext(); }
			catch (Exception e) { Report(e); more = false; }
			if (!more) { c.done = true; return; }
			c.wait = c.routine.Current;
			c.frame = Time.frameCount;
			if (c.wait is WaitForSeconds w) c.until = Time.time + w.seconds;
		}
		/// <summary>phase 0: after a fixed step; 1: after Update; 2: end of frame.</summary>
		internal static void RunCoroutines(int phase)
		{
			foreach (var c in coroutines.ToArray())
			{
				if (c.done) continue;
				object w = c.wait;
				bool ready = w is WaitForFixedUpdate ? phase == 0 : w is WaitForEndOfFrame ? phase == 2 :
					phase == 1 && c.frame < Time.frameCount && (w is WaitForSeconds ? Time.time >= c.until : w is WWW www ? www.isDone :
					w is AsyncOperation op ? op.isDone : w is Coroutine n ? n.done : true);
				if (ready) Step(c);
			}
			coroutines.RemoveAll(c => c.done);
		}
		internal static void RunInvokes()
		{
			foreach (var i in invokes.ToArray())
			{
				if (i.cancelled || Time.time < i.due) continue;
				if (i.owner.destroyed) { i.cancelled = true; continue; }
				if (i.rate < 0) i.cancelled = true; else i.due += i.rate;
				var m = FindMessage(i.owner.GetType(), i.method, null);
				if (m != null) Call(i.owner, m, null);
				else Debug.LogError("Trying to Invoke method: " + i.owner.GetType().Name + "." + i.method + " couldn't be called.");
			}
			invokes.RemoveAll(i => i.cancelled);
		}

		// ---- frame loop ----
		static float fixedAcc;
		internal static void RunAll(string message)
		{
			foreach (var b in behaviours.ToArray())
			{
				if (!b.live || b.destroyed) continue;
				if (!b.started) { b.started = true; Call(b, "Start"); if (!b.live || b.destroyed) continue; }
				if (message != null) Call(b, message);
			}
		}
		internal static void Frame()
		{
			RunAll(null);
			fixedAcc += Time.deltaTime;
			for (int n = 0; fixedAcc >= Time.fixedDeltaTime && n < 10; n++)
			{
				fixedAcc -= Time.fixedDeltaTime;
				RunAll("FixedUpdate");
				Physics.Simulate(Time.fixedDeltaTime);
				RunCoroutines(0);
			}
			if (fixedAcc >= Time.fixedDeltaTime) fixedAcc = 0;
			RunAll("Update");
			RunInvokes();
			RunCoroutines(1);
			RunAll("LateUpdate");
			RunAll("OnGUI");
			GUI.EndFrame();
			RunCoroutines(2);
			// what was destroyed is gone before a level asked for loads, as in Unity
			DestroyDue();
			Application.RunPendingLoad();
			behaviours.RemoveAll(b => b.destroyed);
		}
		internal static void DestroyDue()
		{
			foreach (var d in destroyQueue.ToArray())
				if (d.Value <= Time.time) { destroyQueue.Remove(d); DestroyNow(d.Key); }
		}

		// ---- destruction ----
		internal static void DestroyNow(Object o)
		{
			if (Object.Dead(o)) return;
			if (o is GameObject g)
			{
				Kill(g);
				g.transform.par?.kids.Remove(g.transform);
				g.transform.par = null;
			}
			else if (o is Transform) Debug.LogError("Destroying the transform component is not permitted. Destroy the game object instead.");
			else if (o is Component c) Remove(c);
			else o.destroyed = true;
		}
		static void Kill(GameObject g)
		{
			foreach (var k in g.transform.kids.ToArray()) Kill(k.go);
			foreach (var c in g.comps.ToArray()) if (!(c is Transform)) Remove(c);
			g.transform.destroyed = true;
			g.destroyed = true;
			objects.Remove(g);
		}
		static void Remove(Component c)
		{
			if (c is MonoBehaviour b)
			{
				if (b.live) { b.live = false; Call(b, "OnDisable"); }
				if (b.awoken) Call(b, "OnDestroy");
				coroutines.ForEach(x => { if (ReferenceEquals(x.owner, b)) x.done = true; });
				invokes.ForEach(x => { if (ReferenceEquals(x.owner, b)) x.cancelled = true; });
			}
			c.destroyed = true;
			c.go.comps.Remove(c);
		}

		// ---- copies (Instantiate) ----
		internal static GameObject CloneTree(GameObject s, Transform parent, Dictionary<Object, Object> map)
		{
			var g = new GameObject(s.objName, false) { selfActive = s.selfActive, layerVal = s.layerVal, tagVal = s.tagVal, placeholder = s.placeholder };
			map[s] = g; map[s.transform] = g.transform;
			if (parent != null) { g.transform.par = parent; parent.kids.Add(g.transform); }
			foreach (var c in s.comps)
			{
				if (c is Transform) continue;
				var n = (Component)Activator.CreateInstance(c.GetType(), true);
				n.go = g; g.comps.Add(n); map[c] = n;
				if (n is MonoBehaviour b) behaviours.Add(b);
			}
			foreach (var k in s.transform.kids) CloneTree(k.go, g.transform, map);
			return g;
		}
		/// <summary>Copies what Unity serializes: every engine field not marked NonSerialized; of game fields the public or [SerializeField] ones of serializable types.</summary>
		internal static void CopyFields(object src, object dst, Dictionary<Object, Object> map, int depth)
		{
			for (Type t = src.GetType(); t != null && t != typeof(Object) && t != typeof(object); t = t.BaseType)
			{
				bool engine = t.Assembly == typeof(Object).Assembly;
				foreach (var f in t.GetFields(Members))
				{
					if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false)) continue;
					if (!engine && !((f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && Serializable(f.FieldType))) continue;
					f.SetValue(dst, CopyValue(f.GetValue(src), map, depth));
				}
			}
		}
		static bool Serializable(Type t)
		{
			if (t.IsArray) return t.GetArrayRank() == 1 && Serializable(t.GetElementType());
			if (t.IsGenericType) return t.GetGenericTypeDefinition() == typeof(List<>) && Serializable(t.GetGenericArguments()[0]);
			return t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t) || t.Assembly == typeof(Object).Assembly
				|| t.IsDefined(typeof(SerializableAttribute), false) && !typeof(Delegate).IsAssignableFrom(t) && !(t.Namespace ?? "").StartsWith("System");
		}
		static object CopyValue(object v, Dictionary<Object, Object> map, int depth)
		{
			if (v == null || v is string) return v;
			if (v is Object o) return map.TryGetValue(o, out var m) ? m : o;
			Type t = v.GetType();
			if (t.IsValueType || depth > 7 || v is Delegate) return v;
			if (v is Array a && t.GetArrayRank() == 1)
			{
				var n = Array.CreateInstance(t.GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) n.SetValue(CopyValue(a.GetValue(i), map, depth + 1), i);
				return n;
			}
			if (v is IList l && t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			{
				var n = (IList)Activator.CreateInstance(t);
				foreach (var x in l) n.Add(CopyValue(x, map, depth + 1));
				return n;
			}
			if (t.Assembly == typeof(Object).Assembly || !t.IsDefined(typeof(SerializableAttribute), false)) return v;
			object copy = Object.ShallowCopy(v);
			CopyFields(v, copy, map, depth + 1);
			return copy;
		}

		// ---- placeholders for what scenes and prefabs would have wired ----
		static bool Placeable(Type t) => typeof(Object).IsAssignableFrom(t) &&
			(t.Assembly == typeof(Object).Assembly || typeof(Component).IsAssignableFrom(t) && t.Assembly.GetName().Name == "NGUI");
		/// <summary>The engine or NGUI type a placeholder of type t is made of, or null.</summary>
		internal static Type Concrete(Type t)
		{
			if (!Placeable(t) || t == typeof(Behaviour) || t == typeof(MonoBehaviour)) return null;
			if (t == typeof(Component)) return typeof(Transform);
			if (!t.IsAbstract) return t;
			return t == typeof(Collider) ? typeof(BoxCollider) : t == typeof(Renderer) ? typeof(MeshRenderer) :
				t == typeof(Texture) ? typeof(Texture2D) : t == typeof(GUIElement) ? typeof(GUITexture) : null;
		}
		/// <summary>Null arrays and lists of those types become empty; null fields of them (not hidden from the inspector, so a scene could have set them) get placeholders;
		/// null strings become "", as the engine gives every serialized string.</summary>
		internal static void FillPlaceholders(MonoBehaviour b)
		{
			for (Type t = b.GetType(); t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (var f in t.GetFields(Members))
				{
					if (!(f.IsPublic || f.IsDefined(typeof(SerializeField), false)) || f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false) || f.GetValue(b) != null) continue;
					Type ft = f.FieldType;
					if (ft.IsArray && ft.GetArrayRank() == 1 && Placeable(ft.GetElementType())) f.SetValue(b, Array.CreateInstance(ft.GetElementType(), 0));
					else if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>) && Placeable(ft.GetGenericArguments()[0])) f.SetValue(b, Activator.CreateInstance(ft));
					else if (Placeable(ft) && !f.IsDefined(typeof(HideInInspector), false)) f.SetValue(b, Placeholder(ft, f.Name, b.go));
					else if (ft == typeof(string)) f.SetValue(b, "");
				}
		}
		/// <summary>A blank object of a type: a game object (a child of parent when given), a component on one, or an asset.</summary>
		internal static Object Placeholder(Type t, string name, GameObject parent)
		{
			if (t == typeof(GameObject)) return GameObject.Placeholder(name, parent);
			Type ct = Concrete(t) ?? (t.IsAbstract ? null : t);
			if (ct == null) return null;
			if (typeof(Component).IsAssignableFrom(ct))
			{
				var g = GameObject.Placeholder(name, parent);
				if (typeof(GUIElement).IsAssignableFrom(ct)) g.transform.ls = Vector3.zero;
				return ct == typeof(Transform) ? g.transform : g.GetComponent(ct);
			}
			var o = (Object)Activator.CreateInstance(ct, true);
			o.objName = name;
			return o;
		}
	}
}
