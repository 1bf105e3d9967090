// in-race GUI: running time and end-of-run screen

using System;
using UnityEngine;

public class IngameGUIManager : MonoBehaviour {

	public static IngameGUIManager instance;

	public UILabel timeLabel;
	// the end-of-run screen, with the final time
	public UILabel timeEndLabel;

	void Awake()
	{
		instance = this;
	}

	public void SetTime(float time)
	{
		timeLabel.text = FormatTime(time);
	}

	public void EndRunFinish()
	{
		timeEndLabel.enabled = true;
	}

	public void SetTimeEnd(float time)
	{
		timeEndLabel.text = FormatTime(time);
	}

	//minutes, seconds and hundredths, as 01:05.25
	string FormatTime(float time)
	{
		return TimeSpan.FromSeconds(time).ToString(@"mm\:ss\.ff");
	}
}
