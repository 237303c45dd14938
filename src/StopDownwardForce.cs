/*
 * Works only when this trigger's parent is named "Magnet". While the trigger overlaps an object
 * named "Trailer" or tagged "Environment", it sets isDownStop on the selected crane's
 * CraneControll, and it clears the flag on exit.
 */
using UnityEngine;

public class StopDownwardForce : MonoBehaviour
{
		
	public CraneControll[] craneControl;
	void OnTriggerStay (Collider col)
    {
        if (col.name == "Trailer" && transform.parent.name == "Magnet")
        {           
			craneControl[GameManager.Instance.currentCrane - 1].isDownStop = true;
        }
        
        if (col.tag == "Environment" && transform.parent.name == "Magnet")
        {          
			craneControl[GameManager.Instance.currentCrane - 1].isDownStop = true;
        }        
    }

    /// <summary>
    /// Exit clears the flag even if another matching collider still overlaps. OnTriggerStay then
    /// sets it again on the next physics step.
    /// </summary>
    void OnTriggerExit (Collider col)
    {
        if (col.name == "Trailer" && transform.parent.name == "Magnet")
        {
			craneControl[GameManager.Instance.currentCrane - 1].isDownStop = false;
        }

        if (col.tag == "Environment" && transform.parent.name == "Magnet")
        {
			craneControl[GameManager.Instance.currentCrane - 1].isDownStop = false;
        }
    }
}
