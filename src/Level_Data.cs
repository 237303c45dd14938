using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The gameplay scene's dialogs and texts that LevelManager shows.
/// </summary>
[System.Serializable]
public class Game_Dialogues
{
    public GameObject Timer;
    public Text Timer_txt;
    public GameObject Instruction_Panel;
    public Text InstructionText;
    public GameObject LevelComplete;
    public GameObject FinalComplete;
    public GameObject LevelFailed;
    public GameObject LoadingScreen;
}

[System.Serializable]
public class SFX_Objects
{
    public GameObject Background_SFX;
    public GameObject CoundDownSFX;
    public AudioSource FXAudioSource;
    public AudioClip LevelCompleteSFX;
    public AudioClip LevelFailedSFX;
}

/// <summary>
/// One level: its instruction, objectives to count down, and time when it is time based.
/// </summary>
[System.Serializable]
public class Level_Data
{
    public string Instruction;
    public int Objective;
    public bool isTimeBased;
    public float LevelTime;
    public GameObject LevelObject;
}
