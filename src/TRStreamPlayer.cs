/*
 * Plays a random clip from musicList and, at each fixed step after playback stops, picks and plays
 * another random clip.
 */
using System;
using UnityEngine;

public class TRStreamPlayer : MonoBehaviour {

	AudioSource aSource;

	public AudioClip[] musicList;

	int shuffleIndex;

	void Start () {
		aSource = transform.GetComponent<AudioSource>();
		aSource.priority = 0;
		shuffleIndex = UnityEngine.Random.Range(0, musicList.Length);
		PlayMusic();
	}
	
	void FixedUpdate () {
		if(!aSource.isPlaying)
		{
			NewShuffleIndex();
		}
	}

	public void PlayMusic()
	{
		if(!aSource.isPlaying)
		{
			aSource.clip = musicList[shuffleIndex];
			aSource.Play();
		}
	}

	public void Play()
	{
		aSource.Play();
	}

	void NewShuffleIndex()
	{
		int newIndex = UnityEngine.Random.Range(0, musicList.Length);
		// Retries recursively on a repeat; with a single clip the same track plays again.
		if (newIndex==shuffleIndex && musicList.Length > 1)
		{
			NewShuffleIndex();
			return;
		}
		shuffleIndex = newIndex;
		PlayMusic();
	}
}
