/*
 * Data object holding a sending PlayerInfo, an id string and a Type.
 */
using System;

public class Notification
{
    public PlayerInfo sender;
    public string id;

    public enum Type
    {
        SHIELD,
        MAGNETIC,
        SLOW,
        LIFE,

        ASK_SHIELD,
        ASK_MAGNETIC,
        ASK_SLOW,
        ASK_LIFE
    }

    /// <summary>
    /// Starts as LIFE unless assigned.
    /// </summary>
    public Type type = Type.LIFE;
    
}
