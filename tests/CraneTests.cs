/*
 * Drives the crane parts of level 1, and the second crane of level 3, through stick axes, slider
 * values and direct calls, then checks angles, positions and flags after counted Engine.Step
 * frames. Each test loads its level with Play.Level and reaches the parts through the returned
 * LevelManager or Scenes.Find. Angles are read through localEulerAngles, which the stub gives in
 * 0..360, so a boom raised by 38 degrees reads 322.
 */
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;
using Xunit;

public class CraneTests
{
    [Fact]
    public void LockedCraneTurnsAndRaisesWithTheStickWithinItsLimits()
    {
        LevelManager manager = Play.Level(1);
        // Ten frames of full Horizontal stick before the lock leave the compartment at 0 degrees,
        // so the stick turns nothing until CraneLockToggle.
        CraneControll control = manager.cControl[0];
        CrossPlatformInputManager.SetAxis("Horizontal", 1f);
        Engine.Step(10);
        Assert.Equal(0f, control.compartment.localEulerAngles.y);

        // Locking swaps the control panels, makes the body kinematic, switches to the crane
        // camera, sets Lock on the second lock and disables the lock button for a while.
        manager.CraneLockToggle();
        Assert.False(manager.truckControls.activeSelf);
        Assert.True(manager.craneControls.activeSelf);
        Assert.True(control.GetComponent<Rigidbody>().isKinematic);
        Assert.True(control.craneCamera.activeSelf);
        Assert.False(control.mainCamera.activeSelf);
        Assert.Equal("Lock", control.locks[1].trigger);
        Assert.False(control.lockButton.interactable);
        // After 400 frames the button is usable again, the crane sound has started exactly once
        // and the compartment has reached about 90 degrees.
        Engine.Step(400);
        Assert.True(control.lockButton.interactable);
        Assert.True(control.craneSound.isPlaying);
        Assert.Equal(1, control.craneSound.plays);
        Assert.InRange(control.compartment.localEulerAngles.y, 89.9f, 90.4f);

        CrossPlatformInputManager.SetAxis("Horizontal", 0f);
        CrossPlatformInputManager.SetAxis("Vertical", 1f);
        // Full Vertical for 300 frames raises the main arm to x 322, that is 360 minus 38.
        Engine.Step(300);
        Assert.InRange(control.mainArm.localEulerAngles.x, 321.8f, 322.1f);

        // With isDownStop set, ten frames of Vertical -1 leave the arm at 322; once cleared, the
        // same input lowers it about one degree in ten frames.
        control.isDownStop = true;
        CrossPlatformInputManager.SetAxis("Vertical", 0f);
        Engine.Step();
        CrossPlatformInputManager.SetAxis("Vertical", -1f);
        Engine.Step(10);
        Assert.InRange(control.mainArm.localEulerAngles.x, 321.8f, 322.1f);
        control.isDownStop = false;
        Engine.Step(10);
        Assert.InRange(control.mainArm.localEulerAngles.x, 322.8f, 323.1f);

        // Releasing the stick stops the sound within a frame, and OnArmControllDown(true) lowers
        // the arm at the same rate as Vertical -1.
        CrossPlatformInputManager.SetAxis("Vertical", 0f);
        Engine.Step();
        Assert.False(control.craneSound.isPlaying);
        control.OnArmControllDown(true);
        Engine.Step(10);
        Assert.InRange(control.mainArm.localEulerAngles.x, 323.8f, 324.1f);
        control.OnArmControllDown(false);
        // Unlocking makes the body dynamic again, sets Unlock on the first lock and brings back
        // the truck controls.
        manager.CraneLockToggle();
        Assert.False(control.GetComponent<Rigidbody>().isKinematic);
        Assert.Equal("Unlock", control.locks[0].trigger);
        Assert.True(manager.truckControls.activeSelf);
    }

    [Fact]
    public void ExtenderStaysWithinEachCranesLimits()
    {
        LevelManager manager = Play.Level(1);
        // The extender moves 0.1 in ten frames before the lock, then stops near 0.2 over 300 more
        // frames.
        manager.OnExtenderUp(true);
        Engine.Step(10);
        Assert.Equal(0.1f, manager.cControl[0].extenderArm.localPosition.z);
        manager.CraneLockToggle();
        Engine.Step(300);
        Assert.InRange(manager.cControl[0].extenderArm.localPosition.z, 0.2f, 0.2005f);

        // Level 3 with crane 2 uses cControl[1], whose extender stops near 9.45 when lowered.
        manager = Play.Level(3, 2);
        manager.CraneLockToggle();
        manager.OnExtenderDown(true);
        Engine.Step(200);
        Assert.InRange(manager.cControl[1].extenderArm.localPosition.z, 9.44f, 9.47f);
    }

    [Fact]
    public void CraneArmTurnsWithTheSliderAndMovesTheHookWithinBounds()
    {
        Play.Level(1);
        CraneArmControl arm = Scenes.Find<CraneArmControl>();
        // Slider value 1 turns the body 4 degrees in eleven frames; Reset holds that angle, and
        // value 0 turns it back 2 degrees in six frames.
        arm.craneSlider.value = 1f;
        Engine.Step(11);
        Assert.Equal(4f, arm.body.localEulerAngles.y, 3);
        arm.Reset();
        Engine.Step(10);
        Assert.Equal(4f, arm.body.localEulerAngles.y, 3);
        arm.craneSlider.value = 0f;
        Engine.Step(6);
        Assert.Equal(2f, arm.body.localEulerAngles.y, 3);
        arm.Reset();

        // Held forward or back for 1000 frames, the hook stops at z 80 or z 5.
        arm.OnPointerDownZForward();
        Engine.Step(1000);
        Assert.InRange(arm.hook.localPosition.z, 80f, 80.11f);
        arm.OnPointerUpZForward();
        arm.OnPointerDownZBack();
        Engine.Step(1000);
        Assert.InRange(arm.hook.localPosition.z, 4.89f, 5f);
    }

    [Fact]
    public void LifterRisesAndLowersWithinItsBounds()
    {
        Play.Level(1);
        LifterControll lifter = Scenes.Find<LifterControll>();
        // The lifter slider starts at 0.5; value 1 lifts it to about 5.4, Reset holds it there and
        // value 0 lowers it to about 0.3.
        Assert.Equal(0.5f, lifter.LifterSlider.value);
        lifter.LifterSlider.value = 1f;
        Engine.Step(400);
        Assert.InRange(lifter.transform.localPosition.y, 5.4f, 5.43f);
        lifter.Reset();
        Engine.Step(10);
        Assert.InRange(lifter.transform.localPosition.y, 5.4f, 5.43f);
        lifter.LifterSlider.value = 0f;
        Engine.Step(400);
        Assert.InRange(lifter.transform.localPosition.y, 0.29f, 0.32f);
    }

    [Fact]
    public void FollowCameraEasesBehindTheTargetAndWidensWithSpeed()
    {
        LevelManager manager = Play.Level(1);
        FollowCamera camera = manager.fCam;
        Transform target = manager.Player;
        Engine.Step(5);
        // The pivot is the target raised by height; after five frames the camera sits distance
        // away from it.
        Vector3 pivot = target.position + new Vector3(0f, camera.height, 0f);
        Assert.Equal(camera.distance, (camera.transform.position - pivot).magnitude, 2);
        Assert.Equal(60f, camera.GetComponent<Camera>().fieldOfView);

        // Speed 25 widens the view to 69 within one frame, while the target's turn to yaw 90 is
        // followed only partly in that frame and fully after 150 more.
        target.GetComponent<Rigidbody>().velocity = new Vector3(0f, 0f, 25f);
        target.eulerAngles = new Vector3(0f, 90f, 0f);
        Engine.Step();
        Assert.Equal(69f, camera.GetComponent<Camera>().fieldOfView, 3);
        Assert.InRange(camera.transform.eulerAngles.y, 0.1f, 89f);
        Engine.Step(150);
        Assert.Equal(90f, camera.transform.eulerAngles.y, 0);
        target.GetComponent<Rigidbody>().velocity = new Vector3(0f, 0f, 100f);
        Engine.Step();
        Assert.Equal(90f, camera.GetComponent<Camera>().fieldOfView);

        // One switch puts the camera on cameraSwitchView[0]; two more bring it back to following
        // at distance from the pivot.
        camera.CameraSwitch();
        Engine.Step();
        Assert.Equal(camera.cameraSwitchView[0].position, camera.transform.position);
        camera.CameraSwitch();
        camera.CameraSwitch();
        Engine.Step();
        Assert.Equal(camera.distance, (camera.transform.position - pivot).magnitude, 2);
    }

    [Fact]
    public void MagnetStopsTheBoomLoweringOnTheTrailerOrTheGround()
    {
        LevelManager manager = Play.Level(1);
        StopDownwardForce stop = Scenes.Find<StopDownwardForce>();
        // A Trailer or Ground contact that stays sets isDownStop on the first crane and its exit
        // clears it.
        foreach (string name in new[] { "Trailer", "Ground" })
        {
            stop.gameObject.SendMessage("OnTriggerStay", Play.Collider(name));
            Assert.True(manager.cControl[0].isDownStop);
            stop.gameObject.SendMessage("OnTriggerExit", Play.Collider(name));
            Assert.False(manager.cControl[0].isDownStop);
        }

        // After a Loader contact and moving the magnet up one level of the hierarchy, a Trailer
        // contact no longer sets isDownStop.
        stop.gameObject.SendMessage("OnTriggerStay", Play.Collider("Loader"));
        stop.transform.parent = stop.transform.parent.parent;
        stop.gameObject.SendMessage("OnTriggerStay", Play.Collider("Trailer"));
        Assert.False(manager.cControl[0].isDownStop);
    }
}
