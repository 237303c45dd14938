using UnityEngine;

/// <summary>
/// Saved progress in PlayerPrefs: the highest unlocked level, crane 2 (0 locked, 1 unlocked) and
/// the remove-ads purchase (0: ads are shown).
/// </summary>
public class Preferences
{
    public static readonly Preferences Instance = new Preferences();

    public int Level
    {
        get { return PlayerPrefs.GetInt("Level", 1); }
        set { PlayerPrefs.SetInt("Level", value); }
    }

    public int Crane2
    {
        get { return PlayerPrefs.GetInt("Crane2", 0); }
        set { PlayerPrefs.SetInt("Crane2", value); }
    }

    /// <summary>
    /// Set only by the store's purchase, which is not part of this project.
    /// </summary>
    public int RemoveAds
    {
        get { return PlayerPrefs.GetInt("RemoveAds", 0); }
    }
}
