using UnityEngine;

/// <summary>
/// State kept for the whole run across scenes: the chosen level and crane, the level's objectives
/// and its result.
/// </summary>
public class GameManager
{
    public static readonly GameManager Instance = new GameManager();

    public int CurrentLevel = 1;
    public int currentCrane = 1;
    public int Objectives;
    public string GameStatus;
    public int SessionStatus;
    public bool isJoystickActive;
    public bool isGrounded;
    public bool tutorial;

    /// <summary>
    /// Hands the check to the gameplay scene's LevelManager, which completes or fails the level.
    /// </summary>
    public void LevelCheck()
    {
        foreach (LevelManager manager in Object.FindObjectsOfType<LevelManager>())
        {
            manager.OnLevelCheck();
        }
    }
}
