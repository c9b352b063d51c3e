/*
 * Gives one lazily made shared instance whose properties read and write PlayerPrefs keys named
 * after them on every access, keeping no copy in memory, so a written value is seen at once by any
 * later read. A missing key reads as false for the flags and as 0 for the pot id.
 */
using UnityEngine;

/// <summary>
/// Progress flags of the stages, kept in PlayerPrefs; callers save them.
/// </summary>
public class GameConstants
{
    private static GameConstants instance;

    public static GameConstants Instance
    {
        get
        {
            if (instance == null)
                instance = new GameConstants();
            return instance;
        }
    }

    #region -- STAGE FLAGS --

    public bool Dough_Already_Made
    {
        get { return PlayerPrefs.GetInt("Dough_Already_Made", 0) == 1; }
        set { PlayerPrefs.SetInt("Dough_Already_Made", value ? 1 : 0); }
    }

    public bool Pot_Already_Made
    {
        get { return PlayerPrefs.GetInt("Pot_Already_Made", 0) == 1; }
        set { PlayerPrefs.SetInt("Pot_Already_Made", value ? 1 : 0); }
    }

    public int Selected_Pot_ID
    {
        get { return PlayerPrefs.GetInt("Selected_Pot_ID", 0); }
        set { PlayerPrefs.SetInt("Selected_Pot_ID", value); }
    }
    #endregion
}
