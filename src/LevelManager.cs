/*
 * Runs one level. Start reads GameManager.Instance.CurrentLevel and picks the player object, which
 * is a crane, the truck or the plane. It aims FollowCamera at that object, moves it to the level's
 * spawn point and activates the level's Level_Data. It also sets the objective count and pauses
 * behind the instruction panel. Other scripts lower GameManager.Instance.Objectives. OnLevelCheck
 * and GameTimer decide between a win and a loss, and OnLevelStatus saves progress and shows the
 * result after a short wait. Time.timeScale and AudioListener.pause are shared switches that
 * several methods set and clear in pairs.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class LevelManager : MonoBehaviour
{

    [Header("Game Dialogues")]
    public Game_Dialogues Game_Elements;

    [Header("SFX Objects")]
    public SFX_Objects SFX_Elements;

    [Header("Game Levels")]
    public Level_Data[] Levels;

    [Header("Debug Values")]
    [Range(1, 10)]
    public int StartLevel = 1;

    /// <summary>
    /// Holds the level number from Start onward. It is one-based, so a level's data sits at
    /// Levels[Current - 1].
    /// </summary>
    int Current;
    bool isTimerEnabled;

    public GameObject popUp;
    public Text popUpText;
    public float LevelTime;

    public GameObject[] crane;
    public GameObject craneControls;
    public GameObject truck;
    public GameObject truckControls;
    public GameObject craneLockButton;

    public FollowCamera fCam;

    public GameObject[] truckContainer;
    public GameObject truckTrailer;
    public GameObject planeControls;
    public GameObject plane;
    public GameObject tut2;

    public CraneControll[] cControl;

    public GameObject fence;
    public GameObject planeHelp;

    public GameObject[] roads;
    public GameObject[] dummyTruck;

    private AudioSource[] allAudioSource;

    public Transform Player;
    public Transform[] SpawnPoint;

    public GameObject craneUnlockDialog;
    public GameObject wrongCraneDialog;

    public void OnePressed()
    {
        GameManager.Instance.tutorial = true;

    }

    /// <summary>
    /// OnePressed sets the flag and this method consumes it, so the second tutorial shows at most
    /// once per press and only on level 1.
    /// </summary>
    public void TutorialOnce()
    {
        if (GameManager.Instance.tutorial && GameManager.Instance.CurrentLevel == 1)
        {
            tut2.SetActive(true);
            GameManager.Instance.tutorial = false;
        }
    }

     public void CraneLockToggle()
    {
            // currentCrane is one-based, so crane 1 drives cControl[0].
            cControl[GameManager.Instance.currentCrane - 1].LockToggle();
    }
        
     public void OnExtenderUp(bool state)
    {
		cControl[GameManager.Instance.currentCrane - 1].isPlusExtend = state;
    }

     public void OnExtenderDown(bool state)
    {
		cControl[GameManager.Instance.currentCrane - 1].isMinusExtend = state;
    }

    void Start()
    {
        GameManager.Instance.isJoystickActive = false;
        GameManager.Instance.isGrounded = true;
        GameManager.Instance.tutorial = false;
        GameManager.Instance.GameStatus = null;
        Current = GameManager.Instance.CurrentLevel;

        // Levels 1, 3, 4, 6, 7 and 10 start on the selected crane, levels 2, 5 and 8 start on the
        // truck, and level 9 starts on the plane.
        switch (Current)
        {
            case 1:
            case 3:
            case 4:
            case 6:
            case 7:
            case 10:
                crane[GameManager.Instance.currentCrane - 1].SetActive(true);
                Player = crane[GameManager.Instance.currentCrane - 1].transform;
                fCam.Target = crane[GameManager.Instance.currentCrane - 1];
                break;

            case 2:
            case 5:
            case 8:
                // Level 5 carries truckContainer[1]. Levels 2 and 8 carry truckContainer[0].
                if (Current != 5)
                {
                    truckContainer[0].SetActive(true);
                }
                else
                {
                    truckContainer[1].SetActive(true);
                }

                truck.SetActive(true);
                craneControls.SetActive(false);
                Player = truck.transform;
                craneLockButton.SetActive(false);
                fCam.Target = truck;
                SetCameraStats(1);
                break;

            case 9:
                roads[0].tag = "TrafficCar";
                roads[1].tag = "TrafficCar";

                planeHelp.SetActive(true);
                plane.SetActive(true);         
                Player = plane.transform;
                planeControls.SetActive(true);
                truckControls.SetActive(false);
                fCam.Target = plane;

                // The plane level uses its own camera distance, height and angle, plus a far clip
                // plane of 3500.
                fCam.distance = 37.3f;
                fCam.height = 3.4f;
                fCam.Angle = 27.2f;           
                fCam.gameObject.GetComponent<Camera>().farClipPlane = 3500f;
                craneLockButton.SetActive(false);
                fence.SetActive(false);
                break;
        }
    
        // These crane presets overwrite the distance, height and Angle set above, which is why the
        // plane level is excluded. On truck levels they also replace SetCameraStats' values, and
        // only its smooth of 0.3 remains.
        switch(GameManager.Instance.currentCrane)
        {
            case 1:
                if (Current != 9)
                {
                    fCam.distance = 14.18f;
                    fCam.height = 3.4f;
                    fCam.Angle = 32.32f;
                }
            break;

            case 2:
                 if (Current != 9)
                {
                    fCam.distance = 17.4f;
                    fCam.height = -1.3f;
                    fCam.Angle = 36.32f;
                }
            break;
        }
  
        // Only time-based levels show the timer and start GameTimer, which repeats once a second.
        if (Levels[Current - 1].isTimeBased)
        {
            isTimerEnabled = true;
            Game_Elements.Timer.SetActive(true);
        }
        else
        {
            isTimerEnabled = false;
            Game_Elements.Timer.SetActive(false);
        }

        // ShowInstruction leaves Time.timeScale at 0, so the level stays frozen until
        // HideInstruction sets it back to 1.
        ActivateLevel();
        ShowInstruction();

        if (isTimerEnabled)
        {
            InvokeRepeating("GameTimer", 0f, 1f);
        }
    }

    /// <summary>
    /// Switches from the truck to the selected crane. ReassignTarget is needed so the camera reads
    /// the crane's Transform and Rigidbody instead of the truck's cached ones.
    /// </summary>
    public void TruckReached()
    {     
        crane[GameManager.Instance.currentCrane - 1].SetActive(true);
        fCam.Target = crane[GameManager.Instance.currentCrane - 1];
        truck.SetActive(false);
        fCam.ReassignTarget();

       // Level 7 shows dummyTruck[1], and every other level shows dummyTruck[0].
       if(GameManager.Instance.CurrentLevel == 7)
       {
          dummyTruck[1].SetActive(true);
       }
       else
       {
       dummyTruck[0].SetActive(true);
       }
        craneLockButton.SetActive(true);
    }

    void SetCameraStats(int vehicle)
    {
        if (vehicle == 1)
        {
            fCam.distance = 23.7f;
            fCam.smooth = 0.3f;
            fCam.height = 0.6f;
            fCam.Angle = 36.24f;
        }
    }

    void ActivateLevel()
    {
        // Spawn points and level data are both indexed by level minus one, so level 3 uses
        // SpawnPoint[2] and Levels[2]. Objectives is reset here from that level's own count.
        Player.position = SpawnPoint[GameManager.Instance.CurrentLevel - 1].position;
        Player.rotation = SpawnPoint[GameManager.Instance.CurrentLevel - 1].rotation;

        Levels[Current - 1].LevelObject.SetActive(true);
        GameManager.Instance.Objectives = Levels[Current - 1].Objective;
        LevelTime = Levels[Current - 1].LevelTime;
    }

    public void ShowInstruction()
    {
        AudioListener.pause = true;
        Game_Elements.InstructionText.text = Levels[Current - 1].Instruction;
        Game_Elements.Instruction_Panel.SetActive(true);
        Time.timeScale = 0f;
    }

    public void HideInstruction()
    {
        AudioListener.pause = false;
        Time.timeScale = 1f;
        Game_Elements.Instruction_Panel.SetActive(false);
    }

    void GameTimer()
    {
        // The clock stops counting once the level is lost or all objectives are done. With a
        // whole-number LevelTime, the call that takes it from 1 to 0 also reaches the loss branch
        // below.
        if (LevelTime >= 0 && GameManager.Instance.GameStatus != "Loose" && GameManager.Instance.Objectives > 0)
        {
            LevelTime -= 1;
        }

        // For example, LevelTime 75 gives min 1 and sec 15, shown as 01:15. The red text and
        // countdown sound run from 15 down to 1.
        int min = (int)(LevelTime) / 60;
        int sec = (int)(LevelTime) % 60;

        Game_Elements.Timer_txt.text = string.Format("{0:00}:{1:00}", min, sec);

        if (LevelTime <= 15 && LevelTime > 0)
        {
            Game_Elements.Timer_txt.color = Color.red;
            SFX_Elements.CoundDownSFX.SetActive(true);
        }
        else if (LevelTime == 0 && GameManager.Instance.GameStatus != "Loose" && GameManager.Instance.Objectives > 0)
        {
            // GameStatus becomes "Loose" first. This halts the countdown above and is the value
            // OnLevelCheck and OnLevelStatus test for a failure.
            GameManager.Instance.GameStatus = "Loose";
            SFX_Elements.CoundDownSFX.SetActive(false);
            GameManager.Instance.LevelCheck();
        }
    }

    /// <summary>
    /// Zero objectives counts as a win even when GameStatus is "Loose", because that test comes
    /// first. Either way, every AudioSource is stopped and the result appears after OnLevelStatus'
    /// 2 second wait.
    /// </summary>
    public void OnLevelCheck()
    {
        allAudioSource = FindObjectsOfType<AudioSource>();

        if (GameManager.Instance.Objectives == 0)
        {
            for (int i = 0; i < allAudioSource.Length; i++)
            {
                allAudioSource[i].Stop();
            }

            SFX_Elements.Background_SFX.SetActive(false);
            SFX_Elements.FXAudioSource.PlayOneShot(SFX_Elements.LevelCompleteSFX);
            StartCoroutine(OnLevelStatus());
        }
        else if (GameManager.Instance.GameStatus == "Loose")
        {
            for (int i = 0; i < allAudioSource.Length; i++)
            {
                allAudioSource[i].Stop();
            }

            SFX_Elements.Background_SFX.SetActive(false);
            SFX_Elements.FXAudioSource.PlayOneShot(SFX_Elements.LevelFailedSFX);
            StartCoroutine(OnLevelStatus());
        }
    }

    IEnumerator OnLevelStatus()
    {
        yield return new WaitForSeconds(2.0f);

        // CancelInvoke stops GameTimer, so the clock cannot declare a loss after a win. The final
        // timeScale of 0 freezes the level behind the result dialog.
        CancelInvoke();
        SFX_Elements.CoundDownSFX.SetActive(false);

        if (GameManager.Instance.GameStatus == "Loose")
        {
            Game_Elements.LevelFailed.SetActive(true);
            ShowAds(3);
        }
        else
        {
            ShowAds(4); 
            UpdateLevel();

            // Finishing the last entry in Levels shows FinalComplete instead of LevelComplete.
            if (Current == Levels.Length)
            {
                Game_Elements.FinalComplete.SetActive(true);
            }
            else
            {
                Game_Elements.LevelComplete.SetActive(true);
            }
        }

        Time.timeScale = 0f;
    }

    /// <summary>
    /// Runs when a rewarded video completes, through the subscription in OnEnable. It clears the
    /// loss, restores time and the timer, and adds 120 seconds, so a level lost at 0 continues from
    /// 120.
    /// </summary>
    public void ExtendTime()
    {
        SFX_Elements.Background_SFX.SetActive(true);
        GameManager.Instance.GameStatus = null;
        Game_Elements.LevelFailed.SetActive(false);
        Time.timeScale = 1f;
        InvokeRepeating("GameTimer", 0f, 1f);
        Game_Elements.Timer_txt.color = Color.white;
        LevelTime += 120;
    }

    void UpdateLevel()
    {
        // Progress advances only when the finished level is the highest unlocked one, and never
        // past the last level. Finishing level 5 also unlocks the second crane once.
        if (Current == Preferences.Instance.Level && Current < Levels.Length)
        {
            Preferences.Instance.Level += 1;
        } 
		
         if(Current == 5 && Preferences.Instance.Crane2 == 0)
        {
            craneUnlockDialog.SetActive(true);
            Preferences.Instance.Crane2 = 1;
        }
    }

    void ShowAds(int id)
    {
        if (Preferences.Instance.RemoveAds == 0)
        {
        ConsoliAds.Instance.ShowInterstitial(id);
        }
    }

    public void PauseGame()
    {
        ShowAds(2);
        Time.timeScale = 0f;
        AudioListener.pause = true;
    }

    public void ResumeGame()
    {
        Time.timeScale = 1f;
        AudioListener.pause = false;
    }

    public void RetryLevel()
    {
        Game_Elements.LoadingScreen.SetActive(true);
        Application.LoadLevel(Application.loadedLevel);
    }

    public void NextLevel()
    {
        // Leaving level 5, 6 or 9 leads to level 6, 7 or 10, and those need crane 2. This matches
        // the check in CraneSelection.
        if(Current == 5 || Current == 6 || Current == 9)
        {
            if(GameManager.Instance.currentCrane < 2)
            {
           wrongCraneDialog.SetActive(true);
           return;
            }
         }

        if (Current != Levels.Length)
        {
            GameManager.Instance.CurrentLevel += 1;
            Game_Elements.LoadingScreen.SetActive(true);

            // Crane levels load scene 3. Levels 2, 5, 8 and 9 load scene 4.
            switch (GameManager.Instance.CurrentLevel)
            {
                case 1:
                case 3:
                case 4:
                case 6:
                case 7:
                case 10:
                    Application.LoadLevel(3);
                    break;
                case 2:
                case 5:
                case 8:
                case 9:
                    Application.LoadLevel(4);
                    break;
            }
        }
    }

    /// <summary>
    /// Subscribing here and unsubscribing in OnDisable keeps the static event from calling
    /// ExtendTime on this manager after it is disabled or destroyed.
    /// </summary>
    void OnEnable()
    {
           ConsoliAds.onRewardedVideoAdCompletedEvent += ExtendTime;
    }

    void OnDisable()
    {
        ConsoliAds.onRewardedVideoAdCompletedEvent -= ExtendTime;
    }

    public void ShowRewardVideo()
    {
          ConsoliAds.Instance.ShowRewardedVideo(5);               
    }

    public void MainMenu()
    {
        Game_Elements.LoadingScreen.SetActive(true);
        Application.LoadLevel(1);
    }
}
