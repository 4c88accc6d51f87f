/*
 * Publishes the inspector-set Version under the "VERSION" preference in Awake, where Label_Version
 * reads it; SetData has no body.
 */
using UnityEngine;
using System;

public class Global_GameData : MonoBehaviour
{
	public static Global_GameData instance;

	public string Version;

	public string APPID = "com.cymelix.MergeMonster";
	public string URL_FACEBOOK;
	public string URL_NAVER;
	public string URL_REVIEW;
	public string URL_REVIEW_Ios;
	public string URL_MOREGAMES;

	// Use this for initialization
	void Awake ()
	{
		instance = this;

		PlayerPrefs.SetString ("VERSION", Version);
		
		SetData ();
	}

	void SetData()
	{
	}
}
