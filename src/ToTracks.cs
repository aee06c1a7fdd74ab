/*
 * Each track button stores an index from 0 to 5 and calls runWithNoX, which sets the MULT
 * preference to 1 and loads the scene named at that index in trackNames.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ToTracks : MonoBehaviour
{
	public int currTrack;

	private string[] trackNames = new string[6] { "Waterfront", "Mountains", "Green_Track", "City", "DriftTrack", "tt" };

	public void track1()
	{
		currTrack = 0;
		runWithNoX();
	}

	public void track2()
	{
		currTrack = 1;
		runWithNoX();
	}

	public void track3()
	{
		currTrack = 2;
		runWithNoX();
	}

	public void track4()
	{
		currTrack = 3;
		runWithNoX();
	}

	public void track5()
	{
		currTrack = 4;
		runWithNoX();
	}

	public void track6()
	{
		currTrack = 5;
		runWithNoX();
	}

	public void runWithNoX()
	{
		PlayerPrefs.SetInt("MULT", 1);
		// currTrack is public, so a value outside 0 to 5 set elsewhere makes this index throw
		// IndexOutOfRangeException.
		SceneManager.LoadScene(trackNames[currTrack]);
	}
}
