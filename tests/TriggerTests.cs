/*
 * Fires trigger handlers by sending OnTriggerEnter with a collider to volumes in the scene that
 * Play.Level loads. Each test then checks GameManager.Instance.Objectives, which objects are
 * active and where they sit. Timed effects, such as the fader, delayed counting and the follow
 * camera, are watched by stepping a set number of frames.
 */
using UnityEngine;
using Xunit;

public class TriggerTests
{
    [Fact]
    public void HookCarriesAContainerThatCountsOnTheTrailerLater()
    {
        LevelManager manager = Play.Level(1);
        manager.CraneLockToggle();
        // Two objectives, so the docked green container and the carried red one each count once
        // and end at zero.
        GameManager.Instance.Objectives = 2;
        Collider container = Play.Collider("RedContainer");
        HookScript hook = Scenes.Find<HookScript>();
        hook.gameObject.SendMessage("OnTriggerEnter", container);
        Assert.True(container.GetComponent<Rigidbody>().isKinematic);
        Vector3 before = container.transform.position;
        float reach = (before - hook.transform.position).magnitude;
        // Turning the first crane's compartment 45 degrees moves the container but keeps its
        // distance to the hook, so it swings with the crane.
        manager.cControl[0].compartment.localEulerAngles = new Vector3(0f, 45f, 0f);
        Assert.Equal(reach, (container.transform.position - hook.transform.position).magnitude, 3);
        Assert.NotEqual(before.x, container.transform.position.x);

        ContainerScript volume = GameObject.Find("TrailerVolume").GetComponent<ContainerScript>();
        GameObject docked = new GameObject("Docked");
        docked.tag = "OnDockContainerGreen";
        volume.gameObject.SendMessage("OnTriggerEnter", docked.AddComponent<Collider>());
        // A collider tagged OnDockContainerGreen counts at once, from 2 to 1, and shows
        // dockedContainer[1].
        Assert.Equal(1, GameManager.Instance.Objectives);
        Assert.True(volume.dockedContainer[1].activeSelf);

        volume.gameObject.SendMessage("OnTriggerEnter", container);
        Assert.True(volume.trailer[0].activeSelf);
        Assert.False(GameManager.Instance.isJoystickActive);
        Engine.Step(50);
        Assert.Null(GameObject.Find("RedContainer"));
        Assert.Equal(1f, Fader.Instance.fadeImage.color.a, 3);
        // The red container's count is delayed: after 120 steps it is still 1, and only by 130
        // steps does it reach 0.
        Engine.Step(70);
        Assert.Equal(1, GameManager.Instance.Objectives);
        Engine.Step(10);
        Assert.Equal(0, GameManager.Instance.Objectives);
        Assert.True(Engine.StepUntil(() => manager.Game_Elements.LevelComplete.activeSelf));
    }

    [Fact]
    public void TruckArrivingOnLevel5HandsOverToTheCrane()
    {
        LevelManager manager = Play.Level(5);
        ContainerScript dock = GameObject.Find("DockVolume").GetComponent<ContainerScript>();
        dock.gameObject.SendMessage("OnTriggerEnter", manager.truck.GetComponent<Collider>());
        // The truck reaching the dock on level 5 counts one objective and moves the crane to the
        // dock spawn point.
        Assert.Equal(1, GameManager.Instance.Objectives);
        Assert.Equal(dock.spawn.position, manager.crane[0].transform.position);
        Assert.True(manager.crane[0].activeSelf);
        Assert.False(manager.truck.activeSelf);
        Assert.True(manager.dummyTruck[0].activeSelf);
        Assert.True(manager.craneLockButton.activeSelf);
        Assert.False(dock.gameObject.activeSelf);
        Engine.Step(200);
        // After 200 steps the follow camera sits fCam.distance from a point fCam.height above the
        // spawn, to two decimals.
        Vector3 pivot = dock.spawn.position + new Vector3(0f, manager.fCam.height, 0f);
        Assert.Equal(manager.fCam.distance, (manager.fCam.transform.position - pivot).magnitude, 2);
    }

    [Fact]
    public void LoaderInTheMudCountsOnceAndIsDestroyed()
    {
        LevelManager manager = Play.Level(3);
        GameObject mud = GameObject.Find("MudVolume");
        mud.SendMessage("OnTriggerEnter", Play.Collider("RedContainer"));
        Engine.Step();
        // The mud ignores the container: the count stays at 1 and the container is not destroyed.
        Assert.Equal(1, GameManager.Instance.Objectives);
        Assert.NotNull(GameObject.Find("RedContainer"));

        mud.SendMessage("OnTriggerEnter", Play.Collider("Loader"));
        // The loader counts at once and plays the mud particles, and it is gone one step later.
        Assert.True(mud.GetComponent<DestroyMe>().mudParticle.isPlaying);
        Assert.Equal(0, GameManager.Instance.Objectives);
        Engine.Step();
        Assert.Null(GameObject.Find("Loader"));
    }

    [Fact]
    public void TruckAtTheTrailerIsSnappedWhileTheScreenFades()
    {
        LevelManager manager = Play.Level(2);
        TruckDetect detect = Scenes.Find<TruckDetect>();
        detect.gameObject.SendMessage("OnTriggerEnter", manager.truck.GetComponent<Collider>());
        Assert.Equal(detect.truckSpawn.position, manager.truck.transform.position);
        Assert.True(manager.truckTrailer.activeSelf);
        Assert.True(detect.trailerContainer.activeSelf);
        // The volume stays active through 49 steps while the screen is nearly black, is off by
        // step 51, and the fade has cleared by step 103.
        Engine.Step(49);
        Assert.True(detect.gameObject.activeSelf);
        Assert.InRange(Fader.Instance.fadeImage.color.a, 0.95f, 1f);
        Engine.Step(2);
        Assert.False(detect.gameObject.activeSelf);
        Engine.Step(52);
        Assert.Equal(0f, Fader.Instance.fadeImage.color.a);
    }

    [Fact]
    public void ManualTutorialPausesOnceAndTut2ShowsOnLevel1Only()
    {
        LevelManager manager = Play.Level(1);
        GameObject volume = GameObject.Find("TutorialVolume");
        volume.SendMessage("OnTriggerEnter", manager.Player.GetComponent<Collider>());
        Assert.True(volume.GetComponent<ManualTutorial>().dialog.activeSelf);
        // The dialog pauses time and the volume turns itself off.
        Assert.Equal(0f, Time.timeScale);
        Assert.False(volume.activeSelf);

        // tut2 appears only after OnePressed and only the first time; hiding it and calling again
        // leaves it hidden.
        manager.TutorialOnce();
        Assert.False(manager.tut2.activeSelf);
        manager.OnePressed();
        manager.TutorialOnce();
        Assert.True(manager.tut2.activeSelf);
        manager.tut2.SetActive(false);
        manager.TutorialOnce();
        Assert.False(manager.tut2.activeSelf);

        manager = Play.Level(3);
        // On level 3 the same calls do not show tut2.
        manager.OnePressed();
        manager.TutorialOnce();
        Assert.False(manager.tut2.activeSelf);
    }
}
