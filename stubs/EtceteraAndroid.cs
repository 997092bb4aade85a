// Stand-in for the store's review prompt plug-in: it logs the request it is given.
using UnityEngine;

public static class EtceteraAndroid
{
	public static string lastRequest;

	public static void askForReview( int launchesUntilPrompt, int hoursUntilFirstPrompt, int hoursBetweenPrompts, string title, string message, string url )
	{
		lastRequest = "review after " + launchesUntilPrompt + " launches, " + hoursUntilFirstPrompt + "h then every " + hoursBetweenPrompts + "h: " + title + " - " + message + " " + url;
		Debug.Log( "EtceteraAndroid: " + lastRequest );
	}
}
