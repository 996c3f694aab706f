// Stand-in for the Unity engine: the frame loop, the scene loads and the messages (Awake, OnEnable,
// Start, Update, LateUpdate, OnDisable, OnWillRenderObject, OnApplicationQuit, SendMessage,
// Invoke and coroutines). The start program (host/) registers the scenes, feeds the input and
// steps the frames; nothing here draws, plays or simulates.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Reflection;

namespace UnityEngine
{
	internal static class Engine
	{
		internal class Invocation
		{
			public MonoBehaviour target;
			public string method;
			public double at;
			public float repeat;
		}

		class PendingLoad
		{
			public string scene;
			public bool additive;
			public AsyncOperation operation;
		}

		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static List<Rigidbody> bodies = new List<Rigidbody>();
		internal static List<Renderer> renderers = new List<Renderer>();
		internal static List<Object> destroyQueue = new List<Object>();
		internal static List<Invocation> invokes = new List<Invocation>();
		internal static List<Coroutine> coroutines = new List<Coroutine>();
		internal static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		internal static Dictionary<string, Object> assets = new Dictionary<string, Object>();
		static List<PendingLoad> loads = new List<PendingLoad>();

		internal static int nextOrder;
		internal static bool assetMode;
		static bool building;
		internal static bool quit;

		/// <summary>One frame of real time; Time.deltaTime is this times Time.timeScale.</summary>
		internal static float frameStep = 0.02f;
		internal static double time, realTime, levelTime;
		internal static int frameCount;
		internal static string loadedLevel = string.Empty;

		internal static Action<string> output = Console.WriteLine;

		internal static void Log(string text)
		{
			output(text);
		}

		/// <summary>
		/// Builds objects without waking them, then wakes what was built, as a scene or a clone is
		/// woken only once all of it exists and its fields are set.
		/// </summary>
		internal static void Build(Action build)
		{
			bool was = building;
			building = true;
			int first = nextOrder;
			try
			{
				build();
			}
			finally
			{
				building = was;
			}
			if(!was)
			{
				foreach(GameObject go in objects.ToArray())
					if(go.order >= first && !go.destroyed && go.activeInHierarchy)
						Wake(go);
			}
		}

		/// <summary>Builds prefabs: objects that never run and are only cloned.</summary>
		internal static GameObject Asset(string name, Action<GameObject> build)
		{
			bool was = assetMode;
			assetMode = true;
			GameObject go = null;
			Build(() => { go = new GameObject(name); build(go); });
			assetMode = was;
			return go;
		}

		static void Wake(GameObject go)
		{
			foreach(Component c in go.components.ToArray())
				if(c is MonoBehaviour && !c.destroyed)
					Wake1((MonoBehaviour)c);
		}

		internal static void Register(Component c)
		{
			if(c is MonoBehaviour)
				behaviours.Add((MonoBehaviour)c);
			else if(c is Rigidbody)
				bodies.Add((Rigidbody)c);
			else if(c is Renderer)
				renderers.Add((Renderer)c);
		}

		static void Unregister(Component c)
		{
			c.destroyed = true;
			if(c is MonoBehaviour)
				behaviours.Remove((MonoBehaviour)c);
			else if(c is Rigidbody)
				bodies.Remove((Rigidbody)c);
			else if(c is Renderer)
				renderers.Remove((Renderer)c);
		}

		internal static void Added(Component c)
		{
			Register(c);
			if(!building && c is MonoBehaviour && c.gameObject.activeInHierarchy)
				Wake1((MonoBehaviour)c);
		}

		static void Wake1(MonoBehaviour b)
		{
			if(!b.awoken)
			{
				b.awoken = true;
				Call(b, "Awake");
			}
			if(b.isEnabled && b.gameObject.activeInHierarchy)
				Call(b, "OnEnable");
		}

		internal static void ActivationChanged(GameObject go, bool now)
		{
			if(building)
				return;
			if(now)
			{
				Wake(go);
			}
			else
			{
				foreach(Component c in go.components.ToArray())
				{
					MonoBehaviour b = c as MonoBehaviour;
					if(b != null && b.awoken && b.isEnabled)
						Call(b, "OnDisable");
				}
				coroutines.RemoveAll(c => c.owner.gameObject == go);
			}
			foreach(Transform child in go.transform.children.ToArray())
				if(child.gameObject.active)
					ActivationChanged(child.gameObject, now);
		}

		internal static void EnabledChanged(Behaviour behaviour, bool value)
		{
			MonoBehaviour b = behaviour as MonoBehaviour;
			if(building || b == null)
				return;
			if(value)
				Wake1(b);
			else if(b.awoken)
				Call(b, "OnDisable");
		}

		// ---- messages ----

		static Dictionary<(Type, string), Action<object>> messageCache = new Dictionary<(Type, string), Action<object>>();

		static MethodInfo FindMethod(Type type, string name, int parameters, Type argType)
		{
			for(Type t = type; t != null && t != typeof(Component); t = t.BaseType)
			{
				foreach(MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if(m.Name != name || m.GetParameters().Length != parameters)
						continue;
					if(parameters == 1 && argType != null && !m.GetParameters()[0].ParameterType.IsAssignableFrom(argType))
						continue;
					return m;
				}
			}
			return null;
		}

		/// <summary>Calls a message method with no parameters, if the behaviour has one.</summary>
		internal static void Call(MonoBehaviour b, string message)
		{
			Action<object> call;
			if(!messageCache.TryGetValue((b.GetType(), message), out call))
			{
				MethodInfo m = FindMethod(b.GetType(), message, 0, null);
				if(m != null)
				{
					ParameterExpression p = Expression.Parameter(typeof(object));
					call = Expression.Lambda<Action<object>>(Expression.Call(Expression.Convert(p, m.DeclaringType), m), p).Compile();
				}
				messageCache[(b.GetType(), message)] = call;
			}
			if(call == null)
				return;
			try
			{
				call(b);
			}
			catch(Exception e)
			{
				Report(e);
			}
		}

		static void Report(Exception e)
		{
			if(e is TargetInvocationException && e.InnerException != null)
				e = e.InnerException;
			Log("[Exception] " + e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace);
		}

		/// <summary>
		/// Calls the method on every behaviour of the object: the one-parameter form when an argument
		/// is given and fits, else the form with no parameters.
		/// </summary>
		internal static bool SendMessage(GameObject go, string name, object value, bool hasArg)
		{
			bool received = false;
			// Inactive objects get the message here too, while Unity sends no messages to inactive
			// objects.
			foreach(Component c in go.components.ToArray())
			{
				MonoBehaviour b = c as MonoBehaviour;
				if(b == null || b.destroyed)
					continue;
				MethodInfo m = hasArg ? FindMethod(b.GetType(), name, 1, value == null ? null : value.GetType()) : null;
				object[] args = m != null ? new object[] { value } : new object[0];
				if(m == null)
					m = FindMethod(b.GetType(), name, 0, null);
				if(m == null)
					continue;
				received = true;
				try
				{
					m.Invoke(b, args);
				}
				catch(Exception e)
				{
					Report(e);
				}
			}
			if(!received)
				Log("SendMessage " + name + " has no receiver on " + go.name + "!");
			return received;
		}

		internal static void Trigger(GameObject go, Collider other)
		{
			foreach(Component c in go.components.ToArray())
			{
				MonoBehaviour b = c as MonoBehaviour;
				// Disabled behaviours are skipped here, while Unity also sends trigger messages to
				// disabled behaviours.
				if(b == null || b.destroyed || !b.isEnabled || !go.activeInHierarchy)
					continue;
				MethodInfo m = FindMethod(b.GetType(), "OnTriggerEnter", 1, typeof(Collider));
				if(m == null)
					continue;
				try
				{
					m.Invoke(b, new object[] { other });
				}
				catch(Exception e)
				{
					Report(e);
				}
			}
		}

		// ---- the frame ----

		static IEnumerable<MonoBehaviour> Running()
		{
			foreach(MonoBehaviour b in behaviours.ToArray())
				if(!b.destroyed && b.isEnabled && b.awoken && b.gameObject.activeInHierarchy)
					yield return b;
		}

		internal static void Step()
		{
			// Every frame advances by the same fixed step, while Unity's frame time varies with
			// how long each frame takes.
			float dt = frameStep * Time.timeScale;
			time += dt;
			levelTime += dt;
			realTime += frameStep;

			// Bodies only move by their velocity: there is no gravity even with useGravity set, no
			// collisions and no separate fixed physics step, unlike Unity's physics.
			foreach(Rigidbody body in bodies.ToArray())
				if(body.gameObject.activeInHierarchy && body.velocity != Vector3.zero)
					body.transform.position = body.transform.position + body.velocity * dt;

			// Unity leaves the order of Start open; here the newest behaviour starts first, so a
			// scene's panels start before the root that was built before them.
			List<MonoBehaviour> starting = new List<MonoBehaviour>(Running());
			starting.Reverse();
			foreach(MonoBehaviour b in starting)
			{
				if(!b.started)
				{
					b.started = true;
					Call(b, "Start");
				}
			}
			foreach(MonoBehaviour b in Running())
				if(b.started)
					Call(b, "Update");

			RunInvokes();
			RunCoroutines();

			foreach(MonoBehaviour b in Running())
				if(b.started)
					Call(b, "LateUpdate");

			// OnWillRenderObject is sent once per frame for each visible renderer, regardless of
			// cameras, while Unity calls it once for each camera that renders the object.
			foreach(Renderer r in renderers.ToArray())
				if(!r.destroyed && r.isVisible)
					foreach(Component c in r.gameObject.components.ToArray())
						if(c is MonoBehaviour && ((MonoBehaviour)c).isEnabled)
							Call((MonoBehaviour)c, "OnWillRenderObject");

			DestroyQueued();
			RunLoads();
			Input.EndFrame();
			frameCount++;
		}

		static void RunInvokes()
		{
			foreach(Invocation i in invokes.ToArray())
			{
				while(invokes.Contains(i) && i.at <= time)
				{
					if(i.target.destroyed)
					{
						invokes.Remove(i);
						break;
					}
					if(i.repeat > 0)
						i.at += i.repeat;
					else
						invokes.Remove(i);
					MethodInfo m = FindMethod(i.target.GetType(), i.method, 0, null);
					if(m == null)
					{
						Log("Trying to Invoke method: " + i.target.GetType().Name + "." + i.method + " couldn't be called.");
						invokes.Remove(i);
						break;
					}
					try
					{
						m.Invoke(i.target, null);
					}
					catch(Exception e)
					{
						Report(e);
					}
				}
			}
		}

		internal static void Resume(Coroutine c)
		{
			try
			{
				if(!c.routine.MoveNext())
				{
					c.done = true;
					return;
				}
			}
			catch(Exception e)
			{
				c.done = true;
				Report(e);
				return;
			}
			c.frame = frameCount;
			WaitForSeconds w = c.routine.Current as WaitForSeconds;
			c.readyAt = w == null ? 0 : time + w.seconds;
		}

		static bool Ready(Coroutine c)
		{
			object wait = c.routine.Current;
			if(wait is WaitForSeconds)
				return time >= c.readyAt;
			if(wait is AsyncOperation)
				return ((AsyncOperation)wait).isDone && frameCount > c.frame;
			if(wait is WWW)
				return ((WWW)wait).isDone;
			if(wait is Coroutine)
				return ((Coroutine)wait).done;
			return frameCount > c.frame;
		}

		static void RunCoroutines()
		{
			foreach(Coroutine c in coroutines.ToArray())
			{
				if(c.done || c.owner.destroyed || !c.owner.gameObject.activeInHierarchy)
				{
					coroutines.Remove(c);
					continue;
				}
				if(Ready(c))
				{
					Resume(c);
					if(c.done)
						coroutines.Remove(c);
				}
			}
		}

		static void DestroyQueued()
		{
			while(destroyQueue.Count > 0)
			{
				Object o = destroyQueue[0];
				destroyQueue.RemoveAt(0);
				if(o.destroyed)
					continue;
				GameObject go = o as GameObject;
				if(go != null)
				{
					DestroyTree(go, go.activeInHierarchy);
					if(go.transform.parentTransform != null)
						go.transform.parentTransform.children.Remove(go.transform);
				}
				else
				{
					Component c = (Component)o;
					MonoBehaviour b = c as MonoBehaviour;
					if(b != null && b.awoken && b.isEnabled && c.gameObject.activeInHierarchy)
						Call(b, "OnDisable");
					// Destroyed behaviours get OnDisable but never OnDestroy here, while Unity
					// calls OnDestroy on each destroyed behaviour that was awoken; DestroyTree
					// likewise sends no OnDestroy for whole objects.
					Unregister(c);
					c.gameObject.components.Remove(c);
				}
			}
		}

		static void DestroyTree(GameObject go, bool wasActive)
		{
			wasActive = wasActive && go.active;
			foreach(Component c in go.components)
			{
				MonoBehaviour b = c as MonoBehaviour;
				if(wasActive && b != null && b.awoken && b.isEnabled && !b.destroyed)
					Call(b, "OnDisable");
				Unregister(c);
			}
			go.destroyed = true;
			objects.Remove(go);
			invokes.RemoveAll(i => i.target.gameObject == go);
			coroutines.RemoveAll(c => c.owner.gameObject == go);
			foreach(Transform child in go.transform.children.ToArray())
				DestroyTree(child.gameObject, wasActive);
		}

		// ---- scenes ----

		internal static AsyncOperation Load(string scene, bool additive)
		{
			PendingLoad load = new PendingLoad { scene = scene, additive = additive, operation = new AsyncOperation() };
			loads.Add(load);
			return load.operation;
		}

		/// <summary>Scene loads take effect at the end of the frame, as in Unity.</summary>
		static void RunLoads()
		{
			while(loads.Count > 0)
			{
				PendingLoad load = loads[0];
				loads.RemoveAt(0);
				LoadNow(load.scene, load.additive);
				load.operation.isDone = true;
			}
		}

		internal static void LoadNow(string scene, bool additive)
		{
			Action build;
			if(!scenes.TryGetValue(scene, out build))
			{
				Log("Level '" + scene + "' (-1) couldn't be loaded because it has not been added to the build settings.");
				return;
			}
			if(!additive)
			{
				foreach(GameObject go in objects.ToArray())
					if(go.transform.parentTransform == null && !go.keepOnLoad && !go.asset && !go.destroyed)
						destroyQueue.Add(go);
				DestroyQueued();
				loadedLevel = scene;
				levelTime = 0;
			}
			Log("[Scene] " + (additive ? "add " : "load ") + scene);
			Build(build);
		}

		// ---- Instantiate ----

		internal static Object Clone(Object original)
		{
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			Dictionary<object, object> map = new Dictionary<object, object>();
			GameObject copy = null;
			bool was = assetMode;
			assetMode = false;
			Build(() =>
			{
				copy = CloneTree(source.transform, map);
				copy.transform.localPosition = source.transform.position;
				copy.transform.localRotation = source.transform.rotation;
				foreach(KeyValuePair<object, object> pair in new List<KeyValuePair<object, object>>(map))
					if(pair.Key is Component && !(pair.Key is Transform))
						CopyFields(pair.Key, pair.Value, pair.Key.GetType(), map);
			});
			assetMode = was;
			object result;
			map.TryGetValue(original, out result);
			return (Object)result;
		}

		static GameObject CloneTree(Transform t, Dictionary<object, object> map)
		{
			GameObject src = t.gameObject;
			GameObject dst = new GameObject(src.name + (t.parentTransform == null ? "(Clone)" : string.Empty));
			dst.tag = src.tag;
			dst.active = src.active;
			dst.transform.localPosition = t.localPosition;
			dst.transform.localScale = t.localScale;
			dst.transform.localEulerAngles = t.localEulerAngles;
			map[src] = dst;
			map[t] = dst.transform;
			foreach(Component c in src.components)
			{
				if(c is Transform || c.destroyed)
					continue;
				Component d = (Component)Activator.CreateInstance(c.GetType());
				d.gameObject = dst;
				dst.components.Add(d);
				Register(d);
				map[c] = d;
			}
			foreach(Transform child in t.children)
			{
				if(child.destroyed)
					continue;
				GameObject c = CloneTree(child, map);
				c.transform.parentTransform = dst.transform;
				dst.transform.children.Add(c.transform);
			}
			return dst;
		}

		static void CopyFields(object from, object to, Type type, Dictionary<object, object> map)
		{
			for(Type t = type; t != null && t != typeof(Object) && t != typeof(object); t = t.BaseType)
			{
				// Every instance field is copied, private ones included, while Unity's Instantiate
				// copies only serialized fields and leaves the others at their initial values.
				foreach(FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if(f.DeclaringType == typeof(Component) || f.DeclaringType == typeof(MonoBehaviour))
						continue;
					f.SetValue(to, MapValue(f.GetValue(from), map));
				}
			}
		}

		/// <summary>
		/// References into the cloned tree point at the clone; lists, arrays and serializable classes
		/// are copied; delegates are not serialized and start empty.
		/// </summary>
		static object MapValue(object value, Dictionary<object, object> map)
		{
			if(value == null || value is string || value.GetType().IsValueType)
				return value;
			object mapped;
			if(map.TryGetValue(value, out mapped))
				return mapped;
			if(value is Object)
				return value;
			if(value is Delegate)
				return null;
			if(value is Array)
			{
				Array a = (Array)((Array)value).Clone();
				for(int i = 0; i < a.Length; i++)
					a.SetValue(MapValue(a.GetValue(i), map), i);
				return a;
			}
			Type type = value.GetType();
			if(type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
			{
				IList list = (IList)Activator.CreateInstance(type);
				foreach(object item in (IList)value)
					list.Add(MapValue(item, map));
				return list;
			}
			if(type.IsSerializable)
			{
				object copy = Activator.CreateInstance(type, true);
				CopyFields(value, copy, type, map);
				return copy;
			}
			return value;
		}

		// ---- lookups ----

		internal static void Collect<T>(Transform t, List<T> found) where T : class
		{
			if(!t.gameObject.activeInHierarchy)
				return;
			foreach(Component c in t.gameObject.components)
				if(!c.destroyed && c is T)
					found.Add(c as T);
			foreach(Transform child in t.children)
				Collect(child, found);
		}

		internal static bool PathMatches(Transform t, string path)
		{
			string[] parts = path.Trim('/').Split('/');
			for(int i = parts.Length - 1; i >= 0; i--)
			{
				if(t == null || t.name != parts[i])
					return false;
				t = t.parentTransform;
			}
			return !path.StartsWith("/") || t == null;
		}

		/// <summary>An empty world: no objects, no pending calls, time and preferences reset.</summary>
		internal static void Reset()
		{
			foreach(GameObject go in objects.ToArray())
				DestroyTree(go, false);
			objects.Clear();
			behaviours.Clear();
			bodies.Clear();
			renderers.Clear();
			destroyQueue.Clear();
			invokes.Clear();
			coroutines.Clear();
			loads.Clear();
			time = realTime = levelTime = 0;
			Time.timeScale = 1;
			quit = false;
			PlayerPrefs.Reset(null);
		}

		internal static void Quit()
		{
			quit = true;
			foreach(GameObject go in objects.ToArray())
				foreach(Component c in go.components.ToArray())
					if(c is MonoBehaviour && !c.destroyed)
						Call((MonoBehaviour)c, "OnApplicationQuit");
		}
	}
}
