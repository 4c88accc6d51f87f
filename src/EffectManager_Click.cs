using UnityEngine;

/// <summary>
/// Click sounds, silent while "effectoff" is 1 as the effect sounds are.
/// </summary>
public class EffectManager_Click : MonoBehaviour
{
	public static EffectManager_Click instance;

	public AudioSource[] Click_Sound;

	void Awake ()
	{
		instance = this;
	}

	public void AudioPlay_Click (int i)
	{
		if (PlayerPrefs.GetInt ("effectoff") == 0)
		{
			Click_Sound [i].Play ();
		}
	}
}
