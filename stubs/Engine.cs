// Stand-in for Unity and Photon: one local client, no physics.
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

namespace UnityEngine {
	public class Object {
		bool destroyed;
		/// <summary>
		/// The object is marked destroyed at once and compares equal to null immediately, whereas
		/// Unity destroys it at the end of the frame.
		/// </summary>
		public static void Destroy(Object o) => o.destroyed = true;
		public static bool operator ==(Object a, Object b) => (object)a == b || a?.destroyed != false && b?.destroyed != false;
		public static bool operator !=(Object a, Object b) => !(a == b);
	}

	public class GameObject : Object {
		internal List<Component> components = new();
		public Transform transform;
		public GameObject(){ transform = AddComponent<Transform>(); }
		public T AddComponent<T>() where T : Component, new(){
			T c = new T{ gameObject = this };
			components.Add(c);
			return c;
		}
		public T GetComponent<T>() where T : Component => components.Find(c => c is T) as T;
	}

	public class Component : Object {
		public GameObject gameObject;
		public Transform transform => gameObject.transform;
		public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
		/// <summary>
		/// Reaches only non-public methods, unlike Unity, which calls public ones too.
		/// </summary>
		public void SendMessage(string methodName, params object[] args){
			foreach(Component c in gameObject.components)
				c.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.NonPublic)?.Invoke(c, args);
		}
	}

	public class Transform : Component {
		public List<Transform> children = new();
		public Vector3 position;
		public Quaternion rotation;
		public Transform GetChild(int index) => children[index];
	}

	public class MonoBehaviour : Component {
		public static void print(object message) => System.Console.WriteLine(message);
	}

	public class Collider : Component { public bool enabled = true; }
	public class Rigidbody : Component { public bool isKinematic; }
	public class Collision {}
	public class Sprite {}
	public struct Vector3 { public float y; }
	public struct Quaternion {}
	public static class Random {
		public static int Range(int min, int max) => System.Random.Shared.Next(min, max);
	}
	public static class PlayerPrefs {
		static Dictionary<string, int> ints = new();
		public static int GetInt(string key) => ints.GetValueOrDefault(key);
		public static void SetInt(string key, int value) => ints[key] = value;
	}
	public static class Resources {
		public static T Load<T>(string path) where T : new() => new T();
	}
}

namespace Photon {
	public class MonoBehaviour : UnityEngine.MonoBehaviour { public PhotonView photonView => GetComponent<PhotonView>(); }
}

public class PunRPC : System.Attribute {}
public enum PhotonTargets { All }

public class PhotonView : UnityEngine.MonoBehaviour {
	static List<PhotonView> views = new();
	public int viewID;
	public PhotonView(){ views.Add(this); viewID = views.Count; }
	public static PhotonView Find(int viewID) => views[viewID - 1];
	/// <summary>
	/// Runs the method at once on this object alone and ignores the target, instead of sending it
	/// over the network.
	/// </summary>
	public void RPC(string methodName, PhotonTargets target, params object[] args) => SendMessage(methodName, args);
}

public static class PhotonNetwork {
	public static bool isMasterClient = true;
	public static System.Func<string, GameObject> prefabs;
	public static GameObject InstantiateSceneObject(string prefabName, Vector3 position, Quaternion rotation, byte group, object[] data) => prefabs(prefabName);
	public static void Destroy(GameObject go) => Object.Destroy(go);
}
