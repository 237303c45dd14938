/*
 * Reacts to objects entering this trigger. A container tagged Red, Green or Purple is destroyed
 * and its matching trailer[] entry is shown; after a fade and a 2.5 second wait, one objective is
 * counted. An on-dock container counts an objective at once and shows its matching
 * dockedContainer[] entry. A collider tagged "Player" also counts an objective, and on levels 5, 7
 * and 9 it hands control to the crane through LevelManager.TruckReached and hides this trigger.
 * Every path lowers the shared GameManager.Instance.Objectives and then calls its LevelCheck.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

public class ContainerScript : MonoBehaviour
{
    public GameObject[] trailer;
	public CraneControll[] craneControl;
    public GameObject[] dockedContainer;
    public LevelManager lManager;
    public Transform spawn;
    public Transform[] crane;
    
	void OnTriggerEnter (Collider col)
    {
        // Index 0, 1 and 2 of trailer pair with Red, Green and Purple, and dockedContainer below
        // keeps the same order.
        switch(col.tag)
        {
            case "Red":           
                trailer[0].SetActive(true);
				Destroy(col.gameObject);
			    // The objective is counted inside Delay rather than here, so it lands 2.5 seconds
			    // after the container arrives.
			    StartCoroutine(Delay());
            break;
            case "Green":            
                trailer[1].SetActive(true);
			    Destroy(col.gameObject);
				StartCoroutine(Delay());
				break;
            case "Purple":            
                trailer[2].SetActive(true);
			    Destroy(col.gameObject);
				StartCoroutine(Delay());
				break;

        }              
     
       switch(col.tag)
        {
            case "OnDockContainerRed":
           print("levelcheck"+ GameManager.Instance.Objectives);
                LevelCheck();
            print("levelcheck"+ GameManager.Instance.Objectives);                                              
            dockedContainer[0].SetActive(true);    
               Destroy (col.gameObject);                
            break;
            case "OnDockContainerGreen":
                LevelCheck();                     
               dockedContainer[1].SetActive(true);    
                Destroy (col.gameObject);                 
            break;
            case "OnDockContainerPurple":
                LevelCheck();                     
               dockedContainer[2].SetActive(true);     
               Destroy (col.gameObject);                
            break;

        }

		if (col.CompareTag("Player"))
		{
			GameManager.Instance.Objectives--;
			GameManager.Instance.LevelCheck();

            if (GameManager.Instance.CurrentLevel == 5)
            {
                // currentCrane is one-based, so crane 1 uses crane[0]. On level 5 that crane is
                // moved to spawn before control passes to it.
                crane[GameManager.Instance.currentCrane - 1].position = spawn.position;
                crane[GameManager.Instance.currentCrane - 1].rotation = spawn.rotation;
            }

            if (GameManager.Instance.CurrentLevel == 5 || GameManager.Instance.CurrentLevel == 7 || GameManager.Instance.CurrentLevel == 9)
            {
                lManager.TruckReached();
                // Deactivating this object stops any further trigger calls, so the truck's arrival
                // is handled only once.
                gameObject.SetActive(false);
            }                            
        }
    }

    void LevelCheck()
    {
          GameManager.Instance.Objectives--;
			GameManager.Instance.LevelCheck();
    }

    IEnumerator Delay()
    {
        Fader.Instance.FadeIn(1f);
        craneControl[GameManager.Instance.currentCrane - 1].LockToggle();
        yield return new WaitForSeconds(2.5f);    
        LevelCheck();
        Fader.Instance.FadeOut(1f);
    }

}
