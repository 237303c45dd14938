/*
 * Drives the menu scenes. Scene 2 holds LevelSelect and scene 3 holds CraneSelection; each screen
 * is found after loading, pressed through its public methods and stepped with Engine until
 * Application.loadedLevel changes. The singletons are shared, so each test presets what it relies
 * on.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests
{
    [Fact]
    public void LevelSelectLocksLevelsAndLoadsCraneSelection()
    {
        GameManager.Instance.CurrentLevel = 7;
        // Counts the ad entries before the load, so the check below sees only what this load adds.
        int shown = ConsoliAds.Instance.shown.Count;
        Scenes.Load(2);
        LevelSelect select = Scenes.Find<LevelSelect>();
        // Loading the level list is expected to drop the preset level 7 back to 1.
        Assert.Equal(1, GameManager.Instance.CurrentLevel);
        // With level 1 current, only the first button can be pressed.
        Assert.Equal(new[] { true, false, false }, select.LevelButtons.Take(3).Select(b => b.interactable));
        Assert.Equal(new[] { 1 }, ConsoliAds.Instance.shown.Skip(shown));

        select.PlayLevel(4);
        Assert.Equal(4, GameManager.Instance.CurrentLevel);
        Assert.True(select.Load_Screen.activeSelf);
        // The bar fills while scene 2 is still loaded, and the switch to scene 3 shows up one step
        // later.
        Assert.True(Engine.StepUntil(() => select.FillBar.value == 1f));
        Assert.Equal(2, Application.loadedLevel);
        Engine.Step();
        Assert.Equal(3, Application.loadedLevel);
    }

    [Fact]
    public void BackKeyWorksOnAndroidOnly()
    {
        Scenes.Load(2);
        LevelSelect select = Scenes.Find<LevelSelect>();
        select.GameQuit();
        Assert.True(Application.quitAsked);
        // On the default platform a held Escape is ignored, and the same LevelSelect survives two
        // steps.
        Input.SetKey(KeyCode.Escape, true);
        Engine.Step(2);
        Assert.Same(select, Scenes.Find<LevelSelect>());

        Input.SetKey(KeyCode.Escape, false);
        Application.platform = RuntimePlatform.Android;
        Input.SetKey(KeyCode.Escape, true);
        Engine.Step();
        Assert.Equal(1, Application.loadedLevel);

        Scenes.Load(2);
        // BackBtn also returns to scene 1, here with the platform still set to Android.
        Scenes.Find<LevelSelect>().BackBtn();
        Engine.Step();
        Assert.Equal(1, Application.loadedLevel);
    }

    [Fact]
    public void CraneSelectionNeedsCrane2ForLevel6()
    {
        GameManager.Instance.CurrentLevel = 6;
        GameManager.Instance.currentCrane = 2;
        Scenes.Load(3);
        CraneSelection selection = Scenes.Find<CraneSelection>();
        Assert.Equal(1, GameManager.Instance.currentCrane);

        selection.HidePlayButton(true);
        Assert.False(selection.playButton.interactable);
        // Setting Crane2 to 1 is what lets the play button become interactable.
        Preferences.Instance.Crane2 = 1;
        selection.HidePlayButton(true);
        Assert.True(selection.playButton.interactable);

        // Level 6 with crane 1 opens wrongCraneDialog and stays on scene 3, even after ten steps.
        selection.OnPlayButton();
        Engine.Step(10);
        Assert.True(selection.wrongCraneDialog.activeSelf);
        Assert.Equal(3, Application.loadedLevel);

        selection.ToggleCrane(2);
        selection.OnPlayButton();
        Assert.True(selection.Load_Screen.activeSelf);
        Assert.True(Engine.StepUntil(() => Application.loadedLevel == 4));

        Scenes.Load(3);
        Scenes.Find<CraneSelection>().BackBtn();
        Engine.Step();
        Assert.Equal(2, Application.loadedLevel);
    }
}
