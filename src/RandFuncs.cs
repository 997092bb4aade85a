using UnityEngine;

public class RandFuncs
{
	/// <summary>
	/// Fisher-Yates shuffle in place.
	/// </summary>
	public static void Shuffle( int[] data )
	{
		for( int i = data.Length - 1; i > 0; i-- )
		{
			int j = Random.Range( 0, i + 1 );
			int tmp = data[i];
			data[i] = data[j];
			data[j] = tmp;
		}
	}
}
