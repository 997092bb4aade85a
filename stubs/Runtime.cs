// Stand-in for the game engine's runtime services (UnityEngine): time, input, screen, quality,
// saved settings, resources, logging and the application, as the host drives them.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class Time
	{
		internal static float s_deltaTime, s_time, s_realTime;
		internal static int s_frame;
		public static float timeScale = 1;
		/// <summary>The host's fixed step times timeScale, so 0 while paused.</summary>
		public static float deltaTime { get { return s_deltaTime; } }
		public static float time { get { return s_time; } }
		public static float realtimeSinceStartup { get { return s_realTime; } }
	}

	public enum KeyCode { Space, A, D, S, W, X, UpArrow, DownArrow, RightArrow, LeftArrow }

	public static class Input
	{
		private static readonly HashSet<KeyCode> s_held = new HashSet<KeyCode>();
		private static readonly HashSet<KeyCode> s_down = new HashSet<KeyCode>();
		private static bool s_mouseHeld, s_mouseDown;
		public static Vector3 mousePosition;

		public static bool GetKey( KeyCode key ) { return s_held.Contains( key ); }
		public static bool GetKeyDown( KeyCode key ) { return s_down.Contains( key ); }
		public static bool GetMouseButton( int button ) { return button == 0 && s_mouseHeld; }
		public static bool GetMouseButtonDown( int button ) { return button == 0 && s_mouseDown; }

		/// <summary>The host's key: down counts for the first frame only, held until released.</summary>
		public static void setKey( KeyCode key, bool down )
		{
			if( down && !s_held.Contains( key ) ) { s_down.Add( key ); }
			if( down ) { s_held.Add( key ); } else { s_held.Remove( key ); }
		}

		/// <summary>The host's mouse, in pixels from the bottom left.</summary>
		public static void setMouse( Vector3 position, bool down )
		{
			mousePosition = position;
			if( down && !s_mouseHeld ) { s_mouseDown = true; }
			s_mouseHeld = down;
		}

		internal static void endFrame() { s_down.Clear(); s_mouseDown = false; }
		internal static void clear() { s_held.Clear(); s_down.Clear(); s_mouseHeld = false; s_mouseDown = false; }
	}

	public static class Screen
	{
		public static int width = 960;
		public static int height = 640;
	}

	public static class QualitySettings
	{
		internal static int s_level = 3;
		public static readonly string[] names = { "Fastest", "Fast", "Simple", "Good", "Beautiful", "Fantastic" };
		public static int GetQualityLevel() { return s_level; }
		public static void IncreaseLevel() { s_level = Mathf.Clamp( s_level + 1, 0, names.Length - 1 ); }
		public static void DecreaseLevel() { s_level = Mathf.Clamp( s_level - 1, 0, names.Length - 1 ); }
	}

	/// <summary>Saved settings, kept in memory for the run.</summary>
	public static class PlayerPrefs
	{
		private static readonly Dictionary<string, int> s_ints = new Dictionary<string, int>();
		public static int GetInt( string key ) { return GetInt( key, 0 ); }
		public static int GetInt( string key, int defaultValue ) { int v; return s_ints.TryGetValue( key, out v ) ? v : defaultValue; }
		public static void SetInt( string key, int value ) { s_ints[key] = value; }
		public static bool HasKey( string key ) { return s_ints.ContainsKey( key ); }
		public static void DeleteAll() { s_ints.Clear(); }
	}

	public static class Resources
	{
		/// <summary>What the host registered under that path, else null.</summary>
		public static Object Load( string path ) { return Engine.loadResource( path ); }
	}

	public static class Debug
	{
		public static void Log( object message ) { Console.Error.WriteLine( message ); }
		public static void LogError( object message ) { Console.Error.WriteLine( "error: " + message ); }
	}

	public enum RuntimePlatform { Android, IPhonePlayer }

	public static class Application
	{
		internal static int s_loadedLevel;
		public static int loadedLevel { get { return s_loadedLevel; } }
		// The phone that the game's billing and review plug-ins are for.
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
		public static string dataPath = Path.Combine( AppContext.BaseDirectory, "Data" );

		/// <summary>Loads at the end of the frame.</summary>
		public static void LoadLevel( int index ) { Engine.requestLoad( index ); }
		public static void Quit() { Debug.Log( "Application.Quit" ); Engine.quitRequested = true; }
		public static void OpenURL( string url ) { Debug.Log( "OpenURL: " + url ); }

		/// <summary>Nothing is drawn here, so the screenshot is a blank placeholder picture.</summary>
		public static void CaptureScreenshot( string filename )
		{
			string dir = Path.GetDirectoryName( filename );
			if( !string.IsNullOrEmpty( dir ) ) { Directory.CreateDirectory( dir ); }
			File.WriteAllBytes( filename, Convert.FromBase64String( "iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mP8/5+hHgAHggJ/PchI7wAAAABJRU5ErkJggg==" ) );
		}
	}
}
