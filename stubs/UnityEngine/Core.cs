// Stand-in for the Unity engine (UnityEngine): objects, game objects, components, messages, invokes,
// coroutines, time and the frame loop. Unity is the host program and is not rebuilt here: `Host`
// does the host's part (step a frame, load a scene, clear everything).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// Imitates the engine's object model with plain lists. Each GameObject's constructor adds it
	/// to Host.objects. Components are woken and enabled through Propagate, Wake and Refresh.
	/// Host.Call finds engine messages by reflection and caches the lookup per type and method
	/// name. Host.Step runs one frame in a fixed order: engine updates, Start, FixedUpdate, Update,
	/// due invokes, coroutines, LateUpdate, engine late updates, GUI, gizmos, input, then timed
	/// destroys. Host.Reset clears this static state and the other stubs' state.
	/// </summary>
	public class Object
	{
		static int lastID;
		int id = ++lastID;
		string m_Name = "";
		internal bool destroyed;

		public virtual string name { get { return m_Name; } set { m_Name = value; } }
		public int GetInstanceID() { return id; }
		public override string ToString() { return name + " (" + GetType().Name + ")"; }

		/// <summary>
		/// A destroyed object compares equal to null, as in Unity.
		/// </summary>
		public static bool operator ==(Object a, Object b)
		{
			bool aNull = (object)a == null || a.destroyed, bNull = (object)b == null || b.destroyed;
			return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return o != null; }
		public override bool Equals(object o) { return ReferenceEquals(this, o); }
		public override int GetHashCode() { return id; }

		public static void Destroy(Object obj) { Destroy(obj, 0f); }
		public static void Destroy(Object obj, float t)
		{
			if (obj != null) Host.destroys.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
		}
		public static void DestroyObject(Object obj, float t) { Destroy(obj, t); }
		public static void DestroyImmediate(Object obj) { Host.DestroyNow(obj); }

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? (target is Component ? ((Component)target).gameObject : null);
			// Marks the root of the given object's hierarchy, where Unity keeps only root objects
			// and warns when given a child.
			if (go != null) go.transform.root.gameObject.keep = true;
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			return Instantiate(original, (Transform t) => { t.position = position; t.rotation = rotation; });
		}

		/// <summary>
		/// Clones a game object with its components and children; references between them point at
		/// the copies. The copy wakes after it is placed.
		/// </summary>
		static Object Instantiate(Object original, Action<Transform> place)
		{
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			var map = new Dictionary<Object, Object>();
			GameObject copy = Clone(source, null, map);
			copy.name = source.name + "(Clone)";
			foreach (Component c in map.Values.OfType<Component>())
				for (Type t = c.GetType(); t != typeof(Component); t = t.BaseType)
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						object v = f.GetValue(c);
						Object o = v as Object;
						if (o is object && map.ContainsKey(o)) f.SetValue(c, map[o]);
						else if (v is Object[] a && a.Any(e => e is object && map.ContainsKey(e)))
						{
							var b = (Object[])a.Clone();
							for (int i = 0; i < b.Length; i++) if (b[i] is object && map.ContainsKey(b[i])) b[i] = map[b[i]];
							f.SetValue(c, b);
						}
					}
			if (place != null) place(copy.transform);
			copy.Propagate();
			return map[original];
		}
		static GameObject Clone(GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			var go = new GameObject(source.name) { tag = source.tag, layer = source.layer };
			go.activeSelf = source.activeSelf;
			map[source] = go;
			map[source.transform] = go.transform;
			go.transform.Link(parent);
			go.transform.localPosition = source.transform.localPosition;
			go.transform.localRotation = source.transform.localRotation;
			go.transform.localScale = source.transform.localScale;
			foreach (Component c in source.components.ToArray())
			{
				if (c is Transform || c.destroyed) continue;
				// Makes a shallow copy of every field, public or private. Unity copies only
				// serialized fields, so other fields reset there but keep their values here.
				var k = (Component)c.MemberwiseClone();
				((Object)k).id = ++lastID;
				k.gameObject = go;
				k.awoken = k.live = k.started = false;
				k.AfterClone();
				go.components.Add(k);
				map[c] = k;
			}
			foreach (Transform child in source.transform.children.ToArray())
				Clone(child.gameObject, go.transform, map);
			return go;
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool keep;
		string m_Tag = "Untagged";

		public GameObject() : this("New Game Object") { }
		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform();
			transform.gameObject = this;
			components.Add(transform);
			Host.objects.Add(this);
		}

		public Transform transform { get; private set; }
		public string tag { get { return m_Tag; } set { m_Tag = value; } }
		public int layer { get; set; }
		public bool activeSelf { get; internal set; } = true;
		public bool activeInHierarchy
		{
			get { return activeSelf && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value)
		{
			if (activeSelf == value) return;
			activeSelf = value;
			Propagate();
		}

		/// <summary>
		/// Wakes and enables, or disables, the components below after an activation change.
		/// </summary>
		internal void Propagate()
		{
			bool active = activeInHierarchy;
			foreach (Component c in components.ToArray())
			{
				if (active) c.Wake();
				c.Refresh();
			}
			foreach (Transform child in transform.children.ToArray()) child.gameObject.Propagate();
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type type)
		{
			foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
				if (GetComponent(r.type) == null) AddComponent(r.type);
			var c = (Component)Activator.CreateInstance(type);
			c.gameObject = this;
			components.Add(c);
			if (activeInHierarchy) c.Wake();
			return c;
		}

		public Component GetComponent(Type type) { return components.FirstOrDefault(c => !c.destroyed && type.IsInstanceOfType(c)); }
		public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }

		IEnumerable<Component> InChildren(Type type, bool includeInactive)
		{
			if (!includeInactive && !activeInHierarchy) return Enumerable.Empty<Component>();
			return components.Where(c => !c.destroyed && type.IsInstanceOfType(c))
				.Concat(transform.children.ToArray().SelectMany(t => t.gameObject.InChildren(type, includeInactive)));
		}
		public Component GetComponentInChildren(Type type) { return InChildren(type, false).FirstOrDefault(); }
		public T GetComponentInChildren<T>() where T : Component { return (T)GetComponentInChildren(typeof(T)); }
		public Component[] GetComponentsInChildren(Type type) { return InChildren(type, false).ToArray(); }
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) where T : Component
		{
			return InChildren(typeof(T), includeInactive).Cast<T>().ToArray();
		}

		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }

		public void SendMessage(string method) { Send(method, null, false, SendMessageOptions.RequireReceiver, 0); }
		public void SendMessage(string method, object value) { Send(method, value, true, SendMessageOptions.RequireReceiver, 0); }
		public void SendMessage(string method, SendMessageOptions options) { Send(method, null, false, options, 0); }
		public void SendMessage(string method, object value, SendMessageOptions options) { Send(method, value, true, options, 0); }
		public void BroadcastMessage(string method) { Send(method, null, false, SendMessageOptions.RequireReceiver, 1); }
		public void BroadcastMessage(string method, object value) { Send(method, value, true, SendMessageOptions.RequireReceiver, 1); }
		public void BroadcastMessage(string method, SendMessageOptions options) { Send(method, null, false, options, 1); }
		public void BroadcastMessage(string method, object value, SendMessageOptions options) { Send(method, value, true, options, 1); }
		public void SendMessageUpwards(string method, SendMessageOptions options) { Send(method, null, false, options, -1); }

		/// <summary>
		/// Direction 0 is this object only, 1 adds its children, -1 adds its parents.
		/// </summary>
		void Send(string method, object value, bool hasValue, SendMessageOptions options, int direction)
		{
			var targets = new List<GameObject>();
			if (direction > 0) Collect(targets);
			else for (Transform t = transform; t != null; t = direction < 0 ? t.parent : null) targets.Add(t.gameObject);
			bool received = false;
			foreach (GameObject go in targets)
				if (go.activeInHierarchy)
					foreach (Component c in go.components.ToArray())
						if (!c.destroyed) received |= Host.Call(c, method, value, hasValue);
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + method + " has no receiver!");
		}
		void Collect(List<GameObject> list)
		{
			list.Add(this);
			foreach (Transform t in transform.children.ToArray()) t.gameObject.Collect(list);
		}

		public static GameObject Find(string name)
		{
			// Matches the name only, where Unity also accepts a path of names separated by
			// slashes.
			return Host.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
		}
		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			// Any tag string is accepted here, as in the tag setter, while Unity throws for a tag
			// that is not defined.
			return Host.objects.Where(o => o.tag == tag && o.activeInHierarchy).ToArray();
		}
	}

	public class Component : Object
	{
		internal bool awoken, live, started;

		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }

		public AudioSource audio { get { return gameObject.audio; } }
		public Renderer renderer { get { return gameObject.renderer; } }
		public Rigidbody rigidbody { get { return gameObject.rigidbody; } }
		public Camera camera { get { return gameObject.camera; } }
		public Collider collider { get { return gameObject.collider; } }

		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
		public T GetComponentInChildren<T>() where T : Component { return gameObject.GetComponentInChildren<T>(); }
		public Component[] GetComponentsInChildren(Type type) { return gameObject.GetComponentsInChildren(type); }
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) where T : Component { return gameObject.GetComponentsInChildren<T>(includeInactive); }

		public void SendMessage(string method) { gameObject.SendMessage(method); }
		public void SendMessage(string method, object value) { gameObject.SendMessage(method, value); }
		public void SendMessage(string method, SendMessageOptions options) { gameObject.SendMessage(method, options); }
		public void SendMessage(string method, object value, SendMessageOptions options) { gameObject.SendMessage(method, value, options); }
		public void BroadcastMessage(string method) { gameObject.BroadcastMessage(method); }
		public void BroadcastMessage(string method, object value) { gameObject.BroadcastMessage(method, value); }
		public void SendMessageUpwards(string method, SendMessageOptions options) { gameObject.SendMessageUpwards(method, options); }

		internal virtual void EngineUpdate() { }
		internal virtual void EngineLateUpdate() { }
		internal virtual void AfterClone() { }
		internal virtual bool isEnabled { get { return true; } }

		internal void Wake()
		{
			if (awoken || destroyed) return;
			awoken = true;
			Host.Call(this, "Awake", null, false);
			Refresh();
		}

		/// <summary>
		/// Sends OnEnable or OnDisable when the component's live state changes.
		/// </summary>
		internal void Refresh()
		{
			bool should = awoken && isEnabled && !destroyed && !Host.dying.Contains(this) && gameObject.activeInHierarchy;
			if (should == live) return;
			live = should;
			Host.Call(this, should ? "OnEnable" : "OnDisable", null, false);
		}
	}

	public class Behaviour : Component
	{
		bool m_Enabled = true;
		public bool enabled { get { return m_Enabled; } set { m_Enabled = value; Refresh(); } }
		internal override bool isEnabled { get { return m_Enabled; } }
	}

	public class MonoBehaviour : Behaviour
	{
		public bool useGUILayout { get; set; }

		public void Invoke(string methodName, float time) { Host.invokes.Add(new Host.Invocation { owner = this, method = methodName, due = Time.time + time }); }

		public bool IsInvoking(string methodName) { return Host.invokes.Exists(i => i.owner == this && i.method == methodName); }

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			var co = new Coroutine { owner = this, routine = routine };
			Host.coroutines.Add(co);
			co.Advance();
			return co;
		}
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
	public sealed class RequireComponent : Attribute
	{
		public readonly Type type;
		public RequireComponent(Type requiredComponent) { type = requiredComponent; }
	}

	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal float resumeAt;
		internal int frame;
		internal bool done;

		internal void Advance()
		{
			if (owner.destroyed || !owner.gameObject.activeInHierarchy || !routine.MoveNext()) { done = true; return; }
			frame = Time.frameCount;
			// Any yield other than WaitForSeconds, a Coroutine included, resumes on a later frame,
			// while Unity waits for a yielded coroutine to finish.
			var wait = routine.Current as WaitForSeconds;
			resumeAt = wait == null ? 0f : Time.time + wait.seconds;
		}
	}

	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float smoothDeltaTime { get; internal set; }
		public static float time { get; internal set; }
		public static float timeSinceLevelLoad { get; internal set; }
		public static float timeScale { get; set; } = 1f;
		public static int frameCount { get; internal set; }
	}

	/// <summary>
	/// The host's part: what the engine does around the scripts. Step runs one frame.
	/// </summary>
	public static class Host
	{
		internal class Invocation { public MonoBehaviour owner; public string method; public float due; }

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Invocation> invokes = new List<Invocation>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static readonly List<KeyValuePair<Object, float>> destroys = new List<KeyValuePair<Object, float>>();
		internal static readonly HashSet<Component> dying = new HashSet<Component>();
		static readonly Dictionary<string, MethodInfo[]> methods = new Dictionary<string, MethodInfo[]>();

		internal static IEnumerable<T> All<T>()
		{
			return objects.ToArray().Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<T>()).Where(c => !(c as Component).destroyed);
		}

		public static void Step(float seconds)
		{
			// smoothDeltaTime equals deltaTime here rather than being smoothed over frames.
			Time.deltaTime = Time.smoothDeltaTime = seconds * Time.timeScale;
			Time.time += Time.deltaTime;
			Time.timeSinceLevelLoad += Time.deltaTime;
			Time.frameCount++;
			foreach (Component c in All<Component>()) c.EngineUpdate();
			foreach (MonoBehaviour b in Live().ToArray())
				if (!b.started)
				{
					b.started = true;
					Call(b, "Start", null, false);
				}
			// FixedUpdate runs once per frame with the frame's deltaTime, not on Unity's fixed
			// timestep, which can run it several times or not at all in one frame.
			if (Time.deltaTime > 0) Each("FixedUpdate");
			Each("Update");
			foreach (Invocation i in invokes.Where(i => i.due <= Time.time).OrderBy(i => i.due).ToArray())
			{
				invokes.Remove(i);
				if (!i.owner.destroyed) Call(i.owner, i.method, null, false);
			}
			invokes.RemoveAll(i => i.owner.destroyed);
			foreach (Coroutine co in coroutines.ToArray())
				if (!co.done && co.frame < Time.frameCount && co.resumeAt <= Time.time) co.Advance();
			coroutines.RemoveAll(co => co.done || co.owner.destroyed || !co.owner.gameObject.activeInHierarchy);
			Each("LateUpdate");
			foreach (Component c in All<Component>()) c.EngineLateUpdate();
			GUI.BeginFrame();
			Each("OnGUI");
			GUI.EndFrame();
			Gizmos.BeginFrame();
			Each("OnDrawGizmos");
			Input.EndFrame();
			foreach (var d in destroys.Where(d => d.Value <= Time.time).ToArray())
			{
				destroys.Remove(d);
				DestroyNow(d.Key);
			}
		}

		static IEnumerable<MonoBehaviour> Live()
		{
			return All<MonoBehaviour>().Where(b => b.live);
		}
		static void Each(string method)
		{
			foreach (MonoBehaviour b in Live().ToArray())
				if (b.started && b.live) Call(b, method, null, false);
		}

		/// <summary>
		/// Loads a new scene: everything but the DontDestroyOnLoad objects goes at once.
		/// </summary>
		public static void LoadScene()
		{
			foreach (GameObject go in objects.ToArray())
				if (go.transform.parent == null && !go.keep) DestroyNow(go);
			Time.timeSinceLevelLoad = 0;
		}

		/// <summary>
		/// Clears the scene, the time and the engine's static state (for tests).
		/// </summary>
		public static void Reset()
		{
			foreach (GameObject go in objects.ToArray())
				if (go.transform.parent == null) DestroyNow(go);
			objects.Clear();
			invokes.Clear();
			coroutines.Clear();
			destroys.Clear();
			Time.time = Time.timeSinceLevelLoad = Time.deltaTime = Time.smoothDeltaTime = 0;
			Time.timeScale = 1f;
			Input.Reset(); GUI.Reset(); Gizmos.Reset(); PlayerPrefs.Reset(); Application.Reset(); Physics.Reset();
			SystemInfo.Reset(); QualitySettings.Reset(); Screen.Reset(); AudioSource.Reset();
		}

		internal static void DestroyNow(Object obj)
		{
			if (obj.destroyed) return;
			var go = obj as GameObject;
			if (go == null)
			{
				var c = (Component)obj;
				if (c is Transform) { DestroyNow(c.gameObject); return; }
				Kill(c);
				c.gameObject.components.Remove(c);
				return;
			}
			foreach (Transform child in go.transform.children.ToArray()) DestroyNow(child.gameObject);
			foreach (Component c in go.components.ToArray()) Kill(c);
			if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
			go.destroyed = true;
			objects.Remove(go);
		}
		static void Kill(Component c)
		{
			dying.Add(c);
			c.Refresh();
			if (c.awoken) Call(c, "OnDestroy", null, false);
			c.destroyed = true;
			dying.Remove(c);
		}

		/// <summary>
		/// Calls a method by name on a component, at any access level. A method without a parameter
		/// is still called when a value is sent. True when there was such a method.
		/// </summary>
		internal static bool Call(Component target, string method, object value, bool hasValue)
		{
			Type type = target.GetType();
			string key = type.FullName + ":" + method;
			MethodInfo[] found;
			if (!methods.TryGetValue(key, out found))
			{
				var list = new List<MethodInfo>();
				for (Type t = type; t != null && t != typeof(Object); t = t.BaseType)
					list.AddRange(t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.Where(m => m.Name == method && m.GetParameters().Length <= 1));
				methods[key] = found = list.ToArray();
			}
			MethodInfo chosen = null;
			if (hasValue)
				chosen = found.FirstOrDefault(m => m.GetParameters().Length == 1 && (value == null ? !m.GetParameters()[0].ParameterType.IsValueType : m.GetParameters()[0].ParameterType.IsInstanceOfType(value)));
			if (chosen == null) chosen = found.FirstOrDefault(m => m.GetParameters().Length == 0);
			if (chosen == null) return false;
			try
			{
				object result = chosen.Invoke(target, chosen.GetParameters().Length == 1 ? new[] { value } : null);
				if (result is IEnumerator && target is MonoBehaviour) ((MonoBehaviour)target).StartCoroutine((IEnumerator)result);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogError(e.InnerException);
			}
			return true;
		}
	}
}
