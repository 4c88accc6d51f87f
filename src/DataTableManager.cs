using System.Collections.Generic;
using UnityEngine;

public class SkinData
{
	public int S_INDEX;
	public int S_STAR;
}

/// <summary>
/// The data tables shipped under Resources: the skins (index and star) and the language texts (one
/// column each for Language 1, 2 and 3). Lines starting with # are comments.
/// </summary>
public class DataTableManager : Singleton<DataTableManager>
{
	public SkinData[] refSkin;
	Dictionary<int, string[]> refLanguage = new Dictionary<int, string[]> ();

	public DataTableManager ()
	{
		List<string[]> skins = Read_Table ("Table_Skin");
		refSkin = new SkinData[skins.Count + 1];
		foreach (string[] row in skins)
		{
			int index = int.Parse (row [0]);
			refSkin [index] = new SkinData { S_INDEX = index, S_STAR = int.Parse (row [1]) };
		}

		foreach (string[] row in Read_Table ("Table_Language"))
		{
			refLanguage [int.Parse (row [0])] = row;
		}
	}

	List<string[]> Read_Table (string name)
	{
		List<string[]> rows = new List<string[]> ();
		TextAsset table = Resources.Load (name) as TextAsset;
		foreach (string line in table.text.Split ('\n'))
		{
			if (line.Trim () != string.Empty && !line.StartsWith ("#"))
			{
				rows.Add (line.TrimEnd ('\r').Split ('\t'));
			}
		}
		return rows;
	}

	/// <summary>
	/// Row index_ in the language that PlayerPrefs "Language" names; unset reads as 1.
	/// </summary>
	public string GetLanguageData (int index_)
	{
		return refLanguage [index_] [PlayerPrefs.GetInt ("Language", 1)];
	}
}
