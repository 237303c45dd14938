/*
 * When the player reaches this trigger, fades in, shows the trailer and its container and moves
 * truckMain to truckSpawn. One second later it fades out and deactivates the trigger, so this runs
 * only once.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class TruckDetect : MonoBehaviour
{
    public GameObject truckTrailer;
    public GameObject truckMain;
    public Transform truckSpawn;
    public GameObject trailerContainer;

    void OnTriggerEnter(Collider col)
    {
		if(col.CompareTag("Player"))
		{
			Fader.Instance.FadeIn(1f);
			truckTrailer.SetActive(true);
			truckMain.transform.position = truckSpawn.position;
			truckMain.transform.rotation = truckSpawn.rotation;
			trailerContainer.SetActive(true);
            StartCoroutine(Delay());                
		}
	}


    IEnumerator Delay()
    {
        yield return new WaitForSeconds(1f);
         Fader.Instance.FadeOut(1f);
        gameObject.SetActive(false);
    }
}
