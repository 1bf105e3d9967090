/*
 * Times a run and tracks which named trigger objects have been passed. StartTimer records the
 * start time, Update recomputes the elapsed time each frame, and FixedUpdate pushes it to
 * IngameGUIManager. CheckPointPassed sets an isChecked slot for each name. On "Finish" the run
 * ends only when every slot is true; otherwise it plays the second clip and shows the
 * missed-checkpoint label. "PracticeEnd" ends the run without any check.
 */
using UnityEngine;

public class RaceTimer : MonoBehaviour {

	public static RaceTimer instance;

	IngameGUIManager guiManager;

	public bool TimerStarted;
	public float startTime;
	public float ellapsedTime;

	public int checkPointCount;
	/// <summary>
	/// Names map to fixed slots: "Start" to 0, "CP1" to "CP10" to 1 through 10. The array length
	/// sets how many slots Finish requires, and every name that is used needs a slot inside it.
	/// </summary>
	public bool[] isChecked;

	public bool isComplete = false;

	public UILabel missedCP;
	public TweenScale missedCPTween;

	AudioSource aSource;
	public AudioClip[] aClip;

	public void Awake()
	{
		instance = this;
	}

	void Start()
	{
		guiManager = IngameGUIManager.instance;
		aSource = GetComponent<AudioSource>();

		//keep missed behind the scenes for events
		DisableMissed();
	}

	void Update()
	{
		if (TimerStarted)
		{
			ellapsedTime = Time.time - startTime;
		}
	}


	void FixedUpdate () {

		if (TimerStarted)
		{
			guiManager.SetTime(ellapsedTime);
		}
	}

	//start timer
	public void StartTimer(bool isStarted)
	{
		TimerStarted = isStarted;

		if (TimerStarted)
		{
			startTime = Time.time;
		}
	}

	//checkpoints
	public void CheckPointPassed(string GOName)
	{
		if (GOName == "Start")
		{
			isChecked[0] = true;
		}

		if (GOName == "CP1")
		{
			isChecked[1] = true;

			// Each checkpoint hit plays the first clip, repeats included; "Start" plays nothing.
			aSource.PlayOneShot(aClip[0]);
		}

		if (GOName == "CP2")
		{
			isChecked[2] = true;

			aSource.PlayOneShot(aClip[0]);
		}

		if (GOName == "CP3")
		{
			isChecked[3] = true;

			aSource.PlayOneShot(aClip[0]);
		}

		if (GOName == "CP4")
		{
			isChecked[4] = true;

			aSource.PlayOneShot(aClip[0]);
		}

		if (GOName == "CP5")
		{
			isChecked[5] = true;

			aSource.PlayOneShot(aClip[0]);
		}

		if (GOName == "CP6")
		{
			isChecked[6] = true;

			aSource.PlayOneShot(aClip[0]);
		}

		if (GOName == "CP7")
		{
			isChecked[7] = true;

			aSource.PlayOneShot(aClip[0]);
		}

		if (GOName == "CP8")
		{
			isChecked[8] = true;

			aSource.PlayOneShot(aClip[0]);
		}

		if (GOName == "CP9")
		{
			isChecked[9] = true;

			aSource.PlayOneShot(aClip[0]);
		}

		if (GOName == "CP10")
		{
			isChecked[10] = true;

			aSource.PlayOneShot(aClip[0]);
		}

		if (GOName == "Finish")
		{
			// isComplete is recomputed on every Finish hit, and the slots stay set, so reaching
			// Finish again after collecting the missed checkpoints ends the run.
			CheckIsEveryCPDone();

			if (isComplete)
			{
				TimerStarted = false;
				
				IngameGUIManager.instance.EndRunFinish();
				
				IngameGUIManager.instance.SetTimeEnd(ellapsedTime);

				resetCounters();
			}

			if (!isComplete)
			{
				aSource.PlayOneShot(aClip[1]);

				missedCP.enabled = true;
				missedCPTween.PlayForward();
			}
		}

		if (GOName == "PracticeEnd")
		{
			TimerStarted = false;
			
			IngameGUIManager.instance.EndRunFinish();
			
			IngameGUIManager.instance.SetTimeEnd(ellapsedTime);

			resetCounters();
		}
	}

	public void DisableMissed()
	{
		missedCP.enabled = false;
		missedCPTween.ResetToBeginning();
	}


	public void resetCounters()
	{
		TimerStarted = false;
	}

	void CheckIsEveryCPDone()
	{
		// Stops at the first false slot; an empty array counts as complete.
		for(int i = 0; i < isChecked.Length; i++)
		{
			if (!isChecked[i])
			{
				isComplete = false;
				return;
			}
		}
		isComplete = true;
	}
}
