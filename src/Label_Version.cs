/*
 * Shows the "VERSION" preference saved by Global_GameData.
 */
using UnityEngine;

public class Label_Version : MonoBehaviour
{
	public UILabel Label_This_Version;
	// Use this for initialization
	void Start ()
	{
		Label_This_Version.text = "VER : " + PlayerPrefs.GetString ("VERSION");
	}
}
