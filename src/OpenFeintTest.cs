/*
 * Lazily created singleton around OpenFeintFacade: getInstance builds it on the first call and
 * initialises the facade with the name and credential fields. Dashboard and score calls go through
 * only when the facade reports a logged-in user. Achievements are sent whenever the facade exists.
 */
using UnityEngine;

public class OpenFeintTest
{
    private static OpenFeintTest m_instance;
    private OpenFeintFacade m_openFeint;
    private string name = "Knights Crusade";
    private string key = "YOUR_OPENFEINT_PRODUCT_KEY";
    private string secret = "YOUR_OPENFEINT_PRODUCT_SECRET"; 
    private string id = "YOUR_OPENFEINT_APP_ID";

    public void init()
    {
        this.m_openFeint = new OpenFeintFacade();
        this.m_openFeint.Init(this.name, this.key, this.secret, this.id);
    }

    public static OpenFeintTest getInstance()
    {
        if (OpenFeintTest.m_instance == null)
        {
            OpenFeintTest.m_instance = new OpenFeintTest();
            // init runs before the instance is returned, so every method can rely on m_openFeint
            // being set.
            OpenFeintTest.m_instance.init();
        }
        return OpenFeintTest.m_instance;
    }

    public void openDashboard()
    {
        if (this.m_openFeint.isUserLoggedIn())
        {
            this.m_openFeint.OpenDashboard();
        }
    }

    public void submitScore(string leaderboard, int score)
    {
        if (this.m_openFeint.isUserLoggedIn())
        {
            this.m_openFeint.SubmitScore(leaderboard, score);
        }
    }

    public void submitAchievement(int achivementID)
    {
        if (this.m_openFeint != null)
        {
            this.m_openFeint.SubmitAchievement(achivementID);
        }
    }
}
