/*
 * Drives the menu in the scene Program builds. Each test sets PlayerPrefs or the ads stub's flags
 * before LoadScene, runs game time with Engine.Run, and then checks the menu state, the controls,
 * the stored settings, the quality level and the volume. SceneTest's constructor resets the scene,
 * the prefs and the ads flags, so anything set here lasts for one test only.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class MenuTests : SceneTest {

	/// <summary>
	/// The zone the ads stub is told is ready, compared with the zone that was shown.
	/// </summary>
	const string zone = "YOUR_UNITY_ADS_ZONE_ID";

	static AndroidAdMobBannerInterstitial Banner()
	{
		// Found by the name LoadScene gave it.
		return GameObject.Find("AdsObject").GetComponent<AndroidAdMobBannerInterstitial>();
	}

	[Fact]
	public void StartSetsTheVolumeTurnsTheBannerOffAndLoadsNoAdUnlessAdsFreeIsZero()
	{
		// This is set before LoadScene so that it is in place during loading; AdsFree is left
		// unset, and its default is 1 (see SaveLoadTests), so no ad is expected even with the zone
		// ready.
		PlayerPrefs.SetFloat("SoundLevel", 0.7f);
		adscallers.isInitialized = true;
		adscallers.readyZone = zone;
		Program.LoadScene();
		Assert.Equal(0.7f, AudioListener.volume);
		Assert.False(Banner().enabled);
		Assert.Null(adscallers.shownZone);
	}

	[Fact]
	public void AdShowsForTheZoneWithPauseOnceReady()
	{
		PlayerPrefs.SetInt("AdsFree", 0);
		adscallers.isInitialized = true;
		Program.LoadScene();
		// The zone is still not ready for the first two seconds; the ad is expected within the two
		// seconds after it becomes ready.
		Engine.Run(2);
		adscallers.readyZone = zone;
		Engine.Run(2);
		Assert.Equal(zone, adscallers.shownZone);
		Assert.True(adscallers.shownWithPause);
	}

	[Fact]
	public void AdsThatNeverInitializeShowTheBannerAfterTheTimeout()
	{
		PlayerPrefs.SetInt("AdsFree", 0);
		Program.LoadScene();
		// The banner is still off at 14 s and on by 17 s, so the timeout is expected to fall
		// between them.
		Engine.Run(14);
		Assert.False(Banner().enabled);
		Engine.Run(3);
		Assert.True(Banner().enabled);
		Assert.True(Banner().bannerShown);
	}

	[Fact]
	public void ZoneThatNeverGetsReadyShowsNothing()
	{
		PlayerPrefs.SetInt("AdsFree", 0);
		adscallers.isInitialized = true;
		Program.LoadScene();
		// The ads are initialized, but their zone never becomes ready: after 20 s the test expects
		// neither an ad nor the banner.
		Engine.Run(20);
		Assert.Null(adscallers.shownZone);
		Assert.False(Banner().enabled);
	}

	[Fact]
	public void ButtonsSwitchTheMenuState()
	{
		Program.LoadScene();
		MenuManager m = Program.menu;
		Assert.Equal(MenuState.mainmenu, m.menustate);
		m.SetShop();
		Assert.Equal(MenuState.shop, m.menustate);
		m.SetSettings();
		Assert.Equal(MenuState.settings, m.menustate);
		m.SetCredits();
		Assert.Equal(MenuState.credits, m.menustate);
		m.SetQuit();
		Assert.Equal(MenuState.quit, m.menustate);
		m.SetLevels();
		Assert.Equal(MenuState.levels, m.menustate);
		m.SetLoading();
		Assert.Equal(MenuState.loading, m.menustate);
		m.SetMainMenu();
		Assert.Equal(MenuState.mainmenu, m.menustate);
	}

	// the six stored settings, in the order of isColdStart
	static object[] StoredSettings()
	{
		SaveLoadManager s = SaveLoadManager.instance;
		return new object[] { s.GetGFXLevel(), s.GetBlurStatus(), s.GetSoundLevel(), s.GetMusicLevel(), s.GetControllerSensitivity(), s.GetControllerInvert() };
	}

	static object[] Controls()
	{
		MenuManager m = Program.menu;
		return new object[] { m.gfxLevel.value, m.blurEffect.value, m.audioLevel.value, m.musicLevel.value, m.controllerSensitivity.value, m.controllerInvert.value };
	}

	[Fact]
	public void SettingsScreenFillsTheControlsAndReappliesQuality()
	{
		Program.LoadScene();
		SaveLoadManager s = SaveLoadManager.instance;
		s.SaveGFXLevel(0);
		s.SaveBlurStatus(1);
		s.SaveSoundLevel(0.3f);
		s.SaveMusicLevel(0.6f);
		s.SaveControllerSensitivity(2.5f);
		s.SaveControllerInvert(1);
		QualitySettings.SetQualityLevel(2);
		Program.menu.SetSettings();
		// The stored 0 is expected to show as "low" and each stored 1 as true; the quality level
		// set to 2 above is expected back at 0.
		Assert.Equal(new object[] { "low", true, 0.3f, 0.6f, 2.5f, true }, Controls());
		Assert.Equal(0, QualitySettings.GetQualityLevel());
	}

	[Fact]
	public void StoredGfxLevelOutOfRangeLeavesThePopupEmptyAndQualityAsItWas()
	{
		Program.LoadScene();
		// Level 5 is out of range: the popup is expected empty and the quality level left at 2.
		SaveLoadManager.instance.SaveGFXLevel(5);
		QualitySettings.SetQualityLevel(2);
		Program.menu.gfxLevel.value = "high";
		Program.menu.SetSettings();
		Assert.Equal("", Program.menu.gfxLevel.value);
		Assert.Equal(2, QualitySettings.GetQualityLevel());
	}

	[Fact]
	public void HandlersSkipTheColdStartCallThenSave()
	{
		Program.LoadScene();
		MenuManager m = Program.menu;
		m.gfxLevel.value = "high";
		m.blurEffect.value = true;
		m.audioLevel.value = 0.8f;
		m.musicLevel.value = 0.1f;
		m.controllerSensitivity.value = 3f;
		m.controllerInvert.value = true;
		Action handlers = () => {
			m.SetGfxValues();
			m.SetBlurValues();
			m.SetAudioValues();
			m.SetMusicValues();
			m.SetControllerSensValues();
			m.SetControllerInvertValues();
		};
		// The first round is the cold start: the stored values are expected to be 1, 0, 0.5, 0.25,
		// 1.0 and 0, not the controls' values, and the volume to follow the stored 0.5.
		handlers();
		Assert.Equal(new object[] { 1, 0, 0.5f, 0.25f, 1.0f, 0 }, StoredSettings());
		Assert.Equal(0.5f, AudioListener.volume);
		// The second round stores the controls: "high" is stored as 2 and set as the quality
		// level, and 0.8 becomes the volume.
		handlers();
		Assert.Equal(new object[] { 2, 1, 0.8f, 0.1f, 3f, 1 }, StoredSettings());
		Assert.Equal(2, QualitySettings.GetQualityLevel());
		Assert.Equal(0.8f, AudioListener.volume);

		m.blurEffect.value = false;
		m.SetBlurValues();
		Assert.Equal(0, SaveLoadManager.instance.GetBlurStatus());
		// "ultra" is not one of the levels, so the stored 2 is expected to stay.
		m.gfxLevel.value = "ultra";
		m.SetGfxValues();
		Assert.Equal(2, SaveLoadManager.instance.GetGFXLevel());
	}

	[Fact]
	public void QuitWritesTheSavedSettingsAndStopsTheFrames()
	{
		string path = Path.GetTempFileName();
		// Points Save at a temporary file, and the variable is reset before the asserts.
		Environment.SetEnvironmentVariable("PLAYERPREFS_PATH", path);
		Program.LoadScene();
		SaveLoadManager.instance.SaveGFXLevel(2);
		Program.menu.QuitGame();
		float time = Time.time;
		Engine.Run(1);
		Environment.SetEnvironmentVariable("PLAYERPREFS_PATH", null);
		Assert.Contains("GFXLevel\t2", File.ReadAllText(path));
		// Equal times mean that Engine.Run ran no frames after the quit.
		Assert.Equal(time, Time.time);
	}
}
