// Stand-in for the social network's service facade: it logs each call and keeps the scores and
// achievements it is sent in memory. The user counts as logged in once Init ran.
using System.Collections.Generic;
using UnityEngine;

public class OpenFeintFacade
{
	public static readonly Dictionary<string, long> scores = new Dictionary<string, long>();
	public static readonly List<int> achievements = new List<int>();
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
		achievements.Add( achievementID );
		Debug.Log( "OpenFeint: achievement " + achievementID );
	}
}
