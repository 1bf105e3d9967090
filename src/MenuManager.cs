// menu controller and setting values

using System.Collections;
using System.IO; // for file access
using System.Xml.Serialization; // for xml serializing
using System.Xml;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Keeps the current menu screen in menustate, loads saved settings into the settings widgets,
/// writes widget changes back through SaveLoadManager, and starts the ad coroutine on launch.
/// </summary>
public class MenuManager : MonoBehaviour {

	public bool disablePause = false;
	float _startTime;

	public static MenuManager instance;

	public MenuState menustate;

	public UIPopupList gfxLevel;
	public UIToggle blurEffect;
	public UISlider audioLevel;
	public UISlider musicLevel;
	public UISlider controllerSensitivity;
	public UIToggle controllerInvert;

	SaveLoadManager saveload;

	/// <summary>
	/// One flag per settings handler, in the order gfx 0, blur 1, audio 2, music 3, sensitivity 4,
	/// invert 5, so the array needs at least six entries; while its flag is true, a handler ignores
	/// the call and only clears the flag, so only later calls save anything.
	/// </summary>
	public bool[] isColdStart;

	AndroidAdMobBannerInterstitial admobber;

	/// <summary>
	/// Passed unchanged to adscallers.isReady and ShowAd; when null or empty, only the log messages
	/// switch to a generic zone name.
	/// </summary>
	public string zoneID = "YOUR_UNITY_ADS_ZONE_ID";
	/// <summary>
	/// Seconds allowed for each of the two waits in LoadAd, each timed separately.
	/// </summary>
	public float timeout = 15.0f;
	/// <summary>
	/// Seconds between readiness checks in LoadAd.
	/// </summary>
	private float _yieldTime = 1.0f;
	
	void Awake()
	{
		instance = this;
	}

	// Use this for initialization
	void Start () 
	{
		menustate = MenuState.mainmenu;
		// SaveLoadManager sets its instance in Awake, which runs before Start for objects in the
		// loaded scene, so the reference is ready here.
		saveload = SaveLoadManager.instance;
		AudioListener.volume = saveload.GetSoundLevel();
        GameBillingManager.init();
		// A GameObject named AdsObject with this component must be in the scene, or this line
		// throws; the component stays disabled unless LoadAd times out waiting for initialization.
		admobber = GameObject.Find("AdsObject").GetComponent<AndroidAdMobBannerInterstitial>(); 
		admobber.enabled = false;
		// The stored flag defaults to 1, so ads are requested only after 0 has been saved.
		if (saveload.GetAdsFree() == 0)
		{
			StartCoroutine(LoadAd());
		}
	}

	public void showGUI(MenuState state)
	{
		// Only the settings screen does extra work, refreshing its widgets before menustate
		// changes; every other state just records the new value.
		switch(state)
		{
		case MenuState.mainmenu:
			break;
		case MenuState.shop:
			break;
		case MenuState.settings:
			GetSettingsValues();
			break;
		case MenuState.credits:
			break;
		case MenuState.quit:
			break;
		case MenuState.levels:
			break;
		case MenuState.loading:
			break;
		}
		
		menustate = state;
	}

	public void SetMainMenu()
	{
		showGUI(MenuState.mainmenu);
	}

	public void SetShop()
	{
		showGUI(MenuState.shop);
	}

	public void SetSettings()
	{
		showGUI(MenuState.settings);
	}

	public void SetCredits()
	{
		showGUI(MenuState.credits);
	}

	public void SetQuit()
	{
		showGUI(MenuState.quit);
	}

	public void SetLevels()
	{
		showGUI(MenuState.levels);
	}

	public void SetLoading()
	{
		showGUI(MenuState.loading);
	}

	public void GetSettingsValues()
	{
		string val = string.Empty;
		// Stored levels outside 0 to 2 leave the popup value empty and the quality level
		// unchanged; with nothing saved, the default of 1 gives "medium".
		if (saveload.GetGFXLevel()==0)
		{
			val = "low";
			QualitySettings.SetQualityLevel(0);
		}
		if (saveload.GetGFXLevel()==1)
		{
			val = "medium";
			QualitySettings.SetQualityLevel(1);
		}
		if (saveload.GetGFXLevel()==2)
		{
			val = "high";
			QualitySettings.SetQualityLevel(2);
		}
		gfxLevel.value = val;

		// Only 0 and 1 are handled; any other stored value leaves the toggle as it was.
		if (saveload.GetBlurStatus()==0)
		{
			blurEffect.value = false;
		}
		if (saveload.GetBlurStatus()==1)
		{
			blurEffect.value = true;
		}
		audioLevel.value = saveload.GetSoundLevel();
		musicLevel.value = saveload.GetMusicLevel();
		controllerSensitivity.value = saveload.GetControllerSensitivity();
		if (saveload.GetControllerInvert()==0)
		{
			controllerInvert.value = false;
		}
		if (saveload.GetControllerInvert()==1)
		{
			controllerInvert.value = true;
		}
	}
	//gfx value
	public void SetGfxValues()
	{
		if (isColdStart[0])
		{
			isColdStart[0] = false;
			return;
		}

		// The popup text must be exactly "low", "medium" or "high"; any other entry saves nothing
		// and keeps the current quality level.
		string gfx = gfxLevel.value;
		if (gfx=="low")
		{
			saveload.SaveGFXLevel(0);
			QualitySettings.SetQualityLevel(0);
		}
		if (gfx=="medium")
		{
			saveload.SaveGFXLevel(1);
			QualitySettings.SetQualityLevel(1);
		}
		if (gfx=="high")
		{
			saveload.SaveGFXLevel(2);
			QualitySettings.SetQualityLevel(2);
		}
	}

	//blur effect value
	public void SetBlurValues()
	{
		if (isColdStart[1])
		{
			isColdStart[1] = false;
			return;
		}

		bool blur = blurEffect.value;
		if (blur==false)
		{
			saveload.SaveBlurStatus(0);
		}
		if (blur==true)
		{
			saveload.SaveBlurStatus(1);
		}
	}

	//audio level
	public void SetAudioValues()
	{
		if (isColdStart[2])
		{
			isColdStart[2] = false;
			return;
		}

		saveload.SaveSoundLevel(audioLevel.value);
		// The new volume is applied at once as well as stored, whereas the music level is only
		// stored.
		AudioListener.volume = audioLevel.value;
	}
	//music level
	public void SetMusicValues()
	{
		if (isColdStart[3])
		{
			isColdStart[3] = false;
			return;
		}

		saveload.SaveMusicLevel(musicLevel.value);
	}
	//controller sens
	public void SetControllerSensValues()
	{
		if (isColdStart[4])
		{
			isColdStart[4] = false;
			return;
		}

		saveload.SaveControllerSensitivity(controllerSensitivity.value);
	}
	//controller invert
	public void SetControllerInvertValues()
	{
		if (isColdStart[5])
		{
			isColdStart[5] = false;
			return;
		}

		bool invert = controllerInvert.value;
		if (invert==false)
		{
			saveload.SaveControllerInvert(0);
		}
		if (invert==true)
		{
			saveload.SaveControllerInvert(1);
		}
	}

	public void QuitGame()
	{
		Application.Quit();
	}

	/// <summary>
	/// Runs two timed waits, first for initialization and then for the zone to be ready, each
	/// polled every _yieldTime against timeSinceLevelLoad. With timeout 15 and a 1-second interval,
	/// the test first succeeds after about sixteen waits, because it needs strictly more than
	/// timeout.
	/// </summary>
	IEnumerator LoadAd ()
	{
 
		string zoneName = string.IsNullOrEmpty(zoneID) ? "the default ad placement zone" : zoneID;
		
		_startTime = Time.timeSinceLevelLoad;
		
		// Wait until Unity Ads is initialized
		while(!adscallers.isInitialized)
		{
			// If it takes too long for Unity Ads to initialize, give up and show a banner instead.
			if(Time.timeSinceLevelLoad - _startTime > timeout)
			{
				Debug.LogWarning("Unity Ads failed to initialize in a timely manner. Ad will not be shown on load.");
				// This is the only path that enables the component disabled in Start and shows its
				// banner.
				admobber.enabled = true;
				admobber.ShowBanner();
				yield break;
			}
			
			// Delay and check again later.
			yield return new WaitForSeconds(_yieldTime);
		}
		// The clock is reset right after this, so the readiness wait gets its own full timeout.
		Debug.Log("Unity Ads has finished initializing. Waiting for ads to be ready...");
 
		// Reset the timeout timer
		_startTime = Time.timeSinceLevelLoad;
 
		// Wait until the Ad you'd like to show is ready
		while(!adscallers.isReady(zoneID))
		{
			// If it takes too long for the Ad to become available, give up.
			if(Time.timeSinceLevelLoad - _startTime > timeout)
			{
				// Unlike the initialization timeout, this one shows no banner.
				Debug.LogWarning(string.Format("The process of showing ads on load for {0} has timed out. Ad was not shown.", zoneName));
				yield break;
			}
			
			// Delay and check again later.
			yield return new WaitForSeconds(_yieldTime);
		}
		// ShowAd's second argument is true unless disablePause is set.
		Debug.Log(string.Format("Ads for {0} are available and ready. Showing ad now...", zoneName));
 
		// Show an Ad for the specified zone.
		adscallers.ShowAd(zoneID, !disablePause);
	}
}
