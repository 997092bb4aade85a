/*
 * Holds a global paused flag as 0 or 1; togglePause flips the low bit, so repeated calls
 * alternate.
 */
using UnityEngine;

public class GameConfig : MonoBehaviour
{
    private static int m_paused;
    
    public static bool getPaused()
    {
        return (m_paused == 1); 
    }

    public static void setPaused(bool paused)
    {
        m_paused = paused ? 1 : 0;
    }

    public static void togglePause()
    {
        m_paused ^= 1;
        setPaused(m_paused == 1);
    }

}
