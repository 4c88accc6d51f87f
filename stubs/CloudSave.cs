// Stand-in for the platform's cloud-save service: keeps one save in CloudSave.json in the working folder
// and answers with a message to the object that asked, as its native plug-in does.
using System.IO;
using UnityEngine;

public static class CloudSave
{
	public const string FileName = "CloudSave.json";

	/// <summary>Stores the save, then answers saveend.</summary>
	public static void Save (string objectName, string data)
	{
		File.WriteAllText (FileName, data);
		GameObject.Find (objectName).SendMessage ("saveend");
	}

	/// <summary>Answers loadend with the stored save, or loadend_error when none is stored.</summary>
	public static void Load (string objectName)
	{
		if (File.Exists (FileName))
			GameObject.Find (objectName).SendMessage ("loadend", File.ReadAllText (FileName));
		else
			GameObject.Find (objectName).SendMessage ("loadend_error");
	}
}
