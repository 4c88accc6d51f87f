/*
 * Applies the frame-rate preference: "fps" 0, 1 or 2 gives 60, 45 or 30 frames per second, any
 * other value keeps 60, and the screen is kept from sleeping.
 */
using UnityEngine;

public class FrameManager : MonoBehaviour
{
	public static FrameManager instance;
	
	void Awake ()
	{
		instance = this;
		SetFrame ();
	}

	public void SetFrame()
	{


		int TargetFrame = 60;


		//60 45 30
		
		switch(PlayerPrefs.GetInt("fps"))
		{
		case 0:
			TargetFrame = 60;
			break;
		case 1:
			TargetFrame = 45;
			break;
		case 2:
			TargetFrame = 30;
			break;
		}

		
		// Unity ignores targetFrameRate while vSync is on, so vSync is turned off first.
		QualitySettings.vSyncCount = 0;
		Application.targetFrameRate = TargetFrame;
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
	}
}
