// Stand-in for the store's in-app billing plug-in. Billing reports itself available, and every
// purchase answers unpaid: a purchase succeeds only after a test's own call to setPaid.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class IABAndroid
{
	private static readonly HashSet<string> s_paid = new HashSet<string>();

	public static void init( string publicKey ) { Debug.Log( "IAB: init" ); }

	public static void startCheckBillingAvailableRequest() { IABAndroidManager.raiseBillingSupported( true ); }

	public static void purchaseProduct( string productId )
	{
		if( !s_paid.Remove( productId ) )
		{
			Debug.Log( "IAB: " + productId + " unpaid" );
			return;
		}
		Debug.Log( "IAB: " + productId + " purchased" );
		IABAndroidManager.raisePurchaseSucceeded( productId );
	}

	/// <summary>For tests only: the next purchase of this product is paid.</summary>
	public static void setPaid( string productId ) { s_paid.Add( productId ); }
}

public static class IABAndroidManager
{
	public static event Action<string> purchaseSucceededEvent;
	public static event Action<bool> billingSupportedEvent;

	internal static void raiseBillingSupported( bool supported ) { if( billingSupportedEvent != null ) { billingSupportedEvent( supported ); } }
	internal static void raisePurchaseSucceeded( string productId ) { if( purchaseSucceededEvent != null ) { purchaseSucceededEvent( productId ); } }
}
