using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Collections.Generic;
using System.Collections;

public class LevelSelect : MonoBehaviour
{

	public GameObject Load_Screen;
	public bool Locked;
	AsyncOperation async;

	public Slider FillBar;

	[Header("Level Buttons")]
	public List<Button> LevelButtons = new List<Button>();

	// Use this for initialization
	void Start ()
	{
		// Resets CurrentLevel to 1 until PlayLevel picks a level.
		GameManager.Instance.CurrentLevel = 1;
		FillBar.value = 0;
		LevelStatus();

		if (Preferences.Instance.RemoveAds == 0)
		{
        ConsoliAds.Instance.ShowInterstitial(1);
		}
    }
	
	// Update is called once per frame
	void Update ()
	{
		if (Application.platform == RuntimePlatform.Android)
		{
			// On Android the Back key arrives as Escape. GetKeyDown is true only on the frame it is
			// pressed, and Back goes to scene 1 like BackBtn.
			if (Input.GetKeyDown(KeyCode.Escape))
			{
				Application.LoadLevel(1);		
			}
		}

		if (async != null)
		{
			FillBar.value = async.progress;
			// Progress stays at 0.9 until the scene activates, so the bar is filled at that point.
			if (async.progress >= 0.9f)
			{
				FillBar.value = 1;
			}
		}
	}

	void LevelStatus()
	{
		for (int i = 0; i < LevelButtons.Count; i++)
		{
			// Buttons are 0-based and Level is the highest unlocked, 1-based. Level 3 leaves
			// buttons 0 to 2 enabled. When Locked is false, nothing is disabled.
			if (i >= Preferences.Instance.Level && Locked == true)
			{
				LevelButtons[i].interactable = false;
			}
		}
	}

	public void PlayLevel(int level)
	{
		GameManager.Instance.CurrentLevel = level;
		GameManager.Instance.SessionStatus = 1;
		Load_Screen.SetActive(true);
		StartCoroutine(LevelStart());
	}

	IEnumerator LevelStart()
	{
		// Always loads scene 3, whichever level was picked.
		async = Application.LoadLevelAsync(3);
		Load_Screen.SetActive(true);
		yield return async;
	}

	public void BackBtn()
	{
		Application.LoadLevel(1);
	}

	public void GameQuit()
	{
		Application.Quit();
	}
}
