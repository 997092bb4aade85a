/*
 * Component that only carries the CommandType enum, which names menu and gameplay commands.
 */
using UnityEngine;

public class Command : MonoBehaviour
{
    /// <summary>
    /// Values are numbered from zero in declaration order, so inserting a member shifts every later
    /// value.
    /// </summary>
    public enum CommandType
    {
        CMD_START,
        CMD_HALL,
        CMD_OPTIONS,
        CMD_HAL2MAIN,
        CMD_OPT2MAIN,
        CMD_PRACTICE2MAIN,
        CMD_LEADERBOAR,
        CMD_ACIEVEMENTS,
        CMD_PRACTICE,
        CMD_QUICK,
        CMD_CLASSIC,
        CMD_PAUSE,
        CMD_BIRDSEYEVIEW,
        CMD_BIG_EIGT,
        CMD_BACK2MAIN,
        CMD_RESUME,
        CMD_RETRY,
        CMD_NEXT,
        CMD_QUIT,
        CMD_LEADERBOARD2MAIN,
        CMD_ACHIEVE2MAIN,
        CMD_HUD_PREV,
        CMD_HUD_NEXT,
        CMD_SUBMIT
    }
}
