/*
 * Moves a crane's turning compartment, main arm and telescopic extender each frame, driven by a
 * set of boolean motion flags. The joystick axes and the on-screen button handlers both set and
 * clear these same flags. Update only moves anything while the game manager's joystick flag is on.
 * LockToggle switches that flag, swaps the truck and crane control panels and cameras, and freezes
 * or frees the rigidbody. The crane type read in Start decides which extender limits and speed
 * apply.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

using UnityStandardAssets.CrossPlatformInput;
public class CraneControll : MonoBehaviour
{
    public Transform mainArm;
    public Transform extenderArm;
    public Transform compartment;
    /// <summary>
    /// The extender is driven only by the button handlers; the joystick never touches isPlusExtend
    /// or isMinusExtend.
    /// </summary>
    public bool isPlusExtend, isMinusExtend, isUpArm;
    bool isDownArm, isRight, isLeft;
    /// <summary>
    /// Only read in this class, where it blocks lowering of the main arm; nothing here sets it.
    /// </summary>
    public bool isDownStop;

    bool lockToggle;

    /// <summary>
    /// Compartment yaw remapped from 0..360 to -180..180, so a local yaw of 350 reads as -10 and
    /// compares correctly against the ±90 limits.
    /// </summary>
    float angle;
    /// <summary>
    /// The previous frame's axis values, compared with the current ones to find the frame an axis
    /// returns to zero.
    /// </summary>
    float lastH, lastV;

    public Transform rope;
    public AudioSource craneSound;

    /// <summary>
    /// Copied once in Start, so Update's per-crane limits don't follow later changes to
    /// GameManager.Instance.currentCrane, while LockToggle reads the live value.
    /// </summary>
    int current;
    public GameObject mainCamera;
    public GameObject craneCamera;
    public Animator[] locks;

    public Button lockButton;

    public GameObject truckControls;
    public GameObject craneControls;
    void Start()
    {
        current = GameManager.Instance.currentCrane;
        // True means truck mode; the first LockToggle call switches to crane mode.
        lockToggle = true;
    }


    void Update()
    {
        if (GameManager.Instance.isJoystickActive)
        {
            float h = CrossPlatformInputManager.GetAxis("Horizontal");
            float v = CrossPlatformInputManager.GetAxis("Vertical");
            // Horizontal is checked first and zeroes v, so it wins when both axes are pushed.
            // Example: h = 0.6 and v = 0.7 sets isRight, keeps v at 0, and clears the arm flags if
            // lastV was non-zero.
            if (h > 0.4f)
            {
                v = 0f;
                isRight = true;
            }
            else if (h < -0.4f)
            {
                isLeft = true;
                v = 0f;
            }
            // The joystick flags are cleared only on the frame an axis comes back to exactly zero,
            // so flags set by the button handlers stay while the stick rests. An axis falling from
            // 0.5 to 0.2 leaves its flag set.
            if (h == 0f && lastH != 0f)
            {
                isLeft = false;
                isRight = false;

            }
            lastH = h;
            // Zeroing h here comes after h has already set its flags and lastH, so it only affects
            // the sound check below.
            if (v > 0.4f)
            {
                h = 0f;
                isUpArm = true;
            }
            else if (v < -0.4f)
            {
                h = 0f;
                isDownArm = true;
            }
            if (v == 0f && lastV != 0f)
            {
                isUpArm = false;
                isDownArm = false;
            }
            lastV = v;
            // The sound follows the stick only: it stops when both axes are exactly zero, even
            // while a button is still moving the crane.
            if ((v != 0f || h != 0) && !craneSound.isPlaying)
            {
                craneSound.Play();
            }
            else if (v == 0f && h == 0f)
            {
                craneSound.Stop();
            }

            // Both branches zero the rope's world roll each frame, keeping it from tilting
            // sideways with the crane.
            if (GameManager.Instance.currentCrane == 1)
            {
                rope.eulerAngles = new Vector3(rope.eulerAngles.x, rope.eulerAngles.y, 0f);
            }
            else
            {

                rope.eulerAngles = new Vector3(rope.eulerAngles.x, rope.eulerAngles.y, 0f);
            }



            //---CrameControll---
                

            
            if (current == 1)
            {
                // Turns by a fixed 0.3 degrees per frame, not scaled by time. Example: a yaw of
                // 89.9 passes the < 90 check and steps to 90.2, then stops.
                if (isRight)
                {
                    angle = compartment.localEulerAngles.y;
                    angle = angle > 180f ? angle - 360f : angle;
                    if (angle < 90f)
                    {
                        compartment.localEulerAngles += new Vector3(0, 0.3f, 0);
                    }
                    
                }
                if (isLeft)
                {

                    if (compartment.eulerAngles.y > -90f)
                    {

                        // A local yaw of 300 remaps to -60, which is above -90, so the compartment
                        // turns left by another 0.3 degrees.
                        angle = compartment.localEulerAngles.y;
                        angle = angle > 180f ? angle - 360f : angle;
                        if (angle > -90f)
                        {
                            compartment.localEulerAngles += new Vector3(0, -0.3f, 0);
                        }
                    }
                }
                if (isPlusExtend)
                { 
                    // The extender travels 0.02 units per second along local z, between about
                    // 0.0073 and 0.2. Scaling by smoothDeltaTime keeps the speed independent of
                    // frame rate.
                    if (extenderArm.localPosition.z < 0.2f)
                    {
                        extenderArm.localPosition = new Vector3(extenderArm.localPosition.x, extenderArm.localPosition.y, extenderArm.localPosition.z + 0.02f * Time.smoothDeltaTime);
                    }
                }
                if (isMinusExtend)
                {
                    if (extenderArm.localPosition.z >= 0.0073)
                    {
                        extenderArm.localPosition = new Vector3(extenderArm.localPosition.x, extenderArm.localPosition.y, extenderArm.localPosition.z - 0.02f * Time.smoothDeltaTime);
                    }
                }

                if (isUpArm)
                {

                    // localEulerAngles.x comes back in 0..360, so a raised arm at 330 reads as
                    // -30. Raising lowers x by 5 degrees per second until the reading passes -38.
                    if (mainArm.localEulerAngles.x - 360f > -38f)
                    {
                        mainArm.localEulerAngles = new Vector3(mainArm.localEulerAngles.x - 5f* Time.smoothDeltaTime, mainArm.localEulerAngles.y, mainArm.localEulerAngles.z);
                    }
                }
                if (isDownArm)
                {
                    // Lowering raises x until it reaches -6.14 (353.86 raw), unless isDownStop is
                    // set.
                    if (mainArm.localEulerAngles.x - 360f <= -6.14 && !isDownStop)
                    {
                        mainArm.localEulerAngles = new Vector3(mainArm.localEulerAngles.x + 5f * Time.smoothDeltaTime, mainArm.localEulerAngles.y, mainArm.localEulerAngles.z);
                    }
                }
            }
            else if (current == 2 )
            {
                // Crane 2 turns and lifts the arm like crane 1, but its extender moves 1 unit per
                // second between 9.47 and 15.27.
                if (isRight)
                {
                    angle = compartment.localEulerAngles.y;
                    angle = angle > 180f ? angle - 360f : angle;
                    if (angle < 90f)
                    {
                        compartment.localEulerAngles += new Vector3(0, 0.3f, 0);
                    }
                }
                if (isLeft)
                {
                    
                    if (compartment.eulerAngles.y > -90f)
                    {

                        angle = compartment.localEulerAngles.y;
                        angle = angle > 180f ? angle - 360f : angle;
                        if (angle > -90f)
                        {
                            compartment.localEulerAngles += new Vector3(0, -0.3f, 0);
                        }
                    }
                }
                if (isPlusExtend)
                {
                    if (extenderArm.localPosition.z < 15.27f)
                    {
                        extenderArm.localPosition = new Vector3(extenderArm.localPosition.x, extenderArm.localPosition.y, extenderArm.localPosition.z + 1 * Time.smoothDeltaTime);
                    }
                }
                if (isMinusExtend)
                {
                    if (extenderArm.localPosition.z >= 9.47f)
                    {
                        extenderArm.localPosition = new Vector3(extenderArm.localPosition.x, extenderArm.localPosition.y, extenderArm.localPosition.z - 1 * Time.smoothDeltaTime);
                    }
                }

                if (isUpArm)
                {

                    if (mainArm.localEulerAngles.x - 360f > -38f)
                    {
                        mainArm.localEulerAngles = new Vector3(mainArm.localEulerAngles.x - 5f * Time.smoothDeltaTime, mainArm.localEulerAngles.y, mainArm.localEulerAngles.z);
                    }
                }
                if (isDownArm)
                {
                    if (mainArm.localEulerAngles.x - 360f <= -6.14 && !isDownStop)
                    {
                        mainArm.localEulerAngles = new Vector3(mainArm.localEulerAngles.x + 5f * Time.smoothDeltaTime, mainArm.localEulerAngles.y, mainArm.localEulerAngles.z);
                    }
                }
                
            }
           




        }//end gameManger if

    }


    /// <summary>
    /// Keeps the lock button unclickable for five seconds of scaled game time after each toggle.
    /// </summary>
    IEnumerator DisableButton()
    {
        lockButton.interactable = false;
        yield return new WaitForSeconds(5);
        lockButton.interactable = true;
    }


    public void LockToggle()
    {
        if (lockToggle) //ispuniti ako je lock u off stanju
        {
            // Entering crane mode turns on the joystick flag so Update starts moving the crane. It
            // also makes the rigidbody kinematic, so physics no longer moves the vehicle.
            truckControls.SetActive(false);
            craneControls.SetActive(true);
            GameManager.Instance.isJoystickActive = true;
            GetComponent<Rigidbody>().isKinematic = true;
            StartCoroutine(DisableButton());
            lockToggle = false;
            
            craneCamera.SetActive(true);
            mainCamera.SetActive(false);
            // Only crane 1 fires the lock animations, which needs at least two entries in locks.
            if (GameManager.Instance.currentCrane == 1)
            {
                locks[0].SetTrigger("Lock");
                locks[1].SetTrigger("Lock");
            }

        }
        else
        {
            // Leaving crane mode stops Update's movement but doesn't clear the motion flags or
            // stop the sound.
            truckControls.SetActive(true);
            GameManager.Instance.isJoystickActive = false;
            craneControls.SetActive(false);
            GetComponent<Rigidbody>().isKinematic = false;
            StartCoroutine(DisableButton());
            lockToggle = true;
           
            craneCamera.SetActive(false);
            mainCamera.SetActive(true);
            if (GameManager.Instance.currentCrane == 1)
            {
                locks[0].SetTrigger("Unlock");
                locks[1].SetTrigger("Unlock");
            }
        }

    }

    /// <summary>
    /// Each handler copies state straight into its flag, which it shares with the joystick code. A
    /// later stick release or button call can therefore clear motion that the other input started.
    /// </summary>
    public void OnCompartmentRight(bool state)
    {
        if (state)
        {
            isRight = true;
        }
        else
        {
            isRight = false;
        }
    }
    public void OnCompartmentLeft(bool state)
    {
        if (state)
        {
            isLeft = true;
        }
        else
        {
            isLeft = false;
        }
    }
    public void OnArmControllUp(bool state)
    {
        if (state)
        {
            isUpArm = true;
        }
        else
        {
            isUpArm = false;
        }
    }
    /// <summary>
    /// isDownArm is private, so the arm can only be lowered through this handler or the joystick.
    /// </summary>
    public void OnArmControllDown(bool state)
    {
        if (state)
        {
            isDownArm = true;
        }
        else
        {
            isDownArm = false;
        }
    }
    public void OnExtenderUp(bool state)
    {
        if (state)
        {
            isPlusExtend = true;
        }
        else
        {
            isPlusExtend = false;
        }
    }
    /// <summary>
    /// Together with OnExtenderUp, this is the only way to change isMinusExtend from outside the
    /// class, apart from its public field.
    /// </summary>
    public void OnExtenderDown(bool state)
    {
        if (state)
        {
            isMinusExtend = true;
        }
        else
        {
            isMinusExtend = false;
        }
    }

}
