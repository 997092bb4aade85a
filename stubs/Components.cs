// Stand-in for the game engine's built-in components and assets (UnityEngine): GUI elements,
// materials, lights, cameras, animation, audio, plain physics and the immediate-mode GUI.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Texture : Object { public Texture( string name ) { this.name = name; } }
	public class Shader : Object { }
	public class TextAsset : Object { public string text; public TextAsset( string text ) { this.text = text; } }
	public class AnimationClip : Object { public AnimationClip( string name ) { this.name = name; } }
	public class AudioClip : Object
	{
		public float length = 1;
		public AudioClip( string name ) { this.name = name; }
	}

	public class Material : Object
	{
		public Vector2 mainTextureOffset;
		public Material( string name ) { this.name = name; }
		public Material( Material source ) { name = source.name; mainTextureOffset = source.mainTextureOffset; }
		/// <summary>
		/// The property name is ignored and the main offset always changes, unlike Unity, where
		/// each texture property keeps its own offset.
		/// </summary>
		public void SetTextureOffset( string propertyName, Vector2 offset ) { mainTextureOffset = offset; }
	}

	public class Font : Object
	{
		public Material material;
		public Font( string name ) { this.name = name; material = new Material( name ); }
	}

	public class GUITexture : Behaviour
	{
		public Texture texture;
		public Color color = Color.gray;
		public Rect pixelInset;
		/// <summary>transform.position x,y times the screen size, plus pixelInset.</summary>
		public Rect GetScreenRect()
		{
			Vector3 p = transform.position;
			return new Rect( p.x * Screen.width + pixelInset.x, p.y * Screen.height + pixelInset.y, pixelInset.width, pixelInset.height );
		}
	}

	public class GUIText : Behaviour
	{
		public string text = string.Empty;
		public Vector2 pixelOffset;
		public Font font;
		public Material material;
	}

	public class Renderer : Component
	{
		public Material sharedMaterial;
		private Material m_instance;
		/// <summary>The renderer's own copy, named "&lt;name&gt; (Instance)".</summary>
		public Material material
		{
			get
			{
				if( m_instance == null && sharedMaterial != null )
				{
					m_instance = new Material( sharedMaterial );
					m_instance.name = sharedMaterial.name + " (Instance)";
				}
				return m_instance;
			}
			set { m_instance = value; sharedMaterial = value; }
		}
	}

	public class Light : Behaviour { public Color color = Color.white; }

	public class Camera : Behaviour
	{
		/// <summary>
		/// Returns the first Camera found, unlike Unity, which returns the first enabled camera
		/// tagged MainCamera.
		/// </summary>
		public static Camera main { get { return (Camera)FindObjectOfType( typeof( Camera ) ); } }
	}

	public class AnimationState
	{
		public string name;
		public float speed = 1;
	}

	public class Animation : Behaviour, IEnumerable
	{
		private List<AnimationState> m_states = new List<AnimationState>();
		private string m_current;

		internal override void copied()
		{
			m_states = m_states.ConvertAll( s => new AnimationState { name = s.name, speed = s.speed } );
		}

		public void AddClip( AnimationClip clip, string newName )
		{
			// Only a state with the new name is stored and the clip itself is dropped, while Unity
			// keeps the clip to play.
			m_states.Add( new AnimationState { name = newName } );
		}
		public AnimationState this[string name] { get { return m_states.Find( s => s.name == name ); } }
		public void CrossFade( string animation ) { CrossFade( animation, 0.3f ); }
		/// <summary>Makes the clip current, when the animation has it.</summary>
		public void CrossFade( string animation, float fadeLength ) { if( this[animation] != null ) { m_current = animation; } }
		public bool IsPlaying( string name ) { return m_current == name; }
		public IEnumerator GetEnumerator() { return m_states.GetEnumerator(); }
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1;
		public float pitch = 1;
		public bool loop;
		private bool m_playing;
		private float m_endTime;

		/// <summary>A clip that is not looping ends after its length.</summary>
		public bool isPlaying { get { return m_playing && ( loop || clip == null || Time.realtimeSinceStartup < m_endTime ); } }
		public void Play()
		{
			m_playing = true;
			m_endTime = Time.realtimeSinceStartup + ( clip != null ? clip.length : 0 );
		}
		public void Stop() { m_playing = false; }
		public void Pause() { m_playing = false; }
		public void PlayOneShot( AudioClip clip )
		{
			lastOneShot = clip;
			Debug.Log( "audio: " + name + " plays " + clip );
		}
		/// <summary>The last clip played as a one-shot, for the host's screen.</summary>
		public AudioClip lastOneShot;
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public bool detectCollisions = true;
	}

	public class Collider : Component { }
	public class SphereCollider : Collider { public float radius = 0.5f; }

	public class Collision
	{
		public GameObject gameObject;
	}

	/// <summary>Velocity moves a body each frame; spheres that touch get OnCollisionEnter once per contact.</summary>
	public static class Physics
	{
		private static readonly HashSet<long> s_ignored = new HashSet<long>();
		private static readonly HashSet<string> s_contacts = new HashSet<string>();

		public static void IgnoreLayerCollision( int layer1, int layer2 ) { s_ignored.Add( pair( layer1, layer2 ) ); }

		private static long pair( int a, int b ) { return System.Math.Min( a, b ) * 64L + System.Math.Max( a, b ); }
		private static bool ignored( int a, int b ) { return s_ignored.Contains( pair( a, b ) ); }

		internal static void step( float dt )
		{
			foreach( Rigidbody body in (Rigidbody[])Object.FindObjectsOfType( typeof( Rigidbody ) ) )
			{
				body.transform.position += body.velocity * dt;
			}
			SphereCollider[] spheres = (SphereCollider[])Object.FindObjectsOfType( typeof( SphereCollider ) );
			for( int i = 0; i < spheres.Length; i++ )
			{
				for( int j = i + 1; j < spheres.Length; j++ ) { touch( spheres[i], spheres[j] ); }
			}
		}

		private static bool moving( Collider c )
		{
			Rigidbody body = c.rigidbody;
			return body && body.detectCollisions;
		}

		private static void touch( SphereCollider a, SphereCollider b )
		{
			if( !a || !b || ignored( a.gameObject.layer, b.gameObject.layer ) ) { return; }
			if( !moving( a ) && !moving( b ) ) { return; }
			string key = a.GetHashCode() + ":" + b.GetHashCode();
			float reach = a.radius + b.radius;
			if( ( a.transform.position - b.transform.position ).sqrMagnitude > reach * reach )
			{
				s_contacts.Remove( key );
				return;
			}
			if( !s_contacts.Add( key ) ) { return; }
			a.gameObject.SendMessage( "OnCollisionEnter", new Collision { gameObject = b.gameObject } );
			b.gameObject.SendMessage( "OnCollisionEnter", new Collision { gameObject = a.gameObject } );
		}
	}

	/// <summary>A control drawn by OnGUI this frame, kept for the host to show and click.</summary>
	public class GUIControl
	{
		public string kind;
		public string text;
	}

	public static class GUI
	{
		internal static readonly List<GUIControl> s_controls = new List<GUIControl>();
		internal static string s_click;

		public static List<GUIControl> controls() { return s_controls; }
		/// <summary>The host's click: the Button with this text returns true in the next frame.</summary>
		public static void click( string text ) { s_click = text; }

		internal static bool draw( string kind, string text )
		{
			s_controls.Add( new GUIControl { kind = kind, text = text } );
			return kind == "Button" && text == s_click;
		}

		/// <summary>
		/// The rect is ignored and nothing is drawn. The button returns true only in a frame where
		/// its text matches the host's click, not on a real press.
		/// </summary>
		public static bool Button( Rect position, string text ) { return draw( "Button", text ); }
	}

	public static class GUILayout
	{
		public static void Label( string text ) { GUI.draw( "Label", text ); }
		public static bool Button( string text ) { return GUI.draw( "Button", text ); }
		/// <summary>
		/// Both do nothing here, so no horizontal layout is made, unlike Unity.
		/// </summary>
		public static void BeginHorizontal() { }
		public static void EndHorizontal() { }
	}
}
