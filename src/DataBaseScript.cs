using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The game's rules that read the tables: merge monster range and skin fusion chances.
/// </summary>
public class DataBaseScript : MonoBehaviour
{
	public static DataBaseScript instance;

	public int MAX_MERGEMON_INDEX = 99;

	// Chance in percent that a fusion wins one extra star.
	public int SKIN_MIX_SUCCESS_PERCENT = 10;

	void Awake ()
	{
		instance = this;
	}

	/// <summary>
	/// Extra stars that a fusion of that star wins: 1 by a small chance, else 0, and always 0 when
	/// no skin of star + 1 exists.
	/// </summary>
	public int Get_Skin_Mix_Success (int star_)
	{
		if (Get_Skins_By_Star (star_ + 1).Count == 0)
		{
			return 0;
		}
		return Random.Range (0, 100) < SKIN_MIX_SUCCESS_PERCENT ? 1 : 0;
	}

	/// <summary>
	/// A random skin of that star.
	/// </summary>
	public int Get_Index_Skin_By_Star (int star_)
	{
		List<int> skins = Get_Skins_By_Star (star_);
		return skins [Random.Range (0, skins.Count)];
	}

	List<int> Get_Skins_By_Star (int star_)
	{
		List<int> skins = new List<int> ();
		foreach (SkinData skin in DataTableManager.Instance.refSkin)
		{
			if (skin != null && skin.S_STAR == star_)
			{
				skins.Add (skin.S_INDEX);
			}
		}
		return skins;
	}
}
