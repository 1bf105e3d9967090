// The start: does the engine's part for the scripts. Builds the scene as the editor would hold it, runs
// its frames, and hands each command read from standard input on, as the player's clicks and the car's
// trigger hits.

using System;
using System.Globalization;
using UnityEngine;

public static class Program {

	/// <summary>
	/// Public so the tests can reach the scene's parts once LoadScene has built them.
	/// </summary>
	public static MenuManager menu;
	public static RaceTimer race;
	public static IngameGUIManager gui;
	public static TRStreamPlayer music;

	/// <summary>
	/// The usage text is printed for an unknown command, an unknown menu screen, and a number that
	/// fails to parse.
	/// </summary>
	const string commands = "Commands: menu mainmenu|shop|settings|credits|quit|levels|loading, gfx TEXT, blur on|off, audio N, music N, sensitivity N, invert on|off, start, stop, pass NAME, wait SECONDS, quit";

	static T Add<T>(string name) where T : Component, new()
	{
		// The stub's AddComponent calls Awake at once, so each component's Awake runs before the
		// fields LoadScene sets on the next lines; Start waits for the frame at the end of
		// LoadScene.
		return new GameObject(name).AddComponent<T>();
	}

	// missing art: a silent clip of that length
	static AudioClip Silent(string name, int seconds)
	{
		// Length is samples over frequency, so the clip lasts exactly that many seconds: 20 gives
		// 882000 / 44100 = 20 s.
		return AudioClip.Create(name, seconds * 44100, 1, 44100, false);
	}

	/// <summary>
	/// Builds the scene and runs its first frame (Start).
	/// </summary>
	public static void LoadScene()
	{
		// Each Add runs that component's Awake right away, so the components wake in the order of
		// these lines.
		Add<SaveLoadManager>("SaveLoadManager");
		menu = Add<MenuManager>("MenuManager");
		menu.gfxLevel = Add<UIPopupList>("GfxLevel");
		menu.blurEffect = Add<UIToggle>("BlurEffect");
		menu.audioLevel = Add<UISlider>("AudioLevel");
		menu.musicLevel = Add<UISlider>("MusicLevel");
		menu.controllerSensitivity = Add<UISlider>("ControllerSensitivity");
		menu.controllerInvert = Add<UIToggle>("ControllerInvert");
		// One flag for each of the six settings handlers, in the order Main calls them.
		menu.isColdStart = new bool[] { true, true, true, true, true, true };
		Add<AndroidAdMobBannerInterstitial>("AdsObject");

		gui = Add<IngameGUIManager>("IngameGUI");
		gui.timeLabel = Add<UILabel>("TimeLabel");
		gui.timeEndLabel = Add<UILabel>("TimeEndLabel");
		// Hidden until a run ends; while it is hidden, Status prints "hidden" in place of its
		// text.
		gui.timeEndLabel.enabled = false;

		// The timer shares its GameObject with an AudioSource, which the race tests read through
		// GetComponent.
		race = Add<AudioSource>("RaceTimer").gameObject.AddComponent<RaceTimer>();
		race.aClip = new AudioClip[] { Silent("checkpoint", 1), Silent("missed", 1) };
		// Eleven slots, as many as the checkpoint names the race tests pass before Finish: Start
		// and CP1 to CP10.
		race.isChecked = new bool[11];
		race.missedCP = Add<UILabel>("MissedCP");
		race.missedCPTween = race.missedCP.gameObject.AddComponent<TweenScale>();

		music = Add<AudioSource>("Music").gameObject.AddComponent<TRStreamPlayer>();
		// Three tracks of different lengths (20, 30 and 40 s), so a track change shows in the
		// clip's name and timing.
		music.musicList = new AudioClip[] { Silent("track1", 20), Silent("track2", 30), Silent("track3", 40) };

		// This first frame runs every component's Start, then advances game time from 0 to 0.02 s.
		Engine.Frame();
	}

	/// <summary>
	/// Carries out one command; false once the game quits.
	/// </summary>
	public static bool Command(string line)
	{
		// Splits into at most two parts, the command word and the rest, so the argument may hold
		// spaces; an empty line gives no words and falls to the default case.
		string[] words = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
		string arg = words.Length > 1 ? words[1] : "";
		switch (words.Length > 0 ? words[0] : "")
		{
		case "menu":
			switch (arg)
			{
			case "mainmenu": menu.SetMainMenu(); break;
			case "shop": menu.SetShop(); break;
			case "settings": menu.SetSettings(); break;
			case "credits": menu.SetCredits(); break;
			case "quit": menu.SetQuit(); break;
			case "levels": menu.SetLevels(); break;
			case "loading": menu.SetLoading(); break;
			default: Console.WriteLine(commands); break;
			}
			break;
		case "gfx":
			// The handler reads the control, so the value is set before the call, as a click would
			// set it.
			menu.gfxLevel.value = arg;
			menu.SetGfxValues();
			break;
		case "blur":
			// Any argument other than "on" turns the toggle off.
			menu.blurEffect.value = arg == "on";
			menu.SetBlurValues();
			break;
		case "audio":
			// The invariant culture makes "0.5" parse the same in every locale; an empty or bad
			// number throws FormatException, which Main catches.
			menu.audioLevel.value = float.Parse(arg, CultureInfo.InvariantCulture);
			menu.SetAudioValues();
			break;
		case "music":
			menu.musicLevel.value = float.Parse(arg, CultureInfo.InvariantCulture);
			menu.SetMusicValues();
			break;
		case "sensitivity":
			menu.controllerSensitivity.value = float.Parse(arg, CultureInfo.InvariantCulture);
			menu.SetControllerSensValues();
			break;
		case "invert":
			menu.controllerInvert.value = arg == "on";
			menu.SetControllerInvertValues();
			break;
		case "start":
			race.StartTimer(true);
			break;
		case "stop":
			race.StartTimer(false);
			break;
		case "pass":
			race.CheckPointPassed(arg);
			break;
		case "wait":
			// The time is rounded to whole 0.02 s frames: "wait 1" runs 50 frames, while "wait
			// 0.01" rounds 0.5 to even, which is 0, and runs none.
			Engine.Run(float.Parse(arg, CultureInfo.InvariantCulture));
			break;
		case "quit":
			menu.QuitGame();
			// Main's loop ends only on this false or at the end of input.
			return false;
		default:
			Console.WriteLine(commands);
			break;
		}
		return true;
	}

	/// <summary>
	/// One line of state is built after each command; music shows the clip's name only while its
	/// AudioSource counts as playing.
	/// </summary>
	static string Status()
	{
		AudioSource musicSource = music.GetComponent<AudioSource>();
		return string.Format(CultureInfo.InvariantCulture,
			"menu {0} | quality {1} | volume {2} | gfx {3} blur {4} audio {5} music {6} sensitivity {7} invert {8} | time {9} | end {10} | missed {11} | music {12}",
			menu.menustate, QualitySettings.GetQualityLevel(), AudioListener.volume,
			menu.gfxLevel.value, menu.blurEffect.value ? "on" : "off", menu.audioLevel.value, menu.musicLevel.value,
			menu.controllerSensitivity.value, menu.controllerInvert.value ? "on" : "off", gui.timeLabel.text,
			gui.timeEndLabel.enabled ? gui.timeEndLabel.text : "hidden", race.missedCP.enabled ? "shown" : "hidden",
			musicSource.isPlaying ? musicSource.clip.name : "none");
	}

	static void Main()
	{
		// LoadScene has already run Start, so the cold-start calls below reach the handlers after
		// Start.
		LoadScene();
		// As NGUI's controls do when they start, each tells its handler once: the cold-start call.
		menu.SetGfxValues();
		menu.SetBlurValues();
		menu.SetAudioValues();
		menu.SetMusicValues();
		menu.SetControllerSensValues();
		menu.SetControllerInvertValues();
		// The state is printed once before any input is read.
		Console.WriteLine(Status());

		string line;
		bool playing = true;
		// The playing check comes first, so no further line is read after quit.
		while (playing && (line = Console.ReadLine()) != null)
		{
			try
			{
				// Only a bad number is caught; the usage is printed, and the state line still
				// follows.
				playing = Command(line);
			}
			catch (FormatException)
			{
				Console.WriteLine(commands);
			}
			Console.WriteLine(Status());
		}
	}
}
