/*
 * Loads levels through GameManager with Scenes.Load or the Play helpers, then checks what
 * LevelManager and LevelControl set up and how the timer, objectives, ads, pausing and scene
 * changes behave. Ads are checked by the last id in ConsoliAds.Instance.shown, and scene changes
 * by Application.loadedLevel a frame or two after the call. Panels that follow a win or a loss
 * appear between 95 and 105 frames after it, while their sound plays at once.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class LevelTests
{
    [Fact]
    public void LevelStartPlacesEachLevelsVehicleBehindThePausedInstruction()
    {
        // CurrentLevel and currentCrane count from 1: level 3 with crane 2 uses crane[1],
        // SpawnPoint[2] and Levels[2], and the camera follows that crane at distance 17.4.
        GameManager.Instance.CurrentLevel = 3;
        GameManager.Instance.currentCrane = 2;
        Scenes.Load(4);
        LevelManager manager = Scenes.Find<LevelManager>();
        Assert.Same(manager.crane[1].transform, manager.Player);
        Assert.Same(manager.crane[1], manager.fCam.Target);
        Assert.Equal(17.4f, manager.fCam.distance);
        Assert.Equal(manager.SpawnPoint[2].position, manager.Player.position);
        Assert.True(manager.Levels[2].LevelObject.activeSelf);
        Assert.Equal(1, GameManager.Instance.Objectives);
        // Level 3 has one objective and a shown timer; the instruction opens with time scale 0 and
        // the listener paused until HideInstruction restores both.
        Assert.True(manager.Game_Elements.Timer.activeSelf);
        Assert.Equal("Level 3: bring the container to the trailer.", manager.Game_Elements.InstructionText.text);
        Assert.True(manager.Game_Elements.Instruction_Panel.activeSelf);
        Assert.Equal(0f, Time.timeScale);
        Assert.True(AudioListener.pause);
        manager.HideInstruction();
        Assert.Equal(1f, Time.timeScale);
        Assert.False(AudioListener.pause);
        Assert.False(manager.Game_Elements.Instruction_Panel.activeSelf);

        // Level 5 is played with the truck: the second container is shown, the lock button and
        // timer are hidden, and the camera uses smooth 0.3 at distance 14.18.
        manager = Play.Level(5);
        Assert.Same(manager.truck.transform, manager.Player);
        Assert.True(manager.truckContainer[1].activeSelf);
        Assert.False(manager.truckContainer[0].activeSelf);
        Assert.False(manager.craneLockButton.activeSelf);
        Assert.False(manager.Game_Elements.Timer.activeSelf);
        Assert.Equal(0.3f, manager.fCam.smooth);
        Assert.Equal(14.18f, manager.fCam.distance);

        // Level 9 with crane 2 puts the player in the plane, sets the far clip to 3500 and the
        // distance to 37.3, tags the second road TrafficCar and hides the fence.
        manager = Play.Level(9, 2);
        Assert.Same(manager.plane.transform, manager.Player);
        Assert.Equal(3500f, manager.fCam.GetComponent<Camera>().farClipPlane);
        Assert.Equal(37.3f, manager.fCam.distance);
        Assert.Equal("TrafficCar", manager.roads[1].tag);
        Assert.False(manager.fence.activeSelf);
    }

    [Fact]
    public void LevelControlPlacesTheTruckAndSwitchesOnTheLevelsObjects()
    {
        Play.Level(3);
        LevelControl control = Scenes.Find<LevelControl>();
        // For level 3 the player truck is moved onto playerSpownTruck[2] and only the first
        // objective is shown.
        Assert.Equal(control.playerSpownTruck[2].transform.position, control.PlayerTruck.transform.position);
        Assert.True(control.PlayerTruck.activeSelf);
        Assert.True(control.Objective[0].activeSelf);
        Assert.False(control.Objective[1].activeSelf);

        // Level 2 hides the player truck and makes it kinematic, and shows the crane truck with
        // its small crane controls.
        Play.Level(2);
        control = Scenes.Find<LevelControl>();
        Assert.False(control.PlayerTruck.activeSelf);
        Assert.True(control.PlayerTruck.GetComponent<Rigidbody>().isKinematic);
        Assert.True(control.CraneTruck.activeSelf);
        Assert.True(control.SmallCraneControl.activeSelf);
    }

    [Fact]
    public void TimerRunsOutAndARewardedVideoExtendsIt()
    {
        GameManager.Instance.CurrentLevel = 1;
        Scenes.Load(4);
        LevelManager manager = Scenes.Find<LevelManager>();
        // Loaded this way the instruction stays open, and with time scale 0 LevelTime stays at 120
        // over 100 frames.
        Engine.Step(100);
        Assert.Equal(120f, manager.LevelTime);

        // From 20 seconds the text reads 00:19 after one frame and 00:18 after 51, still white; by
        // 00:15 it is red and the countdown sound is on.
        manager.LevelTime = 20f;
        manager.HideInstruction();
        Engine.Step();
        Assert.Equal("00:19", manager.Game_Elements.Timer_txt.text);
        Engine.Step(50);
        Assert.Equal("00:18", manager.Game_Elements.Timer_txt.text);
        Assert.Equal(Color.white, manager.Game_Elements.Timer_txt.color);
        Engine.Step(150);
        Assert.Equal("00:15", manager.Game_Elements.Timer_txt.text);
        Assert.Equal(Color.red, manager.Game_Elements.Timer_txt.color);
        Assert.True(manager.SFX_Elements.CoundDownSFX.activeSelf);

        // At zero the status becomes Loose and the failed sound plays at once; the LevelFailed
        // panel, time scale 0 and ad 3 follow about 100 frames later.
        Assert.True(Engine.StepUntil(() => GameManager.Instance.GameStatus == "Loose"));
        Assert.Equal("00:00", manager.Game_Elements.Timer_txt.text);
        Assert.Same(manager.SFX_Elements.LevelFailedSFX, manager.SFX_Elements.FXAudioSource.lastOneShot);
        Engine.Step(95);
        Assert.False(manager.Game_Elements.LevelFailed.activeSelf);
        Engine.Step(10);
        Assert.True(manager.Game_Elements.LevelFailed.activeSelf);
        Assert.Equal(0f, Time.timeScale);
        Assert.Equal(3, ConsoliAds.Instance.shown.Last());

        // A rewarded video watched to its end hides the failed panel and restarts the timer in
        // white, reading 01:59 a frame later and 01:58 fifty frames on.
        manager.ShowRewardVideo();
        ConsoliAds.Instance.WatchRewardedVideoToEnd();
        Assert.False(manager.Game_Elements.LevelFailed.activeSelf);
        Engine.Step();
        Assert.Equal("01:59", manager.Game_Elements.Timer_txt.text);
        Assert.Equal(Color.white, manager.Game_Elements.Timer_txt.color);
        Engine.Step(50);
        Assert.Equal("01:58", manager.Game_Elements.Timer_txt.text);

        // After a retry, a rewarded video on the LevelManager then found leaves the first
        // manager's LevelTime as read before the retry.
        float time = manager.LevelTime;
        manager.RetryLevel();
        Engine.Step();
        Scenes.Find<LevelManager>().ShowRewardVideo();
        ConsoliAds.Instance.WatchRewardedVideoToEnd();
        Assert.Equal(time, manager.LevelTime);
    }

    [Fact]
    public void CompletingTheHighestLevelUnlocksTheNext()
    {
        LevelManager manager = Play.Level(1);
        // Taking away the last objective of level 1 stops the background sound and plays the
        // complete sound at once; the panel, time scale 0 and ad 4 come about 100 frames later,
        // and Preferences.Level becomes 2.
        GameManager.Instance.Objectives--;
        GameManager.Instance.LevelCheck();
        Assert.False(manager.SFX_Elements.Background_SFX.activeSelf);
        Assert.Same(manager.SFX_Elements.LevelCompleteSFX, manager.SFX_Elements.FXAudioSource.lastOneShot);
        Engine.Step(95);
        Assert.False(manager.Game_Elements.LevelComplete.activeSelf);
        Engine.Step(10);
        Assert.True(manager.Game_Elements.LevelComplete.activeSelf);
        Assert.Equal(0f, Time.timeScale);
        Assert.Equal(4, ConsoliAds.Instance.shown.Last());
        Assert.Equal(2, Preferences.Instance.Level);
    }

    [Fact]
    public void LastLevelShowsFinalCompleteWithoutAnAdOnceAdsAreRemoved()
    {
        LevelManager manager = Play.Level(10, 2);
        // With RemoveAds set, finishing level 10 shows FinalComplete instead of LevelComplete,
        // adds nothing to shown and leaves Preferences.Level at 1.
        PlayerPrefs.SetInt("RemoveAds", 1);
        int shown = ConsoliAds.Instance.shown.Count;
        Play.Count(manager, 1);
        Assert.True(manager.Game_Elements.FinalComplete.activeSelf);
        Assert.False(manager.Game_Elements.LevelComplete.activeSelf);
        Assert.Equal(shown, ConsoliAds.Instance.shown.Count);
        Assert.Equal(1, Preferences.Instance.Level);
    }

    [Fact]
    public void Level5UnlocksCrane2OnlyTheFirstTime()
    {
        LevelManager manager = Play.Level(5);
        // The first win of level 5 opens the crane unlock dialog and stores Crane2 as 1; after a
        // retry reloads scene 4, a second win shows only LevelComplete.
        Play.Count(manager, 2);
        Assert.True(manager.craneUnlockDialog.activeSelf);
        Assert.Equal(1, Preferences.Instance.Crane2);

        manager.RetryLevel();
        Assert.True(manager.Game_Elements.LoadingScreen.activeSelf);
        Engine.Step(2);
        Assert.Equal(4, Application.loadedLevel);
        manager = Scenes.Find<LevelManager>();
        manager.HideInstruction();
        Play.Count(manager, 2);
        Assert.True(manager.Game_Elements.LevelComplete.activeSelf);
        Assert.False(manager.craneUnlockDialog.activeSelf);
    }

    [Fact]
    public void NextLevelChecksTheCraneAndLoadsTheLevelsScene()
    {
        LevelManager manager = Play.Level(5);
        // With the crane Play.Level(5) leaves selected, NextLevel opens wrongCraneDialog and keeps
        // level 5; with crane 2 it shows the loading screen and a frame later sets level 6 and
        // loads scene 3.
        manager.NextLevel();
        Engine.Step();
        Assert.True(manager.wrongCraneDialog.activeSelf);
        Assert.Equal(5, GameManager.Instance.CurrentLevel);

        GameManager.Instance.currentCrane = 2;
        manager.NextLevel();
        Assert.True(manager.Game_Elements.LoadingScreen.activeSelf);
        Engine.Step();
        Assert.Equal(6, GameManager.Instance.CurrentLevel);
        Assert.Equal(3, Application.loadedLevel);

        // From level 4, NextLevel reloads scene 4 for level 5 with a new LevelManager after two
        // frames; MainMenu loads scene 1 a frame after the call.
        manager = Play.Level(4);
        manager.NextLevel();
        Engine.Step(2);
        Assert.Equal(5, GameManager.Instance.CurrentLevel);
        Assert.Equal(4, Application.loadedLevel);
        Assert.NotSame(manager, Scenes.Find<LevelManager>());

        Scenes.Find<LevelManager>().MainMenu();
        Engine.Step();
        Assert.Equal(1, Application.loadedLevel);
    }

    [Fact]
    public void PauseFreezesTheGameAndResumeRestartsIt()
    {
        LevelManager manager = Play.Level(1);
        // Pausing freezes time and sound and shows ad 2; resuming restores both.
        manager.PauseGame();
        Assert.Equal(0f, Time.timeScale);
        Assert.True(AudioListener.pause);
        Assert.Equal(2, ConsoliAds.Instance.shown.Last());
        manager.ResumeGame();
        Assert.Equal(1f, Time.timeScale);
        Assert.False(AudioListener.pause);
    }
}
