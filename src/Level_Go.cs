/*
 * Drives a menu scene that has a level grid and a vehicle picker. Awake and Start hide the lock
 * children of unlocked levels and choose the scroll start page. onLevel stores the chosen level
 * and loads scene "2_levels" asynchronously, while Update draws its progress on a clipped fill
 * sprite. The arrow buttons step count between 1 and 4, recolor goat_Main, write the choice into
 * GameManager.Instance.carnmbr and decide which unlock controls appear. A finished rewarded ad can
 * unlock choice 2 through the "ad" pref.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.Advertisements;
using System.Timers;

public class Level_Go : MonoBehaviour {

    private float NUM = 0.01f;
    private int count_onLevel = 1;
	/// <summary>
	/// Set by onLevel, and Update reads it only while isOk is true, so it is not touched before a
	/// load starts.
	/// </summary>
	public AsyncOperation bar;
	public GameObject scrollsnap;
    public GameObject loading;
	public GameObject canvas;
	bool isOk;
	public GameObject fill;
	public GameObject camObject;
	public GameObject goatSelection;
	public GameObject rightBtn;
	public GameObject leftBtn;
	public GameObject nextBtn;
	public Material[] goatColors;
	public GameObject goat_Main;
	private int count_levelsObject;
	int count_btns;
	double count_levelsSelection;
	/// <summary>
	/// Selected vehicle choice, from 1 to 4. Choice n uses goatColors[n-1], so the array needs at
	/// least four materials.
	/// </summary>
	int count ;
	bool ad=false;
	public GameObject popup;
	public GameObject videobtn;
	public GameObject carlock;
	public GameObject carlock2;
    
    string gameId = "YOUR_UNITY_ADS_GAME_ID";
	void Awake ()
	{
		if(!GameManager.Instance.chechk_comp)
		{
			canvas.SetActive(true);
			goatSelection.SetActive(false);
			checkLocks();

            // The three checks run in order, so the last true one wins. Current level 10 passes
            // the 5 and 9 checks and ends on page 2, while below 5 the inspector value is kept.
            if (prefs1.GetLevelNumberCURRENT() >= 5)
            {
                scrollsnap.GetComponent<ScrollSnapRect>().startingPage = 1;
            }

            if (prefs1.GetLevelNumberCURRENT() >= 9)
            {
                scrollsnap.GetComponent<ScrollSnapRect>().startingPage = 2;
            }

            if (prefs1.GetLevelNumberCURRENT() >= 13)
            {
                scrollsnap.GetComponent<ScrollSnapRect>().startingPage = 3;
            }

        }
	}
	
	// Update is called once per frame
	void Update () {
		Screen.orientation = ScreenOrientation.LandscapeLeft;
		// Escape returns to scene 0 only while the loading screen is hidden, so the keyboard
		// cannot leave during a level load.
		if(!loading.activeSelf)
		{
			if (Input.GetKey(KeyCode.Escape))
			{
				Application.LoadLevel(0);
			}
		}
			if(isOk)
			{
				// Once the load reports done, the fill is drawn full width. Until then its width
				// fraction is bar.progress, so 0.4 clips the sprite to 40 percent.
				if(bar.isDone)
				{
					fill.GetComponent<tk2dClippedSprite>().ClipRect = new Rect(0f, 0f, 1, 1);
				}
				else
				{
					fill.GetComponent<tk2dClippedSprite>().ClipRect = new Rect(0f, 0f, bar.progress, 1);
				}
			}
			
			
	}
	void Start()
	{
		ad = false;
		GameManager.Instance.ModeSelect=0;
		AudioListener.pause = false;
		count = 1;

		if(GameManager.Instance.chechk_comp)
		{
			GameManager.Instance.carnmbr = count;
		}
		
		 // GetInt returns 0 for a missing key, so only the first launch unlocks level 1. Awake has
		 // already checked the locks, so they are checked again for level 1.
		 if(PlayerPrefs.GetInt("first")==0)
		 {
		 	PlayerPrefs.SetInt("first",1);
		 	prefs1.SetLevelNumber(1);
		 	checkLocks();
		 }

        // count was just set to 1, so the right button, which lowers count, starts hidden.
        if (count == 1)
        {
            rightBtn.SetActive(false);
        }
		isOk = false;
		if(GameManager.Instance.firsttime)
        {
            TsAdsManager.InitializeAdmobInterstitial();
        }
	}
	
	
	public void select()
	{
		canvas.SetActive (true);
		goatSelection.SetActive (false);
		checkLocks();
	}
	/// <summary>
	/// Levels 1 to 12 are found by the name "Level"+i, and for each one at or below the saved level
	/// number, its first child is hidden. Nothing is ever re-shown, so a repeat call after
	/// unlocking only hides more.
	/// </summary>
	void checkLocks()
	{
		print ("in Levels");
		  for (int i=1; i<13; i++)
		  {
			if(i<=prefs1.GetLevelNumber())
			{
				if(GameObject.Find ("Level"+i).transform.childCount!=0)
				{
					GameObject.Find ("Level"+i).transform.GetChild (0).gameObject.SetActive (false);
				}
			}
			
		  }
	}
	
	public void onLevel(int num)
	{
		// Levels above the saved unlocked number are ignored. The current level is saved before
		// the load so the next scene can read it, and setting isOk starts the progress display in
		// Update.
		if(num<=prefs1.GetLevelNumber())
		{
			prefs1.SetLevelNumberCURRENT(num);
			canvas.SetActive (false);
			goatSelection.SetActive (false);
			loading.SetActive (true);
			isOk = true;
			bar = Application.LoadLevelAsync ("2_levels");
            TsAdsManager.ShowAdmobInterstitial();
        }
	}

	/// <summary>
	/// Lowers count by one, so 3 becomes 2 and shows goatColors[1], and a count above 4 is pulled
	/// back to 4 instead. Both arrows are hidden at once and restored by onCompleteitween after 0.3
	/// seconds, which keeps taps from stacking during that delay.
	/// </summary>
	public void onRightBtn()
	{
		if(count>4)
		{
			count =4;
		}
		else
		{
			count--;
		}

        rightBtn.SetActive (false);
		leftBtn.SetActive (false);
		if(count == 1)
		{
			nextBtn.SetActive(true);
			videobtn.SetActive(false);
			carlock.SetActive(false);
			carlock2.SetActive(false);
			GameManager.Instance.carnmbr = count;
			goat_Main.GetComponent<Renderer>().material = goatColors[0]; 
	    }
		if(count == 2)
		{
			// Choice 2 is open once the "ad" pref is 1, which unlock_Cars sets. Otherwise the
			// video button is offered.
			if(PlayerPrefs.GetInt("ad") ==1)
			{
				
				nextBtn.SetActive(true);
				videobtn.SetActive(false);
				carlock.SetActive(false);
				carlock2.SetActive(false);
			}
			else
			{
				nextBtn.SetActive(false);
				videobtn.SetActive(true);
				carlock.SetActive(false);
				carlock2.SetActive(false);
			}
			// carnmbr is written even for a locked choice, and only nextBtn is withheld.
			GameManager.Instance.carnmbr = count;
			goat_Main.GetComponent<Renderer>().material = goatColors[1];
		
		}
		if(count == 3)
		{
			// Choice 3 needs a saved level number above 3 and choice 4 needs one above 9. Failing
			// these shows carlock or carlock2 respectively.
			if(prefs1.GetLevelNumber() >3)
			{
				nextBtn.SetActive(true);
				carlock.SetActive(false);
				carlock2.SetActive(false);
				videobtn.SetActive(false);
			}
			else
			{
				nextBtn.SetActive(false);
				carlock.SetActive(true);
				carlock2.SetActive(false);
				videobtn.SetActive(false);
			}
			GameManager.Instance.carnmbr = count;
			goat_Main.GetComponent<Renderer>().material = goatColors[2];
	   

		}
		if(count == 4)
		{
			if(prefs1.GetLevelNumber() > 9)
			{
				nextBtn.SetActive(true);
				carlock.SetActive(false);
				carlock2.SetActive(false);
				videobtn.SetActive(false);
			}
			else
			{
				nextBtn.SetActive(false);
				carlock.SetActive(false);
				carlock2.SetActive(true);
                videobtn.SetActive(false);
                
            }
			GameManager.Instance.carnmbr = count;
			goat_Main.GetComponent<Renderer>().material = goatColors[3];
		}

		StartCoroutine (onCompleteitween ());
	}

	/// <summary>
	/// Mirrors onRightBtn but raises count, with a count below 1 pulled up to 1. The per-choice
	/// branches repeat the same rules, so any change to one method must be copied into the other.
	/// </summary>
	public void onLeftBtn()
	{
		if(count<1)
		{
			count =1;
		}
		else
		{
			count++;
		}
        rightBtn.SetActive (false);
		leftBtn.SetActive (false);


        if (count == 1)
        {
            nextBtn.SetActive(true);
            videobtn.SetActive(false);
            carlock.SetActive(false);
            carlock2.SetActive(false);
            GameManager.Instance.carnmbr = count;
            goat_Main.GetComponent<Renderer>().material = goatColors[0];
        }
        if (count == 2)
        {
            if (PlayerPrefs.GetInt("ad") == 1)
            {

                nextBtn.SetActive(true);
                videobtn.SetActive(false);
                carlock.SetActive(false);
                carlock2.SetActive(false);
            }
            else
            {
                nextBtn.SetActive(false);
                videobtn.SetActive(true);
                carlock.SetActive(false);
                carlock2.SetActive(false);
            }
            GameManager.Instance.carnmbr = count;
            goat_Main.GetComponent<Renderer>().material = goatColors[1];

        }
        if (count == 3)
        {
            if (prefs1.GetLevelNumber() > 3)
            {
                nextBtn.SetActive(true);
                carlock.SetActive(false);
                carlock2.SetActive(false);
                videobtn.SetActive(false);
            }
            else
            {
                nextBtn.SetActive(false);
                carlock.SetActive(true);
                carlock2.SetActive(false);
                videobtn.SetActive(false);
            }
            GameManager.Instance.carnmbr = count;
            goat_Main.GetComponent<Renderer>().material = goatColors[2];


        }
        if (count == 4)
        {
            if (prefs1.GetLevelNumber() > 9)
            {
                nextBtn.SetActive(true);
                carlock.SetActive(false);
                carlock2.SetActive(false);
                videobtn.SetActive(false);
            }
            else
            {
                nextBtn.SetActive(false);
                carlock.SetActive(false);
                carlock2.SetActive(true);
                videobtn.SetActive(false);

            }
            GameManager.Instance.carnmbr = count;
            goat_Main.GetComponent<Renderer>().material = goatColors[3];
        }

        StartCoroutine (onCompleteitween ());
	}


	IEnumerator onCompleteitween()
	{
		yield return new WaitForSeconds (0.3f);

		// At the ends of the range, only the arrow that moves inward is shown: at 1 only leftBtn,
		// and at 4 only rightBtn.
		if (count == 1)
		{
			leftBtn.SetActive (true);
			rightBtn.SetActive (false);
		}
		else if(count == 4)
		{
			leftBtn.SetActive (false);
			rightBtn.SetActive (true);
		}
		else
		{
			rightBtn.SetActive (true);
			leftBtn.SetActive (true);
		}
	}

	public void onBackbtn()
	{
		Application.LoadLevel (0);
	}

	public void ongoatselection()
	{
		canvas.SetActive (false);
		goatSelection.SetActive (true);
	}
    #region ADS
    public void ShowRewardedAd()
	{ 
		// Without a ready "rewardedVideo" placement, a popup appears with both arrows hidden, and
		// active_false restores them after 0.3 seconds.
		if (Advertisement.IsReady("rewardedVideo"))
		{
			var options = new ShowOptions { resultCallback = HandleShowResult };
			Advertisement.Show("rewardedVideo", options);
		}
		else
		{
			popup.SetActive(true);
			rightBtn.SetActive(false);
			leftBtn.SetActive(false);
			Invoke("active_false",0.3f);
		}
	}
	
		private void HandleShowResult(ShowResult result)
		{
			switch (result)
			{
				// Only a finished ad unlocks, while skipped or failed results just log.
				case ShowResult.Finished:
					Debug.Log("The ad was successfully shown.");
				unlock_Cars();    
					break;
				case ShowResult.Skipped:
					Debug.Log("The ad was skipped before reaching the end.");
					break;
				case ShowResult.Failed:
					Debug.LogError("The ad failed to be shown.");
					break;
			}
		
		}
		void active_false()
		{
			popup.SetActive(false);
			rightBtn.SetActive(true);
		    leftBtn.SetActive(true);
		}
		void unlock_Cars()
		{
			// Saving "ad" as 1 makes later visits to choice 2 show nextBtn in both arrow handlers.
			PlayerPrefs.SetInt("ad",1);
			nextBtn.SetActive(true);
			videobtn.SetActive(false);
			carlock.SetActive(false);
			carlock2.SetActive(false);
	
			if(Advertisement.isSupported)
			{ 
				Advertisement.Initialize (gameId);
			}
		
		
		}

    #endregion

}
