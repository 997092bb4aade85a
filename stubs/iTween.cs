// Stand-in for the iTween tweening library: a small working replacement with the calls the
// scripts make. It tweens colours, rotations and positions over time and sends oncomplete.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { linear, easeInOutExpo, easeInOutBack }
	public enum LoopType { none, pingPong }
	private enum Kind { COLOR, ROTATE_TO, ROTATE_BY, MOVE_BY }

	private Kind m_kind;
	private Hashtable m_args;
	private string m_name;
	private float m_time = 1;
	private float m_delay;
	private float m_t;
	private bool m_running;
	private bool m_reverse;
	private EaseType m_ease;
	private LoopType m_loop;
	private Color m_fromColor, m_toColor;
	private Vector3 m_from, m_to;
	private Quaternion m_fromRotation;

	public static Hashtable Hash( params object[] args )
	{
		Hashtable table = new Hashtable();
		// An odd trailing argument is silently dropped here, unlike iTween, whose Hash logs an
		// error and returns null.
		for( int i = 0; i + 1 < args.Length; i += 2 ) { table[args[i]] = args[i + 1]; }
		return table;
	}

	public static void ColorTo( GameObject target, Color color, float time ) { ColorTo( target, Hash( "color", color, "time", time ) ); }
	public static void ColorTo( GameObject target, Hashtable args ) { launch( target, Kind.COLOR, args ); }
	public static void RotateTo( GameObject target, Hashtable args ) { launch( target, Kind.ROTATE_TO, args ); }
	public static void RotateBy( GameObject target, Hashtable args ) { launch( target, Kind.ROTATE_BY, args ); }
	public static void MoveBy( GameObject target, Hashtable args ) { launch( target, Kind.MOVE_BY, args ); }

	public static void StopByName( string name )
	{
		foreach( iTween tween in (iTween[])FindObjectsOfType( typeof( iTween ) ) )
		{
			if( tween.m_name == name ) { Destroy( tween ); }
		}
	}

	/// <summary>A new tween of a kind replaces the one of the same kind running on that object.</summary>
	private static void launch( GameObject target, Kind kind, Hashtable args )
	{
		foreach( iTween old in target.GetComponents<iTween>() )
		{
			if( old.m_kind == kind ) { Destroy( old ); }
		}
		iTween tween = target.AddComponent<iTween>();
		tween.m_kind = kind;
		tween.m_args = args;
		tween.m_name = args.ContainsKey( "name" ) ? (string)args["name"] : null;
		tween.m_time = number( args, "time", 1 );
		tween.m_delay = number( args, "delay", 0 );
		// With no easeType this stub eases linearly, unlike iTween, whose default is easeOutExpo.
		tween.m_ease = args.ContainsKey( "easeType" ) ? (EaseType)Enum.Parse( typeof( EaseType ), args["easeType"].ToString() ) : EaseType.linear;
		tween.m_loop = args.ContainsKey( "loopType" ) ? (LoopType)Enum.Parse( typeof( LoopType ), args["loopType"].ToString() ) : LoopType.none;
	}

	private static float number( Hashtable args, string key, float defaultValue )
	{
		return args.ContainsKey( key ) ? Convert.ToSingle( args[key] ) : defaultValue;
	}

	private void begin()
	{
		m_running = true;
		Vector3 amount = new Vector3( number( m_args, "x", 0 ), number( m_args, "y", 0 ), 0 );
		switch( m_kind )
		{
		case Kind.COLOR:
			m_fromColor = getColor();
			m_toColor = (Color)m_args["color"];
			break;
		case Kind.ROTATE_TO:
			m_from = transform.eulerAngles;
			m_to = new Vector3( number( m_args, "x", m_from.x ), number( m_args, "y", m_from.y ), m_from.z );
			for( int i = 0; i < 3; i++ ) { m_to = setAxis( m_to, i, axis( m_from, i ) + Mathf.DeltaAngle( axis( m_from, i ), axis( m_to, i ) ) ); }
			break;
		case Kind.ROTATE_BY:
			m_fromRotation = transform.localRotation;
			m_to = amount * 360;
			break;
		case Kind.MOVE_BY:
			m_from = transform.position;
			m_to = m_from + amount;
			break;
		}
	}

	private static float axis( Vector3 v, int i ) { return i == 0 ? v.x : i == 1 ? v.y : v.z; }
	private static Vector3 setAxis( Vector3 v, int i, float value )
	{
		if( i == 0 ) { v.x = value; } else if( i == 1 ) { v.y = value; } else { v.z = value; }
		return v;
	}

	private Color getColor()
	{
		// Colour is read and written only on a GUITexture or else a Light here, unlike iTween's
		// ColorTo, which also handles GUIText and renderer materials.
		return guiTexture ? guiTexture.color : GetComponent<Light>().color;
	}

	private void setColor( Color c )
	{
		if( guiTexture ) { guiTexture.color = c; } else { GetComponent<Light>().color = c; }
	}

	private void apply( float p )
	{
		switch( m_kind )
		{
		case Kind.COLOR: setColor( Color.Lerp( m_fromColor, m_toColor, p ) ); break;
		case Kind.ROTATE_TO: transform.eulerAngles = Vector3.Lerp( m_from, m_to, p ); break;
		case Kind.ROTATE_BY: transform.localRotation = m_fromRotation * Quaternion.Euler( m_to * p ); break;
		case Kind.MOVE_BY: transform.position = Vector3.Lerp( m_from, m_to, p ); break;
		}
	}

	private static float ease( EaseType type, float t )
	{
		switch( type )
		{
		case EaseType.easeInOutExpo:
			if( t <= 0 || t >= 1 ) { return t <= 0 ? 0 : 1; }
			return t < 0.5f ? 0.5f * (float)Math.Pow( 2, 10 * ( 2 * t - 1 ) ) : 0.5f * ( 2 - (float)Math.Pow( 2, -10 * ( 2 * t - 1 ) ) );
		case EaseType.easeInOutBack:
			float s = 1.70158f * 1.525f;
			t *= 2;
			if( t < 1 ) { return 0.5f * ( t * t * ( ( s + 1 ) * t - s ) ); }
			t -= 2;
			return 0.5f * ( t * t * ( ( s + 1 ) * t + s ) + 2 );
		default:
			return t;
		}
	}

	private void Update()
	{
		if( m_delay > 0 )
		{
			m_delay -= Time.deltaTime;
			return;
		}
		if( !m_running ) { begin(); }
		m_t += m_time > 0 ? Time.deltaTime / m_time : 1;
		float t = Mathf.Clamp( m_t, 0, 1 );
		apply( ease( m_ease, m_reverse ? 1 - t : t ) );
		if( m_t < 1 ) { return; }
		if( m_loop == LoopType.pingPong )
		{
			m_t = 0;
			m_reverse = !m_reverse;
			return;
		}
		Destroy( this );
		if( m_args.ContainsKey( "oncomplete" ) )
		{
			GameObject target = m_args.ContainsKey( "oncompletetarget" ) ? (GameObject)m_args["oncompletetarget"] : gameObject;
			target.SendMessage( (string)m_args["oncomplete"] );
		}
	}
}
