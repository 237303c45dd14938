/*
 * Crane selection screen. Start selects crane 1 and may show an interstitial ad, and ToggleCrane
 * records the chosen crane in GameManager. OnPlayButton loads scene 4 asynchronously behind
 * Load_Screen unless the current level needs the second crane.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Collections.Generic;
using System.Collections;

public class CraneSelection : MonoBehaviour
{
	AsyncOperation async;
	public GameObject Load_Screen;
    public Button playButton;
	public GameObject wrongCraneDialog;
	// Use this for initialization
	void Start ()
	{
         GameManager.Instance.currentCrane = 1;
		 if (Preferences.Instance.RemoveAds == 0)
		 {
        ConsoliAds.Instance.ShowInterstitial(1);
		}
    }

    public void OnPlayButton()
	{
			// Levels 6, 7 and 10 need crane 2 or higher. With crane 1 selected, the dialog is
			// shown and nothing loads.
			if (GameManager.Instance.CurrentLevel == 6 || GameManager.Instance.CurrentLevel == 7 || GameManager.Instance.CurrentLevel == 10)
			{

				if (GameManager.Instance.currentCrane < 2)
				{
					wrongCraneDialog.SetActive(true);
					return;
				}

			}

		GameManager.Instance.SessionStatus = 1;
		Load_Screen.SetActive(true);
		StartCoroutine(LevelStart());
	}

    public void BackBtn()
    {
        Application.LoadLevel(2);
    }

    public void HidePlayButton(bool hide)
    {
        // The button is disabled only when hide is true and Preferences.Instance.Crane2 is still
        // 0; in every other case it is enabled.
        if (Preferences.Instance.Crane2 == 0 && hide)
        {
            playButton.interactable = false;
        }
        else
        {
            playButton.interactable = true;
        }
    }

    public void ToggleCrane(int crane)
    {
        GameManager.Instance.currentCrane = crane;
    }

    IEnumerator LevelStart()
	{
		async = Application.LoadLevelAsync(4);
		Load_Screen.SetActive(true);
		yield return async;
	}
}
