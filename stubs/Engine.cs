// Stand-in for the Unity engine's scene objects (namespace UnityEngine): game objects and their
// components, with the lifecycle and messages Unity gives scripts, and Host, the host-facing frame
// loop the example and the tests drive. Only the members the game's scripts call; no renderer,
// physics or sound.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;

		public static bool operator !(Object o)
		{
			return ReferenceEquals(o, null);
		}

		public override string ToString()
		{
			return name;
		}
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public bool activeSelf { get; private set; } = true;
		public readonly Transform transform;
		readonly List<Component> components = new List<Component>();

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Host.objects.Add(this);
		}

		public GameObject gameObject { get { return this; } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public bool activeInHierarchy { get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		public static GameObject Find(string name)
		{
			return Host.objects.FirstOrDefault(o => o.activeInHierarchy && o.name == name);
		}

		public static GameObject FindWithTag(string tag)
		{
			return Host.objects.FirstOrDefault(o => o.activeInHierarchy && o.tag == tag);
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T();
			component.gameObject = this;
			components.Add(component);
			return component;
		}

		public T GetComponent<T>() where T : Component
		{
			return components.OfType<T>().FirstOrDefault();
		}

		public Component GetComponent(Type type)
		{
			return components.FirstOrDefault(type.IsInstanceOfType);
		}

		public T[] GetComponents<T>() where T : Component
		{
			return components.OfType<T>().ToArray();
		}

		/// <summary>This object's components of type T, then those of its active children, depth first.</summary>
		public T[] GetComponentsInChildren<T>() where T : Component
		{
			return GetComponents<T>().Concat(transform.children.Where(c => c.gameObject.activeSelf).SelectMany(c => c.gameObject.GetComponentsInChildren<T>())).ToArray();
		}

		/// <summary>Calls methodName on every script here, as a coroutine where it returns IEnumerator.</summary>
		public void SendMessage(string methodName, object value = null)
		{
			foreach (MonoBehaviour script in GetComponents<MonoBehaviour>())
				script.Call(methodName, value);
		}

		/// <summary>Turning an object on wakes and enables its scripts and its active children's; turning it off stops their coroutines.</summary>
		public void SetActive(bool value)
		{
			if (activeSelf == value)
				return;
			activeSelf = value;
			if (value && activeInHierarchy)
				Walk(script => script.Enable());
			else if (!value)
				Walk(script => script.routines.Clear());
		}

		void Walk(Action<MonoBehaviour> action)
		{
			foreach (MonoBehaviour script in GetComponents<MonoBehaviour>())
				action(script);
			foreach (Transform child in transform.children.ToArray())
				if (child.gameObject.activeSelf)
					child.gameObject.Walk(action);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public Light light { get { return GetComponent<Light>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }

		public T GetComponent<T>() where T : Component
		{
			return gameObject.GetComponent<T>();
		}

		public Component GetComponent(Type type)
		{
			return gameObject.GetComponent(type);
		}

		public void SendMessage(string methodName, object value = null)
		{
			gameObject.SendMessage(methodName, value);
		}
	}

	/// <summary>Keeps its world position and rotation; a parent moving does not carry it along.</summary>
	public class Transform : Component
	{
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;
		internal readonly List<Transform> children = new List<Transform>();
		Transform parentTransform;

		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				parentTransform?.children.Remove(this);
				parentTransform = value;
				value?.children.Add(this);
			}
		}

		public Vector3 forward { get { return rotation * Vector3.forward; } }
		public Vector3 eulerAngles { get { return rotation.eulerAngles; } }

		public Vector3 InverseTransformPoint(Vector3 point)
		{
			return Quaternion.Inverse(rotation) * (point - position);
		}

		public void LookAt(Transform target)
		{
			rotation = Quaternion.LookRotation(target.position - position);
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		const BindingFlags Messages = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
		internal bool awoken, started;
		internal readonly List<Routine> routines = new List<Routine>();

		public void StartCoroutine(IEnumerator routine)
		{
			Routine running = new Routine(routine);
			if (running.Step())
				routines.Add(running);
		}

		internal void Call(string method, object value = null)
		{
			MethodInfo found = GetType().GetMethod(method, Messages);
			if (found == null)
				return;
			object result = found.Invoke(this, BindingFlags.DoNotWrapExceptions, null, found.GetParameters().Length == 0 ? null : new[] { value }, null);
			if (result is IEnumerator routine)
				StartCoroutine(routine);
		}

		/// <summary>Awake the first time, then OnEnable where the script is enabled.</summary>
		internal void Enable()
		{
			if (!awoken)
			{
				awoken = true;
				Call("Awake");
			}
			if (enabled)
				Call("OnEnable");
		}

		internal void Resume()
		{
			foreach (Routine routine in routines.ToArray())
				if (routines.Contains(routine) && routine.Due && !routine.Step())
					routines.Remove(routine);
		}
	}

	/// <summary>A running coroutine: what it last yielded tells when it goes on.</summary>
	class Routine
	{
		readonly IEnumerator body;
		int frame;
		float until;

		public Routine(IEnumerator body)
		{
			this.body = body;
		}

		public bool Due
		{
			get { return frame < Time.frameCount && Time.time >= until && (!(body.Current is WWW www) || www.Finish()); }
		}

		public bool Step()
		{
			if (!body.MoveNext())
				return false;
			frame = Time.frameCount;
			until = body.Current is WaitForSeconds wait ? Time.time + wait.seconds : 0;
			return true;
		}
	}

	public class Camera : Behaviour
	{
		/// <summary>The camera of the first active object tagged MainCamera.</summary>
		public static Camera main
		{
			get { return Host.objects.Where(o => o.activeInHierarchy && o.tag == "MainCamera").Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null); }
		}
	}

	/// <summary>Named clips, each given a length by the host; Play and Stop record what plays.</summary>
	public class Animation : Behaviour, IEnumerable
	{
		readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		string playing;

		public AnimationState this[string name]
		{
			get { return states.GetValueOrDefault(name); }
		}

		public void AddClip(string name, float length)
		{
			states[name] = new AnimationState { name = name, length = length };
		}

		public void Play(string name)
		{
			playing = name;
		}

		public void Stop()
		{
			playing = null;
		}

		public bool IsPlaying(string name)
		{
			return playing == name;
		}

		public IEnumerator GetEnumerator()
		{
			return states.Values.GetEnumerator();
		}
	}

	public class AnimationState
	{
		public string name;
		public float speed = 1;
		public float normalizedTime;
		public float length;
	}

	public class Light : Behaviour
	{
		public float intensity = 1;
	}

	public class AudioClip : Object
	{
	}

	/// <summary>No sound device: a one-shot plays nothing.</summary>
	public class AudioSource : Behaviour
	{
		public void PlayOneShot(AudioClip clip)
		{
		}
	}

	public class BoxCollider : Behaviour
	{
	}

	public class Renderer : Component
	{
		public Material material;
	}

	public class Material : Object
	{
		/// <summary>The "_Color" property.</summary>
		public Color color;

		public Material()
		{
		}

		/// <summary>A copy of source, its name and colour.</summary>
		public Material(Material source)
		{
			name = source.name;
			color = source.color;
		}

		public void SetColor(string propertyName, Color value)
		{
			if (propertyName == "_Color")
				color = value;
		}
	}

	public class Texture2D : Object
	{
	}

	/// <summary>
	/// The host's side of the engine: the scene's objects, and frames of a tenth of a second, each
	/// running Awake/OnEnable for new active objects, Start (and Main), Update, due coroutines,
	/// LateUpdate and OnGUI, then a level that Application.LoadLevel asked for.
	/// </summary>
	public static class Host
	{
		public static readonly List<GameObject> objects = new List<GameObject>();
		public static Action<string> onLoadLevel;
		internal static Vector3? tap;
		internal static string levelToLoad;

		public static IEnumerable<KeyValuePair<string, object>> prefs { get { return PlayerPrefs.values; } }

		public static void Clear()
		{
			objects.Clear();
			tap = null;
			levelToLoad = null;
		}

		/// <summary>A tap at pixel x, y from the top left, for the next OnGUI pass.</summary>
		public static void Tap(float x, float y)
		{
			tap = new Vector3(x, y, 0);
		}

		public static void Run(float seconds)
		{
			for (int i = 0; i < Math.Round(seconds / Time.deltaTime); i++)
				Frame();
		}

		public static void Frame()
		{
			Each(script => { if (!script.awoken) script.Enable(); });
			Each(script =>
			{
				if (!script.started)
				{
					script.started = true;
					script.Call("Start");
					script.Call("Main");
				}
			});
			Each(script => script.Call("Update"));
			Each(script => script.Resume());
			Each(script => script.Call("LateUpdate"));
			Each(script =>
			{
				GUI.matrix = Matrix4x4.identity;
				script.Call("OnGUI");
			});
			tap = null;
			Time.frameCount++;
			string level = levelToLoad;
			levelToLoad = null;
			if (level != null)
				onLoadLevel?.Invoke(level);
		}

		static void Each(Action<MonoBehaviour> action)
		{
			foreach (MonoBehaviour script in objects.ToArray().SelectMany(o => o.GetComponents<MonoBehaviour>()).ToArray())
				if (script.gameObject.activeInHierarchy && (script.enabled || !script.awoken))
					action(script);
		}
	}
}
