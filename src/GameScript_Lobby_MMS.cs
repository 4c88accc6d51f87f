/*
 * Fuses trainer skins of the selected star into higher-star skins, grants fixed bulk amounts of
 * resources, wraps each currency in read, add and subtract methods, and drives automatic merging
 * of normal monsters. Owned skins live in two parallel arrays in the shared game data: the first
 * copy of a skin only sets Trainer_Bool, and later copies raise Trainer_Have, which is the only
 * count fusion consumes. The 44-skin fusion has two steps: to_into_skinmix_44x gathers materials
 * and sets Can_Mix_Skin_44x, then tomix_skin_44x spends them, rolls results through
 * DataBaseScript, saves and resets the panel. Auto merge scans the 50 Index_MM_Normal slots for a
 * monster type held at least twice and messages the first slot holding it.
 */
using UnityEngine;


using AdUnion;
using JsonFx.Json;

public partial class GameScript_Lobby_MMS : MonoBehaviour
{
	/// <summary>
	/// Fuses the four skins recorded in Index_Skin_Mix_4x_Array into one, but only when
	/// Can_Mix_Skin_4x is already set; otherwise nothing happens.
	/// </summary>
	private void tomix_skin ()
	{
		if (Can_Mix_Skin_4x) {
			// The fused result starts at the star of the skins put in, the tab's star (tabs count
			// from 0). Get_Skin_Mix_Success may raise it further.
			int next_star = State_UI_SKIN_2_star + 1;

			// Each slot costs one spare copy, so if two slots hold the same skin index, that skin
			// loses two copies.
			Singleton<DataManager>.Instance.gameData.Trainer_Have[Index_Skin_Mix_4x_Array[0]]--;
			Singleton<DataManager>.Instance.gameData.Trainer_Have[Index_Skin_Mix_4x_Array[1]]--;
			Singleton<DataManager>.Instance.gameData.Trainer_Have[Index_Skin_Mix_4x_Array[2]]--;
			Singleton<DataManager>.Instance.gameData.Trainer_Have[Index_Skin_Mix_4x_Array[3]]--;

			// The roll returns a star bonus added to next_star, and that total is turned into a
			// concrete skin index; e.g. tab 1 gives next_star 2, and a bonus of 1 asks for a
			// star-3 skin.
			int success_star = DataBaseScript.instance.Get_Skin_Mix_Success (next_star);
			int success_index = DataBaseScript.instance.Get_Index_Skin_By_Star (next_star + success_star);

			// A skin not yet owned is only unlocked; one already owned gains a spare copy that
			// later fusions can use.
			if (Singleton<DataManager>.Instance.gameData.Trainer_Bool [success_index]) {
				Singleton<DataManager>.Instance.gameData.Trainer_Have [success_index]++;
			} else {
				Singleton<DataManager>.Instance.gameData.Trainer_Bool [success_index] = true;
			}

			// Inventory changes are saved before the result message appears, and toreset_skin_mix
			// then clears the selection.
			PlayerData_Save ();
			CloseUI ();
			EffectManager.instance.SystemMessage_Skin_Mix (success_index, success_star);
			toreset_skin_mix ();
			EffectManager_Click.instance.AudioPlay_Click (0);
		}
	}

	/// <summary>
	/// Collects 44 spare copies of skins whose star equals next_star, and enables the fusion only
	/// if all 44 slots get filled.
	/// </summary>
	void to_into_skinmix_44x ()
	{
		int next_star = State_UI_SKIN_2_star + 1;

		for (int i = 0; i < Index_Skin_Mix_44x_Array.Length; i++) {
			// Zero marks an empty slot, which is why the scan starts at skin index 1, so index 0
			// is never taken as a material.
			Index_Skin_Mix_44x_Array [i] = 0;
		}

		Can_Mix_Skin_44x = true;

		int skin_store_data = 0;
		for (int i = 1; i < Singleton<DataManager>.Instance.gameData.Trainer_Have.Length; i++) {
			if (Singleton<DataManager>.Instance.gameData.Trainer_Have [i] > 0) {
				// A skin with three spare copies fills three consecutive slots, so the same index
				// may appear many times.
				for (int j = 0; j < Singleton<DataManager>.Instance.gameData.Trainer_Have [i]; j++) {
					int star = DataTableManager.Instance.refSkin [i].S_STAR;
					// After 44 slots are filled the loops keep running, but further copies are not
					// stored.
					if (next_star == star && skin_store_data < 44) {
						Index_Skin_Mix_44x_Array [skin_store_data] = i;
						skin_store_data++;
					}
				}
			}
		}

		// Any slot still 0 means fewer than 44 spare copies exist; e.g. 40 copies leave slots 40
		// to 43 empty and the fusion disabled.
		for (int i = 0; i < 44; i++) {
			if (Index_Skin_Mix_44x_Array [i] == 0) {
				Can_Mix_Skin_44x = false;
			}
		}

		SetUI_Skin_Mix ();
		EffectManager_Click.instance.AudioPlay_Click (0);
	}

	/// <summary>
	/// Spends the 44 gathered copies and makes 11 rolls, four materials per result, each rolled and
	/// granted the same way as in tomix_skin.
	/// </summary>
	private void tomix_skin_44x ()
	{
		if (Can_Mix_Skin_44x) {
			int next_star = State_UI_SKIN_2_star + 1;

			int[] success_index_array = new int[11];
			int[] success_star_array = new int[11];

			// All materials are removed before the first roll, so a skin won in this fusion is
			// never spent as one of its materials.
			for (int i = 0; i < 44; i++) {
				Singleton<DataManager>.Instance.gameData.Trainer_Have [Index_Skin_Mix_44x_Array [i]]--;
			}

			for (int j = 0; j < 11; j++) {
				int success_star = DataBaseScript.instance.Get_Skin_Mix_Success (next_star);
				int success_index = DataBaseScript.instance.Get_Index_Skin_By_Star (next_star + success_star);

				if (Singleton<DataManager>.Instance.gameData.Trainer_Bool [success_index]) {
					Singleton<DataManager>.Instance.gameData.Trainer_Have [success_index]++;
				} else {
					Singleton<DataManager>.Instance.gameData.Trainer_Bool [success_index] = true;
				}

				// Each roll's skin and star bonus are kept so the summary message can show all 11
				// results.
				success_index_array [j] = success_index;
				success_star_array [j] = success_star;
			}

			PlayerData_Save ();
			CloseUI ();
			EffectManager.instance.SystemMessage_Skin_11x_Mix (success_index_array, success_star_array);
			toreset_skin_mix ();
			EffectManager_Click.instance.AudioPlay_Click (0);
		}
	}

	/// <summary>
	/// Sets the stage to 100, saves, and quits the application right after the save.
	/// </summary>
	void GoStage_100()
	{
		NOW_STAGE = 100;
		PlayerData_Save ();
		Application.Quit ();
	}

	void totest_lvup()
	{
		GetExp (100000);
	}

	/// <summary>
	/// Unlocks every merge monster from index 1 to MAX_MERGEMON_INDEX inclusive at grade 1, without
	/// saving.
	/// </summary>
	void totest_monster()
	{
		for (int i = 1; i < DataBaseScript.instance.MAX_MERGEMON_INDEX+1; i++) {
			Singleton<DataManager>.Instance.gameData.MergeMon_Bool [i] = true;
			Singleton<DataManager>.Instance.gameData.MergeMon_Grade [i] = 1;
		}
	}

	void totest_skin()
	{
		// Skins 1 to 49 are unlocked and each gains one spare copy; nothing is saved here.
		for (int i = 1; i < 50; i++) {
			Singleton<DataManager>.Instance.gameData.Trainer_Bool [i] = true;
			Singleton<DataManager>.Instance.gameData.Trainer_Have [i]++;
		}
	}

	void totest_reset_all_data()
	{
		Singleton<DataManager>.Instance.DeleteAllData_Exit ();
	}

	void totest_gold()
	{
		GOLD += 1000000;
		PlayerData_Save ();
	}

	/// <summary>
	/// Only crystal slots 2 to 5 are raised, and nothing is saved.
	/// </summary>
	void tocristal()
	{
		Cristal [2] += 1000;
		Cristal [3] += 1000;
		Cristal [4] += 1000;
		Cristal [5] += 1000;
	}

	void tomileage()
	{
		MILEAGE += 10000;
	}

	void totest_gem()
	{
		GEM += 10000;
		RUBY += 100000;
		Elemental_Stone [1] += 1000;
		Elemental_Stone [2] += 1000;
		Elemental_Stone [3] += 1000;
		Elemental_Stone [4] += 1000;
		Elemental_Stone [5] += 1000;

		// Each merge monster from index 12 to MAX_MERGEMON_INDEX gains one owned copy.
		for (int i = 12; i < DataBaseScript.instance.MAX_MERGEMON_INDEX+1; i++) {
			Singleton<DataManager>.Instance.gameData.MergeMon_Have [i] += 1;
		}

		SOULSTONE += 1000;
		PlayerData_Save ();
	}

	void totest_rune()
	{
		// Writes fixed rune indices into slots 1 to 5 of each rune inventory type, and also 6 and
		// 7 for type 4, overwriting whatever those slots held.
		Singleton<DataManager>.Instance.gameData.Inven_Rune_Index_Type_1 [1] = 1;
		Singleton<DataManager>.Instance.gameData.Inven_Rune_Index_Type_1 [2] = 2;
		Singleton<DataManager>.Instance.gameData.Inven_Rune_Index_Type_1 [3] = 3;
		Singleton<DataManager>.Instance.gameData.Inven_Rune_Index_Type_1 [4] = 4;
		Singleton<DataManager>.Instance.gameData.Inven_Rune_Index_Type_1 [5] = 5;

		Singleton<DataManager>.Instance.gameData.Inven_Rune_Index_Type_2 [1] = 31;
		Singleton<DataManager>.Instance.gameData.Inven_Rune_Index_Type_2 [2] = 32;
		Singleton<DataManager>.Instance.gameData.Inven_Rune_Index_Type_2 [3] = 33;
		Singleton<DataManager>.Instance.gameData.Inven_Rune_Index_Type_2 [4] = 34;
		Singleton<DataManager>.Instance.gameData.Inven_Rune_Index_Type_2 [5] = 35;

		Singleton<DataManager>.Instance.gameData.Inven_Rune_Index_Type_3 [1] = 61;
		Singleton<DataManager>.Instance.gameData.Inven_Rune_Index_Type_3 [2] = 62;
		Singleton<DataManager>.Instance.gameData.Inven_Rune_Index_Type_3 [3] = 63;
		Singleton<DataManager>.Instance.gameData.Inven_Rune_Index_Type_3 [4] = 64;
		Singleton<DataManager>.Instance.gameData.Inven_Rune_Index_Type_3 [5] = 65;

		Singleton<DataManager>.Instance.gameData.Inven_Rune_Index_Type_4 [1] = 91;
		Singleton<DataManager>.Instance.gameData.Inven_Rune_Index_Type_4 [2] = 92;
		Singleton<DataManager>.Instance.gameData.Inven_Rune_Index_Type_4 [3] = 93;
		Singleton<DataManager>.Instance.gameData.Inven_Rune_Index_Type_4 [4] = 94;
		Singleton<DataManager>.Instance.gameData.Inven_Rune_Index_Type_4 [5] = 95;
		Singleton<DataManager>.Instance.gameData.Inven_Rune_Index_Type_4 [6] = 140;
		Singleton<DataManager>.Instance.gameData.Inven_Rune_Index_Type_4 [7] = 145;

		PlayerData_Save ();
	}

	/// <summary>
	/// Greys the monster, frame and round-frame sprites of one slot, and enables the monster sprite
	/// so it shows even if it was hidden.
	/// </summary>
	public void togray_screen_Monster (int egg_numb_)
	{
		TEAM_SPRITE_MERGEMON_CLOSE [egg_numb_].enabled = true;
		TEAM_SPRITE_MERGEMON_CLOSE [egg_numb_].color = Color.gray;

		TEAM_SPRITE_FLAME_CLOSE [egg_numb_].color = Color.gray;
		TEAM_SPRITE_FLAME_ROUND_CLOSE [egg_numb_].color = Color.gray;
	}

	public void Check_Changed_Monster ()
	{
		// The flag set by Changed_Monster persists in PlayerPrefs, so the message is shown once on
		// a later check and then the flag is cleared.
		if (PlayerPrefs.GetInt ("change_mon") == 1) {
			UIEF_W_Script.instance.TextUP (DataTableManager.Instance.GetLanguageData (570), Color.green);
			PlayerPrefs.SetInt ("change_mon", 0);
		}
	}

	public void Changed_Monster ()
	{
		PlayerPrefs.SetInt ("change_mon", 1);
	}

	///////////////////////////////////////////////////////////
	//       현재 재화 상황 알아내기(같은 재화는 함수 하나로 통일한다.)
	/////////////////////////////////////////////////////////
	public int Now_Gem()
	{
		return GEM;
	}

	/// <summary>
	/// None of these add or subtract methods checks bounds or saves, so Minus_Gem(50) with GEM at
	/// 30 leaves -20, and callers call PlayerData_Save themselves.
	/// </summary>
	public void Plus_Gem(int plusgem_)
	{
		GEM = GEM + plusgem_;
	}

	public void Minus_Gem(int minusgem_)
	{
		GEM = GEM - minusgem_;
	}

	public double Now_Gold()
	{
		return GOLD;
	}

	public void Plus_Gold(double plusgold_)
	{
		GOLD = GOLD + plusgold_;
	}

	public void Minus_Gold(double minusgold_)
	{
		GOLD = GOLD - minusgold_;
	}

	public int Now_Mileage()
	{
		return MILEAGE;
	}

	public void Plus_Mileage(int plusmile_)
	{
		MILEAGE = MILEAGE + plusmile_;
	}

	public void Minus_Mileage(int minusmile_)
	{
		MILEAGE = MILEAGE - minusmile_;
	}

	public double Now_Soulstone()
	{
		return SOULSTONE;
	}

	public void Plus_Soulstone(double plusss_)
	{
		SOULSTONE = SOULSTONE + plusss_;
	}

	public void Minus_Soulstone(double minusss_)
	{
		SOULSTONE = SOULSTONE - minusss_;
	}


	public double Now_Ruby()
	{
		return RUBY;
	}

	public void Plus_Ruby(double plusruby_)
	{
		RUBY = RUBY + plusruby_;
	}

	public void Minus_Ruby(double minusruby_)
	{
		RUBY = RUBY - minusruby_;
	}

	/// <summary>
	/// Indexed currencies use the given slot directly, and an index outside the array throws.
	/// </summary>
	public double Now_Ele_Stone(int index_)
	{
		return Elemental_Stone [index_];
	}

	public void Plus_Ele_Stone(int index_, double plusss_)
	{
		Elemental_Stone [index_] = Elemental_Stone [index_] + plusss_;
	}

	public void Minus_Ele_Stone(int index_,double minusss_)
	{
		Elemental_Stone [index_] = Elemental_Stone [index_] - minusss_;
	}

	public double Now_Cristal(int index_)
	{
		return Cristal [index_];
	}

	public void Plus_Cristal(int index_, double pluscristal_)
	{
		Cristal [index_] = Cristal [index_] + pluscristal_;
	}

	public void Minus_Cristal(int index_,double minuscristal_)
	{
		Cristal [index_] = Cristal [index_] - minuscristal_;
	}

    public int Now_Rareegg(int index_)
    {
        return RARE_EGG[index_];
    }

    public void Plus_Rareegg(int index_, int plusegg_)
    {
        RARE_EGG[index_] = RARE_EGG[index_] + plusegg_;
    }

    public void Minus_Rareegg(int index_, int minusegg_)
    {
        RARE_EGG[index_] = RARE_EGG[index_] - minusegg_;
    }

    public int Now_Gift(int index_)
    {
        return GIFT[index_];
    }

    public void Plus_Gift(int index_, int plusgift_)
    {
        GIFT[index_] = GIFT[index_] + plusgift_;
    }

    public void Minus_Gift(int index_, int minusgift_)
    {
        GIFT[index_] = GIFT[index_] - minusgift_;
    }

	public int Now_Ticket_Fast()
	{
		return Ticket_FastMove;
	}

	public void Plus_Ticket_Fast(int plusticket_)
	{
		Ticket_FastMove = Ticket_FastMove + plusticket_;
	}

	public void Minus_Ticket_Fast(int minusticket_)
	{
		Ticket_FastMove = Ticket_FastMove - minusticket_;
	}


	public int Now_in_Stage()
	{
		//현재 머무르고있는 스테이지
		return NOW_STAGE;
	}

	/// <summary>
	/// Sets the stage outright, whereas Plus_Stage and Minus_Stage shift it relative to the current
	/// value.
	/// </summary>
	public void Now_Set_Stage(int setstage)
	{
		NOW_STAGE = setstage;
	}

	public void Plus_Stage(int plusstage_)
	{
		NOW_STAGE = NOW_STAGE + plusstage_;
	}

	public void Minus_Stage(int minusstage_)
	{
		NOW_STAGE = NOW_STAGE - minusstage_;
	}

	public int Now_Lv()
	{
		return LV;
	}

	public void toauto_make()
	{
		Btn_Make_Merge_Mon ();
	}

	public void toauto_mix()
	{
		Check_Merge_Auto ();
	}

	void Check_Merge_Auto()
	{
		//자동 조합
		if (!isClick && Check_Can_Auto_Merge ()) {
			// Reached only when no click is in progress and some type from 1 to 8 is held twice;
			// the chosen slot's object gets a Merge_Auto message, and no error is raised if it has
			// no handler.
			int Get_Index = Get_Check_2_Have_Auto_Merge_Array_Index ();
			OB_MM_Normal_Merge [Get_Index].SendMessage ("Merge_Auto", SendMessageOptions.DontRequireReceiver);
		}
	}

	public int Get_Check_2_Have_Auto_Merge_Array_Index()
	{
		//2개 이상 가지고있는 배열넘버 리턴
		int get_index = 0;
		bool found = false;

		int search_index = Search_Index_Normal ();
		// Keeps the first slot holding that type; if no slot matches, slot 0 is returned.
		for (int j = 0; j < 50; j++) {
			if (Index_MM_Normal [j] == search_index && found == false) {
				found = true;
				get_index = j;
			}
		}
		return get_index;
	}

	public int Search_Index_Normal()
	{
		//2개 이상 가진 첫 번째 몬스터 인덱스
		int index_ = 0;
		bool found = false;
		// Checks types 1 to 9 and returns the lowest one held at least twice, or 0 if none is.
		for (int i = 1; i < 10; i++) {
			if (Get_Have_Normal_MM_Numb (i) >= 2) {
				if (found == false) {
					found = true;
					index_ = i;
				}
			}
		}
		return index_;
	}

	bool Check_Can_Auto_Merge()
	{
		//가지고 있는 재료중 2개 이상있다면 조합 가능
		bool ischeck = false;
		// Only types 1 to 8 are checked here.
		for (int i = 1; i < 9; i++) {
			if (Get_Have_Normal_MM_Numb(i) >= 2)
			{
				ischeck = true;
			}
		}	
		return ischeck;
	}

	public int Get_Have_Normal_MM_Numb(int index_)
	{
		//그 인덱스몬스터 갯수
		int numb = 0;
		// Counts how many of the 50 board slots hold this type; e.g. three slots of type 4 give 3.
		for (int i = 0; i < 50; i++) {
			if (Index_MM_Normal [i] == index_) {
				numb++;
			}
		}
		return numb;
	}
}
