// Stand-in for the Unity engine, which no registry serves: only the members that this project calls,
// and Engine, the engine's own loop (start a scene, play a frame) for the start to call. It draws
// nothing and makes no sound.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	public class Object {
		internal bool destroyed;

		/// <summary>
		/// Turns the object off (so its behaviours get OnDisable) and takes it out of the scene.
		/// </summary>
		public static void Destroy(Object obj){
			if (obj is GameObject gameObject) {
				gameObject.SetActive(false);
				Engine.objects.Remove(gameObject);
			}
			obj.destroyed = true;
		}

		static bool IsNull(Object obj){
			return ReferenceEquals(obj, null) || obj.destroyed || obj is Component component && component.gameObject.destroyed;
		}

		public static bool operator ==(Object a, Object b){ return IsNull(a) ? IsNull(b) : !IsNull(b) && ReferenceEquals(a, b); }
		public static bool operator !=(Object a, Object b){ return !(a == b); }
		public override bool Equals(object other){ return other is Object obj && this == obj; }
		public override int GetHashCode(){ return base.GetHashCode(); }
	}

	public class GameObject : Object {
		public string name;
		public bool activeSelf { get; private set; } = true;
		public Transform transform;
		readonly List<Component> components = new List<Component>();

		public GameObject(string name, Transform parent = null){
			this.name = name;
			transform = AddComponent<Transform>();
			transform.parent = parent;
			Engine.objects.Add(this);
		}

		internal bool activeInHierarchy {
			get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		internal IEnumerable<Behaviour> behaviours {
			get { return components.OfType<Behaviour>(); }
		}

		public T AddComponent<T>() where T : Component, new(){
			T component = new T();
			component.gameObject = this;
			components.Add(component);
			return component;
		}

		public T GetComponent<T>(){
			return components.OfType<T>().FirstOrDefault();
		}

		public void SetActive(bool value){
			if (activeSelf == value)
				return;
			activeSelf = value;
			foreach (Behaviour behaviour in behaviours.ToList())
				Engine.Send(behaviour, value ? "OnEnable" : "OnDisable");
		}
	}

	public class Component : Object {
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
		public T GetComponent<T>(){ return gameObject.GetComponent<T>(); }
	}

	/// <summary>
	/// Position only: no rotation or scale.
	/// </summary>
	public class Transform : Component {
		public Transform parent;
		public Vector3 localPosition;

		public Vector3 position {
			get { return parent == null ? localPosition : parent.position + localPosition; }
			set { localPosition = parent == null ? value : value - parent.position; }
		}

		public Vector3 TransformPoint(float x, float y, float z){
			return position + new Vector3(x, y, z);
		}
	}

	public class Behaviour : Component {}
	public class Animator : Behaviour {}

	/// <summary>
	/// Makes no sound: it only tells whether it plays.
	/// </summary>
	public class AudioSource : Behaviour {
		public bool isPlaying;
		public void Play(){ isPlaying = true; }
		public void Stop(){ isPlaying = false; }
	}

	public class MonoBehaviour : Behaviour {
		public void StartCoroutine(IEnumerator routine){ Engine.Resume(routine); }
	}

	public struct Vector2 {
		public float x, y;
		public Vector2(float x, float y){ this.x = x; this.y = y; }
	}

	public struct Vector3 {
		public float x, y, z;
		public Vector3(float x, float y, float z){ this.x = x; this.y = y; this.z = z; }
		public static Vector3 operator +(Vector3 a, Vector3 b){ return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b){ return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
	}

	public static class Mathf {
		public static float Abs(float value){ return Math.Abs(value); }
	}

	public static class Screen {
		public static int width = 1600;
	}

	public static class Time {
		public static float time;
	}

	public class WaitForSeconds {
		public readonly float seconds;
		public WaitForSeconds(float seconds){ this.seconds = seconds; }
	}

	public class HideInInspector : Attribute {}

	public static class Application {
		/// <summary>
		/// There is no browser here: the address is printed.
		/// </summary>
		public static void OpenURL(string url){ Console.WriteLine("OpenURL " + url); }
	}

	/// <summary>
	/// Saved as key=value lines in PlayerPrefs.txt in the working folder, so that a value outlives the program.
	/// </summary>
	public static class PlayerPrefs {
		const string path = "PlayerPrefs.txt";

		static Dictionary<string, string> Load(){
			Dictionary<string, string> prefs = new Dictionary<string, string>();
			if (File.Exists(path)) {
				foreach (string line in File.ReadLines(path).Where(line => line.Contains('='))) {
					string[] pair = line.Split('=', 2);
					prefs[pair[0].Trim()] = pair[1].Trim();
				}
			}
			return prefs;
		}

		public static int GetInt(string key, int defaultValue = 0){
			return Load().TryGetValue(key, out string value) ? int.Parse(value) : defaultValue;
		}

		public static string GetString(string key, string defaultValue = ""){
			return Load().TryGetValue(key, out string value) ? value : defaultValue;
		}

		public static void SetString(string key, string value){
			Dictionary<string, string> prefs = Load();
			prefs[key] = value;
			File.WriteAllLines(path, prefs.Select(pair => pair.Key + "=" + pair.Value));
		}
	}

	/// <summary>
	/// The engine's own part: the scene's objects, its clock and coroutines, and the message methods
	/// (Awake, OnEnable, Start, Update, OnDisable) that it calls by reflection, as Unity does.
	/// </summary>
	public static class Engine {
		public static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<KeyValuePair<float, IEnumerator>> waiting = new List<KeyValuePair<float, IEnumerator>>();

		internal static void Send(Behaviour behaviour, string message){
			MethodInfo method = behaviour.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			method?.Invoke(behaviour, null);
		}

		static List<Behaviour> Active(){
			return objects.Where(gameObject => gameObject.activeInHierarchy).SelectMany(gameObject => gameObject.behaviours).ToList();
		}

		/// <summary>
		/// Awake and OnEnable, then Start, on the behaviours of every active object, in the order they were made.
		/// </summary>
		public static void StartScene(){
			foreach (Behaviour behaviour in Active()) {
				Send(behaviour, "Awake");
				Send(behaviour, "OnEnable");
			}
			foreach (Behaviour behaviour in Active())
				Send(behaviour, "Start");
		}

		/// <summary>
		/// Time moves on, the coroutines whose wait is over resume, and Update runs.
		/// </summary>
		public static void Frame(float seconds){
			Time.time += seconds;
			// A small margin, so that waits made of float frames (five of 0.1 s) end on time.
			foreach (KeyValuePair<float, IEnumerator> routine in waiting.Where(routine => routine.Key <= Time.time + 0.0001f).ToList()) {
				waiting.Remove(routine);
				Resume(routine.Value);
			}
			foreach (Behaviour behaviour in Active())
				Send(behaviour, "Update");
		}

		internal static void Resume(IEnumerator routine){
			if (routine.MoveNext())
				waiting.Add(new KeyValuePair<float, IEnumerator>(Time.time + ((routine.Current as WaitForSeconds)?.seconds ?? 0), routine));
		}
	}
}

namespace UnityEngine.UI {

	public class Text : Behaviour {
		public string text;
	}

	public class Button : Behaviour {
		public bool interactable = true;
	}
}
