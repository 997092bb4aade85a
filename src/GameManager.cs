/// <summary>
/// Broadcasts game-wide state changes through static events. gameover and reset set or clear the
/// game-over flag before firing their event, so handlers that query isGameOver see the new value.
/// nextRound only forwards the round number, and events with no subscribers are skipped.
/// getDistance always returns zero.
/// </summary>
public static class GameManager
{
    private static bool GAMEOVER;
    public static event OnGameover onGameover;
    public static event OnReset onReset;
    public static event OnNextRound onNextRound;

    public static float getDistance()
    {
        return 0f;
    }
    

    public static void gameover(bool victory)
    {
        GAMEOVER = true;
        if (onGameover != null)
        {
            onGameover(victory);
        }
    }

    public static void reset()
    {
        GAMEOVER = false;
        if (onReset != null)
        {
            onReset();
        }
    }

    public static bool isGameOver()
    {
        return GAMEOVER;
    }

    public static void nextRound(int round)
    {
        if (onNextRound != null)
        {
            onNextRound(round);
        }
    }

    public delegate void OnGameover(bool victory);
    public delegate void OnNextRound(int round);
    public delegate void OnReset();

}
