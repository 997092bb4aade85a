// Stand-in for the social network's service facade: it logs each call and keeps the scores it is
// sent in memory. The user counts as logged in once Init ran.
using System.Collections.Generic;
using UnityEngine;

public class OpenFeintFacade
{
	public static readonly Dictionary<string, long> scores = new Dictionary<string, long>();
	public static int dashboardOpened;
	private bool m_loggedIn;

	public void Init( string name, string key, string secret, string id )
	{
		Debug.Log( "OpenFeint: init " + name );
		m_loggedIn = true;
	}

	public bool isUserLoggedIn() { return m_loggedIn; }

	public void OpenDashboard()
	{
		dashboardOpened++;
		Debug.Log( "OpenFeint: dashboard opened" );
	}

	public void SubmitScore( string leaderboard, long score )
	{
		scores[leaderboard] = score;
		Debug.Log( "OpenFeint: score " + leaderboard + " " + score );
	}

	public void SubmitAchievement( int achievementID )
	{
		Debug.Log( "OpenFeint: achievement " + achievementID );
	}
}
