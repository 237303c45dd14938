/*
 * Places the player truck at the spawn point for GameManager.Instance.CurrentLevel and enables the
 * camera, controls, minimap and objective that level uses. Levels 1 to 6 each have a case. Any
 * other level only moves the truck, and nothing is turned on here.
 */
using UnityEngine;

public class LevelControl : MonoBehaviour
{
   public GameObject PlayerTruck;
   public GameObject rccCam;
   public GameObject PlayerCrane;
   public GameObject CraneTruck;
   public GameObject  DummyTruck;
   public GameObject truckControolls;
   public GameObject craneControlls;
   public GameObject SmallCraneControl;
   public GameObject minimap;

   public GameObject[] playerSpownTruck;
   public GameObject[] Objective;

   void Awake () {
	

   }
   void Start ()
    {
        Debug.Log("122 currentlevel: " + GameManager.Instance.CurrentLevel);
       
        // CurrentLevel is one-based, so playerSpownTruck needs an entry for every level that
        // reaches this scene.
        PlayerTruck.transform.position = playerSpownTruck[GameManager.Instance.CurrentLevel - 1].transform.position;
        PlayerTruck.transform.rotation = playerSpownTruck[GameManager.Instance.CurrentLevel - 1].transform.rotation;
        
        switch (GameManager.Instance.CurrentLevel)
        {
            case 1:
                rccCam.SetActive(true);
            PlayerTruck.SetActive(true);
            truckControolls.SetActive(true);
              minimap.SetActive(true);
                break;

            // Level 2 hides the player truck and enables CraneTruck and a dummy truck in its
            // place. The hidden truck is also made kinematic.
            case 2:
            PlayerTruck.SetActive(false);
            truckControolls.SetActive(true);
            CraneTruck.SetActive(true);
            SmallCraneControl.SetActive(true);
            minimap.SetActive(true);
            DummyTruck.SetActive(true);
            PlayerTruck.GetComponent<Rigidbody>().isKinematic = true;
                break;

            case 3:
                rccCam.SetActive(true);
                PlayerTruck.SetActive(true);
            minimap.SetActive(true);
            truckControolls.SetActive(true);
                // Objective[0] belongs to level 3 and Objective[1] to level 6.
                Objective[0].SetActive(true);
                break;

            // Levels 4 and 5 are crane levels: the crane controls replace the truck and the
            // minimap is hidden.
            case 4:
            PlayerTruck.SetActive(false);
            craneControlls.SetActive(true);
            minimap.SetActive(false);
            PlayerCrane.SetActive(true);
                break;

            case 5:
            PlayerTruck.SetActive(false);
            craneControlls.SetActive(true);
            minimap.SetActive(false);
            PlayerCrane.SetActive(true);
                break;

            case 6:
                rccCam.SetActive(true);
                PlayerTruck.SetActive(true);
            truckControolls.SetActive(true);
            minimap.SetActive(true);
                Objective[1].SetActive(true);
                break;
        }
    }

	// Update is called once per frame
	void Update ()
    {
	
	}
}
