/*
 * Drives the lobby menu: one integer, Lobby_State, picks which panels are visible, and Update
 * re-applies it through SetUI every frame. Button handlers change that state, load other scenes,
 * open URLs, toggle the sound preferences, or start a cloud save or load. Nearly every handler
 * plays effect 0 first. A finished cloud load reloads the lobby after a delay, and a language
 * change reloads it at once.
 */
using UnityEngine;
using System.Collections;

public class Lobby_Script : MonoBehaviour {

	public string URL_FACEBOOK;
	public string URL_COMMU;
	public string URL_REVIEW;

	public GameObject UI_NORMAL;
	public GameObject UI_OPTION;
	public GameObject UI_GPC;	
	public GameObject UI_REVIEW;
	public GameObject UI_EXIT;
	public GameObject UI_Loading;
	public GameObject UI_R_SAVE;
	public GameObject UI_R_LOAD;
	public GameObject UI_INFOR;
	
	/// <summary>
	/// Values 0 to 8 match the SetUI cases: normal, option, GPC, review, exit, loading, save, load
	/// and info panels.
	/// </summary>
	private int Lobby_State;

	public UISprite SPRITE_BGM;
	public UISprite SPRITE_EFFECT;

	// Use this for initialization
	void Start ()
	{
		// Re-applies the saved frame rate; FrameManager.instance must already have been set by its
		// Awake.
		FrameManager.instance.SetFrame ();  
		Lobby_State = 0;

		CheckBGM ();
	}
	
	/// <summary>
	/// A stored value of 0 means on, and any other value shows off. Both sprites are refreshed, so
	/// either toggle can call this.
	/// </summary>
	void CheckBGM()
	{
		if(PlayerPrefs.GetInt("bgmoff") == 0)
		{
			SPRITE_BGM.spriteName = "BTN_ON";
		}
		else
		{
			SPRITE_BGM.spriteName = "BTN_OFF";
		}
		
		if(PlayerPrefs.GetInt("effectoff") == 0)
		{
			SPRITE_EFFECT.spriteName = "BTN_ON";
		}
		else
		{
			SPRITE_EFFECT.spriteName = "BTN_OFF";
		}
	}

	// Update is called once per frame
	void Update ()
	{

		// Escape on the main state (0) opens the exit panel (4). From 1 to 4 or 8 it returns to 0.
		// States 5, 6 and 7 are left unchanged.
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			if(Lobby_State == 0)
			{
				Lobby_State = 4;
			}
			else if(Lobby_State == 1)
			{
				Lobby_State = 0;
			}
			else if(Lobby_State == 2)
			{
				Lobby_State = 0;
			}
			else if(Lobby_State == 3)
			{
				Lobby_State = 0;
			}
			else if(Lobby_State == 4)
			{
				Lobby_State = 0;
			}
			else if(Lobby_State == 8)
			{
				Lobby_State = 0;
			}
			
		}

		// Runs every frame, so a state set by a handler shows on the next Update.
		SetUI ();
	}

	void SetUI()
	{
		// A value outside 0 to 8 matches no case and leaves every panel as it was.
		switch(Lobby_State)
		{
		case 0:
			UI_NORMAL.SetActive (true);
			UI_OPTION.SetActive (false);
			UI_GPC.SetActive (false);
			UI_REVIEW.SetActive (false);
			UI_EXIT.SetActive (false);
			UI_Loading.SetActive (false);
			UI_R_SAVE.SetActive (false);
			UI_R_LOAD.SetActive (false);
			UI_INFOR.SetActive (false);
			break;
		case 1:
			UI_NORMAL.SetActive (false);
			UI_OPTION.SetActive (true);
			UI_GPC.SetActive (false);
			UI_REVIEW.SetActive (false);
			UI_EXIT.SetActive (false);
			UI_Loading.SetActive (false);
			UI_R_SAVE.SetActive (false);
			UI_R_LOAD.SetActive (false);
			UI_INFOR.SetActive (false);
			break;
		case 2:
			UI_NORMAL.SetActive (false);
			UI_OPTION.SetActive (false);
			UI_GPC.SetActive (true);
			UI_REVIEW.SetActive (false);
			UI_EXIT.SetActive (false);
			UI_Loading.SetActive (false);
			UI_R_SAVE.SetActive (false);
			UI_R_LOAD.SetActive (false);
			UI_INFOR.SetActive (false);
			break;
		case 3:
			UI_NORMAL.SetActive (false);
			UI_OPTION.SetActive (false);
			UI_GPC.SetActive (false);
			UI_REVIEW.SetActive (true);
			UI_EXIT.SetActive (false);
			UI_Loading.SetActive (false);
			UI_INFOR.SetActive (false);
			break;
		case 4:
			UI_NORMAL.SetActive (false);
			UI_OPTION.SetActive (false);
			UI_GPC.SetActive (false);
			UI_REVIEW.SetActive (false);
			UI_EXIT.SetActive (true);
			UI_Loading.SetActive (false);
			UI_R_SAVE.SetActive (false);
			UI_R_LOAD.SetActive (false);
			UI_INFOR.SetActive (false);
			break;
		case 5:
			UI_NORMAL.SetActive (false);
			UI_OPTION.SetActive (false);
			UI_GPC.SetActive (false);
			UI_REVIEW.SetActive (false);
			UI_EXIT.SetActive (false);
			UI_Loading.SetActive (true);
			UI_R_SAVE.SetActive (false);
			UI_R_LOAD.SetActive (false);
			UI_INFOR.SetActive (false);
			break;
		case 6:
			UI_NORMAL.SetActive (false);
			UI_OPTION.SetActive (false);
			UI_GPC.SetActive (false);
			UI_REVIEW.SetActive (false);
			UI_EXIT.SetActive (false);
			UI_Loading.SetActive (false);
			UI_R_SAVE.SetActive (true);
			UI_R_LOAD.SetActive (false);
			UI_INFOR.SetActive (false);
			break;
		case 7:
			UI_NORMAL.SetActive (false);
			UI_OPTION.SetActive (false);
			UI_GPC.SetActive (false);
			UI_REVIEW.SetActive (false);
			UI_EXIT.SetActive (false);
			UI_Loading.SetActive (false);
			UI_R_SAVE.SetActive (false);
			UI_R_LOAD.SetActive (true);
			UI_INFOR.SetActive (false);
			break;
		case 8:
		
			UI_NORMAL.SetActive (false);
			UI_OPTION.SetActive (false);
			UI_GPC.SetActive (false);
			UI_REVIEW.SetActive (false);
			UI_EXIT.SetActive (false);
			UI_Loading.SetActive (false);
			UI_R_SAVE.SetActive (false);
			UI_R_LOAD.SetActive (false);
			UI_INFOR.SetActive (true);

		
			break;
		}
	}

	/// <summary>
	/// The state number comes straight from the button's argument, with no range check.
	/// </summary>
	void Btn_Lobby_(int i)
	{
		EffectManager.instance.AudioPlay (0);

		Lobby_State = i;
	}
	
	//무기실로
	void toweapon ()
	{
		
		EffectManager.instance.AudioPlay (0);
		
		// LoadLevel takes a scene name, so this name must match a scene in the build.
		Application.LoadLevel ("5_Weapon");
	}
	
	//캐릭터실로
	void tochar ()
	{

		EffectManager.instance.AudioPlay (0);
		
		Application.LoadLevel ("6_Character");
	}
	
	void toplay ()
	{
		
		EffectManager.instance.AudioPlay (0);
		
		Application.LoadLevel ("7_Select");
	}

	void tofacebook ()
	{
		EffectManager.instance.AudioPlay (0);
		
		Application.OpenURL (URL_FACEBOOK);
	}

	void tocommu ()
	{
		EffectManager.instance.AudioPlay (0);
		
		Application.OpenURL (URL_COMMU);
	}

	void toreview ()
	{
		EffectManager.instance.AudioPlay (0);
		
		Application.OpenURL (URL_REVIEW);
	}

	void tox ()
	{
		EffectManager.instance.AudioPlay (0);
		
		Lobby_State = 0;
	}

	void toexit()
	{

		// The coroutine is started by name, so this string must match the EXITAPP method.
		StartCoroutine ("EXITAPP");
	}
	
	IEnumerator EXITAPP()
	{
		
		yield return new WaitForSeconds (0.1f);

		
		Application.Quit ();
	}

	void toachieve ()
	{
		EffectManager.instance.AudioPlay (0);
		Social.ShowAchievementsUI ();
	}
	
	void toleader ()
	{
		EffectManager.instance.AudioPlay (0);
		Social.ShowLeaderboardUI ();
	}

	void BTN_BGM()
	{
		// Flips between 0 and 1; any stored value other than 0 becomes 0, so 5 turns music on.
		if(PlayerPrefs.GetInt("bgmoff") == 0)
		{
			PlayerPrefs.SetInt("bgmoff", 1);
		}
		else
		{
			PlayerPrefs.SetInt("bgmoff", 0);

		}

		CheckBGM ();
		EffectManager.instance.AudioPlay (0);
	}

	void BTN_EFFECT()
	{
		if(PlayerPrefs.GetInt("effectoff") == 0)
		{
			PlayerPrefs.SetInt("effectoff", 1);
		}
		else
		{
			PlayerPrefs.SetInt("effectoff", 0);
		}

		// Also refreshes the music sprite, which is unchanged.
		CheckBGM ();
		EffectManager.instance.AudioPlay (0);
	}

	void BTN_LANGUAGE(int i)
	{
		EffectManager.instance.AudioPlay (0);
		// The lobby is reloaded so that language-dependent labels such as Label_Tittle read the
		// new value in their Start.
		PlayerPrefs.SetInt ("Language", i);

		Application.LoadLevel ("3_Lobby");
	}

	void tomine()
	{
		EffectManager.instance.AudioPlay (0);
		Application.LoadLevel ("10_Mine");
	}

	void toupgrade()
	{
		
		EffectManager.instance.AudioPlay (0);
		Application.LoadLevel ("11_Upgrade");
	}

	void toarmor()
	{
		EffectManager.instance.AudioPlay (0);
		Application.LoadLevel ("12_Armor");
	}

	void toinfor()
	{
		EffectManager.instance.AudioPlay (0);
		Lobby_State = 8;
	}

	void to_s_save()
	{
		EffectManager.instance.AudioPlay (0);
		Lobby_State = 6;
	}

	void to_s_load()
	{
		EffectManager.instance.AudioPlay (0);
		Lobby_State = 7;
	}

	// The cloud-save service answers with saveend, loadend or loadend_error.
	void tosave()
	{
		EffectManager.instance.AudioPlay (0);
		// Sends this object's name along with the JSON that DataManager builds.
		CloudSave.Save (gameObject.name, Singleton<DataManager>.Instance.GetJson ());
	}

	void toload()
	{
		EffectManager.instance.AudioPlay (0);
		CloudSave.Load (gameObject.name);
	}

	void saveend()
	{
		EffectManager.instance.SystemMessage ("Data Save(Complete)",1);

		// A finished save returns the menu to the main state.
		Lobby_State = 0;
	}



	void loadend(string getdata_)
	{
		EffectManager.instance.SystemMessage ("Data Load(Complete)",1);
		// The message is shown before the data is applied; LoadWaitScene then reloads the lobby
		// after 1.5 seconds so the scene is rebuilt from the loaded data.
		Singleton<DataManager>.Instance.LoadData_Cloud (getdata_);

		StartCoroutine ("LoadWaitScene");
	}

	IEnumerator LoadWaitScene()
	{
		
		yield return new WaitForSeconds (1.5f);
		
		Application.LoadLevel ("3_Lobby");
	}

	void loadend_error()
	{
		// A failed load shows message type 2 and returns to the main state.
		EffectManager.instance.SystemMessage ("hasDataAvailable",2);
		Lobby_State = 0;
	}

}
