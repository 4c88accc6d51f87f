/*
 * Drives the lobby the way a player would. Each command is a typed line passed to Host.Command and
 * followed by Host.Frame, so Update, OnGUI and any level load asked for in between all run before
 * the next assertion. Helpers fetch a component from the newest active object of a name, the
 * active UI_ panels, and the system-message label on EffectManager. Saved state is checked by
 * building a fresh DataManager, which reads the JSON back from PlayerPrefs instead of using the
 * shared singleton. Tests run one at a time because the object list, PlayerPrefs, the singletons
 * and the console writer are all static.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>
/// Each test starts a new game: no PlayerPrefs and no cloud save, the lobby built by the host and
/// one frame run. Commands are the host's typed lines, each followed by a frame.
/// </summary>
public class LobbyTests
{
	/// <summary>
	/// Collects everything printed (sounds played, LoadLevel, OpenURL, script errors) so tests can
	/// assert on it; xUnit builds a new instance, and so a new writer, for each test.
	/// </summary>
	readonly StringWriter output = new StringWriter ();

	public LobbyTests ()
	{
		// DeleteAllData_Exit empties PlayerPrefs and gives the singleton a new GameData, but it
		// also calls Application.Quit; the next line clears the flag that sets, so a test sees
		// only its own quit.
		Singleton<DataManager>.Instance.DeleteAllData_Exit ();
		Application.isQuitting = false;
		// With no cloud file, a cloud load answers loadend_error, which the empty-load test relies
		// on.
		File.Delete (CloudSave.FileName);
		// Redirected before the lobby loads, so its start-up prints are captured too.
		Console.SetOut (output);
		// Clearing the whole list also drops objects kept by DontDestroyOnLoad, so
		// GameObject.Find, which returns the newest match, cannot reach a script left over from
		// the previous test.
		GameObject.all.Clear ();
		Host.LoadScene ("3_Lobby");
		Host.Frame ();
	}

	/// <summary>
	/// A LoadLevel asked for by a command takes effect in the frame that follows it, after that
	/// frame's Update and OnGUI.
	/// </summary>
	static void Run (params string[] lines)
	{
		foreach (string line in lines) {
			Host.Command (line);
			Host.Frame ();
		}
	}

	/// <summary>
	/// Takes the first component of type T on the newest active object of that name; it fails with
	/// a null reference when no active object has the name.
	/// </summary>
	static T Get<T> (string name) where T : Component
	{
		return (T)GameObject.Find (name).components.Find (c => c is T);
	}

	/// <summary>
	/// Looked up on every use because each scene load builds a new GameScript_Lobby_MMS; a cached
	/// reference would point at the dropped one.
	/// </summary>
	static GameScript_Lobby_MMS Lobby { get { return Get<GameScript_Lobby_MMS> ("GameScript_Lobby_MMS"); } }
	/// <summary>
	/// The in-memory save that the scripts edit directly; only new DataManager () shows what
	/// reached PlayerPrefs.
	/// </summary>
	static GameData Data { get { return Singleton<DataManager>.Instance.gameData; } }
	/// <summary>
	/// The host adds the system-message UILabel to the EffectManager object itself.
	/// </summary>
	static string Message { get { return Get<UILabel> ("EffectManager").text; } }

	/// <summary>
	/// Joined in creation order, so "UI_NORMAL" alone means the main panel is the only open UI_
	/// object, UI_SKIN_MIX included.
	/// </summary>
	static string Panel ()
	{
		return string.Join (",", GameObject.all.Where (go => go.activeSelf && go.name.StartsWith ("UI_")).Select (go => go.name));
	}

	[Fact]
	public void Frame_rate_follows_fps_with_vsync_off_and_no_sleep ()
	{
		// Both are first set to other values, so the assertions below prove that loading the lobby
		// sets them.
		QualitySettings.vSyncCount = 1;
		Screen.sleepTimeout = 0;
		// fps settings 1, 2 and 3 expect 45, 30 and 60 frames, each applied by a fresh scene load.
		foreach ((int fps, int rate) in new[] { (1, 45), (2, 30), (3, 60) }) {
			PlayerPrefs.SetInt ("fps", fps);
			Host.LoadScene ("3_Lobby");
			Assert.Equal (rate, Application.targetFrameRate);
		}
		Assert.Equal (0, QualitySettings.vSyncCount);
		Assert.Equal (SleepTimeout.NeverSleep, Screen.sleepTimeout);
	}

	[Fact]
	public void Version_label_reads_the_scene_version ()
	{
		// The host sets Global_GameData.Version to "1.0.0"; the label adds the "VER : " prefix.
		Assert.Equal ("VER : 1.0.0", Get<UILabel> ("Label_Version").text);
	}

	[Fact]
	public void Title_is_text_587_in_languages_1_to_3_and_empty_otherwise ()
	{
		// A new game stores no Language pref, and the title stays empty even though
		// GetLanguageData reads an unset pref as column 1, as the next assertion shows.
		Assert.Equal (string.Empty, Get<UILabel> ("Label_Tittle").text);
		Assert.Equal ("몬스터 로비", DataTableManager.Instance.GetLanguageData (587));
		string[] titles = { "몬스터 로비", "Monster Lobby", "モンスターロビー" };
		for (int language = 1; language <= 3; language++) {
			PlayerPrefs.SetInt ("Language", language);
			Host.LoadScene ("3_Lobby");
			Assert.Equal (titles [language - 1], Get<UILabel> ("Label_Tittle").text);
		}
	}

	[Fact]
	public void Reward_log_keeps_ten_newest_first_draws_them_and_outlasts_a_restart ()
	{
		// Eleven entries go in but only ten are kept, newest first, so "reward no 1" drops out and
		// "reward no 2" ends at index 9.
		for (int i = 1; i <= 11; i++)
			Run ("RewardManager GetData reward no " + i);
		Assert.EndsWith (") reward no 11", RewardManager.instance.DebugText [0]);
		Assert.EndsWith (") reward no 2", RewardManager.instance.DebugText [9]);
		// Index 9 is kept under the key RM_10.
		Assert.Equal (RewardManager.instance.DebugText [9], PlayerPrefs.GetString ("RM_10"));
		Assert.EndsWith ("reward no 11", GUI.drawn [0]);

		// Dropping every object, the kept RewardManager included, makes the new one read the log
		// back from PlayerPrefs.
		GameObject.all.Clear ();
		Host.LoadScene ("3_Lobby");
		Assert.EndsWith (") reward no 2", RewardManager.instance.DebugText [9]);
	}

	[Fact]
	public void Reward_scene_shows_the_log_hides_it_on_Toback_and_goes_back_on_Escape ()
	{
		// Only one entry exists, so the first label shows it and the last stays empty.
		Run ("RewardManager GetData gem 5", "load Reward");
		Assert.EndsWith ("gem 5", Get<UILabel> ("Label_Reward_0").text);
		Assert.Equal (string.Empty, Get<UILabel> ("Label_Reward_9").text);

		// After Toback the reward log draws no GUI labels in that frame.
		Run ("RewardScene Toback");
		Assert.Empty (GUI.drawn);
		// BackScene is "3_Lobby", so Escape rebuilds the lobby.
		Run ("key Escape");
		Assert.NotNull (GameObject.Find ("Lobby_Script"));
	}

	[Fact]
	public void Reward_user_id_is_made_once ()
	{
		string id = PlayerPrefs.GetString ("USERID");
		// One to five digits with no leading zero, then "Player"; the reload below must not make a
		// new one.
		Assert.Matches ("^[1-9][0-9]{0,4}Player$", id);
		Host.LoadScene ("3_Lobby");
		Assert.Equal (id, PlayerPrefs.GetString ("USERID"));
	}

	[Fact]
	public void Lobby_shows_one_panel_and_Escape_returns_to_main_except_from_5_6_7 ()
	{
		Assert.Equal ("UI_NORMAL", Panel ());
		Run ("Lobby_Script Btn_Lobby_ 1");
		Assert.Equal ("UI_OPTION", Panel ());
		Run ("key Escape");
		Assert.Equal ("UI_NORMAL", Panel ());
		Run ("Lobby_Script toinfor", "key Escape");
		Assert.Equal ("UI_NORMAL", Panel ());
		// Escape leaves the load panel open; only tox closes it.
		Run ("Lobby_Script to_s_load", "key Escape");
		Assert.Equal ("UI_R_LOAD", Panel ());
		Run ("Lobby_Script tox");
		Assert.Equal ("UI_NORMAL", Panel ());
	}

	[Fact]
	public void Sound_buttons_flip_their_flags_and_effects_stay_silent_while_off ()
	{
		Run ("Lobby_Script BTN_BGM");
		Assert.Equal (1, PlayerPrefs.GetInt ("bgmoff"));
		Assert.Equal ("BTN_OFF", Get<UISprite> ("SPRITE_BGM").spriteName);

		Run ("Lobby_Script BTN_EFFECT");
		Assert.Equal ("BTN_OFF", Get<UISprite> ("SPRITE_EFFECT").spriteName);
		// Cleared so that only the two calls below can print; with effects off, neither prints.
		output.GetStringBuilder ().Clear ();
		EffectManager.instance.AudioPlay (0);
		EffectManager_Click.instance.AudioPlay_Click (0);
		Assert.Equal (string.Empty, output.ToString ());

		Run ("Lobby_Script BTN_EFFECT");
		Assert.Equal ("BTN_ON", Get<UISprite> ("SPRITE_EFFECT").spriteName);
		EffectManager_Click.instance.AudioPlay_Click (0);
		// After the clear, the EffectManager line can only come from the second BTN_EFFECT press
		// and its frame.
		Assert.Contains ("sound played by EffectManager\n", output.ToString ());
		Assert.Contains ("sound played by EffectManager_Click\n", output.ToString ());
	}

	[Fact]
	public void Language_button_saves_it_and_reloads_the_lobby_in_it ()
	{
		Run ("Lobby_Script BTN_LANGUAGE 2");
		// The reload happens in the frame after the command, so the title is already in language
		// 2.
		Assert.Contains ("LoadLevel 3_Lobby", output.ToString ());
		Assert.Equal ("Monster Lobby", Get<UILabel> ("Label_Tittle").text);
	}

	[Fact]
	public void Scene_buttons_load_their_scenes ()
	{
		// None of these scenes is in the host's build, so it prints that and keeps the lobby; the
		// assertion checks only the LoadLevel request.
		Run ("Lobby_Script toweapon", "Lobby_Script tochar", "Lobby_Script toplay", "Lobby_Script tomine", "Lobby_Script toupgrade", "Lobby_Script toarmor");
		foreach (string scene in new[] { "5_Weapon", "6_Character", "7_Select", "10_Mine", "11_Upgrade", "12_Armor" })
			Assert.Contains ("LoadLevel " + scene + "\n", output.ToString ());
	}

	[Fact]
	public void Links_open_their_urls ()
	{
		Run ("Lobby_Script tofacebook", "Lobby_Script tocommu", "Lobby_Script toreview");
		foreach (string url in new[] { "facebook", "community", "review" })
			Assert.Contains ("OpenURL https://example.com/" + url + "\n", output.ToString ());
	}

	[Fact]
	public void Escape_on_main_opens_exit_and_toexit_quits ()
	{
		Run ("key Escape");
		Assert.Equal ("UI_EXIT", Panel ());
		Run ("Lobby_Script toexit");
		Assert.True (Application.isQuitting);
	}

	[Fact]
	public void Game_service_buttons_open_its_screens ()
	{
		Run ("Lobby_Script toachieve", "Lobby_Script toleader");
		Assert.Contains ("achievements shown", output.ToString ());
		Assert.Contains ("leaderboard shown", output.ToString ());
	}

	[Fact]
	public void Cloud_save_then_load_brings_the_save_back_and_reloads_the_lobby ()
	{
		// totest_gold gives 1000000 gold, which the cloud save stores; a notice-kind message is
		// white.
		Run ("GameScript_Lobby_MMS totest_gold", "Lobby_Script to_s_save", "Lobby_Script tosave");
		Assert.Equal ("Data Save(Complete)", Message);
		Assert.Equal (Color.white, Get<UILabel> ("EffectManager").color);
		Assert.Equal ("UI_NORMAL", Panel ());

		// Spending the gold and saving locally leaves the 1000000 only in the cloud.
		Run ("GameScript_Lobby_MMS Minus_Gold 1000000", "GameScript_Lobby_MMS PlayerData_Save", "Lobby_Script to_s_load");
		// No frame yet: the message is checked before the reload, which the next frame performs
		// and which rebuilds the label.
		Host.Command ("Lobby_Script toload");
		Assert.Equal ("Data Load(Complete)", Message);
		Host.Frame ();
		Assert.Contains ("LoadLevel 3_Lobby", output.ToString ());
		Assert.Equal (1000000, Lobby.GOLD);
		// The loaded save also reached PlayerPrefs, not just the new lobby.
		Assert.Equal (1000000, new DataManager ().gameData.GOLD);
	}

	[Fact]
	public void Cloud_load_with_nothing_stored_shows_the_error_and_returns_to_main ()
	{
		Run ("Lobby_Script to_s_load", "Lobby_Script toload");
		// An error-kind message is red.
		Assert.Equal ("hasDataAvailable", Message);
		Assert.Equal (Color.red, Get<UILabel> ("EffectManager").color);
		Assert.Equal ("UI_NORMAL", Panel ());
	}

	[Fact]
	public void Four_to_one_fusion_spends_four_copies_then_unlocks_or_adds_the_skin_won ()
	{
		Data.Trainer_Have [1] = 4;
		Data.Trainer_Have [2] = 1;
		Data.Trainer_Have [8] = 1;
		// Tab 0 takes one-star skins; skin 8 is refused, so by toskin_choice's checks it is not
		// one-star.
		Run ("GameScript_Lobby_MMS toskin_star 0", "GameScript_Lobby_MMS toskin_choice 8");
		for (int i = 0; i < 2; i++)
			Run ("GameScript_Lobby_MMS toskin_choice 2");
		Assert.False (Lobby.Can_Mix_Skin_4x);
		for (int i = 0; i < 3; i++)
			Run ("GameScript_Lobby_MMS toskin_choice 1");
		// Three copies of skin 1 fill slots 1 to 3; filling slot 3 sets Can_Mix_Skin_4x.
		Assert.Equal (new[] { 2, 1, 1, 1 }, Lobby.Index_Skin_Mix_4x_Array);
		Assert.True (Lobby.Can_Mix_Skin_4x);

		Run ("GameScript_Lobby_MMS tomix_skin");
		int won = Array.IndexOf (Data.Trainer_Bool, true);
		Assert.InRange (DataTableManager.Instance.refSkin [won].S_STAR, 1, 2);
		// 4 + 1 + 1 copies minus the four spent leaves 2, so the skin won was unlocked, not added
		// as a copy.
		Assert.Equal (2, Data.Trainer_Have.Sum ());
		Assert.True (new DataManager ().gameData.Trainer_Bool [won]);
		Assert.StartsWith ("Skin " + won + " (+", Message);
		Assert.False (Lobby.UI_SKIN_MIX.activeSelf);
		Assert.Equal (new int[4], Lobby.Index_Skin_Mix_4x_Array);

		// With every skin unlocked, a win adds a copy: 4 + 1 - 4 + 1 = 2.
		Array.Fill (Data.Trainer_Bool, true);
		Data.Trainer_Have [1] = 4;
		Run ("GameScript_Lobby_MMS toskin_star 0");
		for (int i = 0; i < 4; i++)
			Run ("GameScript_Lobby_MMS toskin_choice 1");
		Run ("GameScript_Lobby_MMS tomix_skin");
		Assert.Equal (2, Data.Trainer_Have.Sum ());
	}

	[Fact]
	public void Forty_four_fusion_runs_only_with_44_copies_of_the_tab_star ()
	{
		// Tab 1 takes two-star skins; 43 copies are one short, so nothing is spent.
		Data.Trainer_Have [8] = 43;
		Data.Trainer_Have [1] = 5;
		Run ("GameScript_Lobby_MMS toskin_star 1", "GameScript_Lobby_MMS to_into_skinmix_44x", "GameScript_Lobby_MMS tomix_skin_44x");
		Assert.Equal (43, Data.Trainer_Have [8]);

		Data.Trainer_Have [9] = 1;
		Run ("GameScript_Lobby_MMS to_into_skinmix_44x", "GameScript_Lobby_MMS tomix_skin_44x");
		// The 44 copies give 11 wins, each adding one copy or one unlock, beside the five one-star
		// copies left.
		Assert.Equal (5 + 11, Data.Trainer_Have.Sum () + Data.Trainer_Bool.Count (b => b));
		Assert.All (Enumerable.Range (1, 49).Where (i => Data.Trainer_Bool [i]), i => Assert.InRange (DataTableManager.Instance.refSkin [i].S_STAR, 2, 3));
		Assert.Equal (11, Message.Split (", ").Length);
		Assert.Equal (Data.Trainer_Have, new DataManager ().gameData.Trainer_Have);
	}

	[Fact]
	public void Fusion_stars_stay_on_their_star_and_never_pass_the_top ()
	{
		// Repeated because the results are random; with a star-8 skin, the 10 percent chance would
		// make 100 zeros very unlikely.
		for (int i = 0; i < 100; i++) {
			Assert.Equal (0, DataBaseScript.instance.Get_Skin_Mix_Success (7));
			for (int star = 1; star <= 7; star++)
				Assert.Equal (star, DataTableManager.Instance.refSkin [DataBaseScript.instance.Get_Index_Skin_By_Star (star)].S_STAR);
		}
	}

	[Fact]
	public void Test_buttons_save_their_values_and_reset_wipes_all_and_quits ()
	{
		Run ("GameScript_Lobby_MMS totest_gold", "GameScript_Lobby_MMS totest_gem", "GameScript_Lobby_MMS totest_rune", "GameScript_Lobby_MMS GoStage_100");
		GameData saved = new DataManager ().gameData;
		Assert.Equal (1000000, saved.GOLD);
		Assert.Equal (10000, saved.GEM);
		Assert.Equal (1000, saved.Elemental_Stone [5]);
		Assert.Equal (1, saved.MergeMon_Have [99]);
		Assert.Equal (145, saved.Inven_Rune_Index_Type_4 [7]);
		Assert.Equal (100, saved.NOW_STAGE);

		// Cleared so the next assertion proves the reset itself quits.
		Application.isQuitting = false;
		Run ("GameScript_Lobby_MMS totest_reset_all_data");
		Assert.True (Application.isQuitting);
		// USERID is gone, so the reset wiped all of PlayerPrefs, not only the save.
		Assert.Equal (string.Empty, PlayerPrefs.GetString ("USERID"));
		Assert.Equal (0, new DataManager ().gameData.GOLD);
	}

	[Fact]
	public void Level_up_keeps_the_rest_of_the_experience ()
	{
		Run ("GameScript_Lobby_MMS totest_lvup");
		// 100 + 200 + ... + 4400 = 99000 reach level 45; 1000 is left toward 4500.
		Assert.Equal (45, Lobby.LV);
		Assert.Equal (1000, Lobby.EXP);
	}

	[Fact]
	public void Currencies_change_and_outlast_a_restart_once_saved ()
	{
		Run ("GameScript_Lobby_MMS Plus_Gem 30", "GameScript_Lobby_MMS Minus_Gem 10", "GameScript_Lobby_MMS Plus_Ele_Stone 3 2.5",
			"GameScript_Lobby_MMS Plus_Rareegg 2 4", "GameScript_Lobby_MMS Plus_Stage 3", "GameScript_Lobby_MMS PlayerData_Save");
		// Replacing the singleton's data with a fresh read from PlayerPrefs stands in for a
		// restart; the reload's Start then copies from it.
		Singleton<DataManager>.Instance.gameData = new DataManager ().gameData;
		Host.LoadScene ("3_Lobby");
		// 30 - 10 = 20; "2.5" reaches Plus_Ele_Stone as a double through the host's
		// invariant-culture conversion.
		Assert.Equal (20, Lobby.Now_Gem ());
		Assert.Equal (2.5, Lobby.Now_Ele_Stone (3));
		Assert.Equal (4, Lobby.Now_Rareegg (2));
		Assert.Equal (3, Lobby.Now_in_Stage ());
	}

	[Fact]
	public void Team_slot_lock_shows_the_cover_and_greys_the_frames ()
	{
		Run ("GameScript_Lobby_MMS togray_screen_Monster 2");
		Assert.True (Lobby.TEAM_SPRITE_MERGEMON_CLOSE [2].enabled);
		Assert.Equal (Color.gray, Lobby.TEAM_SPRITE_FLAME_CLOSE [2].color);
		Assert.Equal (Color.gray, Lobby.TEAM_SPRITE_FLAME_ROUND_CLOSE [2].color);
		// The host builds every cover disabled, so slot 1 is untouched.
		Assert.False (Lobby.TEAM_SPRITE_MERGEMON_CLOSE [1].enabled);
	}

	[Fact]
	public void Changed_monster_notice_rises_in_green_once ()
	{
		// The notice shows on the load after Changed_Monster; the second load shows it empty.
		Run ("GameScript_Lobby_MMS Changed_Monster", "load 3_Lobby");
		Assert.Equal ("팀의 몬스터가 바뀌었습니다", Get<UILabel> ("UIEF_W").text);
		Assert.Equal (Color.green, Get<UILabel> ("UIEF_W").color);
		Run ("load 3_Lobby");
		Assert.Equal (string.Empty, Get<UILabel> ("UIEF_W").text);
	}

	[Fact]
	public void Merge_board_makes_into_the_first_free_slot_and_merges_the_lowest_pair ()
	{
		Run ("GameScript_Lobby_MMS toauto_make", "GameScript_Lobby_MMS toauto_make", "GameScript_Lobby_MMS toauto_make", "GameScript_Lobby_MMS toauto_mix");
		// Three makes fill slots 0 to 2 with 1; the merge raises slot 0 to 2 and empties slot 1,
		// the first other slot holding 1.
		Assert.Equal (new[] { 2, 0, 1, 0 }, Lobby.Index_MM_Normal.Take (4));
		Run ("GameScript_Lobby_MMS toauto_make");
		// The next make fills slot 1, the first empty slot.
		Assert.Equal (new[] { 2, 1, 1, 0 }, Lobby.Index_MM_Normal.Take (4));

		Array.Fill (Lobby.Index_MM_Normal, 3);
		// The board is full, so making changes nothing.
		Run ("GameScript_Lobby_MMS toauto_make");
		Assert.DoesNotContain (1, Lobby.Index_MM_Normal);
	}
}
