// The host's part: it registers the scene builders, runs the frames and takes typed commands in
// place of touches and keys; show prints what the screen shows.
using System;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;
using UnityEngine;

public static class Host
{
	/// <summary>
	/// Scene numbers: 0 is the menu, 1 and 2 are battle levels built with that level, and 3 is the
	/// samples scene.
	/// </summary>
	public static void register()
	{
		Engine.register( 0, MenuScene.build );
		Engine.register( 1, () => BattleScene.build( 1 ) );
		Engine.register( 2, () => BattleScene.build( 2 ) );
		Engine.register( 3, SamplesScene.build );
	}

	/// <summary>A new run: the engine's world cleared and scene 0 started.</summary>
	public static void start()
	{
		Engine.reset();
		// Registration follows the reset so that load( 0 ) finds the builders. step then runs the
		// first frame.
		register();
		Engine.load( 0 );
		Engine.step();
	}

	private static float seconds( string[] words, int index )
	{
		// Reads the optional word at index with the invariant culture, so 0.5 parses the same in
		// every locale. A missing word gives 0, and text that is not a number throws.
		return words.Length > index ? float.Parse( words[index], CultureInfo.InvariantCulture ) : 0;
	}

	/// <summary>Runs one command line; false when the host should end.</summary>
	public static bool command( string line, TextWriter output )
	{
		string[] words = line.Trim().Split( new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries );
		if( words.Length == 0 ) {
			return true;
		}
		switch( words[0] ) {
		// Commands: wait s, tap name [s], press key [s], click text, load n, screen w h, show, and
		// quit.
		case "wait":
			Engine.run( seconds( words, 1 ) );
			break;
		case "tap":
			tap( words[1], seconds( words, 2 ), output );
			break;
		case "press":
			// Key names ignore case. The key is held for the given seconds and then released.
			KeyCode key = (KeyCode)Enum.Parse( typeof( KeyCode ), words[1], true );
			Input.setKey( key, true );
			Engine.run( seconds( words, 2 ) );
			Input.setKey( key, false );
			break;
		case "click":
			// Substring( 6 ) drops the six characters of "click ", so the rest of the line, spaces
			// included, is the button text.
			GUI.click( line.Trim().Substring( 6 ) );
			Engine.step();
			break;
		case "load":
			Engine.load( int.Parse( words[1] ) );
			Engine.step();
			break;
		case "screen":
			Screen.width = int.Parse( words[1] );
			Screen.height = int.Parse( words[2] );
			break;
		case "show":
			output.Write( show() );
			break;
		case "quit":
			return false;
		default:
			output.WriteLine( "unknown command: " + words[0] );
			break;
		}
		// Any other command also ends the host once the game has asked to quit.
		return !Engine.quitRequested;
	}

	private static void tap( string name, float time, TextWriter output )
	{
		GameObject go = GameObject.Find( name );
		GUITexture gt = go ? go.GetComponent<GUITexture>() : null;
		// Only objects with both a GUITexture and a TouchButton2 count as buttons.
		if( !gt || !go.GetComponent<TouchButton2>() ) {
			output.WriteLine( "no button " + name );
			return;
		}
		Rect r = gt.GetScreenRect();
		// Taps the middle of the button's screen rect. At x 0.5 on a 960-wide screen with an inset
		// x of -234 and a width of 100, r.x is 246 and the tap lands at 296.
		tapAt( new Vector3( r.x + r.width / 2, r.y + r.height / 2, 0 ), time );
	}

	/// <summary>Mouse down at a point, held the given seconds (at least a frame), released, and a frame to settle.</summary>
	public static void tapAt( Vector3 point, float time )
	{
		Input.setMouse( point, true );
		Engine.run( time );
		Input.setMouse( point, false );
		Engine.step();
	}

	/// <summary>
	/// The button's private m_disabled field, looked up once by reflection for show.
	/// </summary>
	private static readonly FieldInfo s_disabled = typeof( TouchButton2 ).GetField( "m_disabled", BindingFlags.Instance | BindingFlags.NonPublic );

	/// <summary>What the screen shows: texts, buttons, pictures, OnGUI controls, units and the audio playing.</summary>
	public static string show()
	{
		StringBuilder sb = new StringBuilder();
		// The header line gives the scene, the screen size, the time to one decimal, and a paused
		// mark when timeScale is 0.
		sb.AppendLine( "scene " + Application.loadedLevel + ", " + Screen.width + " x " + Screen.height + ", time " + Time.time.ToString( "0.0", CultureInfo.InvariantCulture ) + ( Time.timeScale == 0 ? ", paused" : string.Empty ) );
		foreach( GUIText gt in (GUIText[])UnityEngine.Object.FindObjectsOfType( typeof( GUIText ) ) ) {
			// Disabled texts and empty ones are left out.
			if( gt.enabled && gt.text.Length > 0 ) {
				sb.AppendLine( "text " + gt.name + ": " + gt.text );
			}
		}
		foreach( GUITexture gt in (GUITexture[])UnityEngine.Object.FindObjectsOfType( typeof( GUITexture ) ) ) {
			if( !gt.enabled ) {
				continue;
			}
			TouchButton2 button = gt.GetComponent<TouchButton2>();
			string texture = gt.texture ? gt.texture.name : "none";
			if( button ) {
				sb.AppendLine( "button " + gt.name + ": " + ( (bool)s_disabled.GetValue( button ) ? "disabled" : "enabled" ) + ", " + texture );
			} else {
				sb.AppendLine( "picture " + gt.name + ": " + texture );
			}
		}
		foreach( GUIControl control in GUI.controls() ) {
			sb.AppendLine( "gui " + control.kind.ToLower() + ": " + control.text );
		}
		foreach( BaseUnit unit in (BaseUnit[])UnityEngine.Object.FindObjectsOfType( typeof( BaseUnit ) ) ) {
			sb.AppendLine( "unit " + unit.name + ": x " + unit.transform.position.x.ToString( "0.0", CultureInfo.InvariantCulture ) + ", y " + unit.transform.position.y.ToString( "0.0", CultureInfo.InvariantCulture ) + ", health " + unit.getHealthAsString( "0" ) + ", " + unit.m_state + ( unit.isDead() ? ", dead" : string.Empty ) );
		}
		foreach( AudioSource source in (AudioSource[])UnityEngine.Object.FindObjectsOfType( typeof( AudioSource ) ) ) {
			if( source.isPlaying ) {
				sb.AppendLine( "audio " + source.name + ": " + ( source.clip ? source.clip.name : "none" ) );
			}
		}
		return sb.ToString();
	}
}
