using System;
using UnityEngine;

/// <summary>
/// The player's coins, kept in PlayerPrefs.
/// </summary>
[Serializable]
public class Player
{
    private const string SCORE_KEY = "PlayerScore";

    public int score
    {
        get { return PlayerPrefs.GetInt(SCORE_KEY, 0); }
        private set
        {
            PlayerPrefs.SetInt(SCORE_KEY, value);
            PlayerPrefs.Save();
        }
    }

    #region -- COINS METHODS --

    // Method to pay coins; nothing changes when the player has fewer than coins
    public bool DeductPlayerCoins(int coins)
    {
        if (score < coins)
            return false;

        score -= coins;
        return true;
    }

    // Method to add coins
    public void UpdatePlayerScore(int coins)
    {
        score += coins;
    }
    #endregion
}
