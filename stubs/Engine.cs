// Stand-in for the game engine's object model and frame loop (UnityEngine), which is not rebuilt:
// objects, components, messages, coroutines, scenes and the frame order the scripts rely on.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		private string m_name = string.Empty;
		internal bool m_destroyed;

		public virtual string name { get { return m_name; } set { m_name = value; } }

		public static implicit operator bool( Object o ) { return !ReferenceEquals( o, null ) && !o.m_destroyed; }

		public static bool operator ==( Object a, Object b )
		{
			if( ReferenceEquals( a, null ) ) { return !b; }
			if( ReferenceEquals( b, null ) ) { return !a; }
			return ReferenceEquals( a, b );
		}
		public static bool operator !=( Object a, Object b ) { return !( a == b ); }
		public override string ToString() { return name; }

		public static void Destroy( Object obj ) { Destroy( obj, 0 ); }
		public static void Destroy( Object obj, float t ) { Engine.destroy( obj, t ); }

		public static Object Instantiate( Object original, Vector3 position, Quaternion rotation )
		{
			return Engine.instantiate( original, position, rotation );
		}

		public static Object FindObjectOfType( Type type )
		{
			Object[] found = FindObjectsOfType( type );
			return found.Length > 0 ? found[0] : null;
		}

		public static Object[] FindObjectsOfType( Type type )
		{
			List<Object> found = new List<Object>();
			foreach( GameObject go in Engine.sceneObjects() )
			{
				if( !go.active ) { continue; }
				foreach( Component c in go.m_components )
				{
					if( type.IsInstanceOfType( c ) ) { found.Add( c ); }
				}
			}
			Array array = Array.CreateInstance( type, found.Count );
			for( int i = 0; i < found.Count; i++ ) { array.SetValue( found[i], i ); }
			return (Object[])array;
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> m_components = new List<Component>();
		internal bool m_active = true;
		internal bool m_prefab;
		public int layer;
		public Transform transform { get; private set; }

		public GameObject( string name )
		{
			this.name = name;
			transform = new Transform();
			transform.m_gameObject = this;
			m_components.Add( transform );
			Engine.add( this );
		}

		public bool active
		{
			get { return m_active; }
			set
			{
				if( m_active == value ) { return; }
				m_active = value;
				Engine.activeChanged( this );
			}
		}

		public void SetActiveRecursively( bool state )
		{
			active = state;
			foreach( Transform child in transform.children() ) { child.gameObject.SetActiveRecursively( state ); }
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent( typeof( T ) ); }
		public Component AddComponent( Type type )
		{
			Component c = (Component)Activator.CreateInstance( type );
			c.m_gameObject = this;
			m_components.Add( c );
			Engine.added( c );
			return c;
		}

		public T GetComponent<T>() where T : Component { return (T)GetComponent( typeof( T ) ); }
		public Component GetComponent( Type type )
		{
			foreach( Component c in m_components )
			{
				if( type.IsInstanceOfType( c ) ) { return c; }
			}
			return null;
		}
		public T[] GetComponents<T>() where T : Component
		{
			List<T> list = new List<T>();
			foreach( Component c in m_components ) { if( c is T ) { list.Add( (T)c ); } }
			return list.ToArray();
		}

		public T GetComponentInChildren<T>() where T : Component
		{
			T[] all = GetComponentsInChildren<T>();
			return all.Length > 0 ? all[0] : null;
		}

		public T[] GetComponentsInChildren<T>() where T : Component
		{
			List<T> list = new List<T>();
			collect( this, list, true );
			return list.ToArray();
		}

		private static void collect<T>( GameObject go, List<T> list, bool root ) where T : Component
		{
			if( !root && !go.active ) { return; }
			foreach( Component c in go.m_components ) { if( c is T ) { list.Add( (T)c ); } }
			foreach( Transform child in go.transform.children() ) { collect( child.gameObject, list, false ); }
		}

		public void SendMessage( string methodName ) { SendMessage( methodName, null ); }
		public void SendMessage( string methodName, object value )
		{
			// A message that no component takes is dropped silently here, while Unity's
			// SendMessage, with its default options, logs an error when nothing receives it.
			foreach( Component c in m_components.ToArray() ) { Engine.call( c, methodName, value ); }
		}

		public void SendMessageUpwards( string methodName ) { SendMessageUpwards( methodName, null ); }
		public void SendMessageUpwards( string methodName, object value )
		{
			for( Transform t = transform; t != null; t = t.parent )
			{
				if( t.gameObject.active ) { t.gameObject.SendMessage( methodName, value ); }
			}
		}

		public static GameObject Find( string name )
		{
			foreach( GameObject go in Engine.sceneObjects() )
			{
				// The name is compared whole, so a path of parent and child names joined by a
				// slash finds nothing here, while Unity's GameObject.Find follows such a path
				// through the hierarchy.
				if( go.active && go.name == name ) { return go; }
			}
			return null;
		}
	}

	public class Component : Object
	{
		internal GameObject m_gameObject;
		public GameObject gameObject { get { return m_gameObject; } }
		public Transform transform { get { return m_gameObject.transform; } }
		public override string name { get { return m_gameObject.name; } set { m_gameObject.name = value; } }

		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public GUITexture guiTexture { get { return GetComponent<GUITexture>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }

		public T GetComponent<T>() where T : Component { return m_gameObject.GetComponent<T>(); }

		/// <summary>Called on an Instantiate copy once its fields are copied.</summary>
		internal virtual void copied() { }
	}

	public class Behaviour : Component
	{
		private bool m_enabled = true;
		public bool enabled
		{
			get { return m_enabled; }
			set
			{
				if( m_enabled == value ) { return; }
				m_enabled = value;
				Engine.enabledChanged( this );
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool m_awoken;
		internal bool m_started;

		public Coroutine StartCoroutine( IEnumerator routine ) { return Engine.startCoroutine( this, routine ); }
		public static void print( object message ) { Debug.Log( message ); }
	}

	public class Transform : Component
	{
		private Vector3 m_localPosition;
		private Quaternion m_localRotation = Quaternion.identity;
		private Transform m_parent;
		private readonly List<Transform> m_children = new List<Transform>();

		internal Transform[] children() { return m_children.ToArray(); }

		public Vector3 localPosition { get { return m_localPosition; } set { m_localPosition = value; } }
		public Quaternion localRotation { get { return m_localRotation; } set { m_localRotation = value; } }

		public Vector3 position
		{
			get { return m_parent == null ? m_localPosition : m_parent.position + m_parent.rotation * m_localPosition; }
			set { m_localPosition = m_parent == null ? value : Quaternion.Inverse( m_parent.rotation ) * ( value - m_parent.position ); }
		}

		public Quaternion rotation
		{
			get { return m_parent == null ? m_localRotation : m_parent.rotation * m_localRotation; }
			set { m_localRotation = m_parent == null ? value : Quaternion.Inverse( m_parent.rotation ) * value; }
		}

		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler( value ); } }
		public Vector3 forward { get { return rotation * Vector3.forward; } }

		public Transform parent
		{
			get { return m_parent; }
			set
			{
				Vector3 p = position;
				Quaternion r = rotation;
				if( m_parent != null ) { m_parent.m_children.Remove( this ); }
				m_parent = value;
				if( m_parent != null ) { m_parent.m_children.Add( this ); }
				position = p;
				rotation = r;
			}
		}

		public int childCount { get { return m_children.Count; } }
		public int GetChildCount() { return m_children.Count; }
		public Transform GetChild( int index ) { return m_children[index]; }

		public void LookAt( Vector3 worldPosition )
		{
			Vector3 d = worldPosition - position;
			if( d != Vector3.zero ) { rotation = Quaternion.LookRotation( d, Vector3.up ); }
		}

		public void Rotate( Vector3 eulerAngles ) { m_localRotation = m_localRotation * Quaternion.Euler( eulerAngles ); }
	}

	public class YieldInstruction { }
	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float m_seconds;
		public WaitForSeconds( float seconds ) { m_seconds = seconds; }
	}
	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour m_owner;
		internal IEnumerator m_routine;
		internal float m_resumeTime;
		internal int m_frame;
		internal bool m_done;
	}

	/// <summary>
	/// The host's side of the stand-in: scene builders, the frame loop, prefabs and resources.
	/// </summary>
	public static class Engine
	{
		public static float fixedDelta = 1f / 30f;
		public static bool quitRequested;

		private static readonly Dictionary<int, Action> m_builders = new Dictionary<int, Action>();
		private static readonly List<GameObject> m_objects = new List<GameObject>();
		private static readonly List<Coroutine> m_coroutines = new List<Coroutine>();
		private static readonly List<KeyValuePair<Object, float>> m_destroys = new List<KeyValuePair<Object, float>>();
		private static readonly Dictionary<string, Object> m_resources = new Dictionary<string, Object>();
		private static readonly Dictionary<string, MethodInfo[]> m_methods = new Dictionary<string, MethodInfo[]>();
		private static bool m_loading;
		private static int m_levelToLoad = -1;

		public static void register( int level, Action builder ) { m_builders[level] = builder; }
		public static void resource( string path, Object obj ) { m_resources[path] = obj; }
		internal static Object loadResource( string path ) { Object o; return m_resources.TryGetValue( path, out o ) ? o : null; }

		internal static List<GameObject> sceneObjects() { return m_objects; }
		internal static void add( GameObject go ) { m_objects.Add( go ); }

		/// <summary>Takes an object and its children out of the scene: it is only ever copied.</summary>
		public static GameObject prefab( GameObject go )
		{
			go.m_prefab = true;
			m_objects.Remove( go );
			foreach( Transform child in go.transform.children() ) { prefab( child.gameObject ); }
			return go;
		}

		/// <summary>Clears the engine's world: objects, settings, time and input, as a new run has them.</summary>
		public static void reset()
		{
			clearScene();
			m_resources.Clear();
			m_levelToLoad = -1;
			quitRequested = false;
			PlayerPrefs.DeleteAll();
			QualitySettings.s_level = 3;
			Time.timeScale = 1;
			Time.s_time = 0;
			Time.s_realTime = 0;
			Screen.width = 960;
			Screen.height = 640;
			Input.clear();
			GUI.s_controls.Clear();
			Random.seed = 1;
		}

		/// <summary>Destroys every scene object and builds scene level with its registered builder.</summary>
		public static void load( int level )
		{
			clearScene();
			Application.s_loadedLevel = level;
			Action builder;
			if( !m_builders.TryGetValue( level, out builder ) ) { Debug.Log( "no scene " + level ); return; }
			m_loading = true;
			try { builder(); } finally { m_loading = false; }
			foreach( GameObject go in m_objects.ToArray() ) { wake( go ); }
		}

		/// <summary>Destroys every scene object, with its coroutines and pending destroys.</summary>
		private static void clearScene()
		{
			foreach( GameObject go in m_objects.ToArray() ) { kill( go ); }
			m_objects.Clear();
			m_coroutines.Clear();
			m_destroys.Clear();
		}

		internal static void requestLoad( int level ) { m_levelToLoad = level; }

		public static void run( float seconds )
		{
			int frames = Math.Max( 1, (int)Math.Round( seconds / fixedDelta ) );
			for( int i = 0; i < frames && !quitRequested; i++ ) { step(); }
		}

		/// <summary>One frame: Start, Update, coroutines, physics, LateUpdate, OnGUI, then destroys and level loads.</summary>
		public static void step()
		{
			Time.s_deltaTime = fixedDelta * Time.timeScale;
			Time.s_time += Time.s_deltaTime;
			Time.s_realTime += fixedDelta;
			Time.s_frame++;
			runStarts();
			phase( "Update" );
			runCoroutines();
			// Physics steps after Update and the coroutines here, whereas Unity runs its fixed
			// physics step before Update in each frame.
			Physics.step( Time.deltaTime );
			phase( "LateUpdate" );
			GUI.s_controls.Clear();
			phase( "OnGUI" );
			GUI.s_click = null;
			Input.endFrame();
			runDestroys();
			if( m_levelToLoad >= 0 )
			{
				int level = m_levelToLoad;
				m_levelToLoad = -1;
				load( level );
			}
		}

		private static bool live( MonoBehaviour b )
		{
			return !b.m_destroyed && b.enabled && b.gameObject.active && !b.gameObject.m_prefab && !b.gameObject.m_destroyed;
		}

		private static List<MonoBehaviour> behaviours()
		{
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			foreach( GameObject go in m_objects )
			{
				foreach( Component c in go.m_components )
				{
					MonoBehaviour b = c as MonoBehaviour;
					if( b != null && live( b ) ) { list.Add( b ); }
				}
			}
			return list;
		}

		private static void runStarts()
		{
			bool more = true;
			while( more )
			{
				more = false;
				foreach( MonoBehaviour b in behaviours() )
				{
					if( b.m_started || !b.m_awoken || !live( b ) ) { continue; }
					b.m_started = true;
					more = true;
					call( b, "Start", null );
				}
			}
		}

		private static void phase( string method )
		{
			foreach( MonoBehaviour b in behaviours() )
			{
				if( b.m_started && live( b ) ) { call( b, method, null ); }
			}
		}

		private static void wake( GameObject go )
		{
			if( !go.active || go.m_prefab || m_loading ) { return; }
			foreach( Component c in go.m_components.ToArray() ) { wake( c ); }
		}

		private static void wake( Component c )
		{
			MonoBehaviour b = c as MonoBehaviour;
			if( b == null || b.m_destroyed ) { return; }
			if( !b.m_awoken )
			{
				b.m_awoken = true;
				call( b, "Awake", null );
			}
			if( b.enabled && !b.m_destroyed ) { call( b, "OnEnable", null ); }
		}

		internal static void added( Component c )
		{
			GameObject go = c.gameObject;
			if( go.active && !go.m_prefab && !m_loading && m_objects.Contains( go ) ) { wake( c ); }
		}

		internal static void activeChanged( GameObject go )
		{
			if( go.m_prefab || m_loading || !m_objects.Contains( go ) ) { return; }
			if( go.active ) { wake( go ); return; }
			foreach( Component c in go.m_components.ToArray() ) { disabled( c ); }
		}

		/// <summary>OnDisable for a script that was awake and enabled.</summary>
		private static void disabled( Component c )
		{
			MonoBehaviour b = c as MonoBehaviour;
			if( b != null && b.m_awoken && b.enabled ) { call( b, "OnDisable", null ); }
		}

		internal static void enabledChanged( Behaviour b )
		{
			MonoBehaviour m = b as MonoBehaviour;
			if( m == null || !m.m_awoken || !b.gameObject.active || m_loading ) { return; }
			call( b, b.enabled ? "OnEnable" : "OnDisable", null );
		}

		private static MethodInfo[] methods( Type type, string name )
		{
			string key = type.FullName + "." + name;
			MethodInfo[] found;
			if( m_methods.TryGetValue( key, out found ) ) { return found; }
			found = new MethodInfo[0];
			for( Type t = type; t != null && t != typeof( Component ); t = t.BaseType )
			{
				List<MethodInfo> list = new List<MethodInfo>();
				foreach( MethodInfo m in t.GetMethods( BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly ) )
				{
					if( m.Name == name && m.GetParameters().Length <= 1 ) { list.Add( m ); }
				}
				if( list.Count > 0 ) { found = list.ToArray(); break; }
			}
			m_methods[key] = found;
			return found;
		}

		/// <summary>
		/// Calls a message on one component: the most derived method of that name, with the value when
		/// it takes one; a value sent to a method without parameters is dropped.
		/// </summary>
		internal static void call( Component c, string name, object value )
		{
			MethodInfo[] found = methods( c.GetType(), name );
			if( found.Length == 0 ) { return; }
			MethodInfo chosen = null;
			foreach( MethodInfo m in found )
			{
				ParameterInfo[] ps = m.GetParameters();
				if( ps.Length == 1 && value != null && ps[0].ParameterType.IsInstanceOfType( value ) ) { chosen = m; }
			}
			if( chosen == null ) { foreach( MethodInfo m in found ) { if( m.GetParameters().Length == 0 ) { chosen = m; } } }
			if( chosen == null ) { chosen = found[0]; }
			object[] args = chosen.GetParameters().Length == 0 ? null : new object[] { value };
			try
			{
				object result = chosen.Invoke( c, args );
				IEnumerator routine = result as IEnumerator;
				if( routine != null ) { startCoroutine( (MonoBehaviour)c, routine ); }
			}
			catch( Exception e )
			{
				Debug.LogError( c.GetType().Name + "." + name + ": " + ( e.InnerException ?? e ) );
			}
		}

		internal static Coroutine startCoroutine( MonoBehaviour owner, IEnumerator routine )
		{
			Coroutine co = new Coroutine { m_owner = owner, m_routine = routine };
			advance( co );
			if( !co.m_done ) { m_coroutines.Add( co ); }
			return co;
		}

		private static void advance( Coroutine co )
		{
			try
			{
				if( !co.m_routine.MoveNext() ) { co.m_done = true; return; }
			}
			catch( Exception e )
			{
				co.m_done = true;
				Debug.LogError( co.m_owner.GetType().Name + " coroutine: " + e );
				return;
			}
			WaitForSeconds wait = co.m_routine.Current as WaitForSeconds;
			// Only WaitForSeconds delays a coroutine here; any other yielded value, a Coroutine
			// from StartCoroutine included, resumes it on the next frame, whereas Unity makes a
			// routine that yields another Coroutine wait until that one finishes.
			co.m_resumeTime = wait != null ? Time.time + wait.m_seconds : Time.time;
			co.m_frame = Time.s_frame;
		}

		private static void runCoroutines()
		{
			foreach( Coroutine co in m_coroutines.ToArray() )
			{
				MonoBehaviour o = co.m_owner;
				if( co.m_done || o.m_destroyed || !o.gameObject.active || o.gameObject.m_destroyed ) { co.m_done = true; continue; }
				if( Time.time >= co.m_resumeTime && Time.s_frame > co.m_frame ) { advance( co ); }
			}
			m_coroutines.RemoveAll( co => co.m_done );
		}

		internal static void destroy( Object obj, float t )
		{
			if( !obj ) { return; }
			Component c = obj as Component;
			// A component is taken off its object at once, even with a delay t, and gets only
			// OnDisable; Unity holds the destroy until the end of the frame or the delay and also
			// sends OnDestroy.
			if( c != null )
			{
				if( c.gameObject.active ) { disabled( c ); }
				c.m_destroyed = true;
				c.gameObject.m_components.Remove( c );
				return;
			}
			m_destroys.Add( new KeyValuePair<Object, float>( obj, Time.time + t ) );
		}

		private static void runDestroys()
		{
			foreach( KeyValuePair<Object, float> d in m_destroys.ToArray() )
			{
				if( d.Value > Time.time ) { continue; }
				m_destroys.Remove( d );
				kill( (GameObject)d.Key );
			}
		}

		private static void kill( GameObject go )
		{
			if( go.m_destroyed ) { return; }
			foreach( Transform child in go.transform.children() ) { kill( child.gameObject ); }
			if( go.active && !go.m_prefab )
			{
				foreach( Component c in go.m_components.ToArray() ) { disabled( c ); }
			}
			// Scripts of a destroyed object get OnDisable here but never OnDestroy, which Unity
			// sends to each of them.
			go.m_destroyed = true;
			foreach( Component c in go.m_components ) { c.m_destroyed = true; }
			if( go.transform.parent != null && !go.transform.parent.m_destroyed ) { go.transform.parent = null; }
			m_objects.Remove( go );
		}

		/// <summary>
		/// Copies an object with its children and components; fields that point into the copied
		/// hierarchy point at the copies. The script's public fields are copied, the engine's own all.
		/// </summary>
		internal static Object instantiate( Object original, Vector3 position, Quaternion rotation )
		{
			// Only a GameObject can be copied here; Unity's Instantiate also takes a component and
			// copies the object it sits on.
			GameObject source = (GameObject)original;
			Dictionary<object, object> map = new Dictionary<object, object>();
			GameObject copy = copyTree( source, null, map );
			copy.name = source.name + "(Clone)";
			foreach( KeyValuePair<object, object> pair in map )
			{
				Component from = pair.Key as Component;
				if( from != null && !( from is Transform ) ) { copyFields( from, (Component)pair.Value, map ); }
			}
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			wakeTree( copy );
			return copy;
		}

		private static void wakeTree( GameObject go )
		{
			wake( go );
			foreach( Transform child in go.transform.children() ) { wakeTree( child.gameObject ); }
		}

		private static GameObject copyTree( GameObject source, Transform parent, Dictionary<object, object> map )
		{
			GameObject go = new GameObject( source.name );
			go.layer = source.layer;
			go.m_active = source.m_active;
			map[source] = go;
			map[source.transform] = go.transform;
			go.transform.parent = parent;
			go.transform.localPosition = parent == null ? Vector3.zero : source.transform.localPosition;
			go.transform.localRotation = source.transform.localRotation;
			foreach( Component c in source.m_components )
			{
				if( c is Transform ) { continue; }
				Component n = (Component)Activator.CreateInstance( c.GetType() );
				n.m_gameObject = go;
				go.m_components.Add( n );
				map[c] = n;
			}
			foreach( Transform child in source.transform.children() ) { copyTree( child.gameObject, go.transform, map ); }
			return go;
		}

		private static void copyFields( Component from, Component to, Dictionary<object, object> map )
		{
			for( Type t = from.GetType(); t != null && t != typeof( Component ); t = t.BaseType )
			{
				bool engine = t.Assembly == typeof( Engine ).Assembly;
				// Script fields are copied when public, so a private field Unity would serialize
				// keeps its default in the copy, and a public field Unity would not serialize,
				// such as a Dictionary, is still copied.
				BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly | ( engine ? BindingFlags.NonPublic : 0 );
				foreach( FieldInfo f in t.GetFields( flags ) )
				{
					if( f.IsInitOnly || f.Name == "m_awoken" || f.Name == "m_started" ) { continue; }
					f.SetValue( to, remap( f.GetValue( from ), map ) );
				}
			}
			to.copied();
		}

		private static object remap( object value, Dictionary<object, object> map )
		{
			if( value == null ) { return null; }
			object mapped;
			if( !( value is string ) && !value.GetType().IsValueType && map.TryGetValue( value, out mapped ) ) { return mapped; }
			Array array = value as Array;
			if( array != null && !array.GetType().GetElementType().IsValueType )
			{
				Array copy = Array.CreateInstance( array.GetType().GetElementType(), array.Length );
				for( int i = 0; i < array.Length; i++ ) { copy.SetValue( remap( array.GetValue( i ), map ), i ); }
				return copy;
			}
			return value;
		}
	}
}
