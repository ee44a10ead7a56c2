/*
 * Drives one AudioSource: it remembers the starting clip, loops it after a short delay, mutes by
 * clip name when the music or sound preference is off, and plays effects as one-shots on the same
 * source.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour {

	public AudioClip blastSmall;
	public AudioClip blastFinal;
	public AudioClip gun;
	public AudioClip missile;

	AudioClip gameplay;
	public AudioClip missionComplete;
	public AudioClip missionFail;
	public AudioClip lowTime;
	float soundLength = 0.0f;

	void Start () {
		// The starting clip is kept so switchToGameplaySound can bring it back after lowTimeSound
		// replaces it.
		gameplay = audio.clip;
		UnmuteSound ();
	}

	void Update () {
		// Scaled by 1.1, so at 60 fps (about 0.0183 per frame) the 0.1 threshold is passed on the
		// sixth frame.
		soundLength +=  Time.deltaTime*1.1f;

		if (soundLength >= 0.1f) {
			if(!audio.isPlaying)
			{
				audio.loop = true;
				audio.Play();
			}
		}

		// Update only ever mutes; the source is unmuted only in Start or through UnmuteSound.
		if (!PlayerPrefManager.IsMusicEnabled ()) {
			if (audio.clip.name == "menus" || audio.clip.name == "gameplay"){
				muteSound();
			} 
		}
		if(!PlayerPrefManager.IsSoundEnabled())
		{
			if(audio.clip.name == "ship" || audio.clip.name == "gun" || audio.clip.name == "missile" || audio.clip.name == "blast_small" || audio.clip.name == "blast_final")
			{
				muteSound ();
			}
		}
	}

	public void muteSound()
	{
		audio.mute = true;
	}

	public void UnmuteSound()
	{
		audio.mute = false;
	}

	public void crashShipSound()
	{
		audio.PlayOneShot (blastFinal);
	}

	public void hitShipSound()
	{
		audio.PlayOneShot (blastSmall);
	}

	public void gunFireSound()
	{
		audio.PlayOneShot (gun);
	}

	public void missileFireSound()
	{
		audio.PlayOneShot (missile);
	}

	public void missionCompleteSound()
	{
		audio.PlayOneShot (missionComplete);
	}

	public void missionFailSound()
	{
		audio.PlayOneShot (missionFail);
	}

	public void lowTimeSound()
	{
		audio.Pause ();
		audio.clip = lowTime;
		audio.Play ();
	}

	public void switchToGameplaySound()
	{
		if(gameplay)
		{
			audio.Pause();
		}
		audio.clip = gameplay;
		audio.Play ();
	}
}
