// Stand-in for the game engine's math types (UnityEngine): vectors, rotations, colours, rects and
// the engine's Random, with the members the scripts use.
using System;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;
		public Vector2( float x, float y ) { this.x = x; this.y = y; }
		public static implicit operator Vector2( Vector3 v ) { return new Vector2( v.x, v.y ); }
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3( float x, float y, float z ) { this.x = x; this.y = y; this.z = z; }

		public static Vector3 zero { get { return new Vector3( 0, 0, 0 ); } }
		public static Vector3 up { get { return new Vector3( 0, 1, 0 ); } }
		public static Vector3 right { get { return new Vector3( 1, 0, 0 ); } }
		public static Vector3 forward { get { return new Vector3( 0, 0, 1 ); } }

		public float sqrMagnitude { get { return x * x + y * y + z * z; } }
		public float magnitude { get { return (float)Math.Sqrt( sqrMagnitude ); } }
		public Vector3 normalized
		{
			get
			{
				float m = magnitude;
				return m > 1e-5f ? this / m : zero;
			}
		}

		public static Vector3 operator +( Vector3 a, Vector3 b ) { return new Vector3( a.x + b.x, a.y + b.y, a.z + b.z ); }
		public static Vector3 operator -( Vector3 a, Vector3 b ) { return new Vector3( a.x - b.x, a.y - b.y, a.z - b.z ); }
		public static Vector3 operator *( Vector3 a, float d ) { return new Vector3( a.x * d, a.y * d, a.z * d ); }
		public static Vector3 operator /( Vector3 a, float d ) { return new Vector3( a.x / d, a.y / d, a.z / d ); }
		public static bool operator ==( Vector3 a, Vector3 b ) { return ( a - b ).sqrMagnitude < 1e-10f; }
		public static bool operator !=( Vector3 a, Vector3 b ) { return !( a == b ); }
		public override bool Equals( object o ) { return o is Vector3 && this == (Vector3)o; }
		public override int GetHashCode() { return x.GetHashCode() ^ y.GetHashCode() ^ z.GetHashCode(); }

		public static Vector3 Cross( Vector3 a, Vector3 b )
		{
			return new Vector3( a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x );
		}
		/// <summary>
		/// t is not clamped here, so values outside 0 to 1 extrapolate, unlike Unity's
		/// Vector3.Lerp, which clamps t to that range.
		/// </summary>
		public static Vector3 Lerp( Vector3 a, Vector3 b, float t ) { return a + ( b - a ) * t; }
	}

	public struct Quaternion
	{
		public float x, y, z, w;
		public Quaternion( float x, float y, float z, float w ) { this.x = x; this.y = y; this.z = z; this.w = w; }
		public static Quaternion identity { get { return new Quaternion( 0, 0, 0, 1 ); } }

		public static Quaternion AngleAxis( float angle, Vector3 axis )
		{
			Vector3 n = axis.normalized;
			double half = angle * Mathf.Deg2Rad * 0.5;
			float s = (float)Math.Sin( half );
			return new Quaternion( n.x * s, n.y * s, n.z * s, (float)Math.Cos( half ) );
		}

		/// <summary>Z first, then X, then Y, as the engine applies euler angles.</summary>
		public static Quaternion Euler( float x, float y, float z )
		{
			return AngleAxis( y, Vector3.up ) * AngleAxis( x, Vector3.right ) * AngleAxis( z, Vector3.forward );
		}
		public static Quaternion Euler( Vector3 e ) { return Euler( e.x, e.y, e.z ); }

		public Vector3 eulerAngles
		{
			get
			{
				float m12 = 2 * ( y * z - w * x ), m02 = 2 * ( x * z + w * y ), m22 = 1 - 2 * ( x * x + y * y );
				float m10 = 2 * ( x * y + w * z ), m11 = 1 - 2 * ( x * x + z * z ), m20 = 2 * ( x * z - w * y ), m00 = 1 - 2 * ( y * y + z * z );
				float ex = (float)Math.Asin( Mathf.Clamp( -m12, -1, 1 ) );
				float ey, ez;
				if( Math.Abs( m12 ) < 0.9999f )
				{
					ey = (float)Math.Atan2( m02, m22 );
					ez = (float)Math.Atan2( m10, m11 );
				}
				else
				{
					ey = (float)Math.Atan2( -m20, m00 );
					ez = 0;
				}
				return new Vector3( wrap( ex * Mathf.Rad2Deg ), wrap( ey * Mathf.Rad2Deg ), wrap( ez * Mathf.Rad2Deg ) );
			}
		}

		private static float wrap( float a ) { a %= 360; return a < 0 ? a + 360 : a; }

		public static Quaternion LookRotation( Vector3 forward, Vector3 up )
		{
			Vector3 f = forward.normalized;
			Vector3 r = Vector3.Cross( up, f ).normalized;
			if( r == Vector3.zero ) { r = Vector3.right; }
			Vector3 u = Vector3.Cross( f, r );
			float m00 = r.x, m01 = u.x, m02 = f.x, m10 = r.y, m11 = u.y, m12 = f.y, m20 = r.z, m21 = u.z, m22 = f.z;
			float trace = m00 + m11 + m22;
			Quaternion q;
			if( trace > 0 )
			{
				float s = (float)Math.Sqrt( trace + 1 ) * 2;
				q = new Quaternion( ( m21 - m12 ) / s, ( m02 - m20 ) / s, ( m10 - m01 ) / s, 0.25f * s );
			}
			else if( m00 > m11 && m00 > m22 )
			{
				float s = (float)Math.Sqrt( 1 + m00 - m11 - m22 ) * 2;
				q = new Quaternion( 0.25f * s, ( m01 + m10 ) / s, ( m02 + m20 ) / s, ( m21 - m12 ) / s );
			}
			else if( m11 > m22 )
			{
				float s = (float)Math.Sqrt( 1 + m11 - m00 - m22 ) * 2;
				q = new Quaternion( ( m01 + m10 ) / s, 0.25f * s, ( m12 + m21 ) / s, ( m02 - m20 ) / s );
			}
			else
			{
				float s = (float)Math.Sqrt( 1 + m22 - m00 - m11 ) * 2;
				q = new Quaternion( ( m02 + m20 ) / s, ( m12 + m21 ) / s, 0.25f * s, ( m10 - m01 ) / s );
			}
			return q;
		}

		public static Quaternion Inverse( Quaternion q ) { return new Quaternion( -q.x, -q.y, -q.z, q.w ); }

		public static Quaternion Slerp( Quaternion a, Quaternion b, float t )
		{
			t = Mathf.Clamp( t, 0, 1 );
			float dot = a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w;
			if( dot < 0 ) { b = new Quaternion( -b.x, -b.y, -b.z, -b.w ); dot = -dot; }
			float wa = 1 - t, wb = t;
			if( dot < 0.9995f )
			{
				double theta = Math.Acos( dot ), sin = Math.Sin( theta );
				wa = (float)( Math.Sin( ( 1 - t ) * theta ) / sin );
				wb = (float)( Math.Sin( t * theta ) / sin );
			}
			Quaternion q = new Quaternion( a.x * wa + b.x * wb, a.y * wa + b.y * wb, a.z * wa + b.z * wb, a.w * wa + b.w * wb );
			float n = (float)Math.Sqrt( q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w );
			return new Quaternion( q.x / n, q.y / n, q.z / n, q.w / n );
		}

		public static Quaternion operator *( Quaternion a, Quaternion b )
		{
			return new Quaternion(
				a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
				a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
				a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
				a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z );
		}

		public static Vector3 operator *( Quaternion q, Vector3 v )
		{
			Vector3 u = new Vector3( q.x, q.y, q.z );
			Vector3 t = Vector3.Cross( u, v ) * 2;
			return v + t * q.w + Vector3.Cross( u, t );
		}
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color( float r, float g, float b ) : this( r, g, b, 1 ) { }
		public Color( float r, float g, float b, float a ) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static Color white { get { return new Color( 1, 1, 1, 1 ); } }
		public static Color gray { get { return new Color( 0.5f, 0.5f, 0.5f, 1 ); } }
		public static Color operator *( Color c, float d ) { return new Color( c.r * d, c.g * d, c.b * d, c.a * d ); }
		/// <summary>
		/// t is not clamped here either, unlike Unity's Color.Lerp, which clamps it to 0 to 1.
		/// </summary>
		public static Color Lerp( Color a, Color b, float t )
		{
			return new Color( a.r + ( b.r - a.r ) * t, a.g + ( b.g - a.g ) * t, a.b + ( b.b - a.b ) * t, a.a + ( b.a - a.a ) * t );
		}
	}

	public struct Rect
	{
		public float x, y, width, height;
		public Rect( float x, float y, float width, float height ) { this.x = x; this.y = y; this.width = width; this.height = height; }
		public bool Contains( Vector2 p ) { return p.x >= x && p.x < x + width && p.y >= y && p.y < y + height; }
		public bool Contains( Vector3 p ) { return Contains( (Vector2)p ); }
	}

	/// <summary>
	/// Holds no mask here, unlike Unity's LayerMask, which wraps an int and converts to and from
	/// it.
	/// </summary>
	public struct LayerMask { }

	public static class Mathf
	{
		public const float PI = (float)Math.PI;
		public const float Deg2Rad = PI / 180f;
		public const float Rad2Deg = 180f / PI;
		public static float Clamp( float v, float min, float max ) { return v < min ? min : v > max ? max : v; }
		public static int Clamp( int v, int min, int max ) { return v < min ? min : v > max ? max : v; }
		public static float Abs( float v ) { return Math.Abs( v ); }
		public static float Sin( float v ) { return (float)Math.Sin( v ); }
		public static float DeltaAngle( float current, float target )
		{
			float d = ( target - current ) % 360;
			if( d > 180 ) { d -= 360; } else if( d < -180 ) { d += 360; }
			return d;
		}
	}

	/// <summary>The engine's seedable generator: an int range leaves out its upper bound.</summary>
	public static class Random
	{
		private static System.Random s_random = new System.Random( 1 );
		/// <summary>
		/// Seeding gives System.Random's sequence, so the numbers differ from those Unity's own
		/// generator gives for the same seed.
		/// </summary>
		public static int seed { set { s_random = new System.Random( value ); } }
		public static int Range( int min, int max ) { return max <= min ? min : s_random.Next( min, max ); }
	}
}
