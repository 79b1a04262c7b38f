// A stand-in for the Unity engine: only what the game's scripts call. No engine, renderer or Java VM runs here.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public struct Color
	{
		public float r, g, b, a;
	}

	public enum SendMessageOptions
	{
		DontRequireReceiver
	}

	public class SerializeField : Attribute
	{
	}

	public class HideInInspector : Attribute
	{
	}

	public class RequireComponent : Attribute
	{
		public RequireComponent(Type type)
		{
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}

		public static void LogError(object message)
		{
			Console.Error.WriteLine(message);
		}
	}

	public class GameObject
	{
		const BindingFlags anyInstance = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

		List<Component> components = new List<Component>();

		public string name;

		public bool activeSelf = true;

		public Transform transform;

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
		}

		public void SetActive(bool value)
		{
			// Only the flag changes; unlike Unity, no OnEnable or OnDisable is called.
			activeSelf = value;
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T();
			component.gameObject = this;
			components.Add(component);
			// Awake runs at once, as in Unity, but unlike Unity Start is never called
			// automatically here.
			MethodInfo awake = typeof(T).GetMethod("Awake", anyInstance);
			if(null != awake)
				awake.Invoke(component, null);
			return component;
		}

		public T GetComponent<T>()
		{
			return (T)(object)components.Find(component => component is T);
		}

		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			// Options are ignored, and unlike Unity, inactive objects still receive the message.
			foreach(Component component in components.ToArray())
			{
				MethodInfo method = component.GetType().GetMethod(methodName, anyInstance);
				if(null != method)
					method.Invoke(component, 0 == method.GetParameters().Length ? null : new object[] { value });
			}
		}
	}

	public class Component
	{
		public GameObject gameObject;

		public Transform transform { get { return gameObject.transform; } }

		public string name { get { return gameObject.name; } }

		public T GetComponent<T>()
		{
			return gameObject.GetComponent<T>();
		}

		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.DontRequireReceiver)
		{
			gameObject.SendMessage(methodName, value, options);
		}
	}

	public class Transform : Component
	{
		List<Transform> children = new List<Transform>();

		public Transform parent;

		public int childCount { get { return children.Count; } }

		public void SetParent(Transform parent)
		{
			// Unlike Unity, the old parent keeps this child in its list.
			this.parent = parent;
			parent.children.Add(this);
		}

		public Transform GetChild(int index)
		{
			return children[index];
		}

		public Transform Find(string path)
		{
			Transform found = this;
			foreach(string name in path.Split('/'))
			{
				found = found.children.Find(child => child.name == name);
				if(null == found)
					return null;
			}
			return found;
		}
	}

	public class MonoBehaviour : Component
	{
	}

	public class Camera : Component
	{
	}

	public class AudioSource : Component
	{
		public string clip;

		public bool loop;

		public float volume = 1f;

		public void Play()
		{
			Debug.Log("sound " + clip);
		}
	}

	public class AndroidJavaObject
	{
		string className;

		public AndroidJavaObject(string className)
		{
			this.className = className;
		}

		public void SetStatic<T>(string fieldName, T value)
		{
			Debug.Log(className + "." + fieldName + " = " + value);
		}

		public void CallStatic(string methodName, params object[] args)
		{
			Debug.Log(className + "." + methodName + "(" + string.Join(", ", args) + ")");
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className)
		{
		}
	}
}
