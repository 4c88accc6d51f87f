using UnityEngine;

/// <summary>
/// Effect sounds and the system messages of the lobby.
/// </summary>
public class EffectManager : MonoBehaviour
{
	public static EffectManager instance;

	public AudioSource[] Effect_Sound;
	public UILabel Label_System_Message;

	// Kind 1 is a notice, kind 2 an error.
	public Color Color_Notice = Color.white;
	public Color Color_Error = Color.red;

	void Awake ()
	{
		instance = this;
	}

	/// <summary>
	/// Plays only while effects are on: BTN_EFFECT keeps "effectoff" at 0 for on.
	/// </summary>
	public void AudioPlay (int i)
	{
		if (PlayerPrefs.GetInt ("effectoff") == 0)
		{
			Effect_Sound [i].Play ();
		}
	}

	public void SystemMessage (string text_, int kind_)
	{
		Label_System_Message.text = text_;
		Label_System_Message.color = kind_ == 2 ? Color_Error : Color_Notice;
	}

	public void SystemMessage_Skin_Mix (int index_, int star_)
	{
		SystemMessage ("Skin " + index_ + " (+" + star_ + " star)", 1);
	}

	public void SystemMessage_Skin_11x_Mix (int[] index_, int[] star_)
	{
		string text_ = string.Empty;
		for (int i = 0; i < index_.Length; i++)
		{
			text_ += (i == 0 ? string.Empty : ", ") + "Skin " + index_ [i] + " (+" + star_ [i] + " star)";
		}
		SystemMessage (text_, 1);
	}
}
