/*
 * Rotates the crane body and moves the hook along its local z axis. The pointer handlers set four
 * flags, and FixedUpdate reads them on each physics step. Update overwrites the left and right
 * flags from craneSlider every frame, so the rotation buttons only take effect while the slider
 * sits exactly at 0.5.
 */
using UnityEngine;
using UnityEngine.UI;

public class CraneArmControl : MonoBehaviour
{
    bool scrollPressedleft;
    bool scrollPressedright;
    bool scrollPressedZF;
    bool scrollPressedZB;

    public Transform body;
    public Transform hook;
    public Slider craneSlider;
    float Z;

    public void OnPointerUpLeft()
    {
        scrollPressedleft = false;
    }

    public void OnPointerDownLeft()
    {
        scrollPressedleft = true;
    }

    public void OnPointerUpRight()
    {
        scrollPressedright = false;
    }

    public void OnPointerDownRight()
    {
        scrollPressedright = true;
    }

    public void OnPointerUpZForward()
    {
        scrollPressedZF = false;
    }

    public void OnPointerDownZForward()
    {
        scrollPressedZF = true;
    }

    public void OnPointerUpZBack()
    {
        scrollPressedZB = false;
    }

    public void OnPointerDownZBack()
    {
        scrollPressedZB = true;
    }

    void Update()
    {
        if (craneSlider.value > 0.5f)
        {
           scrollPressedright = true;
           scrollPressedleft = false;
        }

        if (craneSlider.value < 0.5f)
        {
            scrollPressedleft = true;
            scrollPressedright = false;
        }

        
    }

    void FixedUpdate()
    {
        if (scrollPressedleft)
        {
            // Each step turns the body 0.4 degrees, which is 20 degrees per second at Unity's
            // default fixed step of 0.02 seconds.
            body.localEulerAngles += new Vector3(0, -0.4f, 0);
        }

        if (scrollPressedright)
        {
            body.localEulerAngles += new Vector3(0, 0.4f, 0);
        }

        if (scrollPressedZF)
        {
            // The hook travels 5 units per second and stops once its local z reaches 80 going out,
            // or 5 coming back. It can pass a limit by up to one step.
            if (hook.transform.localPosition.z < 80f)
            {
                hook.transform.Translate(0, 0, Time.deltaTime * 5);
            }           
        }

        if (scrollPressedZB)
        {
            if (hook.transform.localPosition.z > 5f)
            {
                hook.transform.Translate(0, 0, Time.deltaTime * -5);
            }
        }
    }

    public void Reset()
    {
        craneSlider.value = 0.5f;
        scrollPressedleft = false;
        scrollPressedright = false;
    }
}
