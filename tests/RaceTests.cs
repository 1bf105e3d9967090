/*
 * Drives RaceTimer in the scene Program builds. Checkpoint hits are direct calls to
 * CheckPointPassed, and game time passes through Engine.Run. Results are read from the GUI's time
 * labels, the missed-checkpoint label and its tween, and the last clip each AudioSource played.
 */
using UnityEngine;
using Xunit;

public class RaceTests : SceneTest {

	static AudioSource RaceSound()
	{
		return Program.race.GetComponent<AudioSource>();
	}

	// passes Start and CP1..CP10 but the one named
	static void PassCheckpoints(string missed)
	{
		Program.race.CheckPointPassed("Start");
		for (int i = 1; i <= 10; i++)
		{
			if ("CP" + i != missed)
			{
				Program.race.CheckPointPassed("CP" + i);
				// Each checkpoint passed is expected to play the checkpoint clip.
				Assert.Equal("checkpoint", RaceSound().lastPlayed.name);
			}
		}
	}

	[Fact]
	public void RunningTimeReachesTheInRaceGuiUntilStopped()
	{
		Program.LoadScene();
		Program.race.StartTimer(true);
		Engine.Run(3);
		// Three seconds is 150 frames of 0.02 s; the pattern leaves the last digit free to allow
		// for frame steps.
		Assert.Matches(@"^00:02\.9\d$", Program.gui.timeLabel.text);
		Program.race.StartTimer(false);
		Engine.Run(1);
		// Once the timer is stopped, another second leaves the label unchanged.
		Assert.Matches(@"^00:02\.9\d$", Program.gui.timeLabel.text);
	}

	[Fact]
	public void FinishWithEveryCheckpointEndsTheRunWithTheFinalTime()
	{
		Program.LoadScene();
		Assert.False(Program.gui.timeEndLabel.enabled);
		Program.race.StartTimer(true);
		// 65.3 s is expected to read as 01:05.2x on the end screen.
		Engine.Run(65.3f);
		PassCheckpoints(null);
		Program.race.CheckPointPassed("Finish");
		Assert.False(Program.race.TimerStarted);
		Assert.True(Program.gui.timeEndLabel.enabled);
		Assert.Matches(@"^01:05\.2\d$", Program.gui.timeEndLabel.text);
		Assert.False(Program.race.missedCP.enabled);
	}

	[Fact]
	public void FinishWithAMissedCheckpointWarnsAndKeepsTheTimerRunning()
	{
		Program.LoadScene();
		Program.race.StartTimer(true);
		// CP5 is skipped, so Finish should warn rather than end the run.
		PassCheckpoints("CP5");
		Program.race.CheckPointPassed("Finish");
		Assert.Equal("missed", RaceSound().lastPlayed.name);
		Assert.True(Program.race.missedCP.enabled);
		Assert.True(Program.race.missedCPTween.playedForward);
		Assert.True(Program.race.TimerStarted);
		Assert.False(Program.gui.timeEndLabel.enabled);
	}

	[Fact]
	public void PracticeEndEndsTheRunWithNoCheck()
	{
		Program.LoadScene();
		Program.race.StartTimer(true);
		Engine.Run(1);
		Program.race.CheckPointPassed("PracticeEnd");
		Assert.False(Program.race.TimerStarted);
		Assert.True(Program.gui.timeEndLabel.enabled);
		Assert.Equal(Program.gui.timeLabel.text, Program.gui.timeEndLabel.text);
	}

	[Fact]
	public void MusicPlaysATrackAtStartADifferentOneWhenItEndsAndPlayReplays()
	{
		Program.LoadScene();
		AudioSource source = Program.music.GetComponent<AudioSource>();
		AudioClip first = source.clip;
		Assert.True(source.isPlaying);
		// Running 0.1 s past the first track's length is expected to bring a different clip.
		Engine.Run(first.length + 0.1f);
		AudioClip second = source.clip;
		Assert.NotEqual(first, second);
		Assert.True(source.isPlaying);
		// With 1 s of the second track left, Play restarts it; after 2 more seconds the same clip
		// still playing shows that it replayed.
		Engine.Run(second.length - 1);
		Program.music.Play();
		Engine.Run(2);
		Assert.Equal(second, source.clip);
	}
}
