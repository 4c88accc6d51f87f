using System.Text.Json;
using UnityEngine;

/// <summary>
/// Holds the game's data, loaded from PlayerPrefs on first use (a new game's data when there is
/// none) and saved there as JSON.
/// </summary>
public class DataManager
{
	const string KEY_GAMEDATA = "GAMEDATA";
	static readonly JsonSerializerOptions Json_Options = new JsonSerializerOptions { IncludeFields = true };

	public GameData gameData;

	public DataManager ()
	{
		string json = PlayerPrefs.GetString (KEY_GAMEDATA);
		gameData = json == string.Empty ? new GameData () : JsonSerializer.Deserialize<GameData> (json, Json_Options);
	}

	/// <summary>
	/// The save in the JSON form that PlayerPrefs and the cloud keep.
	/// </summary>
	public string GetJson ()
	{
		return JsonSerializer.Serialize (gameData, Json_Options);
	}

	public void SaveData ()
	{
		PlayerPrefs.SetString (KEY_GAMEDATA, GetJson ());
		PlayerPrefs.Save ();
	}

	/// <summary>
	/// Makes a save returned by the cloud the game's data, and saves it.
	/// </summary>
	public void LoadData_Cloud (string getdata_)
	{
		gameData = JsonSerializer.Deserialize<GameData> (getdata_, Json_Options);
		SaveData ();
	}

	public void DeleteAllData_Exit ()
	{
		PlayerPrefs.DeleteAll ();
		PlayerPrefs.Save ();
		gameData = new GameData ();
		Application.Quit ();
	}
}
