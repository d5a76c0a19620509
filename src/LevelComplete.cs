/*
 * Waits for another script to set the static gameComplete flag, then hides the gameplay screens
 * and shows a completion panel half a second later. It then freezes time and audio, shows an ad
 * and advances the saved level progress.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.Advertisements;

public class LevelComplete : MonoBehaviour {

	public GameObject[] player_cars;
	public GameObject levelcomplete;
	public GameObject levelcomplete15;
	public GameObject playscreen;
	public GameObject Canvas;
	public GameObject rccCam;
	public static bool gameComplete;
	// Use this for initialization
	void Start () {
		gameComplete = false;
	}
	
	// Update is called once per frame
	void Update () {
		// Polling the static flag each frame lets other scripts trigger completion, and clearing
		// it at once means the coroutine starts only once per completion.
		if(gameComplete)
		{StartCoroutine(showAnim());
		gameComplete = false;
		GameOver.game_Over=false;
		}
	}

	IEnumerator showAnim()
	{
		controller.stop_timer = false;
		playscreen.SetActive(false);
		Canvas.SetActive(false);
		yield return new WaitForSeconds(0.5f);
		if(prefs1.GetLevelNumberCURRENT()==12)
		{
			levelcomplete15.SetActive(true);
		}
		else
		{
			levelcomplete.SetActive(true);
		}
		Time.timeScale = 0;
		AudioListener.pause = true;
		TsAdsManager.ShowChartboost();
		HANDLE_PREFS();
	}


	void HANDLE_PREFS()
	{
		// Progress advances only when the finished level is the highest unlocked one and below 32.
		// For example, both at 5 become 6, while replaying level 3 with 5 unlocked changes
		// nothing.
		if(prefs1.GetLevelNumber()==prefs1.GetLevelNumberCURRENT())
		{
			if(prefs1.GetLevelNumberCURRENT() < 32)
			{
				prefs1.SetLevelNumber(prefs1.GetLevelNumber() + 1);
				prefs1.SetLevelNumberCURRENT(prefs1.GetLevelNumberCURRENT() + 1);
			}
		}
	}


}
