/*
 * On the first contact with a collider tagged "Player", shows dialog, freezes time with a
 * timeScale of 0 and deactivates this trigger so it fires only once.
 */
using UnityEngine;

public class ManualTutorial : MonoBehaviour
{
	public GameObject dialog;
	void OnTriggerEnter(Collider col)
	{
		if (col.CompareTag("Player"))
		{
			dialog.SetActive(true);
			col.GetComponent<Rigidbody>().isKinematic = true;
			Time.timeScale = 0f;
			col.GetComponent<Rigidbody>().isKinematic = false;
			gameObject.SetActive(false);
		}
	}
}
