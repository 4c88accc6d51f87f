using UnityEngine;
using System;

public class RewardOffer_Main_Cymelix : MonoBehaviour
{
	private string UserID;

	// Use this for initialization
	void Start ()
	{
		//리워드용 UserID 체크
		CheckID ();
	}

	void CheckID()
	{
		//유저 아이디 체크 무작위 아이디 생성
		if(PlayerPrefs.GetString("USERID") == string.Empty)
		{
			// Gives a number from 1 to 99999 followed by "Player", such as "4821Player"; two
			// players can get the same id.
			UserID = UnityEngine.Random.Range (1, 100000) + "Player";

			PlayerPrefs.SetString("USERID", UserID);
		}
		else
		{
			UserID = PlayerPrefs.GetString("USERID");
		}
	}

}
