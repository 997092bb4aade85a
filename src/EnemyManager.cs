/// <summary>
/// Keeps global enemy counts in static fields: a total of live enemies, a running kill count, and
/// separate counters for catapults, mounted units, wizards, knights and healers that change only
/// through their own add and remove calls. create raises the total and fires onEnemyCreate. die
/// lowers the total, counts a kill and fires onEnemyDie with the unit, while removeEnemy does the
/// same counting without an event. No decrement stops at zero, so more removes than adds make a
/// count negative. reset zeroes every counter but leaves event subscribers attached.
/// </summary>
public static class EnemyManager
{
    private static int K_CATAPULT_COUNT;
    private static int K_ENEMY_COUNT;
    private static int K_HEALER_COUNT;
    private static int K_KILL_COUNT = 0;
    private static int K_KNIGHT_COUNT;
    private static int K_MOUNTED_COUNT;
    private static int K_WIZARD_COUNT;
    public static event OnEnemyCreate onEnemyCreate;
    public static event OnEnemyDie onEnemyDie;

    public static void reset()
    {
        K_HEALER_COUNT = 0;
        K_KILL_COUNT = 0;
        K_MOUNTED_COUNT = 0;
        K_ENEMY_COUNT = 0;
        K_KNIGHT_COUNT = 0;
        K_WIZARD_COUNT = 0;
        K_CATAPULT_COUNT = 0;
    }

    public static void addCatapult()
    {
        K_CATAPULT_COUNT++;
    }

    public static void removeCatapult()
    {
        K_CATAPULT_COUNT--;
    }

    public static int getCatapultCount()
    {
        return K_CATAPULT_COUNT;
    }

    public static void addMounted()
    {
        K_MOUNTED_COUNT++;
    }

    public static void removeMounted()
    {
        K_MOUNTED_COUNT--;
    }

    public static int getMountedCount()
    {
        return K_MOUNTED_COUNT;
    }

    public static void addWizard()
    {
        K_WIZARD_COUNT++;
    }

    public static void removeWizard()
    {
        K_WIZARD_COUNT--;
    }

    public static int getWizardCount()
    {
        return K_WIZARD_COUNT;
    }

    public static void addKnight()
    {
        K_KNIGHT_COUNT++;
    }

    public static void removeKnight()
    {
        K_KNIGHT_COUNT--;
    }

    public static int getKnightCount()
    {
        return K_KNIGHT_COUNT;
    }

    public static void addHealer()
    {
        K_HEALER_COUNT++;
    }

    public static void removeHealer()
    {
        K_HEALER_COUNT--;
    }

    public static int getHealerCount()
    {
        return K_HEALER_COUNT;
    }

    public static void create()
    {
        K_ENEMY_COUNT++;
        if (onEnemyCreate != null)
        {
            onEnemyCreate();
        }
    }

    public static void removeEnemy()
    {
        K_ENEMY_COUNT--;
        K_KILL_COUNT++;
    }

    public static void die(BaseUnit enemy)
    {
        K_ENEMY_COUNT--;
        K_KILL_COUNT++;
        if (onEnemyDie != null)
        {
            onEnemyDie(enemy);
        }
    }

    public static int getKillCount()
    {
        return K_KILL_COUNT;
    }

    public static int getEnemyCount()
    {
        return K_ENEMY_COUNT;
    }

    public delegate void OnEnemyCreate();
    public delegate void OnEnemyDie(BaseUnit enemy);
}
