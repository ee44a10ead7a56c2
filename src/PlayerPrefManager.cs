/*
 * Keeps settings and progress in PlayerPrefs through static methods: the sound and music flags,
 * the highest unlocked level and episode, per-level medals, a rated flag and a completed-level
 * count. Each setter calls PlayerPrefs.Save right after it writes. Getters return defaults when a
 * key is missing: both flags read as enabled, level and episode read as 1, and medals and the
 * completed count read as 0.
 */
using UnityEngine;

public class PlayerPrefManager : MonoBehaviour
{
	
	const string SENSTIVITY_CONTROL_KEY = "senstivity";
	const string MUSIC_KEY = "music";
	const string SOUND_KEY = "sound";
	const string LEVEL_KEY = "level";
	const string MAX_EP_KEY = "max_ep";
	
	public static void SetSoundEnabled(bool enabled)
	{
		int soundState = enabled ? 1 : 0;
		
		PlayerPrefs.SetInt(SOUND_KEY, soundState);
		PlayerPrefs.Save();
	}
	
	public static bool IsSoundEnabled()
	{
		// Any stored value other than 1 reads as disabled, while a missing key reads as enabled.
		return (PlayerPrefs.GetInt(SOUND_KEY, 1) == 1);
	}
	
	public static void SetMusicEnabled(bool enabled)
	{
		int musicState = enabled ? 1 : 0;
		
		PlayerPrefs.SetInt(MUSIC_KEY, musicState);
		PlayerPrefs.Save();
	}
	
	public static bool IsMusicEnabled()
	{
		return (PlayerPrefs.GetInt(MUSIC_KEY, 1) == 1);
	}
	
	public static void SetLevelNumber(int levelNumber)
	{
		// Zero or negative numbers are ignored and leave the stored level unchanged.
		if (levelNumber > 0) {
			PlayerPrefs.SetInt (LEVEL_KEY, levelNumber);
			PlayerPrefs.Save();
		}

	}

	//called when a level is compeleted
	//unlock next level, and save the level we're on 
	public static void UnlockNextLevel()
	{
		Debug.Log ("unlockNextLevel "+GetLevelNumber());
		// Unlocks only when the finished level is the highest one unlocked, so replaying an
		// earlier level does nothing; for example, finishing level 3 while 3 is stored saves 4, as
		// long as 3 is below GAME_MAX_LEVEL.
		if (Constants.CURRENT_LEVEL==GetLevelNumber() && GetLevelNumber()<Constants.GAME_MAX_LEVEL) {
			Debug.Log ("level is less than max level... unlocking next");
			PlayerPrefs.SetInt (LEVEL_KEY, Constants.CURRENT_LEVEL+1);
			PlayerPrefs.Save();
		}

	}
	
	public static int GetLevelNumber()
	{
		return (PlayerPrefs.GetInt(LEVEL_KEY, 1));
	}

	//called when last level for current episode is passed... unlocks next episode
	public static void UnlockNextEP()
	{
		if (GetMaxEP()<Constants.GAME_MAX_EP) {
			SetMaxEP(GetMaxEP()+1);
			// Level progress restarts at 1 for the newly opened episode.
			SetLevelNumber(1);
				}

	}
	
	public static void SetMaxEP(int maxEP)
	{
		PlayerPrefs.SetInt(MAX_EP_KEY, maxEP);
		PlayerPrefs.Save();
	}
	
	public static int GetMaxEP()
	{
		return (PlayerPrefs.GetInt(MAX_EP_KEY, 1));
	}

	
	public static int GetMedal(int epNum, int levelNum)
	{
		Debug.Log ("medal for "+epNum +" "+levelNum+ " is "+ PlayerPrefs.GetInt ("medal_ep"+epNum+"_level"+levelNum, 0));
		
		// The key combines both numbers, so episode 2, level 3 reads medal_ep2_level3.
		return (PlayerPrefs.GetInt ("medal_ep"+epNum+"_level"+levelNum, 0));
	}
	public static void SetMedal(int epNum, int levelNum, int medalId)
	{
		// Only a positive id higher than the stored one is saved, so a medal is never downgraded.
		if (medalId > 0 && medalId > GetMedal(epNum,levelNum)) {
			Debug.Log ("*** new medal ***");
			Debug.Log ("save medal for "+epNum +" "+levelNum+ " = "+ PlayerPrefs.GetInt ("medal_ep"+epNum+"_level"+levelNum, 0));
			PlayerPrefs.SetInt ("medal_ep"+epNum+"_level"+levelNum, medalId);
			PlayerPrefs.Save();
		}
		
		
	}
	
	public static bool HasUserRatedApplication(){
		return (PlayerPrefs.GetInt ("RATE_KEY", 0) == 1);
	}

	public static void UserHasRatedApplication(){
		PlayerPrefs.SetInt ("RATE_KEY", 1);
		PlayerPrefs.Save ();
	}

	//keeps a count of the number of levels the user has ever finished
	//levels can be completed out of order.
	public static void ReportLevelCompleted(){
		int completedSoFar = PlayerPrefManager.NumberOfLevelCompletedSoFar ();
		completedSoFar++;
		PlayerPrefs.SetInt ("Levels_Completed_Key", completedSoFar);
		PlayerPrefs.Save ();
	}

	public static int NumberOfLevelCompletedSoFar(){
		return PlayerPrefs.GetInt ("Levels_Completed_Key", 0);
	}
}
