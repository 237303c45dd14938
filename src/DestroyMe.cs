/*
 * When an object tagged "Loader" enters, plays the mud particles, counts one objective through
 * GameManager and destroys the object.
 */
using UnityEngine;

public class DestroyMe : MonoBehaviour
{
  public ParticleSystem mudParticle;

    void OnTriggerEnter (Collider col) {
        Debug.Log("Collision");
        if(col.gameObject.tag == "Loader")
        {
            mudParticle.Play();
             GameManager.Instance.Objectives--;
			GameManager.Instance.LevelCheck();
            Destroy(col.gameObject);            
        }    
    }

}
