using UnityEngine;

/// <summary>
/// The lobby's values and their saving, the skin-fusion panel, the level and the merge board.
/// </summary>
public partial class GameScript_Lobby_MMS : MonoBehaviour
{
	public double GOLD;
	public double RUBY;
	public double SOULSTONE;
	public int GEM;
	public int MILEAGE;
	public int Ticket_FastMove;
	public int NOW_STAGE;
	public int LV;
	public int EXP;
	public double[] Elemental_Stone;
	public double[] Cristal;
	public int[] RARE_EGG;
	public int[] GIFT;

	// Skin-fusion panel: the star tab shown (0 for one star) and the chosen skins.
	public GameObject UI_SKIN_MIX;
	public UILabel Label_Skin_Mix;
	public int State_UI_SKIN_2_star;
	public int[] Index_Skin_Mix_4x_Array = new int[4];
	public int[] Index_Skin_Mix_44x_Array = new int[44];
	public bool Can_Mix_Skin_4x;
	public bool Can_Mix_Skin_44x;

	// Merge board: 0 is an empty slot, else the monster's index.
	public int[] Index_MM_Normal = new int[50];
	public GameObject[] OB_MM_Normal_Merge = new GameObject[50];
	public bool isClick;

	public UISprite[] TEAM_SPRITE_MERGEMON_CLOSE;
	public UISprite[] TEAM_SPRITE_FLAME_CLOSE;
	public UISprite[] TEAM_SPRITE_FLAME_ROUND_CLOSE;

	void Start ()
	{
		GameData data = Singleton<DataManager>.Instance.gameData;
		GOLD = data.GOLD;
		RUBY = data.RUBY;
		SOULSTONE = data.SOULSTONE;
		GEM = data.GEM;
		MILEAGE = data.MILEAGE;
		Ticket_FastMove = data.Ticket_FastMove;
		NOW_STAGE = data.NOW_STAGE;
		LV = data.LV;
		EXP = data.EXP;
		Elemental_Stone = (double[])data.Elemental_Stone.Clone ();
		Cristal = (double[])data.Cristal.Clone ();
		RARE_EGG = (int[])data.RARE_EGG.Clone ();
		GIFT = (int[])data.GIFT.Clone ();

		Check_Changed_Monster ();
	}

	public void PlayerData_Save ()
	{
		GameData data = Singleton<DataManager>.Instance.gameData;
		data.GOLD = GOLD;
		data.RUBY = RUBY;
		data.SOULSTONE = SOULSTONE;
		data.GEM = GEM;
		data.MILEAGE = MILEAGE;
		data.Ticket_FastMove = Ticket_FastMove;
		data.NOW_STAGE = NOW_STAGE;
		data.LV = LV;
		data.EXP = EXP;
		data.Elemental_Stone = (double[])Elemental_Stone.Clone ();
		data.Cristal = (double[])Cristal.Clone ();
		data.RARE_EGG = (int[])RARE_EGG.Clone ();
		data.GIFT = (int[])GIFT.Clone ();

		Singleton<DataManager>.Instance.SaveData ();
	}

	/// <summary>
	/// Each level needs LV x 100 experience; the rest is kept toward the next.
	/// </summary>
	public void GetExp (int exp_)
	{
		EXP += exp_;
		while (EXP >= LV * 100) {
			EXP -= LV * 100;
			LV++;
		}
	}

	/// <summary>
	/// A star tab of the skin-fusion panel opens it on that star and empties the choice.
	/// </summary>
	void toskin_star (int star_tab_)
	{
		UI_SKIN_MIX.SetActive (true);
		State_UI_SKIN_2_star = star_tab_;
		toreset_skin_mix ();
		EffectManager_Click.instance.AudioPlay_Click (0);
	}

	/// <summary>
	/// A skin button puts one copy of that skin into the next free slot of the four-to-one fusion,
	/// only for a skin of the tab's star with a copy not placed yet.
	/// </summary>
	void toskin_choice (int index_)
	{
		int placed = 0;
		int free_slot = -1;
		for (int i = 0; i < 4; i++) {
			if (Index_Skin_Mix_4x_Array [i] == index_) {
				placed++;
			}
			if (Index_Skin_Mix_4x_Array [i] == 0 && free_slot < 0) {
				free_slot = i;
			}
		}

		if (free_slot >= 0 && DataTableManager.Instance.refSkin [index_].S_STAR == State_UI_SKIN_2_star + 1
			&& Singleton<DataManager>.Instance.gameData.Trainer_Have [index_] > placed) {
			Index_Skin_Mix_4x_Array [free_slot] = index_;
			Can_Mix_Skin_4x = free_slot == 3;
			SetUI_Skin_Mix ();
			EffectManager_Click.instance.AudioPlay_Click (0);
		}
	}

	void SetUI_Skin_Mix ()
	{
		Label_Skin_Mix.text = "Star " + (State_UI_SKIN_2_star + 1) + " : " + string.Join (", ", Index_Skin_Mix_4x_Array)
			+ (Can_Mix_Skin_4x ? " / 4x ready" : string.Empty) + (Can_Mix_Skin_44x ? " / 44x ready" : string.Empty);
	}

	void CloseUI ()
	{
		UI_SKIN_MIX.SetActive (false);
	}

	void toreset_skin_mix ()
	{
		System.Array.Clear (Index_Skin_Mix_4x_Array);
		System.Array.Clear (Index_Skin_Mix_44x_Array);
		Can_Mix_Skin_4x = false;
		Can_Mix_Skin_44x = false;
		SetUI_Skin_Mix ();
	}

	/// <summary>
	/// Puts a new monster 1 into the first empty slot; a full board stays as it is.
	/// </summary>
	void Btn_Make_Merge_Mon ()
	{
		for (int i = 0; i < 50; i++) {
			if (Index_MM_Normal [i] == 0) {
				Index_MM_Normal [i] = 1;
				return;
			}
		}
	}
}
