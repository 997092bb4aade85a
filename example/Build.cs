// The host's helpers for composing scene objects in code, as an engine scene file would hold them.
using UnityEngine;

public static class Build
{
	/// <summary>A blank placeholder picture: only its name stands for the missing art.</summary>
	public static Texture texture( string name )
	{
		return new Texture( name );
	}

	public static GameObject obj( string name, GameObject parent )
	{
		GameObject go = new GameObject( name );
		if( parent ) {
			go.transform.parent = parent.transform;
		}
		return go;
	}

	public static GameObject obj( string name, GameObject parent, float x, float y, float z )
	{
		GameObject go = obj( name, parent );
		go.transform.position = new Vector3( x, y, z );
		return go;
	}

	/// <summary>A GUITexture button at a screen fraction; its texture is named after it.</summary>
	public static T button<T>( string name, GameObject parent, float x, float y ) where T : TouchButton2
	{
		GameObject go = obj( name, parent, x, y, 0 );
		GUITexture gt = go.AddComponent<GUITexture>();
		gt.texture = texture( name );
		gt.pixelInset = new Rect( -50, -16, 100, 32 );
		return go.AddComponent<T>();
	}

	public static TouchButton2 button( string name, GameObject parent, float x, float y )
	{
		return button<TouchButton2>( name, parent, x, y );
	}

	public static GUIText text( string name, GameObject parent, float x, float y, string str )
	{
		GameObject go = obj( name, parent, x, y, 0 );
		GUIText gt = go.AddComponent<GUIText>();
		gt.text = str;
		gt.font = new Font( "Arial" );
		gt.material = gt.font.material;
		return gt;
	}

	public static AudioSource audio( GameObject go, string clip, bool loop )
	{
		AudioSource source = go.AddComponent<AudioSource>();
		source.clip = new AudioClip( clip );
		source.loop = loop;
		return source;
	}

	/// <summary>Puts each object under parent, keeping where it stands.</summary>
	public static void parent( GameObject parent, params GameObject[] children )
	{
		foreach( GameObject child in children ) {
			child.transform.parent = parent.transform;
		}
	}
}
