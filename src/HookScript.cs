/*
 * Picks up any container tagged Red, Green, Purple or OnDockContainer* that touches the hook: it
 * becomes kinematic and is parented to the hook, so it moves with it.
 */
using UnityEngine;       

public class HookScript : MonoBehaviour
{
    void OnTriggerEnter(Collider col)  
    {
        if (col.CompareTag("Red") || col.CompareTag("Green") || col.CompareTag("Purple") ||          
        col.CompareTag("OnDockContainerRed") || col.CompareTag("OnDockContainerGreen") || col.CompareTag("OnDockContainerPurple"))
        {
            col.GetComponent<Rigidbody>().isKinematic = true;
            col.transform.parent = gameObject.transform;
        }
    }

}
