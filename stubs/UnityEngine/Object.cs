// Stand-in for Unity (UnityEngine), not Unity itself: Object, Component, Behaviour, MonoBehaviour and GameObject,
// only the members that the game's scripts call, each doing the plain thing that Unity's documentation says.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
	public class Object
	{
		public virtual string name { get; set; }

		// Removes a component from its object; Unity's Destroy of a component.
		public static void Destroy(Object obj)
		{
			Component component = obj as Component;
			if (component != null)
			{
				component.gameObject.components.Remove(component);
				MonoBehaviour behaviour = component as MonoBehaviour;
				if (behaviour != null)
				{
					behaviour.destroyed = true;
				}
			}
		}

		// The first component of type T on an object active in the hierarchy.
		public static T FindObjectOfType<T>() where T : Object
		{
			return Engine.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<T>()).FirstOrDefault();
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }

		public Transform transform
		{
			get { return gameObject.transform; }
		}

		public override string name
		{
			get { return gameObject.name; }
			set { gameObject.name = value; }
		}

		public T GetComponent<T>()
		{
			return gameObject.GetComponent<T>();
		}

		public T[] GetComponentsInChildren<T>()
		{
			return gameObject.GetComponentsInChildren<T>();
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken;
		internal bool started;
		internal bool destroyed;

		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

		internal bool running
		{
			get { return !destroyed && enabled && gameObject.activeInHierarchy; }
		}

		// Calls a method of this script by name, private ones too, as Unity calls its messages;
		// a method without a parameter is called without one.
		internal void invoke(string methodName, object value = null)
		{
			MethodInfo method;
			if (!methods.TryGetValue((GetType(), methodName), out method))
			{
				method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
				methods[(GetType(), methodName)] = method;
			}
			if (method == null)
			{
				return;
			}
			try
			{
				method.Invoke(this, method.GetParameters().Length == 0 ? null : new[] { value });
			}
			catch (TargetInvocationException e)
			{
				ExceptionDispatchInfo.Capture(e.InnerException).Throw();
			}
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform();
			transform.gameObject = this;
			components.Add(transform);
			Engine.objects.Add(this);
		}

		public Transform transform { get; private set; }

		public bool activeSelf { get; private set; } = true;

		public bool activeInHierarchy
		{
			get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value)
		{
			activeSelf = value;
		}

		public T GetComponent<T>()
		{
			return components.OfType<T>().FirstOrDefault();
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T();
			component.gameObject = this;
			components.Add(component);
			return component;
		}

		// Components of type T on this object and its children, active ones only.
		public T[] GetComponentsInChildren<T>()
		{
			List<T> found = new List<T>();
			collect(transform, found);
			return found.ToArray();
		}

		static void collect<T>(Transform tr, List<T> found)
		{
			if (!tr.gameObject.activeInHierarchy)
			{
				return;
			}
			found.AddRange(tr.gameObject.components.OfType<T>());
			foreach (Transform child in tr.children)
			{
				collect(child, found);
			}
		}

		// Calls the named method on every script of this object.
		public void SendMessage(string methodName, object value = null)
		{
			foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>().ToArray())
			{
				behaviour.invoke(methodName, value);
			}
		}

		// An active object by name.
		public static GameObject Find(string name)
		{
			return Engine.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
		}
	}
}
