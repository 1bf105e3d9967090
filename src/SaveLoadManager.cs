/*
 * Stores settings and per-level progress in PlayerPrefs under fixed keys, returning a default when
 * a key is absent. On/off flags are stored as 0 or 1 ints, and volumes and sensitivity as floats.
 * Per-level keys join a prefix, a space and the index, so index 3 reads "levelislocked 3".
 */
using UnityEngine;

public class SaveLoadManager : MonoBehaviour {

	public static SaveLoadManager instance;

	void Awake()
	{
		instance = this;
	}

	// Use this for initialization
	void Start () 
	{
	
	}

	public void SaveGFXLevel(int level)
	{
		PlayerPrefs.SetInt("GFXLevel", level);
	}
	
	public int GetGFXLevel()
	{
		// The default of 1 shows as medium quality in MenuManager.
		return PlayerPrefs.GetInt("GFXLevel", 1);
	}
	
	public void SaveBlurStatus(int status)
	{
		PlayerPrefs.SetInt("BlurStatus", status);
	}
	
	public int GetBlurStatus()
	{
		return PlayerPrefs.GetInt("BlurStatus", 0);
	}
	
	public void SaveSoundLevel(float level)
	{
		PlayerPrefs.SetFloat("SoundLevel", level);
	}
	
	public float GetSoundLevel()
	{
		return PlayerPrefs.GetFloat("SoundLevel", 0.50f);
	}
	
	public void SaveMusicLevel(float level)
	{
		PlayerPrefs.SetFloat("MusicLevel", level);
	}
	
	public float GetMusicLevel()
	{
		return PlayerPrefs.GetFloat("MusicLevel", 0.25f);
	}
	
	public void SaveControllerSensitivity(float level)
	{
		PlayerPrefs.SetFloat("ControllerSensitivity", level);
	}
	
	public float GetControllerSensitivity()
	{
		return PlayerPrefs.GetFloat("ControllerSensitivity", 1.0f);
	}
	
	public void SaveControllerInvert(int status)
	{
		PlayerPrefs.SetInt("ControllerInvert", status);
	}
	
	public int GetControllerInvert()
	{
		return PlayerPrefs.GetInt("ControllerInvert", 0);
	}
	
	public void SaveIsLevelLocked(int index, int status)
	{
		PlayerPrefs.SetInt("levelislocked " + index, status);
	}
	
	public int GetIsLevelLocked(int index)
	{
		// A level reads as locked (1) until 0 is saved for its index.
		return PlayerPrefs.GetInt("levelislocked " + index, 1);
	}
	
	public void SaveIsLevelComplete(int index, int status)
	{
		PlayerPrefs.SetInt("levelnameiscomplete " + index, status);
	}
	
	public int GetIsLevelComplete(int index)
	{
		return PlayerPrefs.GetInt("levelnameiscomplete " + index, 0);
	}
	
	public void SaveYourScore(int index, string score)
	{
		PlayerPrefs.SetString("levelscore " + index, score);
	}
	
	public string GetYourScore(int index)
	{
		return PlayerPrefs.GetString("levelscore " + index, "never completed <<testing>>");
	}
	
	public void SaveYourScoreRaw(int index, float score)
	{
		// Kept apart from the display string of SaveYourScore under its own prefix, and reads 0
		// when never saved.
		PlayerPrefs.SetFloat("levelscoreRaw " + index, score);
	}
	
	public float GetYourScoreRaw(int index)
	{
		return PlayerPrefs.GetFloat("levelscoreRaw " + index, 0.0f);
	}
	
	public void SaveWorldScoreRaw(int index, float score)
	{
		PlayerPrefs.SetFloat("levelworldscoreRaw " + index, score);
	}
	
	public float GetWorldScoreRaw(int index)
	{
		return PlayerPrefs.GetFloat("levelworldscoreRaw " + index, 0.0f);
	}
	
	public void SaveAdsFree(int status)
	{
		PlayerPrefs.SetInt("AdsFree", status);
	}
	
	public int GetAdsFree()
	{
		// Defaults to 1, which MenuManager treats as no ads.
		return PlayerPrefs.GetInt("AdsFree", 1);
	}
}
