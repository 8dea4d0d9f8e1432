// Stand-in for the Unity player's frame loop (UnityEngine is a host program, not rebuilt here). The host
// (the example, the tests) builds a scene from GameObjects and calls Frame() for each frame; Frame calls
// the components' magic methods in Unity's order.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Host
	{
		internal static List<GameObject> sceneObjects = new List<GameObject>();
		static List<Object> pendingDestroys = new List<Object>();
		static Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		static bool inFrame;

		// Empties the scene and puts the engine's state back to a fresh start.
		public static void Reset()
		{
			sceneObjects.Clear();
			pendingDestroys.Clear();
			inFrame = false;
			Time.Reset();
			Input.EndFrame();
			Input.SetTouches();
			Application.Reset();
			Screen.Reset();
			AudioListener.pause = false;
			QualitySettings.vSyncCount = 1;
		}

		// Takes a GameObject and its children out of the scene, as a prefab asset that only Instantiate uses.
		public static GameObject MakeAsset(GameObject prefab)
		{
			foreach (GameObject go in Tree(prefab))
			{
				go.inScene = false;
				sceneObjects.Remove(go);
			}
			return prefab;
		}

		// Runs one frame of the given length.
		public static void Frame(float seconds)
		{
			// No FixedUpdate is ever called, unlike Unity, whose physics step calls it on a fixed
			// timestep. OnGUI also runs once per frame here, whereas Unity may call it several
			// times a frame for its layout and repaint events.
			double dspBefore = AudioSettings.dspTime;
			Time.Advance(seconds);
			AudioSettings.dspTime += seconds;
			inFrame = true;
			try
			{
				foreach (AudioSource source in Components<AudioSource>())
				{
					source.Advance(dspBefore, AudioSettings.dspTime);
				}
				foreach (MonoBehaviour b in Behaviours())
				{
					if (!b.awoken && Live(b))
					{
						Awaken(b);
					}
				}
				foreach (MonoBehaviour b in Behaviours())
				{
					if (b.awoken && !b.started && Running(b))
					{
						b.started = true;
						Call(b, "Start");
					}
				}
				CallAll("Update");
				foreach (MonoBehaviour b in Behaviours())
				{
					foreach (Coroutine c in b.coroutines.ToArray())
					{
						if (c.Ready && Live(b))
						{
							c.Step();
						}
					}
					b.coroutines.RemoveAll(c => c.done);
				}
				CallAll("LateUpdate");
				CallAll("OnGUI");
				DestroyPending();
			}
			finally
			{
				inFrame = false;
				Input.EndFrame();
			}
		}

		public static void Frames(int count, float seconds)
		{
			for (int i = 0; i < count; i++)
			{
				Frame(seconds);
			}
		}

		internal static void Register(GameObject go)
		{
			go.inScene = true;
			sceneObjects.Add(go);
		}

		internal static void ComponentAdded(Component c)
		{
			foreach (RequireComponent required in c.GetType().GetCustomAttributes(typeof(RequireComponent), true))
			{
				if (c.gameObject.GetComponent<Component>() != null && !HasComponent(c.gameObject, required.m_Type0))
				{
					Component extra = (Component)Activator.CreateInstance(required.m_Type0);
					extra.gameObject = c.gameObject;
					c.gameObject.components.Insert(c.gameObject.components.Count - 1, extra);
				}
			}
			// Added while the game runs, a component wakes at once; added while the host builds the scene,
			// it wakes at the next frame, once the host has set its fields.
			if (inFrame && c is MonoBehaviour && Live((MonoBehaviour)c))
			{
				Awaken((MonoBehaviour)c);
			}
		}

		static bool HasComponent(GameObject go, Type type)
		{
			foreach (Component c in go.components)
			{
				if (type.IsInstanceOfType(c))
				{
					return true;
				}
			}
			return false;
		}

		internal static void ActivityChanged(GameObject root, bool wasActive)
		{
			bool nowActive = root.activeInHierarchy;
			if (wasActive == nowActive)
			{
				return;
			}
			foreach (GameObject go in Tree(root))
			{
				if (!go.inScene || !ActiveBelow(go, root))
				{
					continue;
				}
				foreach (Component c in go.components.ToArray())
				{
					MonoBehaviour b = c as MonoBehaviour;
					if (b == null || b.destroyed)
					{
						continue;
					}
					if (nowActive)
					{
						if (!b.awoken)
						{
							Awaken(b);
						}
						else if (b.enabled)
						{
							Call(b, "OnEnable");
						}
					}
					else
					{
						b.StopAllCoroutines();
						b.coroutines.Clear();
						if (b.awoken && b.enabled)
						{
							Call(b, "OnDisable");
						}
					}
				}
			}
		}

		// Whether go and its parents up to root (not root itself) are active.
		static bool ActiveBelow(GameObject go, GameObject root)
		{
			for (GameObject g = go; g != root; g = g.transform.parent.gameObject)
			{
				if (!g.active)
				{
					return false;
				}
			}
			return true;
		}

		internal static void EnabledChanged(Behaviour behaviour)
		{
			MonoBehaviour b = behaviour as MonoBehaviour;
			if (b != null && b.awoken && Live(b))
			{
				Call(b, b.enabled ? "OnEnable" : "OnDisable");
			}
		}

		static void Awaken(MonoBehaviour b)
		{
			b.awoken = true;
			Call(b, "Awake");
			if (b.enabled && Live(b))
			{
				Call(b, "OnEnable");
			}
		}

		static bool Live(MonoBehaviour b)
		{
			return !b.destroyed && b.gameObject.inScene && !b.gameObject.destroyed && b.gameObject.activeInHierarchy;
		}

		static bool Running(MonoBehaviour b)
		{
			return b.enabled && Live(b);
		}

		static void CallAll(string methodName)
		{
			foreach (MonoBehaviour b in Behaviours())
			{
				if (b.started && Running(b))
				{
					Call(b, methodName);
				}
			}
		}

		static List<MonoBehaviour> Behaviours()
		{
			return Components<MonoBehaviour>();
		}

		internal static List<T> Components<T>() where T : Component
		{
			List<T> found = new List<T>();
			foreach (GameObject go in sceneObjects.ToArray())
			{
				foreach (Component c in go.components.ToArray())
				{
					if (c is T && !c.destroyed)
					{
						found.Add((T)c);
					}
				}
			}
			return found;
		}

		static void Call(MonoBehaviour b, string methodName)
		{
			MethodInfo method = FindMethod(b.GetType(), methodName);
			if (method != null)
			{
				Invoke(b, method);
			}
		}

		internal static void Invoke(Component target, MethodInfo method)
		{
			object result;
			try
			{
				result = method.Invoke(target, null);
			}
			catch (TargetInvocationException e)
			{
				System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
				throw;
			}
			MonoBehaviour b = target as MonoBehaviour;
			// Any magic method returning IEnumerator becomes a coroutine here, Awake and Update
			// included, whereas Unity runs those two only as plain methods.
			if (result is IEnumerator && b != null)
			{
				b.StartCoroutine((IEnumerator)result);
			}
		}

		// A magic method by name, private ones too, taking no arguments.
		internal static MethodInfo FindMethod(Type type, string methodName)
		{
			string key = type.FullName + "." + methodName;
			MethodInfo found;
			if (methods.TryGetValue(key, out found))
			{
				return found;
			}
			for (Type t = type; t != null && found == null; t = t.BaseType)
			{
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (m.Name == methodName && m.GetParameters().Length == 0)
					{
						found = m;
						break;
					}
				}
			}
			methods[key] = found;
			return found;
		}

		internal static List<GameObject> Tree(GameObject root)
		{
			List<GameObject> all = new List<GameObject>();
			all.Add(root);
			for (int i = 0; i < all.Count; i++)
			{
				foreach (Transform child in all[i].transform.children)
				{
					all.Add(child.gameObject);
				}
			}
			return all;
		}

		internal static void QueueDestroy(Object obj)
		{
			if (!ReferenceEquals(obj, null))
			{
				pendingDestroys.Add(obj);
			}
		}

		/// <summary>
		/// Destroys without ever calling OnDestroy, unlike Unity, which calls it on destroyed
		/// scripts whose GameObject had been active.
		/// </summary>
		static void DestroyPending()
		{
			List<Object> destroying = new List<Object>(pendingDestroys);
			pendingDestroys.Clear();
			foreach (Object obj in destroying)
			{
				if (obj.destroyed)
				{
					continue;
				}
				GameObject go = obj as GameObject;
				if (go != null)
				{
					if (go.activeInHierarchy)
					{
						go.SetActive(false);
					}
					foreach (GameObject part in Tree(go))
					{
						part.destroyed = true;
						foreach (Component c in part.components)
						{
							c.destroyed = true;
						}
						sceneObjects.Remove(part);
					}
					go.transform.SetParent(null, false);
				}
				else
				{
					Component c = obj as Component;
					MonoBehaviour b = c as MonoBehaviour;
					if (b != null && b.awoken && b.enabled && Live(b))
					{
						Call(b, "OnDisable");
					}
					if (c != null)
					{
						c.gameObject.components.Remove(c);
					}
					obj.destroyed = true;
				}
			}
		}

		// Instantiate: clones a GameObject with its children and components; fields are copied and
		// references into the cloned tree point at the clones.
		internal static Object Clone(Object original)
		{
			Component asComponent = original as Component;
			GameObject source = asComponent != null ? asComponent.gameObject : (GameObject)original;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			List<GameObject> sources = Tree(source);
			foreach (GameObject s in sources)
			{
				GameObject copy = new GameObject(s == source ? s.name + "(Clone)" : s.name);
				copy.tag = s.tag;
				copy.active = s.active;
				map[s] = copy;
				map[s.transform] = copy.transform;
				for (int i = 1; i < s.components.Count; i++)
				{
					Component c = (Component)Activator.CreateInstance(s.components[i].GetType());
					c.gameObject = copy;
					copy.components.Add(c);
					map[s.components[i]] = c;
				}
			}
			foreach (GameObject s in sources)
			{
				GameObject copy = (GameObject)map[s];
				if (s != source)
				{
					copy.transform.SetParent((Transform)map[s.transform.parent], false);
				}
				copy.transform.localPosition = s.transform.localPosition;
				copy.transform.localRotation = s.transform.localRotation;
				copy.transform.localScale = s.transform.localScale;
				for (int i = 1; i < s.components.Count; i++)
				{
					CopyFields(s.components[i], (Component)map[s.components[i]], map);
				}
			}
			GameObject root = (GameObject)map[source];
			if (root.activeInHierarchy)
			{
				root.active = false;
				root.SetActive(true);
			}
			return asComponent != null ? map[asComponent] : root;
		}

		/// <summary>
		/// Copies every instance field, private and non-serialized ones included. Unity's
		/// Instantiate copies only serialized fields and leaves the rest at their initial values.
		/// </summary>
		static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
		{
			for (Type t = from.GetType(); t != typeof(MonoBehaviour) && t != typeof(Component) && t != null; t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					f.SetValue(to, CopyValue(f.GetValue(from), map));
				}
			}
			Behaviour b = from as Behaviour;
			if (b != null)
			{
				((Behaviour)to).enabled = b.enabled;
			}
		}

		static object CopyValue(object value, Dictionary<Object, Object> map)
		{
			Object obj = value as Object;
			if (!ReferenceEquals(obj, null) && map.ContainsKey(obj))
			{
				return map[obj];
			}
			// Gives the clone a new Material or Mesh, whereas Unity's Instantiate keeps a field's
			// reference to the same asset.
			if (value is Material)
			{
				return new Material((Material)value);
			}
			if (value is Mesh)
			{
				return new Mesh((Mesh)value);
			}
			Array array = value as Array;
			if (array != null)
			{
				Array copy = (Array)array.Clone();
				for (int i = 0; i < copy.Length; i++)
				{
					copy.SetValue(CopyValue(array.GetValue(i), map), i);
				}
				return copy;
			}
			IList list = value as IList;
			if (list != null && value.GetType().IsGenericType)
			{
				IList copy = (IList)Activator.CreateInstance(value.GetType());
				foreach (object item in list)
				{
					copy.Add(CopyValue(item, map));
				}
				return copy;
			}
			// A clone keeps its own dictionary (an Animator's parameters), not the original's.
			IDictionary dictionary = value as IDictionary;
			if (dictionary != null && value.GetType().IsGenericType)
			{
				IDictionary copy = (IDictionary)Activator.CreateInstance(value.GetType());
				foreach (DictionaryEntry entry in dictionary)
				{
					copy[entry.Key] = CopyValue(entry.Value, map);
				}
				return copy;
			}
			return value;
		}
	}
}
