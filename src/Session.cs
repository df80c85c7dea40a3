/*
 * Flags that last for one play of one scene: the selected item (its name set true), progress in the room.
 * BaseGameManager.OnDestroy clears them with AllDelete. Nothing is saved.
 */
using System.Collections.Generic;

public static class Session
{
    private static Dictionary<string, bool> booleans = new Dictionary<string, bool>();

    public static void SetBoolean(string key, bool value)
    {
        booleans[key] = value;
    }

    /// <summary>
    /// A key never set gives defaultValue.
    /// </summary>
    public static bool GetBoolean(string key, bool defaultValue = false)
    {
        bool value;
        if (booleans.TryGetValue(key, out value))
        {
            return value;
        }
        return defaultValue;
    }

    public static void AllDelete()
    {
        booleans.Clear();
    }
}
