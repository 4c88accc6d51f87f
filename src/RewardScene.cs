/*
 * Copies RewardManager's ten log entries into ten labels on Start; Escape loads BackScene.
 */
using UnityEngine;

public class RewardScene : MonoBehaviour
{
	public string BackScene;
	private string[] REWARDSTRING = new string[10];
	/// <summary>
	/// Must hold ten assigned labels, because SetUI writes indices 0 to 9.
	/// </summary>
	public UILabel[] Label_Reard = new UILabel[10];

	// Use this for initialization
	void Start ()
	{
		//초기화
		SetUI ();
	}

	void SetUI()
	{
		for(int i = 0; i < 10; i++)
		{
			REWARDSTRING[i] = RewardManager.instance.DebugText[i];

			Label_Reard[i].text = string.Empty + REWARDSTRING[i];
		}
	}




	// Update is called once per frame
	void Update ()
	{
		if (Input.GetKeyDown (KeyCode.Escape)) {
			Application.LoadLevel (BackScene);
		}
	}
	
	
	
	void Toback()
	{
		// Only hides the on-screen log; it changes no scene.
		RewardManager.instance.ShowText = false;
	}
}
