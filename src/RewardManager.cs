/*
 * Keeps a rolling log of the last ten strings, newest at index 0, in DebugText. The log is saved
 * to the preferences "RM_01" to "RM_10" on every entry and read back in Start. When ShowText is
 * set, it is drawn on screen. The object survives scene loads, and other scripts reach it through
 * instance.
 */
using UnityEngine;

public class RewardManager : MonoBehaviour
{
	public static RewardManager instance;

	public bool ShowText;
	/// <summary>
	/// Ten slots; every method here indexes 0 to 9 directly.
	/// </summary>
	public string[] DebugText = new string[10];

	// Use this for initialization
	void Start ()
	{
		// Keeps the log and instance alive when Application.LoadLevel changes scenes.
		DontDestroyOnLoad (this);
		
		instance = this;

		LoadDataIn_PP ();
	}
	
	void OnGUI()
	{
		if (ShowText) {
			// Rows start 100 pixels down and are spaced 20 apart, so slot 9 sits at 280.
			GUI.Label (new Rect (50, 100, Screen.width, 20), DebugText [0]);
			GUI.Label (new Rect (50, 120, Screen.width, 20), DebugText [1]);
			GUI.Label (new Rect (50, 140, Screen.width, 20), DebugText [2]);
			GUI.Label (new Rect (50, 160, Screen.width, 20), DebugText [3]);
			GUI.Label (new Rect (50, 180, Screen.width, 20), DebugText [4]);
			GUI.Label (new Rect (50, 200, Screen.width, 20), DebugText [5]);
			GUI.Label (new Rect (50, 220, Screen.width, 20), DebugText [6]);
			GUI.Label (new Rect (50, 240, Screen.width, 20), DebugText [7]);
			GUI.Label (new Rect (50, 260, Screen.width, 20), DebugText [8]);
			GUI.Label (new Rect (50, 280, Screen.width, 20), DebugText [9]);
		}
	}

	public void GetData(string Datastring)
	{
		// Shifts from the end so that no entry is overwritten before it is copied. For example,
		// the old slot 0 moves to 1 and the old slot 9 is dropped.
		DebugText [9] = DebugText [8];
		DebugText [8] = DebugText [7];
		DebugText [7] = DebugText [6];
		DebugText [6] = DebugText [5];
		DebugText [5] = DebugText [4];
		DebugText [4] = DebugText [3];
		DebugText [3] = DebugText [2];
		DebugText [2] = DebugText [1];
		DebugText [1] = DebugText [0];
		// Each entry is prefixed with the local time in brackets.
		DebugText [0] = "("+System.DateTime.Now + ") " + Datastring;
		
		// Saved on every call, so the log survives a restart.
		SaveDataIn_PP ();
	}

	void SaveDataIn_PP()
	{
		PlayerPrefs.SetString ("RM_01", DebugText [0]);
		PlayerPrefs.SetString ("RM_02", DebugText [1]);
		PlayerPrefs.SetString ("RM_03", DebugText [2]);
		PlayerPrefs.SetString ("RM_04", DebugText [3]);
		PlayerPrefs.SetString ("RM_05", DebugText [4]);
		PlayerPrefs.SetString ("RM_06", DebugText [5]);
		PlayerPrefs.SetString ("RM_07", DebugText [6]);
		PlayerPrefs.SetString ("RM_08", DebugText [7]);
		PlayerPrefs.SetString ("RM_09", DebugText [8]);
		PlayerPrefs.SetString ("RM_10", DebugText [9]);
	}

	void LoadDataIn_PP()
	{
		// Keys that were never saved read back as GetString's default.
		DebugText [0] = PlayerPrefs.GetString ("RM_01");
		DebugText [1] = PlayerPrefs.GetString ("RM_02");
		DebugText [2] = PlayerPrefs.GetString ("RM_03");
		DebugText [3] = PlayerPrefs.GetString ("RM_04");
		DebugText [4] = PlayerPrefs.GetString ("RM_05");
		DebugText [5] = PlayerPrefs.GetString ("RM_06");
		DebugText [6] = PlayerPrefs.GetString ("RM_07");
		DebugText [7] = PlayerPrefs.GetString ("RM_08");
		DebugText [8] = PlayerPrefs.GetString ("RM_09");
		DebugText [9] = PlayerPrefs.GetString ("RM_10");
	}
}
